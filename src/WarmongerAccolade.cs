/*
 * Accolade scoring 20 with localized Warmonger text, its own sprite number and the Warmonger flag.
 */
using UnityEngine;

public class WarmongerAccolade : AccoladeBase
{
	public WarmongerAccolade() : base()
	{
		name = TextManager.getTextManager().GetText( "Accolade_Warmonger_Name" );
		description = TextManager.getTextManager().GetText( "Accolade_Warmonger_Desc" );
		spriteNumber = 62469;
		score = 20;
		flagEnum = AccoladesEnum.Warmonger;
	}
}
