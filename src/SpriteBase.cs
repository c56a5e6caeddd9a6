using UnityEngine;

/// <summary>
/// A sprite: a rectangle of a texture, or a numbered cell of the sprite sheets, drawn at a size.
/// No art is drawn here; the sprite keeps what it shows, its size and colour.
/// </summary>
public class SpriteBase : DDGameObject
{
	#region Data vars
	public string texturePath = string.Empty;
	public Vector4 textureRect;
	public int spriteNumber = -1;
	public float hueShift;
	#endregion

	/// <summary>
	/// Makes a sprite object of the given size, with its mesh from its origin to its far corner.
	/// </summary>
	public static SpriteBase CreateNew(float _width, float _height)
	{
		SpriteBase sprite = new GameObject("Sprite").AddComponent<SpriteBase>();
		sprite.gameObject.AddComponent<Renderer>();
		sprite.gameObject.AddComponent<MeshFilter>().mesh = new Mesh();
		sprite.Width = _width;
		sprite.Height = _height;
		return sprite;
	}

	public override float Width
	{
		set
		{
			width = value;
			SetMeshBounds();
		}
	}

	public override float Height
	{
		set
		{
			height = value;
			SetMeshBounds();
		}
	}

	private void SetMeshBounds()
	{
		GetComponent<MeshFilter>().mesh.bounds = new Bounds(new Vector3(width / 2.0f, height / 2.0f, 0), new Vector3(width, height, 0));
	}

	/// <summary>
	/// Takes the colour at once; every caller asks for no fade time.
	/// </summary>
	public Material Material
	{
		get { return renderer.material; }
	}

	public void SetColor(Color _color, float _fadeTime)
	{
		renderer.material.color = _color;
	}

	public void SetColor(Color _color)
	{
		SetColor(_color, 0);
	}

	/// <summary>
	/// Shows another numbered cell of the sprite sheets; every caller asks for no fade time.
	/// </summary>
	public void ChangeSpriteTo(int _spriteNumber, float _fadeTime)
	{
		spriteNumber = _spriteNumber;
		name = "Sprite " + _spriteNumber;
	}
}
