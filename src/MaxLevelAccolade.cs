/*
 * Accolade scoring 10 with localized MaxLevel text, its own sprite number and the MaxLevel flag.
 */
using UnityEngine;

public class MaxLevelAccolade : AccoladeBase
{
	public MaxLevelAccolade() : base()
	{
		name = TextManager.getTextManager().GetText( "Accolade_MaxLevel_Name" );
		description = TextManager.getTextManager().GetText( "Accolade_MaxLevel_Desc" );
		spriteNumber = 62471;
		score = 10;
        flagEnum = AccoladesEnum.MaxLevel;
	}
}
