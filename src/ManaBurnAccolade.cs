/*
 * Fixed-text accolade scoring 1500; it keeps the base sprite and never sets a flag.
 */
using UnityEngine;

public class ManaBurnAccolade : AccoladeBase
{
	public ManaBurnAccolade() : base()
	{
		name = "Feel the Burn";
		description = "Get mana burned 10 times";
		score = 1500;
	}
}
