/*
 * Builds a quest-bordered status effect for a magic resist boon, keeping a signed percent that is
 * shown as the corner text and picks a localized description by its sign.
 */
using UnityEngine;

public class MagicResistBoonEffect : AppliedEffect
{
    public MagicResistBoonEffect(EffectManager _effectManager) : base(_effectManager)
    {
        // Without an argument the boon is a one percent increase.
        this.percent = 1;
        this.Description = string.Format(TextManager.getTextManager().GetText("EffectDescription_BoonMagicResistIncrease"), this.percent);
        this.spriteNum = 47113;
        base.borderStyle = Item.AffixSetBand.QUEST;
        this.CornerText = this.percent.ToString();
    }

    public MagicResistBoonEffect(EffectManager _effectManager, int _percent) : base(_effectManager)
    {
        this.percent = _percent;
        // Zero counts as an increase; a value such as -5 takes the decrease text with 5, while
        // CornerText still shows "-5".
        if (this.percent >= 0)
        {
            this.Description = string.Format(TextManager.getTextManager().GetText("EffectDescription_BoonMagicResistIncrease"), this.percent);
        }
        else
        {
            this.Description = string.Format(TextManager.getTextManager().GetText("EffectDescription_BoonMagicResistDecrease"), Mathf.Abs(this.percent));
        }
        this.spriteNum = 47113;
        base.borderStyle = Item.AffixSetBand.QUEST;
        this.CornerText = this.percent.ToString();
    }

    private int percent;
}
