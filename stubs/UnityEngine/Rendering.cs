// Stand-in for the Unity engine (not Unity's code). Nothing is drawn: renderers, materials, fonts
// and text meshes only hold their values. A text mesh's bounds grow with its text, so that text can
// be measured.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class Shader : Object
	{
		public static Shader Find(string _name)
		{
			return new Shader { name = _name };
		}
	}

	public class Material
	{
		public Color color = Color.white;
		public Shader shader;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		/// <summary>
		/// Bounds about the object's position: a text mesh's come from its text.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				TextMesh text = GetComponent<TextMesh>();
				MeshFilter filter = GetComponent<MeshFilter>();
				if (text == null && filter != null && filter.mesh != null)
				{
					return new Bounds(transform.position + filter.mesh.bounds.center, filter.mesh.bounds.size);
				}
				Vector3 size = text == null ? Vector3.zero : text.Size();
				return new Bounds(transform.position + size * 0.5f, size);
			}
		}
	}

	public class Mesh : Object
	{
		public Bounds bounds;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class BoxCollider : Component
	{
		public bool enabled = true;
		public Vector3 size;
		public Vector3 center;
	}

	/// <summary>
	/// Plays named clips; no clip is shipped, so it keeps the name of the one playing.
	/// </summary>
	public class Animation : Behaviour
	{
		public string clip = string.Empty;

		public void Play(string _clip)
		{
			clip = _clip;
		}

		public void Stop()
		{
			clip = string.Empty;
		}
	}

	public class MeshCollider : Component
	{
		public Mesh sharedMesh;
	}

	public enum FilterMode { Point, Bilinear, Trilinear }

	/// <summary>
	/// A blank font: it holds every printable character.
	/// </summary>
	public class Font : Object
	{
		public bool HasCharacter(char _c)
		{
			return !char.IsControl(_c);
		}
	}

	public class TextMesh : Component
	{
		/// <summary>
		/// Width of one character, and height of one line, at a character size of 1.
		/// </summary>
		public const float CharacterWidth = 0.5f;
		public const float LineHeight = 1.0f;

		public string text = string.Empty;
		public Font font;
		public float characterSize = 1.0f;
		public Color color = Color.white;

		internal Vector3 Size()
		{
			if (string.IsNullOrEmpty(text))
			{
				return Vector3.zero;
			}
			string[] lines = text.Split('\n');
			int longest = 0;
			foreach (string line in lines)
			{
				longest = Math.Max(longest, line.Length);
			}
			return new Vector3(longest * CharacterWidth * characterSize, lines.Length * LineHeight * characterSize, 0);
		}
	}
}
