/*
 * On screens with aspect 1.5 or narrower, such as 4:3, sets the NGUI root's manual height to 700.
 */
using UnityEngine;

public class CameraSizer : MonoBehaviour
{
	public void Awake()
	{
		var root = GetComponent<UIRoot>();
		var aspect = (float)Screen.width / (float)Screen.height;
		if (aspect <= 1.5f)
		{
			root.manualHeight = 700;
		}
	}
}
