/*
 * HUD button for one of the player's two weapons. It shows name, icon and ammo, and marks
 * selection by scaling up and recoloring. When its ammo runs out it disables itself and drops the
 * HUD selection if it held it.
 */
using UnityEngine;

public class WeaponButton : MonoBehaviour {

    public UILabel NameLabel, AmmoLabel;
    public SpriteRenderer Icon;

    public Color SelectedColor, DeselectedColor;

    private UIButton Button;
    private Weapon RegisteredWeapon;
    public void Awake()
    {
        Button =  GetComponent<UIButton>();
        // The inspector value of `DeselectedColor` is replaced by the button's own default color.
        DeselectedColor = Button.defaultColor;
    }

    public void RegisterWeaponItem(Weapon weaponItem)
    {
		RegisteredWeapon = weaponItem;

        NameLabel.text = weaponItem.name;
        Icon.sprite = ((SpriteRenderer)weaponItem.renderer).sprite;
        // Icon size is 220 times the weapon's `UIScale`; for example, 0.5 gives 110.
        Icon.transform.localScale = new Vector3(220 * weaponItem.UIScale, 220 * weaponItem.UIScale, 220 * weaponItem.UIScale);
       
        RegisteredWeapon.Ammo.OnQuanitityChanged += SetAmmo;


        SetAmmo(RegisteredWeapon.Ammo.CurrentQuanity);
    }

    public void OnDestroy()
    {
        if(RegisteredWeapon != null)
        {
            RegisteredWeapon.Ammo.OnQuanitityChanged -= SetAmmo;
        }
    }

    public void Selected()
    {
        // Selection visuals change only while the button is enabled, so an empty weapon keeps its
        // reset look.
        if(Button.isEnabled)
        {
            transform.localScale = Vector3.one * 1.2f;
            Button.defaultColor = SelectedColor;
        }
    }

    public void Deselected()
    {
        if(Button.isEnabled)
        {
            transform.localScale =  Vector3.one;

            Button.defaultColor = DeselectedColor;
        }
    }

    public void SetAmmo(int quanity)
    {
        // An empty weapon resets to the deselected look and clears `Hud.SelectedButton` if this
        // button held it, so the next press in `OnWeaponButton` is not treated as a toggle-off.
        if(quanity <= 0)
        {
            quanity = 0;
            Button.isEnabled = false;
            AmmoLabel.text  = "Empty";
            transform.localScale =  Vector3.one;

            Button.defaultColor = DeselectedColor;

            if(Hud.instance.SelectedButton == this)
            {
                Hud.instance.SelectedButton = null;
            }
        }
        else
        {
            Button.isEnabled = true;
            AmmoLabel.text = "x" + quanity;
        }
    }
}
