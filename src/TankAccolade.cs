/*
 * Fixed-text accolade scoring 2000; it keeps the base sprite and never sets a flag.
 */
using UnityEngine;

public class TankAccolade : AccoladeBase
{
	public TankAccolade() : base()
	{
		name = "Tank";
		description = "Never drop below 20% health";
		score = 2000;
	}
}
