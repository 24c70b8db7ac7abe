// The start: does Unity's part for the game's first scene and no more. It points the save folder at the folder
// it is given (or ./save), loads the main menu scene, steps a few frames and prints what the menu shows.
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

		Host.RegisterScene(MainMenuScene.Name, delegate { MainMenuScene.Build(); });
		Application.LoadLevel(MainMenuScene.Name);
		Host.Step(5);

		MainMenu menu = (MainMenu)UnityEngine.Object.FindObjectOfType(typeof(MainMenu));
		Console.WriteLine("Save folder: " + folder);
		Console.WriteLine("Scene: " + Application.loadedLevelName);
		Console.WriteLine("Main menu scrap: " + menu.ScrapLabel.text);
		return 0;
	}
}
