// Stand-in for Unity's UnityEngine.Rect: made from position and size; only the size is kept (nothing reads the position).
namespace UnityEngine
{
	public struct Rect
	{
		float m_Width;
		float m_Height;

		public Rect(float x, float y, float width, float height)
		{
			m_Width = width;
			m_Height = height;
		}

		public float width { get { return m_Width; } }
		public float height { get { return m_Height; } }
	}
}
