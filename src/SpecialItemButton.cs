/*
 * Button for the player's special item. It shows the item's name, icon and ammo count, and it
 * disables itself whenever the ammo runs out.
 */
using UnityEngine;

public class SpecialItemButton : MonoBehaviour {
   
    public UILabel NameLabl, AmmoLabel;
    public SpriteRenderer Icon;

    private UIButton Button;
    private Weapon RegisteredWeapon;

    public void Awake()
    {
        // `SetAmmo` uses this reference, so `Awake` must run before an item is registered.
        Button =  GetComponent<UIButton>();
    }

    public void RegisterWeaponItem(Weapon weaponItem)
    {
        NameLabl.text = weaponItem.name;
        RegisteredWeapon = weaponItem;
        // `SetAmmo` is subscribed and then called right away, so the label matches the current
        // ammo before any change event fires.
        RegisteredWeapon.Ammo.OnQuanitityChanged += SetAmmo;

        // The weapon's renderer must be a `SpriteRenderer`, or the cast throws.
        Icon.sprite = ((SpriteRenderer)weaponItem.renderer).sprite;


        SetAmmo(RegisteredWeapon.Ammo.CurrentQuanity);
    }

    public void OnDestroy()
    {
        if(RegisteredWeapon != null)
        {
            RegisteredWeapon.Ammo.OnQuanitityChanged -= SetAmmo;
        }
    }

    public void SetAmmo(int quanity)
    {
        // Zero or negative ammo shows "Empty" and disables the button; otherwise the label reads
        // like "x3".
        if(quanity <= 0)
        {
            quanity = 0;
            Button.isEnabled = false;
            AmmoLabel.text  = "Empty";
        }
        else
        {
            Button.isEnabled = true;
            AmmoLabel.text = "x" + quanity;
        }
    }
}
