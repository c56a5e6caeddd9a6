/*
 * Shared data for an accolade: name, description, score, flag value and sprite number, which
 * subclasses fill through the protected fields. GetSprite looks the sprite number up through the
 * sprite loader at scale 1.
 */
using UnityEngine;

public class AccoladeBase 
{
	protected string name;
	protected string description;
	protected SpriteBase graphic;
	
	protected int score;
	
	protected int spriteNumber;
	public int SpriteNumber
	{
		get { return spriteNumber; }
	}

	protected AccoladesEnum flagEnum;
	
	public AccoladeBase() 
	{
		// Any subclass that sets no sprite number of its own keeps this one.
		spriteNumber = 9224;
	}
	
	public string Name
	{
		get { return name; }
	}
	
	public string Description
	{
		get { return description; }
	}
	
	public SpriteBase Graphic
	{
		get { return graphic; }
	}
	
	public int Score
	{
		get { return score; }
		set { score = value; }
	}
	
	public AccoladesEnum FlagEnum
	{
		get { return flagEnum; }
	}
	
	public SpriteBase GetSprite()
	{
		return SpriteLoader.GetSpriteLoader().GetSpriteFromNumber( spriteNumber, 1f, 1f );
	}
}
