/*
 * Two trigger zones for trains. One eases a train to a stop; the other turns it round and then
 * ignores contacts until the train has left. Both act only on colliders that carry a Train.
 */
using UnityEngine;
using System.Collections;

public class TrainStopTrigger : MonoBehaviour {
	public void OnTriggerEnter2D(Collider2D other)
	{
		Train train = other.GetComponent<Train>();
		if (train != null)
		{
			train.StopTrain();
		}
	}
}

public class TrainEndTrigger : MonoBehaviour {

	public void OnTriggerEnter2D(Collider2D other)
	{
		Train train = other.GetComponent<Train>();
		if (train != null)
		{
			train.SwitchDirections();
			StartCoroutine(DisableColliderForTime(train.DelayTime + 1.0f));
		}
	}

	public IEnumerator DisableColliderForTime(float time)
	{
		// Covers the train's wait plus one second, e.g. 16 s with DelayTime 15, so the turned
		// train cannot trigger it again before departing.
		collider2D.enabled = false;
		yield return new WaitForSeconds(time);
		collider2D.enabled = true;
	}
}
