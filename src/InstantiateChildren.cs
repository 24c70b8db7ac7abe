/*
 * Creates NumberToInstantiate copies of Prefab in Awake and parents them under this object.
 */
using UnityEngine;

public class InstantiateChildren : MonoBehaviour
{
	public GameObject Prefab;
	public int NumberToInstantiate = 1;

	public void Awake()
	{
		for(int i=0; i<NumberToInstantiate; i++)
		{
			GameObject instance = Instantiate(Prefab) as GameObject;
			// Local scale is saved before parenting and restored after, because setting the parent
			// changes local scale to keep the world scale.
			Vector3 scale = instance.transform.localScale;
			instance.transform.parent = transform;
			instance.transform.localScale = scale;
		}
	}
}
