/*
 * Puts this object's particle renderer on the sorting layer named by Layer in Awake.
 */
using UnityEngine;

public class ParticleSort : MonoBehaviour 
{
	
	public string Layer = "Above Player";
	
	public void Awake()
	{
		particleSystem.renderer.sortingLayerName = Layer;
	}
}
