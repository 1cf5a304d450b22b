// Stand-in for Unity's renderers and Sprite: they hold their values and draw nothing.
namespace UnityEngine
{
	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect textureRect;
		/// <summary>
		/// Assumes 100 pixels per unit and a centred pivot; Unity uses the sprite's own.
		/// </summary>
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(textureRect.width / 100f, textureRect.height / 100f, 0f)); } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		Material shared = new Material((Shader)null), own;

		public Material sharedMaterial { get { return shared; } set { shared = value; own = null; } }
		public Material material
		{
			get
			{
				// The copy keeps the name; Unity adds " (Instance)".
				if (ReferenceEquals(own, null)) own = shared = shared == null ? new Material((Shader)null) : new Material(shared);
				return own;
			}
			set { shared = own = value; }
		}

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Bounds b = sprite.bounds;
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(b.size.x * s.x), Mathf.Abs(b.size.y * s.y), 0f));
			}
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleSystemRenderer : Renderer { }
}
