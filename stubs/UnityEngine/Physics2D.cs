// Stand-in for Unity's 2D physics: Collider2D (Box, Circle), Rigidbody2D, joints, Collision2D / ContactPoint2D and
// Physics2D's overlap queries. There is no solver: each fixed step slows a body by its linear drag (velocity x
// 1 / (1 + drag x step), as Box2D damps), then moves it by its velocity (and turns it by its angularVelocity unless
// fixedAngle); collisions and triggers are sent by the host; an overlap query finds the enabled colliders on active
// objects of the mask's layers whose object position lies within the radius.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		[SerializeField]
		bool m_IsTrigger;

		public bool isTrigger
		{
			get { return m_IsTrigger; }
			set { m_IsTrigger = value; }
		}
	}

	public sealed class BoxCollider2D : Collider2D
	{
		[SerializeField]
		Vector2 m_Size = Vector2.one;

		public Vector2 size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}
	}

	public sealed class CircleCollider2D : Collider2D
	{
	}

	public class Collision2D
	{
		internal GameObject m_GameObject;
		internal ContactPoint2D[] m_Contacts;

		public GameObject gameObject { get { return m_GameObject; } }
		public ContactPoint2D[] contacts { get { return m_Contacts; } }
	}

	public struct ContactPoint2D
	{
		internal Vector2 m_Point;

		public Vector2 point { get { return m_Point; } }
	}

	public sealed class Rigidbody2D : Component
	{
		[SerializeField]
		float m_Mass = 1f;
		[SerializeField]
		float m_LinearDrag;
		[SerializeField]
		bool m_FixedAngle;
		float m_Inertia;
		Vector2 m_Velocity;
		float m_AngularVelocity;

		public Vector2 velocity
		{
			get { return m_Velocity; }
			set { m_Velocity = value; }
		}

		public float angularVelocity
		{
			get { return m_AngularVelocity; }
			set { m_AngularVelocity = value; }
		}

		public float mass { get { return m_Mass; } }

		public float drag
		{
			get { return m_LinearDrag; }
			set { m_LinearDrag = value; }
		}

		public float inertia
		{
			get { return m_Inertia; }
			set { m_Inertia = value; }
		}

		public bool fixedAngle
		{
			get { return m_FixedAngle; }
			set { m_FixedAngle = value; }
		}

		public void MovePosition(Vector2 position)
		{
			transform.position = new Vector3(position.x, position.y, transform.position.z);
		}

		public void Sleep()
		{
			m_Velocity = Vector2.zero;
			m_AngularVelocity = 0f;
		}

		internal void Move(float deltaTime)
		{
			m_Velocity /= 1f + m_LinearDrag * deltaTime;
			if (m_Velocity.x != 0f || m_Velocity.y != 0f)
			{
				transform.position += new Vector3(m_Velocity.x, m_Velocity.y, 0f) * deltaTime;
			}
			if (m_AngularVelocity != 0f && !m_FixedAngle)
			{
				transform.rotation = Quaternion.Euler(0f, 0f, m_AngularVelocity * deltaTime) * transform.rotation;
			}
		}
	}

	public class Joint2D : Behaviour
	{
	}

	public class AnchoredJoint2D : Joint2D
	{
		[SerializeField]
		Vector2 m_ConnectedAnchor;

		public Vector2 connectedAnchor
		{
			get { return m_ConnectedAnchor; }
			set { m_ConnectedAnchor = value; }
		}
	}

	public sealed class HingeJoint2D : AnchoredJoint2D
	{
	}

	public sealed class Physics2D
	{
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			Collider2D[] hits = OverlapCircleAll(point, radius, layerMask);
			return hits.Length > 0 ? hits[0] : null;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
		{
			List<Collider2D> hits = new List<Collider2D>();
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
				{
					continue;
				}
				Vector3 position = go.transform.position;
				float dx = position.x - point.x;
				float dy = position.y - point.y;
				if (dx * dx + dy * dy > radius * radius)
				{
					continue;
				}
				foreach (Collider2D collider in go.GetComponents<Collider2D>())
				{
					if (collider.enabled)
					{
						hits.Add(collider);
					}
				}
			}
			return hits.ToArray();
		}
	}
}
