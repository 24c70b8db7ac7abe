/*
 * Destroys its GameObject TimeUntilDestroyed seconds after Start, counted in scaled game time.
 */
using UnityEngine;
using System.Collections;

public class DestroyAfterTime : MonoBehaviour {
 
    public float TimeUntilDestroyed = 1.0f;
    
    public void Start()
    {
        StartCoroutine(WaitToDie());
    }

    public IEnumerator WaitToDie()
    {
        yield return new WaitForSeconds(TimeUntilDestroyed);
        Destroy(gameObject);
    }
	
}
