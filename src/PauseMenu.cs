/*
 * Pause screen. Opening it hides the joysticks and freezes time only when no network session is
 * running, then shows the campaign objective or hides that help in other modes. Going back
 * restores the joysticks and the time scale. Destruction always resets the time scale to 1, so a
 * paused scene is not left frozen.
 */
using UnityEngine;

public class PauseMenu : BackMenu
{
	public QuitConfirmMenu QuitMenu;
	public OptionsMenu OptionsMenu;

	public GameObject JoySticks;
	
	public InAppAd BannerAd;

	public GameObject ObjectiveHelp;
	
	public UILabel ObjectiveText;

	public void OnEnable()
	{
		JoySticks.SetActive(false);
		
		if(!Network.isClient && !Network.isServer)
			Time.timeScale = 0.0f;

		if(Singleton<GlobalData>.Instance.LevelMode == LevelType.CAMPAGIN)
		{
			// With no current objective the label keeps its previous text.
			if(MonoSingleton<ObjectiveManager>.instance.CurrentObjective != null)
			{
				ObjectiveText.text = MonoSingleton<ObjectiveManager>.instance.CurrentObjective.ObjectiveText;
			}
		}
		else
		{
			ObjectiveHelp.SetActive(false);
		}

	}
	
	public override void OnBackClicked()
	{
		base.OnBackClicked();
		JoySticks.SetActive(true);
		if(!Network.isClient && !Network.isServer)
			Time.timeScale = 1.0f;
	}
	
	public void OnDestroy()
	{
		Time.timeScale = 1.0f;
	}
	
	public void OnQuitClicked()
	{
		this.gameObject.SetActive(false);
		QuitMenu.gameObject.SetActive(true);
	}
	
	public void OnOptionsClicked()
	{
		this.gameObject.SetActive(false);
		OptionsMenu.gameObject.SetActive(true);
	}
}
