/*
 * Pins a UI element to a fixed world point: in LateUpdate, it maps that point through the main
 * camera's viewport into the UI camera's world space.
 */
using UnityEngine;

public class TutorialText : MonoBehaviour 
{
	public Camera MainCamera;
	public Camera UICamera;

	private Vector3 Position;

	public void Awake()
	{
		Position = this.transform.position;
	}

	public void LateUpdate ()
	{
		this.transform.position = MainCamera.WorldToViewportPoint(Position);
		this.transform.position = UICamera.ViewportToWorldPoint(this.transform.position);
	}
}
