using UnityEngine;

public class RendererSort : MonoBehaviour 
{
	public int LayerOrder;
	public string Layer = "Above Player";
	
	public void Awake()
	{
		// We apparently need to do this in Awake to *not* set everything 
		// to 0 because awake is first called before we have a chance to 
		// set the layer order in the inspector
		this.renderer.sortingLayerName = Layer;
		this.renderer.sortingOrder = LayerOrder;
	}
}
