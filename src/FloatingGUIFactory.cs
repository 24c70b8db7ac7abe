/*
 * Shows short messages ("+2 Health", "+1 Bolt") over a game object: a copy of FloatingTextPrefab
 * is placed on the UI at the object's screen point, carries the text (any drift or fade is the
 * prefab's own) and is destroyed after Lifetime seconds.
 */
using UnityEngine;

public class FloatingGUIFactory : MonoSingleton<FloatingGUIFactory>
{
	public GameObject FloatingTextPrefab;
	public Camera UICamera;
	public float Lifetime = 1.0f;

	public void CreateFloatingText(string text, GameObject target)
	{
		GameObject floatingText = Instantiate(FloatingTextPrefab) as GameObject;
		floatingText.transform.parent = transform;
		floatingText.transform.localScale = FloatingTextPrefab.transform.localScale;

		// World point to the UI camera's world point
		floatingText.transform.position = UICamera.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(target.transform.position));

		floatingText.GetComponentInChildren<UILabel>().text = text;
		floatingText.AddComponent<DestroyAfterTime>().TimeUntilDestroyed = Lifetime;
	}
}
