/*
 * Keeps the camera following a target inside a rectangle taken from a BoxCollider2D, so the view
 * edge stays WallBuffer inside the box. Awake computes the bounds once and Start snaps to the
 * clamped target. FixedUpdate then eases toward it with SmoothDamp and adds the offset from a
 * CameraShake on the same object.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	public Vector2 WallBuffer = new Vector2(5f, 5f);
	public GameObject Target;
	public BoxCollider2D CameraConstraints;
	private float MinX;
	private float MinY;
	/// <summary>
	/// Without a constraints box, Min stays 0 and Max stays 500, so the camera is clamped to that
	/// square.
	/// </summary>
	private float MaxX = 500f;
	private float MaxY = 500f;
	private CameraShake CameraShaker;
	private Vector3 DampVelocity;

	public void Awake()
	{
		if (CameraConstraints != null)
		{
			SetCameraConstraint(CameraConstraints);
		}
		CameraShaker = GetComponent<CameraShake>();
	}

	public void Start()
	{
		if (Target != null)
		{
			transform.position = CalaculateConstrainedPositions(Target.transform.position);
		}
	}

	public void FixedUpdate()
	{
		if (Target != null)
		{
			var constrained = CalaculateConstrainedPositions(Target.transform.position);
			// SmoothDamp uses 0.25 s smoothing and a max speed of 2.5. The shake offset is added
			// after smoothing, so it is written into the position the next step damps from.
			transform.position = Vector3.SmoothDamp(transform.position, constrained, ref DampVelocity, 0.25f, 2.5f, Time.fixedDeltaTime) + CameraShaker.ShakeOffset;
		}
	}

	public Vector3 CalaculateConstrainedPositions(Vector3 desiredPosition)
	{
		desiredPosition.x = Mathf.Max(desiredPosition.x, MinX);
		desiredPosition.x = Mathf.Min(desiredPosition.x, MaxX);
		desiredPosition.y = Mathf.Max(desiredPosition.y, MinY);
		desiredPosition.y = Mathf.Min(desiredPosition.y, MaxY);
		desiredPosition.z = transform.position.z;
		return desiredPosition;
	}

	private void SetCameraConstraint(BoxCollider2D box)
	{
		var center = box.transform.position;
		float halfHeight = Camera.main.orthographicSize;
		// Half the view width is the orthographic half-height times the aspect; for example size 5
		// on 1920x1080 gives a half-width of about 8.89.
		float halfWidth = halfHeight * Screen.width / Screen.height;
		MinX = center.x - box.size.x * 0.5f + WallBuffer.x + halfWidth;
		MinY = center.y - box.size.y * 0.5f + WallBuffer.y + halfHeight;
		MaxX = center.x + box.size.x * 0.5f - WallBuffer.x - halfWidth;
		MaxY = center.y + box.size.y * 0.5f - WallBuffer.y - halfHeight;
		// If the box is smaller than the view plus buffers, each bound collapses to the center, so
		// Min never exceeds Max.
		if (MinX > center.x)
		{
			MinX = center.x;
		}
		if (MinY > center.y)
		{
			MinY = center.y;
		}
		if (MaxX < center.x)
		{
			MaxX = center.x;
		}
		if (MaxY < center.y)
		{
			MaxY = center.y;
		}
	}
}
