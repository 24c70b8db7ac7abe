/*
 * A hinged DestructibleWall whose anchor sits 0.27 units back along its right axis. Destruction
 * removes the hinge, and SetLocked freezes rotation and relays the change from the server.
 */
using UnityEngine;

public class Door : DestructibleWall
{
	public override void Awake()
	{
		GetComponent<HingeJoint2D>().connectedAnchor=transform.position + transform.right*-0.27f;
		base.Awake();
	}

	public override void OnDestruction()
	{
		Destroy(GetComponent<HingeJoint2D>());
		base.OnDestruction();
	}

	[RPC]
	public void SetLocked(bool locked)
	{
		rigidbody2D.fixedAngle=locked;
		if(Network.isServer)
		{
			networkView.RPC("SetLocked",RPCMode.Others,locked);
		}
	}
}
