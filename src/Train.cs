/*
 * Train that waits at a stop, runs toward EndTransform and, at an end trigger, turns round and
 * waits again. The server or an offline game picks how many cars to show and starts the departure
 * timer. The server mirrors both to clients, which shorten their delay by the message latency.
 * While moving it deals 1000 melee damage to any destructible it touches.
 */
using UnityEngine;
using System.Collections;

public class Train : MonoBehaviour, IDamageDealer {

	public Transform EndTransform;
	public float MoveSpeed = 5;
	public AudioClip ChooChooSound;
	public int MinCars;
	public GameObject[] TrainCars; 
	public float DelayTime = 15;

	private Vector3 NextVelocity;
	private bool Moving;

	public Transform Transform { get { return transform; } }
	public DamageType AttackType { get { return DamageType.MELEE_DAMAGE; } }
	public int AttackDamage { get { return 1000; }}

	public void RegisterKill(DestructibleObject destroyedObject)
	{
		if (destroyedObject is Player)
		{
			(destroyedObject as Player).IncrementMetric("train_deaths");
		}
	}

	public void Awake()
	{
		// Set once at spawn: the unit direction to the end point times MoveSpeed.
		NextVelocity = (EndTransform.position - transform.position).normalized * MoveSpeed;
		if (!Network.isClient)
		{
			RandomizeCars();

			StartCoroutine(WaitToActivate(DelayTime));
		}

		if (Network.isServer)
		{
			networkView.RPC("StartTrain", RPCMode.Others);
		}

		if (ChooChooSound != null)
		{
			gameObject.AddComponent<AudioSource>();
			audio.volume = 0.05f * Singleton<GlobalData>.Instance.SoundVolume;
			audio.loop = true;
			audio.clip = ChooChooSound;
			audio.minDistance = 4;
			audio.Play();
		}
	}

	public void RandomizeCars()
	{
		// Int Random.Range excludes the top, so adding 1 allows all cars; e.g. MinCars 2 with 4
		// cars gives 2 to 4.
		int numCars = Random.Range(MinCars, TrainCars.Length + 1);

		SetCars(numCars);

		if (Network.isServer)
		{
			networkView.RPC("SetCars", RPCMode.Others, numCars);
		}
	}

	[RPC]
	public void SetCars(int cars)
	{
		for (int i = 0; i < TrainCars.Length; i++)
		{
			// The first cars in array order are shown and the rest hidden.
			if (i < cars)
			{
				TrainCars[i].SetActive(true);
			}
			else
			{
				TrainCars[i].SetActive(false);
			}
		}
	}

	[RPC]
	public void StartTrain(NetworkMessageInfo info)
	{
		// Subtracts the seconds since the server sent the call, so clients depart close to the
		// server's time.
		StartCoroutine(WaitToActivate(DelayTime - System.Convert.ToSingle(Network.time - info.timestamp)));
	}

	public void SwitchDirections()
	{
		// Reverses the current velocity rather than recomputing it from MoveSpeed.
		NextVelocity = -rigidbody2D.velocity;
		float currentAngle = transform.eulerAngles.z;

		transform.rotation = Quaternion.Euler(0, 0, currentAngle + 180);
		if (!Network.isClient)
		{
			RandomizeCars();
		}

		StartCoroutine(WaitToActivate(DelayTime));
	}

	public void StopTrain()
	{
		StartCoroutine(SlowDown(2.0f));
	}

	public IEnumerator SlowDown(float timeTillStopped)
	{
		Vector2 startVelocity = rigidbody2D.velocity;
		float counter = 0;
		while (counter < timeTillStopped)
		{
			yield return null;
			counter += Time.deltaTime;
			// Linear fade to zero; e.g. with 2 s, the speed is half after one second.
			rigidbody2D.velocity = Vector2.Lerp(startVelocity, Vector2.zero, counter / timeTillStopped);
		}

		rigidbody2D.velocity = Vector2.zero;
	}

	public IEnumerator WaitToActivate(float time)
	{
		// Zero velocity also makes the train harmless while it waits, since it only deals damage
		// when moving.
		rigidbody2D.velocity = Vector3.zero;

		yield return new WaitForSeconds(time);

		rigidbody2D.velocity = NextVelocity;
		if (ChooChooSound != null)
		{
			// Refreshes the volume so changes to SoundVolume apply at each departure.
			audio.volume = 0.05f * Singleton<GlobalData>.Instance.SoundVolume;
		}
	}

	public void OnTriggerEnter2D(Collider2D other)
	{
		DestructibleObject hittingObject = other.GetComponent<DestructibleObject>();
		if (hittingObject != null && rigidbody2D.velocity != Vector2.zero)
		{
			hittingObject.DoDamage(this, AttackDamage);
		}
	}
}
