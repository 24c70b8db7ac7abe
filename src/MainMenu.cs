/*
 * Main menu controller. On `Awake` it loads saved data and connects to Google Play the first time,
 * then chooses which menu to show: play menu after a disconnect, resume menu on later visits, or
 * this menu on the first visit. Its buttons start animated transitions to the sub-menus, and
 * multiplayer also starts the lobby and LAN search. Enabling the menu ends any network session.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {


    public BackMenu StatsMenu;
    public BackMenu CreditsMenu;
    public BackMenu PlayMenu;
    public BackMenu OptionsMenu;
    public BackMenu ResumeMenu;
    public UILabel ScrapLabel;

    public LANNetworkController LANController;
    
    public GameObject ConnectingScreen;

    public Transform RootTransform, TitleTransform;

	// Use this for initialization
	public void Awake ()
    {
        // Loading and the Google Play connection happen only while `GlobalData.StatsLoaded` is
        // false.
        if(GlobalData.StatsLoaded == false)
        {
             Singleton<GlobalData>.Instance.LoadData();
             GooglePlayConnection.instance.connect();
        }

        // The disconnect flag is consumed in `DisconnectedMenu`, so the play menu is shown once
        // per disconnect.
        if(GlobalData.GotDisconnected)
        {
            DisconnectedMenu();
        }
        else if(GlobalData.MenuLoaded)
        {
            Resume();
        }
        else
        { 
            GlobalData.MenuLoaded = true;
        }

        UpdateScrapLabel();
    }

    public void Start()
    {
        AdColony.Configure(
            "1.7",  // Arbitrary app version
            "YOUR_ADCOLONY_APP_ID",  // ADC app ID
            "YOUR_ADCOLONY_ZONE_ID"   // ADC ad zone ID
        );

    }
	
    public void OnEnable()
    {
        if(Network.isClient || Network.isServer)
        {
            // Ends any client or server session, with a 200 ms timeout.
            Network.Disconnect(200);
        }

        // Single player does not run in the background; `MultiplayerClicked` turns this back on.
        Application.runInBackground = false;
    }

    public void DisconnectedMenu()
    {
        GlobalData.GotDisconnected = false;
        gameObject.SetActive(false);
        PlayMenu.gameObject.SetActive(true);
    }

    public void DeleteData()
    {
        // Wipes every `PlayerPrefs` key, not only this game's stats.
        PlayerPrefs.DeleteAll();
    }

    public void Resume()
    {
        gameObject.SetActive(false);
        ResumeMenu.gameObject.SetActive(true);
    }

    public void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void SinglePlayerClicked()
    {
        // Each transition passes the target menu's root and title, then this menu's root and
        // title.
        MenuTransitionManager.instance.StartTransition(PlayMenu.RootTransform, RootTransform,
                                                       MenuTransitionType.FORWARD, PlayMenu.TitleTransform, TitleTransform);
        Application.runInBackground = false; 
    }

    public void MultiplayerClicked()
    {
        // The lobby is initialised and the LAN search started before the connecting screen
        // appears; that screen has no title transform, so null is passed.
        MultiplayerLobby.instance.InitLobby();
        LANController.StartSearching();

        MenuTransitionManager.instance.StartTransition(ConnectingScreen.transform, RootTransform,
                                                       MenuTransitionType.FORWARD, null, TitleTransform);
        Application.runInBackground = true; 
    }
    
    public void OnStatsMenu()
    {
        MenuTransitionManager.instance.StartTransition(StatsMenu.RootTransform, RootTransform,
                                                       MenuTransitionType.FORWARD, StatsMenu.TitleTransform, TitleTransform);
    }

    public void OnCreditsMenu()
    {
        MenuTransitionManager.instance.StartTransition(CreditsMenu.RootTransform, RootTransform,
                                                       MenuTransitionType.FORWARD, CreditsMenu.TitleTransform, TitleTransform);
    }

    public void OnOptionsMenu()
    {
        MenuTransitionManager.instance.StartTransition(OptionsMenu.RootTransform, RootTransform,
                                                       MenuTransitionType.FORWARD, OptionsMenu.TitleTransform, TitleTransform);
    }

    public void UpdateScrapLabel()
    {
        ScrapLabel.text = Singleton<GlobalData>.Instance.CurrentScrap.ToString();
    }
}
