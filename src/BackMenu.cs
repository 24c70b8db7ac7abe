/*
 * Base class for menus that go back to a previous menu when Back is clicked or Escape is pressed.
 * It goes back either through an animated transition or by swapping which object is active.
 */
using UnityEngine;

public class BackMenu : MonoBehaviour
{
	public bool Transition = true;
	public GameObject PreviousMenu;
	public Transform RootTransform;
	public Transform TitleTransform;

	public virtual void OnBackClicked()
	{
		if (Transition)
		{
			BackMenu menu = PreviousMenu.GetComponent<BackMenu>();
			if (menu == null)
			{
				MainMenu mainMenu = PreviousMenu.GetComponent<MainMenu>();
				if (mainMenu == null)
				{
					MonoSingleton<MenuTransitionManager>.instance.StartTransition(PreviousMenu.transform, RootTransform, MenuTransitionType.BACKWARD, PreviousMenu.transform, TitleTransform);
				}
					else
				{
					MonoSingleton<MenuTransitionManager>.instance.StartTransition(mainMenu.RootTransform, RootTransform, MenuTransitionType.BACKWARD, mainMenu.TitleTransform, TitleTransform);
				}
			}
			else
			{
				MonoSingleton<MenuTransitionManager>.instance.StartTransition(menu.RootTransform, RootTransform, MenuTransitionType.BACKWARD, menu.TitleTransform, TitleTransform);
			}
		}
		else
		{
			gameObject.SetActive(false);
			PreviousMenu.SetActive(true);
		}
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnBackClicked();
		}
	}
}
