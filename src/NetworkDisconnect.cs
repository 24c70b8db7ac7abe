/*
 * Menu reactions to connection events. On disconnect it hides one set of objects, shows another
 * set at the transition manager's Middle anchor and hides the connecting screen. On connecting or
 * hosting it cancels any running slide and moves from the connecting screen to PlayMenu.
 */
using UnityEngine;

public class NetworkDisconnect : MonoBehaviour 
{
	public BackMenu PlayMenu;

	public GameObject[] ActiveOnDisconnect;
	public GameObject[] DeactiveOnDisconnect;
	public GameObject ConnectingScreen;

	
	public void OnDisconnectedFromServer(NetworkDisconnection info)
	{
		foreach(GameObject g in DeactiveOnDisconnect)
		{
			g.SetActive(false);
		}
		
		foreach(GameObject g in ActiveOnDisconnect)
		{
			g.SetActive(true);
			g.transform.position = MonoSingleton<MenuTransitionManager>.instance.Middle.transform.position;
		}
		
		ConnectingScreen.SetActive(false);
	}
	
	public void OnConnectedToServer()
	{
		// ResetTransition comes first because StartTransition ignores calls while a slide is still
		// running.
		MonoSingleton<MenuTransitionManager>.instance.ResetTransition();
		MonoSingleton<MenuTransitionManager>.instance.StartTransition(PlayMenu.RootTransform, ConnectingScreen.transform, MenuTransitionType.FORWARD, PlayMenu.TitleTransform);
	}
	
	public void OnServerInitialized()
	{
		MonoSingleton<MenuTransitionManager>.instance.ResetTransition();
		MonoSingleton<MenuTransitionManager>.instance.StartTransition(PlayMenu.RootTransform, ConnectingScreen.transform, MenuTransitionType.FORWARD, PlayMenu.TitleTransform);
	}
}
