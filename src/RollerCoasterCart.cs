/*
 * Moves a cart along a looping list of track points at 3 units per second. It rotates the cart to
 * face each segment and wraps to the first point after the last.
 */
using UnityEngine;

public class RollerCoasterCart : MonoBehaviour 
{
	public int MovePointIndex;
	public Transform[] MovePoints;
	
	Vector2 Direction;
	Vector2 StartPoint;
	Vector2 EndPoint;
	float TotalDistance;
	float DistanceTraveled;
	
	
	public void Start()
	{
		StartPoint = transform.position;
		EndPoint = MovePoints[MovePointIndex].position;
		
		CalaculatePoint();
	}
	
	private void CalaculatePoint()
	{
		Direction = EndPoint - StartPoint;
		TotalDistance = (EndPoint - StartPoint).magnitude;
		Direction = Direction.normalized;
		
		float angle = Mathf.Atan2(Direction.y, Direction.x) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
	}
	
	public void Update()
	{
		DistanceTraveled += Time.deltaTime * 3.0f;
		if (DistanceTraveled > TotalDistance)
		{
			// Leftover distance carries into the next segment, so speed stays even across corners;
			// the point just reached becomes the new start.
			DistanceTraveled -= TotalDistance;
			StartPoint = MovePoints[MovePointIndex].position;
			
			MovePointIndex += 1;
			if (MovePointIndex >= MovePoints.Length)
				MovePointIndex = 0;
			
			EndPoint = MovePoints[MovePointIndex].position;
			CalaculatePoint();
		}

		// Fraction of the segment covered; for example, 1.5 of 6 units puts the cart a quarter of
		// the way along.
		rigidbody2D.MovePosition(Vector2.Lerp(StartPoint, EndPoint, (DistanceTraveled / TotalDistance)));
	}
}
