/*
 * Puts a translucent glyph marker on one grid cell and registers a reveal handler for it. The grid
 * position must be set before SetupGraphic runs, because that method reads gridPosX and gridPosY.
 */
using UnityEngine;

public class GenericGlyphIndicator : GenericPickupIndicator
{
	public GenericGlyphIndicator(GridLevel _parentLevel, int _gridPosX, int _gridPosY)
	{
		gridPosX = _gridPosX;
		gridPosY = _gridPosY;
		parentLevel = _parentLevel;
		
		SetupGraphic(_parentLevel);
		revealHandler = new GenericPickupIndicatorRevealHandler(this);
		EventManager.AddHandler(revealHandler);
	}
	
	protected override void SetupGraphic(GridLevel _parentLevel)
	{
		graphic = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(1037, 1, 1);
		_parentLevel.AddChild(graphic);
		// An alpha of 0.55 makes the marker translucent, and the z of -2.2 sets its depth within
		// the level.
		graphic.SetColor(new Color(1f, 1f, 1f, 0.55f), 0f);
		graphic.transform.localPosition = new Vector3(gridPosX, gridPosY, -2.2f);
	}
}
