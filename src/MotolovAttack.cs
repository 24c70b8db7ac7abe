/*
 * The burning trigger under a molotov or flamethrower flame. On the server or offline, whatever
 * DestructibleObject it touches catches fire (or keeps burning longer), and that OnFire credits the
 * flame's Attacker and weapon metric with the kill. The server lights the same object on the
 * clients.
 */
using UnityEngine;

public class MotolovAttack : MonoBehaviour
{
	public Player Attacker { get; set; }
	public string MetricIncreaseName { get; set; }

	public void OnTriggerEnter2D(Collider2D other)
	{
		if (Network.isClient)
			return;

		DestructibleObject burningObject = other.GetComponent<DestructibleObject>();

		if (burningObject == null)
			return;

		OnFire fire = burningObject.GetComponent<OnFire>();

		if (fire != null)
		{
			fire.Reset();
		}
		else
		{
			fire = burningObject.gameObject.AddComponent<OnFire>();

			if (Network.isServer)
				burningObject.networkView.RPC("SetOnFire", RPCMode.Others);
		}

		fire.Owner = Attacker;
		fire.MetricIncreaseName = MetricIncreaseName;
	}
}
