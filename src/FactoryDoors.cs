/*
 * Opens and closes doors by firing Animator triggers; with StartOpen set, the open trigger fires
 * in Awake.
 */
using UnityEngine;

public class FactoryDoors : MonoBehaviour {

	private Animator AnimationController;
	public bool StartOpen;

	public void Awake()
	{
		AnimationController = GetComponent<Animator>();

		if (StartOpen)
		{
			OpenDoors();
		}
	}

	public void OpenDoors()
	{
		AnimationController.SetTrigger("OpenDoors");
	}

	public void CloseDoors()
	{
		AnimationController.SetTrigger("CloseDoors");
	}
}
