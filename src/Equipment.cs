/*
 * Holds the player's chosen loadout names and one unlock bitmask per category, and keeps them in
 * PlayerPrefs. Load overwrites a field only when its key exists, so on a fresh install the default
 * values stay in place, and Save writes every field back under the same keys. Each unlock method
 * sets one bit in its category's mask.
 */
using UnityEngine;

public class Equipment
{
    public string PrimaryWeapon = "Softball Bat";
    public string Weapon1 = "Zomretta 9mm";
    public string Weapon2 = "Blunderbuss";
    public string SpecialItem = "Grenade";
    public string Hat = "None";
    /// <summary>
    /// Unlock masks are bitfields: 1 means bit 0 is set, and 3 means bits 0 and 1 are set.
    /// </summary>
    public int UnlockedPrimaryWeapons = 1;
    public int UnlockedSecondaryWeapons = 3;
    public int UnlockedSpecialItems = 1;
    public int UnlockedHats = 0;

    public void Load()
    {
        if (PlayerPrefs.HasKey("Primary"))
        {
            PrimaryWeapon = PlayerPrefs.GetString("Primary");
        }
        if (PlayerPrefs.HasKey("Weapon1"))
        {
            Weapon1 = PlayerPrefs.GetString("Weapon1");
        }
        if (PlayerPrefs.HasKey("Weapon2"))
        {
            Weapon2 = PlayerPrefs.GetString("Weapon2");
        }
        if (PlayerPrefs.HasKey("SpecialItem"))
        {
            SpecialItem = PlayerPrefs.GetString("SpecialItem");
        }
        if (PlayerPrefs.HasKey("Hat"))
        {
            Hat = PlayerPrefs.GetString("Hat");
        }
        if (PlayerPrefs.HasKey("UnlockedPrimaryWeapons"))
        {
            UnlockedPrimaryWeapons = PlayerPrefs.GetInt("UnlockedPrimaryWeapons");
        }
        if (PlayerPrefs.HasKey("UnlockedSecondaryWeapons"))
        {
            UnlockedSecondaryWeapons = PlayerPrefs.GetInt("UnlockedSecondaryWeapons");
        }
        if (PlayerPrefs.HasKey("UnlockedSpecialItems"))
        {
            UnlockedSpecialItems = PlayerPrefs.GetInt("UnlockedSpecialItems");
        }
        if (PlayerPrefs.HasKey("UnlockedHats"))
        {
            UnlockedHats = PlayerPrefs.GetInt("UnlockedHats");
        }
    }

    /// <summary>
    /// The index is masked to 0–31 so the shift stays within an int, so index 33 becomes 33 &amp;
    /// 31 = 1 and turns a mask of 1 into 3.
    /// </summary>
    public void UnlockPrimaryWeapon(int bitIndex)
    {
        UnlockedPrimaryWeapons |= 1 << (bitIndex & 0x1F);
    }

    public void UnlockSecondaryWeapon(int bitIndex)
    {
        UnlockedSecondaryWeapons |= 1 << (bitIndex & 0x1F);
    }

    public void UnlockSpecialItem(int bitIndex)
    {
        UnlockedSpecialItems |= 1 << (bitIndex & 0x1F);
    }

    public void UnlockHat(int bitIndex)
    {
        UnlockedHats |= 1 << (bitIndex & 0x1F);
    }

    /// <summary>
    /// The primary weapon uses the key "Primary" here and in Load, and renaming a key on only one
    /// side would lose the saved value.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetString("Primary", PrimaryWeapon);
        PlayerPrefs.SetString("Weapon1", Weapon1);
        PlayerPrefs.SetString("Weapon2", Weapon2);
        PlayerPrefs.SetString("SpecialItem", SpecialItem);
        PlayerPrefs.SetString("Hat", Hat);
        PlayerPrefs.SetInt("UnlockedPrimaryWeapons", UnlockedPrimaryWeapons);
        PlayerPrefs.SetInt("UnlockedSecondaryWeapons", UnlockedSecondaryWeapons);
        PlayerPrefs.SetInt("UnlockedSpecialItems", UnlockedSpecialItems);
        PlayerPrefs.SetInt("UnlockedHats", UnlockedHats);
    }
}
