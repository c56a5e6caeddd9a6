/*
 * Accolade scoring 15 with localized Specialist text, its own sprite number and the Specialist
 * flag.
 */
using UnityEngine;

public class SpecialistAccolade : AccoladeBase
{
	public SpecialistAccolade() : base()
	{
		name = TextManager.getTextManager().GetText( "Accolade_Specialist_Name" );
		description = TextManager.getTextManager().GetText( "Accolade_Specialist_Desc" );
		spriteNumber = 62473;
		score = 15;
		flagEnum = AccoladesEnum.Specialist;
	}
}
