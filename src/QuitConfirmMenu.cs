/*
 * Confirms quitting to the main menu: it ends any multiplayer session, names the main menu as the
 * next level and hands control to the level loader object.
 */
using UnityEngine;

public class QuitConfirmMenu : BackMenu {

    public InAppAd BannerAd;

    public void OnDestroy()
    {
        Time.timeScale = 1.0f;  
    }
    public void OnQuit()
    {
        if (Network.isServer || Network.isClient)
        {
            Network.RemoveRPCsInGroup(0);
            Network.RemoveRPCs(Network.player);
            Network.Disconnect(200);
        }

        Singleton<GlobalData>.Instance.CurrentLevel = "Main Menu";
        gameObject.SetActive(false);
        LevelLoader.SetActive(true);
 
    }
    public GameObject LevelLoader;
}
