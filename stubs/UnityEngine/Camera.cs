// Stand-in for Unity's UnityEngine.Camera: an orthographic camera (Camera.main is the enabled camera on an active
// GameObject tagged "MainCamera") converting between screen, viewport and world points over the whole Screen.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		[SerializeField]
		float m_OrthographicSize = 5f;

		public float orthographicSize
		{
			get { return m_OrthographicSize; }
			set { m_OrthographicSize = value; }
		}

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					Camera camera = go.GetComponent<Camera>();
					if (go.tag == "MainCamera" && go.activeInHierarchy && (object)camera != null && camera.enabled)
					{
						return camera;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Every conversion here uses an orthographic projection over the whole screen, whereas
		/// Unity uses a perspective projection for a camera that is not orthographic and honours
		/// the camera's viewport rect.
		/// </summary>
		float Height { get { return m_OrthographicSize * 2f; } }
		float Width { get { return Height * Screen.width / Screen.height; } }

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 local = new Vector3((position.x - 0.5f) * Width, (position.y - 0.5f) * Height, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(local.x / Width + 0.5f, local.y / Height + 0.5f, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 viewport = WorldToViewportPoint(position);
			return new Vector3(viewport.x * Screen.width, viewport.y * Screen.height, viewport.z);
		}
	}
}
