/*
 * Drives the in-game HUD as a singleton. `RegisterCharacter` binds it to the local player: camera,
 * input, health pellets and the weapon and special-item buttons. `RegisterObjective` and
 * `UnRegisterObjective` hook one objective at a time into the icon, value label and arrow. On the
 * server, objective icon, value and text changes are also passed to `PlayerManager`. The HUD hides
 * itself when it opens the pause or retry screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hud : MonoSingleton<Hud>
{
    public InputController InputController;
    
    public HUDPelletBar HealthPelletBar;

    public UILabel ObjectiveValue;
    public UILabel StaticObjectiveText;
    public DropDownBar ObjectiveText;
    public UI2DSprite ObjectiveIcon;
    public GameObject ObjectiveTextBG;

    public ObjectiveArrow ObjectiveArrow;

    public WeaponButton[] WeaponButtons;
    public WeaponButton SelectedButton {get; set;}
    public SpecialItemButton SpecialButton;
    public Player HUDPlayer {get; set;}

    public RetryScreen RetryScreen;
    public PauseMenu PauseScreen;

    public GameObject DamageOverlay;
    public GameObject WeaponPanel;

    /// <summary>
    /// Indexed by the int value of `ObjectiveImageType`, so entries must follow the enum's order.
    /// </summary>
    public List<ObjectiveImage> Images = new List<ObjectiveImage>();

    public AudioClip HUDButtonSound, ObjectiveSound;

    /// <summary>
    /// Step per call for `AnimateBar`, in progress-bar units (0 to 1).
    /// </summary>
    private float BarChangeSpeed = 0.075f;

    public void Start()
    {
        // Survival mode shows a fixed banner, while clients in other modes start with the
        // objective value box hidden.
        if(Singleton<GlobalData>.Instance.LevelMode == LevelType.SURVIVAL)
        {
            ShowObjectiveText("SURVIVE!!!");
        }
        else if(Network.isClient)
        {
            HideObjectiveValueText();
        }
    }

    public void HideObjectiveValueText()
    {
        ObjectiveTextBG.gameObject.SetActive(false);
    }

    public void RegisterObjective(Objective objective)
    {
        // Only one handler is added per call; `UnRegisterObjective` must receive the same
        // objective to remove it.
        objective.OnObjectiveUpdated += UpdateObjectiveValue;
        SetObjectiveSprite(objective.ImageType);

        // Only these three objective types have a world object for the arrow to point at.
        if(objective is PlayersTriggerObjectve || objective is ObjectTriggerObjective ||  objective is BossObjective)
        {
            ObjectiveArrow.SetTarget(objective.gameObject);
            ObjectiveArrow.gameObject.SetActive(true);

        }
        
    }

    public void SetObjectiveSprite(ObjectiveImageType type)
    {
        // Assigned before the null check so that an entry with no image clears the icon.
        ObjectiveIcon.sprite2D = Images[(int) type].Image;

        if(ObjectiveIcon.sprite2D != null)
        {
            // Sizes the widget to the sprite's texture rect, then applies the entry's uniform
            // scale.
            ObjectiveIcon.width = (int) ObjectiveIcon.sprite2D.textureRect.width;
            ObjectiveIcon.height = (int) ObjectiveIcon.sprite2D.textureRect.height;
            var scale = Images[(int) type].Scale;
            ObjectiveIcon.transform.localScale = new Vector3(scale,scale,scale);
        }

        // The server sends only the enum index, which refers to the same `Images` order.
        if(Network.isServer)
        {
            PlayerManager.instance.UpdateObjectiveImage((int) type);
        }

      
    }

    public void UnRegisterObjective(Objective objective)
    {
        // Clears the icon, arrow and value box so the next objective starts from an empty HUD.
        objective.OnObjectiveUpdated -= UpdateObjectiveValue;

        ObjectiveIcon.sprite2D = null;
        ObjectiveArrow.gameObject.SetActive(false);
        HideObjectiveValueText();
    }   

    public void SetObjectiveSprite(string sprite, Vector3 scale)
    {
        ObjectiveIcon.name = sprite;
        ObjectiveIcon.width =  (int) ObjectiveIcon.sprite2D.textureRect.width;
        ObjectiveIcon.height =  (int) ObjectiveIcon.sprite2D.textureRect.height;
        ObjectiveIcon.transform.localScale = scale;
    }

    public void ShowObjectiveValueText()
    {
        ObjectiveTextBG.gameObject.SetActive(true);
    }

    public void UpdateObjectiveValue(string newText)
    {
        ObjectiveValue.text = newText;

        // Value and banner updates are shown locally first; the server then also hands them to
        // `PlayerManager`.
        if(Network.isServer)
        {
            PlayerManager.instance.UpdateObjectiveValue(newText);
        }
    }

    public void ShowObjectiveText(string text)
    {
       ObjectiveText.ShowText(text);

        if(Network.isServer)
        {
            PlayerManager.instance.ShowObjectiveText(text);
        }
    }

    public void FinishObjectiveText()
    {
        ObjectiveText.HideText();
    }

    public void RegisterCharacter(Player hudPlayer)
    {
        // Snaps the camera straight onto the player through its constraint calculation rather than
        // waiting for it to follow.
        CameraController cameraController = Camera.main.GetComponent<CameraController>();
        cameraController.Target = hudPlayer.gameObject;
        cameraController.transform.position = cameraController.CalaculateConstrainedPositions(hudPlayer.transform.position);
        hudPlayer.InputController = InputController;
        HUDPlayer =  hudPlayer;

        // The pellet bar is sized from max health before subscribing, so the first `SetHealth`
        // call fits the bar.
        HealthPelletBar.Init(HUDPlayer.Health.MaxValue);

        HUDPlayer.Health.OnVitalChanged += SetHealth;
        
        // Expects the player to have at least two weapons; slot 0 and slot 1 map to the two HUD
        // buttons.
        WeaponButtons[0].RegisterWeaponItem(hudPlayer.Weapons[0]);
        WeaponButtons[1].RegisterWeaponItem(hudPlayer.Weapons[1]);
        SpecialButton.RegisterWeaponItem(hudPlayer.SpecialItem);

        ObjectiveArrow.SetOwner(hudPlayer.gameObject);
    }

    public void OnWeaponButton1()
    {
        OnWeaponButton(0);
        AudioManager.instance.PlayClip(HUDButtonSound, 0.25f);
    }

    public void OnWeaponButton2()
    {
        OnWeaponButton(1);
        AudioManager.instance.PlayClip(HUDButtonSound, 0.25f);
    }

    public void OnSpecialItem()
    {
        HUDPlayer.UseSpecialItem(HUDPlayer.transform.rotation);
        AudioManager.instance.PlayClip(HUDButtonSound, 0.25f);
    }

    public void OnWeaponButton(int index)
    {
        // Pressing a button whose weapon has no ammo does nothing.
        Weapon weapon = HUDPlayer.Weapons[index];

        if(weapon.Ammo.HasItem())
        {
            HUDPlayer.SwitchWeapon(index);

            if(SelectedButton != null)
            {
                SelectedButton.Deselected();
            }

            // Pressing the selected button again toggles it off. For example, pressing button 1
            // twice switches to weapon 0, deselects it, clears the selection and falls back to the
            // pistol.
            if(SelectedButton == WeaponButtons[index])
            {
                SelectedButton = null;
                HUDPlayer.SwtichToPistol();
            }
            else
            {
                SelectedButton = WeaponButtons[index];
                SelectedButton.Selected();
            }
        }
    }

    public void OnDestroy()
    {
        // Unsubscribes only if a player was ever registered.
        if(HUDPlayer != null)
        {
            HUDPlayer.Health.OnVitalChanged -= SetHealth;
        }
    }

    public void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            OnPauseButton();
        }
    }
    
    public void SetHealth(int healthValue)
    {
        // Compared with the bar's old value, so only a drop counts as damage. The overlay is
        // switched off first so that reactivating it restarts it even if it is still active from a
        // previous hit.
        if(healthValue < HealthPelletBar.Value)
        {
            DamageOverlay.SetActive(false);
            DamageOverlay.SetActive(true);
        }

        HealthPelletBar.Value = healthValue;
    }

    public void ShowRetry(bool alive)
    {
        gameObject.SetActive(false);
        // The HUD is hidden before the retry screen is filled with the player's metrics and
        // survival time.
        RetryScreen.InitRetryScreen(HUDPlayer.Metrics, HUDPlayer.TimeAlive,alive);
        RetryScreen.gameObject.SetActive(true);
    }

    public void CompletedLevel()
    {
        // The player is told the level is complete before the retry screen opens in its "alive"
        // state.
        HUDPlayer.CompleteLevel();
        ShowRetry(true);
    }

    public void OnPauseButton()
    {
        gameObject.SetActive(false);
        PauseScreen.gameObject.SetActive(true);
    }

    public void SetKillValue(int score)
    {
        ObjectiveValue.text = score.ToString();
    }

    public void OnApplicationFocus(bool focus)
    {
        // Pauses automatically on focus loss only in offline play, when the HUD is visible and
        // there is neither a client nor a server connection.
        if(!focus && gameObject.activeSelf && !Network.isClient && !Network.isServer)
        {
            OnPauseButton();
        }
    }

    /// <summary>
    /// Moves the bar one `BarChangeSpeed` step toward the target and snaps when within one step.
    /// For example, 0.5 toward 0.3 goes 0.425, 0.35, then snaps to 0.3.
    /// </summary>
    private void AnimateBar(UIProgressBar bar, float target)
    {
         if(Mathf.Abs(bar.value - target) < BarChangeSpeed)
        {
             bar.value = target;
        }
        else if( target < bar.value)
        {
            bar.value -= BarChangeSpeed;
        }
        else
        {
            bar.value += BarChangeSpeed;
        }
    }
}
