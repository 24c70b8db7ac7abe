// Stand-in for Unity's UnityEngine.Renderer, SpriteRenderer, Sprite and Material: nothing is drawn; they keep what
// the game sets. As in Unity, reading Renderer.material gives this renderer its own copy of the material.
namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField]
		bool m_Enabled = true;
		[SerializeField]
		Material m_Material;
		[SerializeField]
		int m_SortingLayerID;
		[SerializeField]
		string m_SortingLayerName = "Default";
		[SerializeField]
		int m_SortingOrder;
		bool m_OwnMaterial;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public Material material
		{
			get
			{
				if (!m_OwnMaterial)
				{
					m_Material = m_Material == null ? new Material() : new Material(m_Material);
					m_OwnMaterial = true;
				}
				return m_Material;
			}
		}

		public int sortingLayerID
		{
			get { return m_SortingLayerID; }
			set { m_SortingLayerID = value; }
		}

		public string sortingLayerName
		{
			get { return m_SortingLayerName; }
			set { m_SortingLayerName = value; }
		}

		public int sortingOrder
		{
			get { return m_SortingOrder; }
			set { m_SortingOrder = value; }
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		[SerializeField]
		Sprite m_Sprite;
		[SerializeField]
		Color m_Color = Color.white;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}
	}

	public sealed class Sprite : Object
	{
		Rect m_TextureRect;

		// Settable here so the host can give a sprite its size.
		public Rect textureRect
		{
			get { return m_TextureRect; }
			set { m_TextureRect = value; }
		}
	}

	public class Material : Object
	{
		Vector2 m_MainTextureOffset = Vector2.zero;
		Vector2 m_MainTextureScale = Vector2.one;

		internal Material()
		{
		}

		internal Material(Material source)
		{
			name = source.name;
			m_MainTextureOffset = source.m_MainTextureOffset;
			m_MainTextureScale = source.m_MainTextureScale;
		}

		public Vector2 mainTextureOffset
		{
			get { return m_MainTextureOffset; }
			set { m_MainTextureOffset = value; }
		}

		public Vector2 mainTextureScale { get { return m_MainTextureScale; } }
	}
}
