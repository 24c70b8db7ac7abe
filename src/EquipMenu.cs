/*
 * Loadout screen. On wake it marks which items are unlocked from the saved Equipment bit masks and
 * puts each equipped item on its slot button. Choosing a slot remembers that button and its data
 * list and fills the shared select panel. WeaponInfoPanel then calls SwapWeapon or BuyWeapon,
 * which write the new choice or unlock into GlobalData and save it.
 */
using UnityEngine;

public class EquipMenu : BackMenu
{
	public MainMenu MainMenu;

	public WeaponSelectPanel SelectPanel;

	public WeaponSelectDataList PrimaryWeapons;
	public WeaponSelectDataList SecondaryWeapons;
	public WeaponSelectDataList SpecialItems;

	public WeaponSelectButton PrimaryWeaponButton;
	public WeaponSelectButton SecondaryWeapon1Button;
	public WeaponSelectButton SecondaryWeapon2Button;
	public WeaponSelectButton SpecialItemButton;

	public UIScrollView WeaponScroll;
	public UIPanel ScrollPanel;

	/// <summary>
	/// The slot handlers set these two fields together, and both stay null until one of them runs.
	/// SwapWeapon and BuyWeapon rely on them.
	/// </summary>
	private WeaponSelectButton CurrentButtonPressed;
	private WeaponSelectDataList CurrentListSelected;
	
	public void Awake()
	{
		Equipment playerEquipment = Singleton<GlobalData>.Instance.PlayerEquipment;

		// Unlock flags are set before the buttons are equipped, because InitButton draws locked
		// items differently.
		PrimaryWeapons.InitUnlockedWeapons(playerEquipment.UnlockedPrimaryWeapons);
		SecondaryWeapons.InitUnlockedWeapons(playerEquipment.UnlockedSecondaryWeapons);
		SpecialItems.InitUnlockedWeapons(playerEquipment.UnlockedSpecialItems);

		// Each slot looks up its saved item by name in the matching list.
		PrimaryWeaponButton.Equip(PrimaryWeapons.FindWeaponData(playerEquipment.PrimaryWeapon));
		SecondaryWeapon1Button.Equip(SecondaryWeapons.FindWeaponData(playerEquipment.Weapon1));
		SecondaryWeapon2Button.Equip(SecondaryWeapons.FindWeaponData(playerEquipment.Weapon2));
		SpecialItemButton.Equip(SpecialItems.FindWeaponData(playerEquipment.SpecialItem));
	}

	public void OnEnable()
	{
		UpdateScrapLabel();
	}

	public void UpdateScrapLabel()
	{
		MainMenu.UpdateScrapLabel();
	}

	public void OnEquippedPrimaryButtonSelected()
	{
		// Only one slot button is highlighted at a time, so the previous one is cleared first.
		if (CurrentButtonPressed != null)
		{
			CurrentButtonPressed.DeselectButton();
		}

		CurrentButtonPressed = PrimaryWeaponButton;
		CurrentListSelected = PrimaryWeapons;

		CurrentButtonPressed.SelectButton();
		SelectPanel.InitSelectWeapons(PrimaryWeapons);
		WeaponScroll.ResetPosition();
	}

	public void OnEquippedSecondary1ButtonSelected()
	{
		if (CurrentButtonPressed != null)
		{
			CurrentButtonPressed.DeselectButton();
		}

		CurrentButtonPressed = SecondaryWeapon1Button;
		CurrentListSelected = SecondaryWeapons;

		CurrentButtonPressed.SelectButton();
		// Both secondary slots share the SecondaryWeapons list, so an item equipped in either slot
		// shows as disabled in the panel.
		SelectPanel.InitSelectWeapons(SecondaryWeapons);
		WeaponScroll.ResetPosition();
	}

	public void OnEquippedSecondary2ButtonSelected()
	{
		if (CurrentButtonPressed != null)
		{
			CurrentButtonPressed.DeselectButton();
		}

		CurrentButtonPressed = SecondaryWeapon2Button;
		CurrentListSelected = SecondaryWeapons;

		CurrentButtonPressed.SelectButton();
		SelectPanel.InitSelectWeapons(SecondaryWeapons);
		WeaponScroll.ResetPosition();
	}

	public void OnEquippedSpecialButtonSelected()
	{
		if (CurrentButtonPressed != null)
		{
			CurrentButtonPressed.DeselectButton();
		}

		CurrentButtonPressed = SpecialItemButton;
		CurrentListSelected = SpecialItems;

		CurrentButtonPressed.SelectButton();
		SelectPanel.InitSelectWeapons(SpecialItems);
		WeaponScroll.ResetPosition();

	}

	public void SwapWeapon(WeaponSelectData newWeapon)
	{
		// The old item loses its Equipped flag before the new one takes the slot. The panel is
		// then rebuilt so its enabled buttons match the new flags.
		CurrentButtonPressed.WeaponData.Equipped = false;
		CurrentButtonPressed.WeaponData = newWeapon;
		CurrentButtonPressed.Equip(newWeapon);
		SelectPanel.InitSelectWeapons(CurrentListSelected);
		// The current button identifies the slot. The item is stored by its prefab name, which is
		// the key Awake reads back.
		if (CurrentButtonPressed == PrimaryWeaponButton)
		{
			Singleton<GlobalData>.Instance.PlayerEquipment.PrimaryWeapon = newWeapon.GetName();
		}
		else if (CurrentButtonPressed == SecondaryWeapon1Button)
		{
			Singleton<GlobalData>.Instance.PlayerEquipment.Weapon1 = newWeapon.GetName();
		}
		else if (CurrentButtonPressed == SecondaryWeapon2Button)
		{
			Singleton<GlobalData>.Instance.PlayerEquipment.Weapon2 = newWeapon.GetName();
		}
		else if (CurrentButtonPressed == SpecialItemButton)
		{
			Singleton<GlobalData>.Instance.PlayerEquipment.SpecialItem = newWeapon.GetName();
		}
		Singleton<GlobalData>.Instance.SaveEquipment();
	}

	public void BuyWeapon(WeaponSelectData newWeapon)
	{
		// The Equipment unlock methods receive the item's position in the current list.
		// InitUnlockedWeapons maps bit i of the saved masks to that same position.
		int newWeaponIndex = CurrentListSelected.GetIndexOf(newWeapon);
		// Scrap is unsigned, so this subtraction relies on the caller having checked CurrentScrap
		// >= Cost, as WeaponInfoPanel does.
		Singleton<GlobalData>.Instance.CurrentScrap -= (uint)newWeapon.Cost;
		MainMenu.UpdateScrapLabel();

		if (CurrentListSelected == PrimaryWeapons)
		{
			Singleton<GlobalData>.Instance.PlayerEquipment.UnlockPrimaryWeapon(newWeaponIndex);
		}
		else if (CurrentListSelected == SecondaryWeapons)
		{
			Singleton<GlobalData>.Instance.PlayerEquipment.UnlockSecondaryWeapon(newWeaponIndex);
		}
		else if (CurrentListSelected == SpecialItems)
		{
			Singleton<GlobalData>.Instance.PlayerEquipment.UnlockSpecialItem(newWeaponIndex);
		}
		Singleton<GlobalData>.Instance.SaveEquipment();

		// The armory achievement is only incremented while Google Play is connected.
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			Singletone<GooglePlayManager>.instance.incrementAchievement("achievement_armory", 1);
		}
	}

	public void OnDisconnectedFromServer(NetworkDisconnection info)
	{
		gameObject.SetActive(false);
	}
}
