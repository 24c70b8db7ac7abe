// The host's part for the game's first scene: in Unity the editor's scene file joins these objects; here the
// builder creates them from the project's own classes with the fields the scene sets.
using UnityEngine;

public static class MainMenuScene
{
	public const string Name = "MainMenu";

	public static GameObject Build()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 5;

		GameObject managers = new GameObject("Managers");
		managers.SetActive(false);
		managers.AddComponent<AudioSource>();
		managers.AddComponent<AudioManager>();
		MenuTransitionManager transitions = managers.AddComponent<MenuTransitionManager>();
		transitions.InStart = Point("InStart", 20, 0);
		transitions.Middle = Point("Middle", 0, 0);
		transitions.OutEnd = Point("OutEnd", -20, 0);
		transitions.InStart2 = Point("InStart2", 20, 4);
		transitions.Middle2 = Point("Middle2", 0, 4);
		transitions.OutEnd2 = Point("OutEnd2", -20, 4);

		GameObject music = new GameObject("Music");
		music.SetActive(false);
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicController>().MainClip = new AudioClip();

		GameObject menuObject = new GameObject("MainMenu");
		menuObject.SetActive(false);
		MainMenu menu = menuObject.AddComponent<MainMenu>();
		menu.RootTransform = menuObject.transform;
		menu.TitleTransform = Title("MainTitle");
		menu.TitleTransform.parent.gameObject.SetActive(true);
		menu.ScrapLabel = new GameObject("ScrapLabel").AddComponent<UILabel>();
		menu.ScrapLabel.transform.parent = menuObject.transform;
		menu.PlayMenu = Menu<BackMenu>("PlayMenu", menuObject);
		menu.StatsMenu = Menu<BackMenu>("StatsMenu", menuObject);
		menu.CreditsMenu = Menu<BackMenu>("CreditsMenu", menuObject);
		menu.OptionsMenu = Menu<BackMenu>("OptionsMenu", menuObject);
		menu.ResumeMenu = menu.PlayMenu;
		menu.ConnectingScreen = new GameObject("ConnectingScreen");
		menu.ConnectingScreen.SetActive(false);

		managers.SetActive(true);
		music.SetActive(true);
		menuObject.SetActive(true);
		return menuObject;
	}

	public static T Menu<T>(string name, GameObject previous) where T : BackMenu
	{
		GameObject root = new GameObject(name);
		root.SetActive(false);
		T menu = root.AddComponent<T>();
		menu.RootTransform = root.transform;
		menu.TitleTransform = Title(name + "Title");
		menu.PreviousMenu = previous;
		return menu;
	}

	static Transform Title(string name)
	{
		GameObject holder = new GameObject(name + "Holder");
		holder.SetActive(false);
		GameObject title = new GameObject(name);
		title.transform.parent = holder.transform;
		return title.transform;
	}

	static Transform Point(string name, float x, float y)
	{
		GameObject point = new GameObject(name);
		point.transform.position = new Vector3(x, y, 0);
		return point.transform;
	}
}
