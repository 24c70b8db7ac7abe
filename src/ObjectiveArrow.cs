/*
 * Points from its owner (the HUD's player) towards the current objective every frame.
 */
using UnityEngine;

public class ObjectiveArrow : MonoBehaviour
{
	private GameObject Owner;
	private GameObject Target;

	public void SetOwner(GameObject owner)
	{
		Owner = owner;
	}

	public void SetTarget(GameObject target)
	{
		Target = target;
	}

	public void Update()
	{
		if (Owner == null || Target == null)
			return;

		Vector3 direction = Target.transform.position - Owner.transform.position;
		float rot_z = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.AngleAxis(rot_z, Vector3.forward);
	}
}
