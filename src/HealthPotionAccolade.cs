/*
 * Fixed-text accolade scoring 10; it keeps the base sprite and never sets a flag.
 */
using UnityEngine;

public class HealthPotionAccolade : AccoladeBase
{
	public HealthPotionAccolade() : base()
	{
		name = "Feeling Kinda Parched";
		description = "Never use a Health Potion";
		score = 10;
	}
}
