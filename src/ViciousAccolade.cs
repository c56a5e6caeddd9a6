/*
 * Accolade scoring 200 with localized Vicious text, its own sprite number and the Vicious flag.
 */
using UnityEngine;

public class ViciousAccolade : AccoladeBase
{
	public ViciousAccolade() : base()
	{
		name = TextManager.getTextManager().GetText( "Accolade_Vicious_Name" );
		description = TextManager.getTextManager().GetText( "Accolade_Vicious_Desc" );
		spriteNumber = 62474;
		score = 200;
		flagEnum = AccoladesEnum.Vicious;
	}
}
