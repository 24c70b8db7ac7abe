/*
 * Shows the four chosen weapons by looking up each name in its data list and passing the found
 * data to the matching panel item.
 */
using UnityEngine;

public class WeaponPanel : MonoBehaviour
{
    public WeaponSelectDataList PrimaryWeapons;
    public WeaponSelectDataList SecondaryWeapons;
    public WeaponSelectDataList SpecialWeapons;

    public WeaponPanelItem Primary;
    public WeaponPanelItem Weapon1;
    public WeaponPanelItem Weapon2;
    public WeaponPanelItem SpecialItem;

    public void InitPanel(string primary, string weapon1, string weapon2, string special)
    {
        Primary.SetButton(PrimaryWeapons.FindWeaponData(primary));
        // Both middle slots search the same SecondaryWeapons list.
        Weapon1.SetButton(SecondaryWeapons.FindWeaponData(weapon1));
        Weapon2.SetButton(SecondaryWeapons.FindWeaponData(weapon2));
        SpecialItem.SetButton(SpecialWeapons.FindWeaponData(special));
    }
}
