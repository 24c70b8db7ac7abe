/*
 * Deactivates its GameObject TimeUntilDestroyed seconds after each enable; the timer starts over
 * every time the object is enabled again.
 */
using UnityEngine;
using System.Collections;

public class DisableAfterTime : MonoBehaviour
{

    public float TimeUntilDestroyed = 1.0f;

    public void OnEnable()
    {
        StartCoroutine(WaitToDie());
    }

    public IEnumerator WaitToDie()
    {
        yield return new WaitForSeconds(TimeUntilDestroyed);
        gameObject.SetActive(false);
    }

}
