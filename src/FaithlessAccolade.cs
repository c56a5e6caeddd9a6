/*
 * Accolade scoring 20 with localized Faithless text, its own sprite number and the Faithless flag.
 */
using UnityEngine;

public class FaithlessAccolade : AccoladeBase
{
	public FaithlessAccolade() : base()
	{
		name = TextManager.getTextManager().GetText( "Accolade_Faithless_Name" );
		description = TextManager.getTextManager().GetText( "Accolade_Faithless_Desc" );
		spriteNumber = 62466;
		score = 20;
		flagEnum = AccoladesEnum.Faithless;
	}
}
