/*
 * Fixed-text accolade scoring 1500; it keeps the base sprite and never sets a flag.
 */
using UnityEngine;

public class PoisonAccolade : AccoladeBase
{
	public PoisonAccolade() : base()
	{
		name = "Feeling Queasy";
		description = "Get poisoned 10 times";
		score = 1500;
	}
}
