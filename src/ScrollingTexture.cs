/*
 * Scrolls the material's main texture offset each frame at ScrollSpeed.
 */
using UnityEngine;

public class ScrollingTexture : MonoBehaviour 
{
	public Vector2 ScrollSpeed = new Vector2(0.5f, 0.5f);
	
	private Vector2 Offset = Vector2.zero;
	private Vector2 Scale = Vector2.one;
	
	
	public void Awake()
	{
		Scale = renderer.material.mainTextureScale;
	}

	void Update()
	{
		Offset += Time.deltaTime * ScrollSpeed;
		// Wrapping by the texture scale keeps the offset small; with scale 1, an offset of 1.2
		// becomes 0.2.
		Offset.x = Offset.x % Scale.x;
		Offset.y = Offset.y % Scale.y;

		renderer.material.mainTextureOffset = Offset;
	}
}
