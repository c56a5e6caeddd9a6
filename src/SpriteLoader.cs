using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes the game's sprites.
/// </summary>
public class SpriteLoader
{
	private static SpriteLoader spriteLoader;

	public static SpriteLoader GetSpriteLoader()
	{
		if (spriteLoader == null)
		{
			spriteLoader = new SpriteLoader();
		}
		return spriteLoader;
	}

	/// <summary>
	/// The whole of a texture of the given pixel size, drawn at the given size.
	/// </summary>
	public SpriteBase CreateSprite(string _texturePath, int _textureWidth, int _textureHeight, float _width, float _height)
	{
		return CreateSprite(_texturePath, new Vector4(0, 0, _textureWidth, _textureHeight), _width, _height);
	}

	/// <summary>
	/// The rectangle (left, top, right, bottom, in pixels) of a texture, drawn at the given size.
	/// </summary>
	public SpriteBase CreateSprite(string _texturePath, Vector4 _textureRect, float _width, float _height)
	{
		SpriteBase sprite = SpriteBase.CreateNew(_width, _height);
		sprite.name = _texturePath;
		sprite.texturePath = _texturePath;
		sprite.textureRect = _textureRect;
		sprite.renderer.material.mainTexture = (Texture)Resources.Load(_texturePath);
		sprite.renderer.material.mainTexture.filterMode = RenderManager.TextureFilter;
		return sprite;
	}

	/// <summary>
	/// A sprite stretched from a rectangle of a texture whose border pixels would keep their size;
	/// nothing is drawn here, so it is the plain sprite of that size.
	/// </summary>
	public SpriteBase CreateBorderedSprite(string _texturePath, Vector4 _textureRect, float _width, float _height, int _borderX, int _borderY, bool _tiled)
	{
		return CreateSprite(_texturePath, _textureRect, _width, _height);
	}

	/// <summary>
	/// A numbered cell of the sprite sheets.
	/// </summary>
	public SpriteBase GetSpriteFromNumber(int _spriteNumber, float _width, float _height)
	{
		SpriteBase sprite = SpriteBase.CreateNew(_width, _height);
		sprite.name = "Sprite " + _spriteNumber;
		sprite.spriteNumber = _spriteNumber;
		return sprite;
	}

	/// <summary>
	/// A numbered cell with its hue shifted.
	/// </summary>
	public SpriteBase GetSpriteFromNumber(int _spriteNumber, float _width, float _height, float _hueShift)
	{
		SpriteBase sprite = GetSpriteFromNumber(_spriteNumber, _width, _height);
		sprite.hueShift = _hueShift;
		return sprite;
	}

	public SpriteBase GetSpriteFromNumber(int _spriteNumber)
	{
		return GetSpriteFromNumber(_spriteNumber, 1, 1);
	}

	/// <summary>
	/// A sprite that shows nothing, shown or hidden.
	/// </summary>
	public SpriteBase CreateBlankSprite(float _width, float _height, bool _visible)
	{
		SpriteBase sprite = SpriteBase.CreateNew(_width, _height);
		sprite.name = "Blank";
		sprite.Visible = _visible;
		return sprite;
	}

	public SpriteBase CreateBlankSprite()
	{
		return CreateBlankSprite(1, 1, true);
	}

	/// <summary>
	/// A flat mesh through the given vertices, with its texture coordinates and triangles; nothing
	/// is drawn, so only its bounds are kept.
	/// </summary>
	public Mesh CreateMeshPlane(List<Vector2> _vertices, List<Vector2> _uvs, List<int> _triangles)
	{
		Vector2 min = _vertices[0];
		Vector2 max = _vertices[0];
		foreach (Vector2 vertex in _vertices)
		{
			min = new Vector2(Mathf.Min(min.x, vertex.x), Mathf.Min(min.y, vertex.y));
			max = new Vector2(Mathf.Max(max.x, vertex.x), Mathf.Max(max.y, vertex.y));
		}
		Mesh mesh = new Mesh();
		mesh.bounds = new Bounds((Vector3)(min + max) * 0.5f, (Vector3)(max - min));
		return mesh;
	}
}
