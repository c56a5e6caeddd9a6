/*
 * Fixed-text accolade scoring 1000; it keeps the base sprite and never sets a flag.
 */
using UnityEngine;

public class ManaPotionAccolade : AccoladeBase
{
	public ManaPotionAccolade() : base()
	{
		name = "Lay off the Spirits";
		description = "Never use a Mana Potion";
		score = 1000;
	}
}
