/*
 * Accolade scoring 50 with localized Purist text, its own sprite number and the Purist flag.
 */
using UnityEngine;

public class PuristAccolade : AccoladeBase
{
	public PuristAccolade() : base()
	{
		name = TextManager.getTextManager().GetText( "Accolade_Purist_Name" );
		description = TextManager.getTextManager().GetText( "Accolade_Purist_Desc" );
		spriteNumber = 62472;
		score = 50;
		flagEnum = AccoladesEnum.Purist;
	}
}
