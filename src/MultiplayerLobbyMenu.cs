/*
 * Lobby screen. On enable it picks host or client controls and the back target, then draws one
 * WeaponPanel per lobby player along with the lobby level's details. Update redraws whenever the
 * lobby's Dirty flag is set and then clears it, so lobby changes show up on the next frame while
 * this screen is active. The host's start button is enabled only when every entry is ready.
 * Clients toggle their own ready flag, which is reset to false when the screen is disabled.
 */
using UnityEngine;

public class MultiplayerLobbyMenu : BackMenu
{
	public BackMenu LevelSelect;
	public BackMenu PlayMenu;
	public UIButton StartButton;
	public UILabel StartText;
	
	public UILabel LevelName;
	public UILabel NeededKills;
	public UILabel LevelMode;
	public UILabel Description;
	public UIProgressBar ProgressBar;
	public SpriteRenderer LevelSprite;
	public ToggleButton Toggle;

	public WeaponPanel[] WeaponPanels = new WeaponPanel[4];

	private MultiplayerLobby Lobby;
	public LevelDataList Levels;
	public ModeMenu ModeMenu;

	public void InitLevelData(LevelData data)
	{
		// Null data leaves the labels and SelectedLevelData unchanged.
		if(data == null)
			return;

		LevelName.text = data.LevelName;
		NeededKills.text = data.ZombieKills.ToString() + " of " + data.UnlockData.NeededKills.ToString();
		Description.text = data.LevelDescription;
		
		if(Singleton<GlobalData>.Instance.LevelMode == LevelType.CAMPAGIN)
		{
			LevelMode.text = "Campagin";
		
		}
		else
		{
			LevelMode.text = "Survival";
		}
		
		// The float casts avoid integer division, and the cap keeps the bar full: 150 kills of 100
		// needed gives 1.5, which is shown as 1.
		float progress = (float)data.ZombieKills / (float)data.UnlockData.NeededKills;
		if(progress >= 1.0f)
		{
			progress = 1.0f;
		}
		
		ProgressBar.value = progress;
		
		Singleton<GlobalData>.Instance.SelectedLevelData = data;
	}

	public void OnEnable()
	{

		Lobby = MonoSingleton<MultiplayerLobby>.instance;
		
		ResetPlayerPanels();
		
		if(Network.isClient)
		{
			StartButton.gameObject.SetActive(false);
			Toggle.gameObject.SetActive(true);

			// Back leads to PlayMenu for a client and to the level select for the host.
			PreviousMenu = this.PlayMenu.gameObject;
		}
		else 
		{
			Toggle.gameObject.SetActive(false);
			StartButton.gameObject.SetActive(true);

			PreviousMenu = this.LevelSelect.gameObject;
		}
	}

	public void OnDisable()
	{
		Toggle.State = false;
		// Leaving the screen unreadies this player and tells the others.
		Lobby.SetPlayerReady(Toggle.State);
	}

	public void ResetPlayerPanels()
	{
		// All panels are hidden first, then one is reshown per player in PlayerList order.
		foreach(WeaponPanel panel in WeaponPanels)
			panel.gameObject.SetActive(false);

		// Auto Update self
		if(Network.isServer)
		{
			// The host's own entry is forced ready on each redraw, so only clients can hold up the
			// start.
			Lobby.LobbyData[Network.player].Ready = true;
		}
		
		bool canStart = true;
		
		for(int i = 0; i < Lobby.PlayerList.Count; ++i)
		{		
			PlayerLobbyData data = Lobby.GetLobbyDataByIndex(i);
			WeaponPanels[i].InitPanel(data.PrimaryWeapon, data.SecondaryWeapon1, data.SecondaryWeapon2, data.SpecialItem);

			WeaponPanels[i].gameObject.SetActive(true);
			
			AppearancePreview preview = WeaponPanels[i].GetComponent<AppearancePreview>();

			if(preview != null)
			{
				preview.SetHat(data.Hat);
			}
		

			if(data.Ready == false)
			{
				canStart = false;
			}
		}

		
		// If anybody isn't ready, you can't start
		if(Network.isServer)
		{	
			if(canStart)
			{
				this.StartText.text = "Start Game!";
				this.StartButton.isEnabled = true;
			}
			else
			{
				this.StartText.text = "Waiting For Players";
				this.StartButton.isEnabled = false;
			}
		}
		
		if(Singleton<GlobalData>.Instance.LevelMode == LevelType.CAMPAGIN)
		{
			Levels = this.ModeMenu.CampaginLevels;
		}
		else
			Levels = this.ModeMenu.SurvivalLevels;

		
		// The level is found by the lobby's LevelName in the list for the current mode.
		InitLevelData(Levels.GetLevelDataByName(Lobby.LevelName));
	}



	public override void Update()
	{
		if(Lobby.Dirty)
		{
			ResetPlayerPanels();
			Lobby.Dirty = false;
		}
	}
	
	public void StartMultiplayerGame()
	{
		Lobby.BeingGame();
	}
	
	public void OnReadyClicked()
	{
		Lobby.SetPlayerReady(Toggle.State);
	}

	public void OnDisconnectedFromServer(NetworkDisconnection info)
	{
		this.gameObject.SetActive(false);
	}
}
