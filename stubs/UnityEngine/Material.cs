// Stand-in for Unity's Material, Shader, Mesh and MeshFilter: values are kept, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static int PropertyToID(string name)
		{
			int id;
			if (!ids.TryGetValue(name, out id)) ids[name] = id = ids.Count + 1;
			return id;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<int, float> floats = new Dictionary<int, float>();

		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			floats = new Dictionary<int, float>(source.floats);
		}

		/// <summary>
		/// "_Color" and "_MainTex" always count here, and other names only after SetFloat; Unity
		/// asks the material's shader.
		/// </summary>
		public bool HasProperty(string name) { return name == "_Color" || name == "_MainTex" || floats.ContainsKey(Shader.PropertyToID(name)); }
		public void SetFloat(int nameID, float value) { floats[nameID] = value; }
	}

	public class Mesh : Object { }

	public class MeshFilter : Component { }
}
