// The start: does Unity's part for the game and no more. It points the save folder at the folder it is given (or
// ./save), registers the prefabs and every scene the game loads (the main menu under both names the game uses, a
// level scene under each level name of the menu's lists), loads the main menu, steps a few frames and prints what
// the menu shows.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string folder = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
		Directory.CreateDirectory(folder);
		Application.persistentDataPath = folder;

		Register();
		Application.LoadLevel(MainMenuScene.Name);
		Host.Step(5);

		MainMenu menu = (MainMenu)UnityEngine.Object.FindObjectOfType(typeof(MainMenu));
		Console.WriteLine("Save folder: " + folder);
		Console.WriteLine("Scene: " + Application.loadedLevelName);
		Console.WriteLine("Main menu scrap: " + menu.ScrapLabel.text);
		return 0;
	}

	public static void Register()
	{
		LevelScene.RegisterPrefabs();
		Host.RegisterScene(MainMenuScene.Name, delegate { MainMenuScene.Build(); });
		Host.RegisterScene("Main Menu", delegate { MainMenuScene.Build(); });
		for (int i = 1; i <= MainMenuScene.SurvivalLevels; i++)
		{
			RegisterLevel("Survival" + i);
		}
		for (int i = 1; i <= MainMenuScene.CampaignLevels; i++)
		{
			RegisterLevel("Campaign" + i);
		}
	}

	static void RegisterLevel(string name)
	{
		Host.RegisterScene(name, delegate { LevelScene.Build(name); });
	}
}
