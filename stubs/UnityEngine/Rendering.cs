// Stand-in for the Unity engine (UnityEngine.Renderer, MeshRenderer, MeshFilter, Mesh, Material,
// Shader): nothing is drawn; a renderer keeps its material (colour, textures) and its bounds,
// which come from the object's mesh or text.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		private Material instance;

		/// <summary>As in Unity, each renderer gets its own copy of its material.</summary>
		public Material material
		{
			get { return instance ?? (instance = new Material()); }
			set { instance = value; }
		}

		/// <summary>The box of the object's mesh or text, in its own units.</summary>
		internal Bounds LocalBounds
		{
			get
			{
				foreach (Component c in gameObject.components)
				{
					IMeshSource source = c as IMeshSource;
					if (source != null) return source.LocalBounds;
				}
				return new Bounds(Vector3.zero, Vector3.zero);
			}
		}

		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBounds;
				Bounds b = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
					b.Encapsulate(transform.TransformPoint(local.center + Vector3.Scale(corner, local.size)));
				}
				return b;
			}
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			Renderer r = (Renderer)source;
			enabled = r.enabled;
			if (r.instance != null) instance = new Material(r.instance);
		}
	}

	public class MeshRenderer : Renderer { }

	/// <summary>A component that gives the object's renderer its size.</summary>
	internal interface IMeshSource
	{
		Bounds LocalBounds { get; }
	}

	public class MeshFilter : Component, IMeshSource
	{
		public Mesh mesh;

		Bounds IMeshSource.LocalBounds { get { return mesh != null ? mesh.bounds : new Bounds(Vector3.zero, Vector3.zero); } }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];

		public Bounds bounds
		{
			get
			{
				if (vertices.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
				Bounds b = new Bounds(vertices[0], Vector3.zero);
				foreach (Vector3 v in vertices) b.Encapsulate(v);
				return b;
			}
		}

		public void RecalculateNormals() { }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material() { color = Color.white; }

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			properties = new Dictionary<string, object>(source.properties);
		}

		public Shader shader { get; set; }

		public Color color
		{
			get { return (Color)properties["_Color"]; }
			set { properties["_Color"] = value; }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }

		public Texture GetTexture(string propertyName)
		{
			object value;
			return properties.TryGetValue(propertyName, out value) ? value as Texture : null;
		}

		public void SetVector(string propertyName, Vector4 vector) { properties[propertyName] = vector; }
	}
}
