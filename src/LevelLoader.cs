/*
 * Loads GlobalData's CurrentLevel asynchronously and updates ProgressBar each frame, setting it to
 * 1 once loading is done.
 */
using UnityEngine;
using System.Collections;

public class LevelLoader : MonoBehaviour 
{
	public UISlider ProgressBar;

	public void Start()
	{
		StartCoroutine(LoadLevel(Singleton<GlobalData>.Instance.CurrentLevel));
	}

	public IEnumerator LoadLevel(string level)
	{
		AsyncOperation loadLevelAsync = Application.LoadLevelAsync(level);

		while(!loadLevelAsync.isDone)
		{
			ProgressBar.value = loadLevelAsync.progress;
			yield return null;
		}

		ProgressBar.value = 1;
	}

	public void OnEnable()
	{
		// In an offline game, time is paused while this loader is enabled, and OnDestroy restores
		// normal speed.
		if(!Network.isClient && !Network.isServer)
		{
			Time.timeScale = 0;
		}
	}
	
	public void OnDestroy()
	{
		Time.timeScale = 1;
	}
}
