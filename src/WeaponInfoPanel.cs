/*
 * Singleton detail panel for the last weapon clicked. It shows the weapon's text and sets the
 * action button to EQUIP, BUY or GET MORE SCRAP. Pressing the button equips the item through
 * EquipMenu, buys it, or opens the scrap screen. CurrentButton tracks the highlighted tile of an
 * unequipped item.
 */
using UnityEngine;

public class WeaponInfoPanel : MonoSingleton<WeaponInfoPanel>
{
	public WeaponSelectButton CurrentButton { get; set; }
	public EquipMenu EquipMenu; 
	public GameObject WeaponInfoTextRoot;

	public UILabel Title;
	public UILabel InfoText;
	public UILabel Description;
	public UILabel FlavorText;
	public UILabel ButtonText;

	public BuyScrapScreen ScrapScreen;

	private WeaponSelectData WeaponData;
	public ParticleSystem BuyParticle;

	public void SetInfo(WeaponSelectData weaponData, WeaponSelectButton weaponButton)
	{
		InfoText.gameObject.SetActive(false);
		WeaponInfoTextRoot.SetActive(true);

		Title.text = weaponData.GetName();
		Description.text = weaponData.WeaponDescription;
		FlavorText.text = weaponData.FlavorText;
		if (weaponData.Unlocked)
		{
			ButtonText.text = "EQUIP";
		}
		else
		{
			if (Singleton<GlobalData>.Instance.CurrentScrap >= weaponData.Cost)
			{
				ButtonText.text = "BUY";
			}
			else
			{
				ButtonText.text = "GET MORE SCRAP";
			}
		}
		// The action button's parent is hidden for an equipped item, so that item offers no
		// action.
		ButtonText.transform.parent.gameObject.SetActive(!weaponData.Equipped);

		// The previous highlight is cleared unless its item is equipped. Only an unequipped item
		// becomes the new CurrentButton.
		if (CurrentButton != null)
		{
			if (CurrentButton.WeaponData.Equipped == false)
			{
				CurrentButton.DeselectButton();
			}
		}
		if (weaponData.Equipped == false)
		{
			CurrentButton = weaponButton;
			CurrentButton.SelectButton();
		}
		WeaponData = weaponData;
	}

	public void OnEnable()
	{
		EquipMenu.UpdateScrapLabel();
		// Running SetInfo again on enable refreshes the button text after scrap may have changed,
		// for example on return from the scrap screen.
		if (WeaponData != null && CurrentButton != null)
		{
			SetInfo(WeaponData, CurrentButton);
		}
	}

	public void LaunchBuy()
	{
		ScrapScreen.ShowBuyMenu(EquipMenu);
	}

	public void OnEquipOrBuyButtonPressed()
	{
		if (WeaponData.Unlocked)
		{
			if (CurrentButton != null)
			{
				CurrentButton.DeselectButton();
			}
			EquipMenu.SwapWeapon(WeaponData);
			SetInfo(WeaponData, CurrentButton);

			if (Network.isClient || Network.isServer)
			{
				MonoSingleton<MultiplayerLobby>.instance.UpdateCurrentPlayer();
			}
		}
		else
		{
			if (Singleton<GlobalData>.Instance.CurrentScrap >= WeaponData.Cost)
			{
				// Unlocked is set before BuyWeapon and SetInfo, so the label turns to EQUIP and
				// the tile redraws as unlocked.
				WeaponData.Unlocked = true;
				EquipMenu.BuyWeapon(WeaponData);
				SetInfo(WeaponData, CurrentButton);
				CurrentButton.InitButton(WeaponData);
				ParticleSystem boom = Instantiate(BuyParticle, CurrentButton.transform.position, Quaternion.identity) as ParticleSystem;
				boom.renderer.sortingLayerID = 7;
			}
			else
			{
				LaunchBuy();
			}
		}
	}
	
}
