/*
 * Provides AppliedEffect, the base for effects shown as icons, and many small effects built on it.
 * The base holds the texts, including optional codex overrides, and a stack count changed by Apply
 * and Remove. It also holds lazily built display objects: an icon sprite with optional border
 * layers, a tooltip button, corner-text meshes and a separate short-description mesh. Text setters
 * may run before any display object exists, so the tooltip is only filled in once CreateSprite
 * runs. ClearElements drops the display objects, so the next GetSprite or GetShortDescription
 * builds fresh ones.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class AppliedEffect
{
	/// <summary>
	/// Stack count. Apply adds one and Remove takes one away, with no lower bound.
	/// StoneSkinBoonEffect starts it at 3.
	/// </summary>
	protected int effectCount;
	private string description;
	private string shortDescription;
	private string cornerText;
	protected string codexDescription;
	protected string codexShortDescription;
	/// <summary>
	/// Icon sprite number. The constructor defaults it to 6144 and subclasses overwrite it.
	/// </summary>
	protected int spriteNum;
	protected SpriteBase iconSprite;
	/// <summary>
	/// Built on demand by GetShortDescription and destroyed by ClearElements.
	/// </summary>
	protected TextMeshBase effectShortDescription;
	private TextMeshBase cornerTextMesh;
	private TextMeshBase cornerTextMeshShadow1;
	private TextMeshBase cornerTextMeshShadow2;
	protected EffectManager effectManager;
	protected ButtonBase spriteButton;
	/// <summary>
	/// Set by GetSprite. When true, the corner text is hidden and the tooltip shows only the
	/// description.
	/// </summary>
	protected bool verboseMode;
	protected bool visible;
	protected bool showCodex;
	/// <summary>
	/// -1 means no border. Any other value adds two border layers in CreateSprite and
	/// GetSpriteCopy.
	/// </summary>
	protected int borderStyle;

	public AppliedEffect(EffectManager _effectManager)
	{
		effectCount = 0;
		description = string.Empty;
		shortDescription = string.Empty;
		cornerText = string.Empty;
		effectManager = _effectManager;
		spriteNum = 6144;
		verboseMode = false;
		visible = true;
		borderStyle = -1;
		spriteButton = null;
		effectShortDescription = null;
		showCodex = true;
	}

	public bool Visible
	{
		get
		{
			return visible;
		}
	}

	public int EffectCount
	{
		get
		{
			return effectCount;
		}
	}

	public int SpriteNum
	{
		get
		{
			return spriteNum;
		}
	}

	public int BorderStyle
	{
		get
		{
			return borderStyle;
		}
	}

	public string Description
	{
		get
		{
			return description;
		}
		set
		{
			description = value;
			// The tooltip is refreshed on each set, but this does nothing until CreateSprite has
			// made spriteButton.
			UpdateTooltipText(verboseMode);
		}
	}

	public string ShortDescription
	{
		get
		{
			return shortDescription;
		}
		set
		{
			string beforeDesc = shortDescription;
			shortDescription = value;
			// The text mesh is rewritten only if it already exists and the value actually changed.
			// The prefix matches the one used by CreateShortDescription.
			if (effectShortDescription != null && beforeDesc != shortDescription)
			{
				effectShortDescription.Text = "!#0.24,0.12,0#!" + shortDescription;
			}
			UpdateTooltipText(verboseMode);
		}
	}

	public string CodexDescription
	{
		get
		{
			// The codex fields start as null, so unless a subclass sets them, both codex
			// properties fall back to the live texts.
			if (codexDescription != null)
			{
				return codexDescription;
			}
			return Description;
		}
	}

	public string CodexShortDescription
	{
		get
		{
			if (codexShortDescription != null)
			{
				return codexShortDescription;
			}
			return ShortDescription;
		}
	}

	public bool ShowCodex
	{
		get
		{
			return showCodex;
		}
	}

	public string CornerText
	{
		get
		{
			return cornerText;
		}
		set
		{
			// Before the icon exists, the value is only stored, and CreateSprite replays it later.
			// Once the icon exists, setting the same value again does nothing.
			if (iconSprite != null)
			{
				if (cornerText != value)
				{
					cornerText = value;
					// The three meshes are made once and kept as children of iconSprite: one white
					// and two black shadows.
					if (cornerTextMesh == null)
					{
						cornerTextMesh = TextMeshBase.CreateNew("fonts/Arial 16");
						iconSprite.AddChild(cornerTextMesh);
						cornerTextMesh.DefaultColor = Color.white;
						cornerTextMeshShadow1 = TextMeshBase.CreateNew("fonts/Arial 16");
						iconSprite.AddChild(cornerTextMeshShadow1);
						cornerTextMeshShadow1.DefaultColor = Color.black;
						cornerTextMeshShadow2 = TextMeshBase.CreateNew("fonts/Arial 16");
						iconSprite.AddChild(cornerTextMeshShadow2);
						cornerTextMeshShadow2.DefaultColor = Color.black;
					}
					cornerTextMesh.Text = cornerText;
					// Each mesh is placed near the Width/Height corner of the icon by subtracting
					// the main mesh's width and height. Shadow 1 is offset 1/30 on x (1/15 instead
					// of 1/30), and shadow 2 is offset 1/30 on y (1/15 instead of 0.1). The three
					// z values keep the layers apart.
					cornerTextMesh.transform.localPosition = new Vector3(iconSprite.Width - 1.0f / 30.0f - cornerTextMesh.Width, iconSprite.Height - (10.0f) * (1.0f / 100.0f) - cornerTextMesh.Height, -0.0017f);
					cornerTextMeshShadow1.Text = cornerText;
					cornerTextMeshShadow1.transform.localPosition = new Vector3(iconSprite.Width - 1.0f / 15.0f - cornerTextMesh.Width, iconSprite.Height - (10.0f) * (1.0f / 100.0f) - cornerTextMesh.Height, -0.0016f);
					cornerTextMeshShadow2.Text = cornerText;
					cornerTextMeshShadow2.transform.localPosition = new Vector3(iconSprite.Width - 1.0f / 30.0f - cornerTextMesh.Width, iconSprite.Height - 1.0f / 15.0f - cornerTextMesh.Height, -0.0015f);
					// All three meshes are hidden in verbose mode, and LockVisibility is set on
					// each one.
					cornerTextMesh.Visible = !verboseMode;
					cornerTextMesh.LockVisibility = true;
					cornerTextMeshShadow1.Visible = !verboseMode;
					cornerTextMeshShadow1.LockVisibility = true;
					cornerTextMeshShadow2.Visible = !verboseMode;
					cornerTextMeshShadow2.LockVisibility = true;
				}
			}
			else
			{
				cornerText = value;
			}
		}
	}

	public SpriteBase GetSprite(bool _verbose)
	{
		// The mode is stored before the cache check, so the corner visibility below follows the
		// latest caller.
		verboseMode = _verbose;
		if (iconSprite == null)
		{
			// The sprite is built once and then cached. Later calls return the same sprite even if
			// _verbose differs, and the tooltip is not rebuilt here.
			CreateSprite(_verbose);
		}
		if (cornerTextMesh != null)
		{
			cornerTextMesh.Visible = !verboseMode;
			cornerTextMeshShadow1.Visible = !verboseMode;
			cornerTextMeshShadow2.Visible = !verboseMode;
		}
		return iconSprite;
	}

	/// <summary>
	/// Builds a new sprite on every call and keeps no reference to it. The copy has the same border
	/// layers and corner text, but no tooltip button, and its corner meshes do not follow verbose
	/// mode.
	/// </summary>
	public SpriteBase GetSpriteCopy(bool _verbose)
	{
		SpriteBase result;
		float ratio = 2.0f / 3;
		result = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(spriteNum, ratio, ratio);
		result.name = ShortDescription;
		// For example, borderStyle 1 puts sprite 47104 just behind the icon at z 0.001, and sprite
		// 47104 | 1 = 47105 just in front at z -0.001.
		if (borderStyle > -1)
		{
			SpriteBase tempSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(47104, ratio, ratio);
			result.AddChild(tempSprite);
			tempSprite.transform.localPosition = new Vector3(0, 0, 0.001f);
			tempSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(47104 | borderStyle, ratio, ratio);
			result.AddChild(tempSprite);
			tempSprite.transform.localPosition = new Vector3(0, 0, -0.001f);
		}
		if (cornerText != string.Empty)
		{
			// These meshes are locals, separate from the cached corner fields, and use the same
			// offsets as the CornerText setter.
			TextMeshBase cornerTextMesh = TextMeshBase.CreateNew("fonts/Arial 16");
			result.AddChild(cornerTextMesh);
			cornerTextMesh.DefaultColor = Color.white;
			TextMeshBase cornerTextMeshShadow1 = TextMeshBase.CreateNew("fonts/Arial 16");
			result.AddChild(cornerTextMeshShadow1);
			cornerTextMeshShadow1.DefaultColor = Color.black;
			TextMeshBase cornerTextMeshShadow2 = TextMeshBase.CreateNew("fonts/Arial 16");
			result.AddChild(cornerTextMeshShadow2);
			cornerTextMeshShadow2.DefaultColor = Color.black;
			cornerTextMesh.Text = cornerText;
			cornerTextMesh.transform.localPosition = new Vector3(result.Width - 1.0f / 30.0f - cornerTextMesh.Width, result.Height - (10.0f) * (1.0f / 100.0f) - cornerTextMesh.Height, -0.0017f);
			cornerTextMeshShadow1.Text = cornerText;
			cornerTextMeshShadow1.transform.localPosition = new Vector3(result.Width - 1.0f / 15.0f - cornerTextMesh.Width, result.Height -(10.0f)*(1.0f / 100.0f) - cornerTextMesh.Height, -0.0016f);
			cornerTextMeshShadow2.Text = cornerText;
			cornerTextMeshShadow2.transform.localPosition = new Vector3(result.Width - 1.0f / 30.0f - cornerTextMesh.Width, result.Height - 1.0f / 15.0f - cornerTextMesh.Height, -0.0015f);
		}
		return result;
	}

	public TextMeshBase GetShortDescription()
	{
		// Created on first request and cached until ClearElements runs.
		if (effectShortDescription == null)
		{
			CreateShortDescription();
		}
		return effectShortDescription;
	}

	public TextMeshBase GetShortDescriptionCopy()
	{
		return null;
	}

	public virtual void ClearElements()
	{
		// Only the reference is dropped. The mesh is a child of iconSprite and is destroyed with it, and
		// it is made again on the next CornerText change. The shadow references are not cleared.
		if (cornerTextMesh != null)
		{
			cornerTextMesh = null;
		}
		if (iconSprite != null)
		{
			iconSprite.Destroy();
			iconSprite = null;
		}
		if (effectShortDescription != null)
		{
			// Destroyed and nulled so the next GetShortDescription call builds a new mesh.
			effectShortDescription.Destroy();
			effectShortDescription = null;
		}
	}

	public virtual void Apply()
	{
		// Subclasses that override Apply or Remove call the base method to keep this count
		// correct.
		effectCount++;
	}

	public virtual void Remove()
	{
		effectCount--;
	}

	protected virtual void CreateSprite(bool _verbose)
	{
		// The icon, its border layers and the button are all loaded at 2/3 scale.
		float ratio = 2.0f / 3;
		iconSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(spriteNum, ratio, ratio);
		iconSprite.name = ShortDescription;
		if (borderStyle > -1)
		{
			SpriteBase tempSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(47104, ratio, ratio);
			iconSprite.AddChild(tempSprite);
			tempSprite.transform.localPosition = new Vector3(0, 0, 0.001f);
			tempSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(47104 | borderStyle, ratio, ratio);
			iconSprite.AddChild(tempSprite);
			tempSprite.transform.localPosition = new Vector3(0, 0, -0.001f);
		}
		string spriteName = "textures/EffectSheet";
		// The tooltip is applied right after the button exists, since text setters called earlier
		// returned without doing anything.
		spriteButton = ButtonBase.CreateNew(ratio, ratio, spriteName, spriteName, spriteName, new Vector4(1, 1, 21, 21));
		UpdateTooltipText(_verbose);
		iconSprite.AddChild(spriteButton);
		// The button sits at z 1, well apart from the border layers at plus and minus 0.001.
		spriteButton.transform.localPosition = new Vector3(0, 0, 1);
		if (cornerText != string.Empty)
		{
			// Clears and then reassigns the corner text. This gets past the same-value check so
			// the corner meshes are built on the new iconSprite.
			string tempCornerText = cornerText;
			cornerText = string.Empty;
			CornerText = tempCornerText;
		}
	}

	private void UpdateTooltipText(bool _verbose)
	{
		if (spriteButton == null)
		{
			return;
		}

		// For example, with short text Blink and description Teleport, verbose mode shows only
		// Teleport and non-verbose mode shows Blink and Teleport on two lines. An effect with no
		// short text gets a leading blank line.
		if (_verbose)
		{
			spriteButton.ToolTip = description;
		}
		else
		{
			spriteButton.ToolTip = shortDescription + "\n" + description;
		}
	}

	protected virtual void CreateShortDescription()
	{
		// Uses the same prefix as the ShortDescription setter, so both ways of setting the text
		// look the same.
		effectShortDescription = TextMeshBase.CreateNew();
		effectShortDescription.Text = "!#0.24,0.12,0#!" + shortDescription;
	}

	/// <summary>
	/// Merging and splitting do nothing by default. Among the effects here, only BerserkerEffect
	/// overrides CombineEffect.
	/// </summary>
	public virtual void CombineEffect(AppliedEffect _effect)
	{
	}

	public virtual void SplitEffect(AppliedEffect _effect)
	{
	}
}

public class BerserkerEffect : AppliedEffect
{
	public float berserkPercentage;

	public BerserkerEffect(EffectManager _effectManager)
		: base(_effectManager)
	{
		// The default 0.5 shows as 50, since Mathf.Floor(0.5 * 100) = 50, cast to int.
		berserkPercentage = 0.5f;
		Description = string.Format(TextManager.getTextManager().GetText("EffectDescription_BerserkerEffect"), (int)Mathf.Floor(berserkPercentage * 100.0f));
		ShortDescription = string.Format(TextManager.getTextManager().GetText("EffectShortDescription_BerserkerEffect"), (int)Mathf.Floor(berserkPercentage * 100.0f));
		codexDescription = TextManager.getTextManager().GetText("EffectDescription_BerserkerEffect_codex");
		codexShortDescription = TextManager.getTextManager().GetText("EffectShortDescription_BerserkerEffect_codex");
		spriteNum = 47140;
		borderStyle = 1;
	}

	/// <summary>
	/// This overload sets no codex text, so the codex properties fall back to the live texts.
	/// </summary>
	public BerserkerEffect(EffectManager _effectManager, float _berserkPercentage)
		: base(_effectManager)
	{
		berserkPercentage = _berserkPercentage;
		Description = string.Format(TextManager.getTextManager().GetText("EffectDescription_BerserkerEffect"), (int)Mathf.Floor(berserkPercentage * 100.0f));
		ShortDescription = string.Format(TextManager.getTextManager().GetText("EffectShortDescription_BerserkerEffect"), (int)Mathf.Floor(berserkPercentage * 100.0f));
		spriteNum = 47140;
		borderStyle = 1;
	}

	public override void Apply()
	{
		base.Apply();
		// Both texts are rebuilt on each Apply so they match the current percentage.
		Description = string.Format(TextManager.getTextManager().GetText("EffectDescription_BerserkerEffect"), (int)Mathf.Floor(berserkPercentage * 100.0f));
		ShortDescription = string.Format(TextManager.getTextManager().GetText("EffectShortDescription_BerserkerEffect"), (int)Mathf.Floor(berserkPercentage * 100.0f));
	}

	public override void CombineEffect(AppliedEffect _effect)
	{
		// Adds the other effect's percentage, so 0.5 plus 0.5 shows as 100. The cast throws
		// InvalidCastException if _effect is not a BerserkerEffect.
		berserkPercentage += ((BerserkerEffect)_effect).berserkPercentage;
		Description = string.Format(TextManager.getTextManager().GetText("EffectDescription_BerserkerEffect"), (int)Mathf.Floor(berserkPercentage * 100.0f));
		ShortDescription = string.Format(TextManager.getTextManager().GetText("EffectShortDescription_BerserkerEffect"), (int)Mathf.Floor(berserkPercentage * 100.0f));
	}
}

public class BerserkerEnragedEffect : AppliedEffect
{
	public float berserkPercentage;

	public BerserkerEnragedEffect(EffectManager _effectManager)
		: base(_effectManager)
	{
		showCodex = false;
		// Description and short description both come from the same text key.
		Description = TextManager.getTextManager().GetText("EffectDescription_BerserkerEnragedEffect");
		ShortDescription = TextManager.getTextManager().GetText("EffectDescription_BerserkerEnragedEffect");
		spriteNum = 47141;
		borderStyle = 1;
	}

	public BerserkerEnragedEffect(EffectManager _effectManager, float _berserkPercentage)
		: base(_effectManager)
	{
		showCodex = false;
		berserkPercentage = _berserkPercentage;
		Description = TextManager.getTextManager().GetText("EffectDescription_BerserkerEnragedEffect");
		ShortDescription = TextManager.getTextManager().GetText("EffectDescription_BerserkerEnragedEffect");
		spriteNum = 47141;
		borderStyle = 1;
	}
}

public class BlessStrikeEffect : AppliedEffect
{
	public BlessStrikeEffect(EffectManager _effectManager)
		: base(_effectManager)
	{
		Description = TextManager.getTextManager().GetText("EffectDescription_BlessStrikeEffect");
		ShortDescription = TextManager.getTextManager().GetText("EffectShortDescription_BlessStrikeEffect");
		spriteNum = 47142;
		borderStyle = 1;
	}
	public override void Apply()
	{
		base.Apply();
		// MagicDamageEffect is added only when the manager affects the player. Remove checks the
		// same condition, so each addition has a matching removal.
		if (effectManager.AffectedEntity == Affects.Player)
		{
			effectManager.AddEffect(typeof(MagicDamageEffect));
		}
	}

	public override void Remove()
	{
		base.Remove();
		if (effectManager.AffectedEntity == Affects.Player)
		{
			effectManager.RemoveEffect(typeof(MagicDamageEffect));
		}
	}
}

public class BlinkEffect : AppliedEffect
{
	public BlinkEffect(EffectManager _effectManager)
		: base(_effectManager)
	{
		Description = TextManager.getTextManager().GetText("EffectDescription_BlinkEffect");
		ShortDescription = TextManager.getTextManager().GetText("EffectShortDescription_BlinkEffect");
		spriteNum = 47139;
		borderStyle = 1;
	}
}

public class BloodPowerEffect : AppliedEffect
{
	public BloodPowerEffect(EffectManager _effectManager)
		: base(_effectManager)
	{
		showCodex = false;
		Description = TextManager.getTextManager().GetText("EffectDescription_BloodPowerEffect");
		ShortDescription = TextManager.getTextManager().GetText("EffectShortDescription_BloodPowerEffect");
		spriteNum = 6147;
	}

	public override void Apply()
	{
		// The buff sound event is queued before the count rises, and Remove queues the debuff
		// event before the count falls. No borderStyle is set, so this icon has no border.
		EventManager.AddEvent(new AudioBuffEvent(0));
		base.Apply();
	}

	public override void Remove()
	{
		EventManager.AddEvent(new AudioDebuffEvent(0));
		base.Remove();
	}
}

public class BloodlessEffect : AppliedEffect
{
	public BloodlessEffect(EffectManager _effectManager)
		: base(_effectManager)
	{
		Description = TextManager.getTextManager().GetText("EffectDescription_BloodlessEffect");
		ShortDescription = TextManager.getTextManager().GetText("EffectShortDescription_BloodlessEffect");
		spriteNum = 47138;
		borderStyle = 1;
	}
}

public class HardinessBoonEffect : AppliedEffect
{
	public HardinessBoonEffect(EffectManager _effectManager)
		: base(_effectManager)
	{
		// Only Description is set, so ShortDescription stays empty and the non-verbose tooltip
		// starts with a blank line. Several boons below do the same.
		Description = TextManager.getTextManager().GetText("EffectDescription_BoonHardiness");
		spriteNum = 6163;
	}


}

public class KnockBackGlyphBoonEffect : AppliedEffect
{
	public KnockBackGlyphBoonEffect(EffectManager _effectManager)
		: base(_effectManager)
	{
		Description = TextManager.getTextManager().GetText("EffectDescription_BoonKnockBackGlyph");
		spriteNum = 52249;
		borderStyle = 1;
	}


}

public class MiningBoonEffect : AppliedEffect
{
	public MiningBoonEffect(EffectManager _effectManager)
		: base(_effectManager)
	{
		Description = TextManager.getTextManager().GetText("EffectDescription_BoonMining");
		spriteNum = 6175;
	}
}

public class StoneFistBoonEffect : AppliedEffect
{
	public StoneFistBoonEffect(EffectManager _effectManager)
		: base(_effectManager)
	{
		Description = TextManager.getTextManager().GetText("EffectDescription_BoonStoneFist");
		spriteNum = 47108;
		borderStyle = 1;
	}
}

public class StoneHeartBoonEffect : AppliedEffect
{
	/// <summary>
	/// Percent passed into the text, 5 by default.
	/// </summary>
	int resistPercent;

	public StoneHeartBoonEffect(EffectManager _effectManager)
		: base(_effectManager)
	{
		resistPercent = 5;
		UpdateDescription();
		spriteNum = 52326;
		borderStyle = 1;
	}

	public StoneHeartBoonEffect(EffectManager _effectManager, int _resistPercent)
		: base(_effectManager)
	{
		resistPercent = _resistPercent;
		UpdateDescription();
		spriteNum = 52326;
		borderStyle = 1;
	}

	void UpdateDescription()
	{
		// Only the short text is set, so Description stays empty and the verbose tooltip is empty.
		ShortDescription = string.Format(TextManager.getTextManager().GetText("EffectDescription_BoonStoneHeart"), resistPercent);
	}
}

public class StoneSkinBoonEffect : AppliedEffect
{
	public StoneSkinBoonEffect(EffectManager _effectManager)
		: base(_effectManager)
	{
		// The count starts at 3, and the short text is formatted with the same 3 once. The text is
		// not rebuilt when the count changes.
		effectCount = 3;
		ShortDescription = string.Format(TextManager.getTextManager().GetText("EffectShortDescription_StoneSkinEffect"), 3);
		spriteNum = 52244;
		borderStyle = 1;
	}
}

public class StoneSoupBoonEffect : AppliedEffect
{
	public StoneSoupBoonEffect(EffectManager _effectManager)
		: base(_effectManager)
	{
		Description = TextManager.getTextManager().GetText("EffectDescription_BoonStoneSoup");
		spriteNum = 52248;
		borderStyle = 1;
	}
}

public class StoneformDamageBoonEffect : AppliedEffect
{
	public StoneformDamageBoonEffect(EffectManager _effectManager)
		: base(_effectManager)
	{
		Description = TextManager.getTextManager().GetText("EffectDescription_BoonStoneformDamage");
		spriteNum = 52242;
		borderStyle = 1;
	}
}

public class WallBlastGlyphBoonEffect : AppliedEffect
{
	public WallBlastGlyphBoonEffect(EffectManager _effectManager)
		: base(_effectManager)
	{
		// Only ShortDescription is set. This effect uses the same sprite number as
		// StoneSoupBoonEffect.
		ShortDescription = TextManager.getTextManager().GetText("EffectDescription_BoonWallBlastGlyph");
		spriteNum = 52248;
		borderStyle = 1;
	}
}

public class WallWipeBoonEffect : AppliedEffect
{
	int wallCount;

	public WallWipeBoonEffect(EffectManager _effectManager)
		: base(_effectManager)
	{
		// The count defaults to 1, and the second constructor takes it as an argument. In both,
		// the text is built once from the count.
		wallCount = 1;
		Description = string.Format(TextManager.getTextManager().GetText("EffectDescription_BoonWallWipe"), wallCount);
		spriteNum = 52246;
		borderStyle = 1;
	}

	public WallWipeBoonEffect(EffectManager _effectManager, int _count)
		: base(_effectManager)
	{
		wallCount = _count;
		Description = string.Format(TextManager.getTextManager().GetText("EffectDescription_BoonWallWipe"), wallCount);
		spriteNum = 52246;
		borderStyle = 1;
	}
}
