/*
 * Accolade scoring 10 with localized NoSpending text, its own sprite number and the NoSpending
 * flag.
 */
using UnityEngine;

public class NoSpendingAccolade : AccoladeBase
{
	public NoSpendingAccolade() : base()
	{
		name = TextManager.getTextManager().GetText( "Accolade_NoSpending_Name" );
		description = TextManager.getTextManager().GetText( "Accolade_NoSpending_Desc" );
		spriteNumber = 62468;
		score = 10;
		flagEnum = AccoladesEnum.NoSpending;
	}
}
