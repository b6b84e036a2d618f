// Part of the stand-in for the Unity engine (stubs/UnityEngine): not the engine, but own code written from
// the project's callers. Renderers, materials, shaders' globals, meshes, textures and gizmos held as data;
// nothing is ever drawn.
using System.Collections.Generic;
using System.Collections.Immutable;

namespace UnityEngine
{
	public class Shader : Object
	{
		static Dictionary<string, float> globalFloats = new Dictionary<string, float>();
		static Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		public static void SetGlobalFloat(string name, float value) => globalFloats[name] = value;
		public static float GetGlobalFloat(string name) => globalFloats.TryGetValue(name, out var v) ? v : 0f;

		// There are no shader files: a name gives the same shader object each time.
		public static Shader Find(string name)
		{
			if (name == null) return null;
			if (!found.TryGetValue(name, out var shader) || shader == null)
				found[name] = shader = new Shader { name = name };
			return shader;
		}

		internal static void ResetStatics()
		{
			globalFloats = new Dictionary<string, float>();
			found = new Dictionary<string, Shader>();
		}
	}

	// Properties by name. They are kept in immutable maps, replaced on each change, so that a copy of a material
	// (by its copy constructor or by Object.Instantiate) never shares changes with its source.
	public class Material : Object
	{
		ImmutableDictionary<string, float> m_Floats = ImmutableDictionary<string, float>.Empty;
		ImmutableDictionary<string, Color> m_Colors = ImmutableDictionary<string, Color>.Empty;
		ImmutableDictionary<string, Texture> m_Textures = ImmutableDictionary<string, Texture>.Empty;
		// The renderer this material is an instance of (made by Renderer.material/materials), if any.
		internal Renderer instanceOwner;

		public Shader shader { get; set; }

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			m_Floats = source.m_Floats;
			m_Colors = source.m_Colors;
			m_Textures = source.m_Textures;
		}

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

