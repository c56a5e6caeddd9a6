/*
 * Accolade scoring 20 whose text comes from the Parched keys while its flag is Potion.
 */
using UnityEngine;

public class PotionAccolade : AccoladeBase
{
    public PotionAccolade()
    {
        name = TextManager.getTextManager().GetText("Accolade_Parched_Name");
        description = TextManager.getTextManager().GetText("Accolade_Parched_Desc");
        spriteNumber = 62470;
        score = 20;
        flagEnum = AccoladesEnum.Potion;
    }
}