		public void SetFloat(string name, float value) => m_Floats = m_Floats.SetItem(name, value);
		public float GetFloat(string name) => m_Floats.TryGetValue(name, out var v) ? v : 0f;
		// A color never set reads as white, the usual default of a shader's colors.
		public void SetColor(string name, Color value) => m_Colors = m_Colors.SetItem(name, value);
		public Color GetColor(string name) => m_Colors.TryGetValue(name, out var c) ? c : Color.white;
		public void SetTexture(string name, Texture value) => m_Textures = m_Textures.SetItem(name, value);
		public Texture GetTexture(string name) => m_Textures.TryGetValue(name, out var t) ? t : null;
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		// Frees the (absent) pixels; the texture keeps its size, as in the engine.
		public void Release() { }
	}

	// Vertex data held in arrays that are replaced, never changed in place, so copies stay independent.
	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		int[] m_Triangles = new int[0];
		Color[] m_Colors = new Color[0];
		internal MeshFilter instanceOwner;

		public Mesh() { }
		internal Mesh(Mesh source)
		{
			name = source.name;
			m_Vertices = source.m_Vertices;
			m_Triangles = source.m_Triangles;
			m_Colors = source.m_Colors;
		}

		public Vector3[] vertices
		{
			get => (Vector3[])m_Vertices.Clone();
			set
			{
				var v = value == null ? new Vector3[0] : (Vector3[])value.Clone();
				foreach (int i in m_Triangles)
					if (i >= v.Length)
					{
						Debug.LogError("Mesh.vertices is too small. The supplied vertex array has less vertices than are referenced by the triangles array.");
						return;
					}
				m_Vertices = v;
				if (m_Colors.Length != 0 && m_Colors.Length != v.Length) m_Colors = new Color[0];
			}
		}

		public int[] triangles
		{
			get => (int[])m_Triangles.Clone();
		}

		public Color[] colors
		{
			get => (Color[])m_Colors.Clone();
		}

		public void SetVertices(List<Vector3> inVertices) => vertices = inVertices?.ToArray();
		public void SetColors(List<Color> inColors) => SetColorsArray(inColors == null ? new Color[0] : inColors.ToArray());
		public void SetTriangles(List<int> triangles, int submesh, bool calculateBounds = true)
			=> SetTriangles(triangles?.ToArray(), submesh, calculateBounds);
		public void SetTriangles(int[] triangles, int submesh, bool calculateBounds = true)
		{
			if (submesh != 0)
			{
				Debug.LogError("Failed setting triangles. Submesh index is out of bounds.");
				return;
			}
			SetTrianglesArray(triangles == null ? new int[0] : (int[])triangles.Clone(), calculateBounds);
		}

		void SetTrianglesArray(int[] t, bool calculateBounds)
		{
			if (t.Length % 3 != 0)
			{
				Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3.");
				return;
			}
			foreach (int i in t)
				if (i < 0 || i >= m_Vertices.Length)
				{
					Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
					return;
				}
			m_Triangles = t;
			if (calculateBounds) RecalculateBounds();
		}

		void SetColorsArray(Color[] c)
		{
			if (c.Length != 0 && c.Length != m_Vertices.Length)
			{
				Debug.LogError("Mesh.colors is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
				return;
			}
			m_Colors = c;
		}

		public void Clear() => Clear(true);
		public void Clear(bool keepVertexLayout)
		{
			m_Vertices = new Vector3[0];
			m_Triangles = new int[0];
			m_Colors = new Color[0];
		}

		// No one reads the bounds here: nothing to compute.
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;

		// This filter's own mesh: a copy of the shared one made on first use (or a new one when there is none).
		public Mesh mesh
		{
			get
			{
				if (m_Mesh == null) m_Mesh = new Mesh { instanceOwner = this };
				else if (m_Mesh.instanceOwner != this)
					m_Mesh = new Mesh(m_Mesh) { name = m_Mesh.name + " Instance", instanceOwner = this };
				return m_Mesh;
			}
			set
			{
				m_Mesh = value;
				if (value != null && value.instanceOwner == null) value.instanceOwner = this;
			}
		}
	}

	// Not a Behaviour, as in the engine: it has its own enabled flag and gets no messages.
	public class Renderer : Component
	{
		internal Material[] m_Materials = new Material[0];

		public Material sharedMaterial
		{
			get => m_Materials.Length > 0 ? m_Materials[0] : null;
			set
			{
				var mats = m_Materials.Length > 0 ? (Material[])m_Materials.Clone() : new Material[1];
				mats[0] = value;
				m_Materials = mats;
			}
		}

		public Material[] sharedMaterials
		{
			get => (Material[])m_Materials.Clone();
			set => m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
		}

		// This renderer's own materials, each a copy of the shared one made on first use.
		public Material[] materials
		{
			get
			{
				Material[] mats = null;
				for (int i = 0; i < m_Materials.Length; i++)
					if (m_Materials[i] != null && m_Materials[i].instanceOwner != this)
					{
						mats ??= (Material[])m_Materials.Clone();
						mats[i] = MakeInstance(mats[i]);
					}
				if (mats != null) m_Materials = mats;
				return (Material[])m_Materials.Clone();
			}
			set => sharedMaterials = value;
		}

		Material MakeInstance(Material shared)
			=> new Material(shared) { name = shared.name + " (Instance)", instanceOwner = this };
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		static Material defaultMaterial;

		public Color color { get; set; } = Color.white;

		// A sprite renderer starts with the shared default sprite material.
		public SpriteRenderer()
		{
			if (defaultMaterial == null) defaultMaterial = new Material(Shader.Find("Sprites/Default")) { name = "Sprites-Default" };
			m_Materials = new[] { defaultMaterial };
		}

		internal static void ResetStatics() => defaultMaterial = null;
	}

	// Positions kept in an array replaced on each change, so that a clone of the renderer never shares them.
	public class LineRenderer : Renderer
	{
		Vector3[] m_Positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

		public int positionCount
		{
			get => m_Positions.Length;
			set
			{
				var p = new Vector3[Mathf.Max(0, value)];
				System.Array.Copy(m_Positions, p, Mathf.Min(p.Length, m_Positions.Length));
				m_Positions = p;
			}
		}

		public Vector3 GetPosition(int index)
		{
			if (index < 0 || index >= m_Positions.Length)
			{
				Debug.LogError($"LineRenderer.GetPosition index out of bounds! ({index})");
				return Vector3.zero;
			}
			return m_Positions[index];
		}

		// Sets the first positionCount positions (at most as many as given).
		public void SetPositions(Vector3[] positions)
		{
			var p = (Vector3[])m_Positions.Clone();
			System.Array.Copy(positions, p, Mathf.Min(p.Length, positions.Length));
			m_Positions = p;
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

	// Gizmos draw nothing here.
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
