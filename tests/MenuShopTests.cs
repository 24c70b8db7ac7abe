// Equip, skills, hats, the scrap store and the free scrap video, through the main menu scene.
using UnityEngine;
using Xunit;

public class MenuShopTests : MenuTest
{
	/// <summary>
	/// Sends a billing event as if the store had answered: response 0 carries the message "OK", any
	/// other code "Failed", and the purchase names the given sku. This drives the purchase and
	/// consume handlers directly.
	/// </summary>
	static void Answer(string billingEvent, int response, string sku)
	{
		Billing.dispatch(billingEvent, new BillingResult(response, response == 0 ? "OK" : "Failed", new GooglePurchaseTemplate(sku)));
	}

	[Fact]
	public void EquipBuysAndEquipsASecondaryWeapon()
	{
		PlayerPrefs.SetInt("CurrentScrap", 400);
		PlayerPrefs.SetInt("UnlockedPrimaryWeapons", 2);
		Open();
		Click(Menu.SinglePlayerClicked);
		Click(Play.OnEquipButton);
		WeaponSelectData[] primaries = Equip.PrimaryWeapons.WeaponsDataList;
		Assert.True(!primaries[0].Unlocked && primaries[1].Unlocked);
		Assert.Equal("Zomretta 9mm", Equip.SecondaryWeapon1Button.WeaponName.text);

		Equip.OnEquippedSecondary1ButtonSelected();
		WeaponSelectButton[] list = Equip.SelectPanel.WeaponButtons;
		// Eighteen buttons exist, but only the first nine are shown (index 8 active, 9 not).
		Assert.Equal(18, list.Length);
		Assert.True(list[8].gameObject.activeSelf);
		Assert.False(list[9].gameObject.activeSelf);
		Assert.False(list[0].GetComponent<UIButton>().isEnabled); // equipped ones can't be picked
		WeaponSelectButton taipan = list[2];
		Assert.True(taipan.LockedOverlay.activeSelf);
		Assert.Equal("300", taipan.CostLabel.text);
		// A locked weapon is drawn as a black silhouette until bought.
		Assert.Equal(Color.black, taipan.WeaponSpriteRenderer.color);
		taipan.OnSelectWeaponClicked();
		Assert.Equal("Taipan 919", WeaponInfo.Title.text);
		Assert.Equal("Taipan 919: description", WeaponInfo.Description.text);
		Assert.Equal("BUY", WeaponInfo.ButtonText.text);

		WeaponInfo.OnEquipOrBuyButtonPressed();
		// Buying spends the cost, 400 − 300 leaving 100, and the new total is shown in the menu
		// label and saved at once.
		Assert.Equal(100u, Data.CurrentScrap);
		Assert.Equal("100", Menu.ScrapLabel.text);
		Assert.Equal(100, PlayerPrefs.GetInt("CurrentScrap"));
		Assert.Equal(7, PlayerPrefs.GetInt("UnlockedSecondaryWeapons"));
		Assert.Equal("EQUIP", WeaponInfo.ButtonText.text);
		Assert.False(taipan.LockedOverlay.activeSelf);
		Assert.Equal("30", taipan.AmmoLabel.text);

		// The second press on the same panel equips the weapon just bought into the first
		// secondary slot.
		WeaponInfo.OnEquipOrBuyButtonPressed();
		Assert.Equal("Taipan 919", PlayerPrefs.GetString("Weapon1"));
		Assert.Equal("Taipan 919", Equip.SecondaryWeapon1Button.WeaponName.text);
		// The weapon it replaced, the Zomretta at index 0, is no longer marked equipped, and the
		// panel's button hides because the weapon shown is already equipped.
		Assert.False(Equip.SecondaryWeapons.WeaponsDataList[0].Equipped);
		Assert.False(WeaponInfo.ButtonText.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void TooLittleScrapOpensTheScrapStore()
	{
		PlayerPrefs.SetInt("CurrentScrap", 100);
		Open();
		Click(Menu.SinglePlayerClicked);
		Click(Play.OnEquipButton);
		Equip.OnEquippedSpecialButtonSelected();
		Equip.SelectPanel.WeaponButtons[2].OnSelectWeaponClicked();
		// The special item at index 2 cannot be paid with the 100 scrap held, so the button offers
		// scrap instead of a purchase.
		Assert.Equal("GET MORE SCRAP", WeaponInfo.ButtonText.text);
		Click(WeaponInfo.OnEquipOrBuyButtonPressed);
		Assert.True(Store.gameObject.activeSelf);
		Assert.False(Equip.gameObject.activeSelf);
		Assert.Equal(100u, Data.CurrentScrap);
		// Nothing is bought: scrap stays at 100 and only one special item stays unlocked.
		Assert.Equal(1, Data.PlayerEquipment.UnlockedSpecialItems);
		// Back from the store returns to the equip screen it was opened from.
		Click(Store.OnBackClicked);
		Assert.True(Equip.gameObject.activeSelf);
	}

	[Fact]
	public void SkillsLearnWithUnusedPointsAndReset()
	{
		PlayerPrefs.SetInt("PlayerLevel", 4);
		PlayerPrefs.SetInt("SmartsSkills", 1);
		Open();
		Click(Menu.SinglePlayerClicked);
		Click(Play.OnSkillButton);
		SkillsButton[] smarts = Skills.SmartsButtons.GetComponentsInChildren<SkillsButton>();
		SkillsButton[] strength = Skills.StrengthButtons.GetComponentsInChildren<SkillsButton>();
		Assert.Equal("Smarts 1", smarts[0].Name.text);
		Assert.Equal(Color.white, smarts[0].Image.color);
		Assert.Equal(Color.black, smarts[1].Image.color);
		// Level 4 gives 4 points and Smarts 1 has cost 1, leaving 3.
		Assert.Equal("3", SkillInfo.CurrentPoints.text);

		smarts[1].OnSmartsSkillButtonPressed();
		Assert.Equal("LEARN", SkillInfo.BuyLabel.text);
		Assert.Equal("Smarts 2: description", SkillInfo.Description.text);
		SkillInfo.OnBuyPressed();
		Assert.Equal(2, PlayerPrefs.GetInt("SmartsSkills"));
		Assert.Equal("ACTIVE", SkillInfo.BuyLabel.text);
		// Smarts 2 costs 2 more, so 4 − (1 + 2) leaves 1 point.
		Assert.Equal("1", SkillInfo.CurrentPoints.text);
		// With its previous level learned, Smarts 3 is ready to unlock, though the one point left
		// cannot pay for it.
		Assert.True(smarts[2].Data.ReadyToUnlock);

		smarts[2].OnSmartsSkillButtonPressed();
		Assert.Equal("NEED MORE POINTS", SkillInfo.BuyLabel.text);
		Assert.False(SkillInfo.BuyButton.isEnabled);
		SkillInfo.OnBuyPressed();
		// The disabled buy does nothing, and Smarts stays at 2.
		Assert.Equal(2, Data.Skills.SmartsSkills);
		strength[1].OnStrengthSkillButtonPressed();
		Assert.Equal("REQUIRES PREVIOUS SKILL", SkillInfo.BuyLabel.text);

		Skills.ResetSkills();
		Assert.Equal(0, PlayerPrefs.GetInt("SmartsSkills"));
		Assert.False(smarts[0].Data.Unlocked);
		// Reset refunds everything, so all 4 points of level 4 are unused again.
		Assert.Equal(4, Data.Skills.CalculateUnusedSkillPoints());
	}

	[Fact]
	public void SkillLevelsCostTheirRunningSum()
	{
		SkillsStats skills = new SkillsStats();
		// Points equal the level, as in the test above: 10 − (10 + 1 + 3) = −4; the result goes
		// below zero rather than stopping at it.
		skills.Level = 10;
		skills.SmartsSkills = 4;
		skills.StrengthSkills = 1;
		skills.QuicknessSkills = 2;
		// 1 + 2 + 3 + 4, 1 and 1 + 2 points over the three trees: more than level 10 gives.
		Assert.Equal(-4, skills.CalculateUnusedSkillPoints());
	}

	[Fact]
	public void HatsEquipAnUnlockedHatAndSaveOnLeaving()
	{
		// Unlocked hats are a bit mask by hat index: 1 << 7 unlocks hat 7 only.
		PlayerPrefs.SetInt("UnlockedHats", 1 << 7);
		OpenHats();
		HatSelectButton[] hats = HatPanel.HatButtons;
		Assert.Equal(12, hats.Length);
		Assert.True(hats[0].LockedIcon.activeSelf);
		// A locked hat shows its store price instead of EQUIP.
		Assert.Equal("$0.99", hats[0].RealButton.Price.text);
		Assert.False(hats[7].LockedIcon.activeSelf);
		Assert.Equal("robot", hats[7].HatName.text);
		Assert.Equal("EQUIP", hats[7].RealButton.Price.text);

		hats[7].RealButton.OnEquipOrBuy();
		Assert.Equal("robot", Data.PlayerEquipment.Hat);
		// Equipping puts the hat prefab's sprite on the preview.
		Assert.Same(HatPanel.HatDataList.Hats[7].HatPrefab.GetComponent<SpriteRenderer>().sprite, HatPanel.Preview.Hat.sprite);
		hats[0].RealButton.OnEquipOrBuy(); // locked: a store purchase, answered unpaid
		// The failed purchase is shown as a message, and the hat stays locked.
		Assert.Equal("Product Purchase Failed", AndroidMessage.Shown[0].title);
		Assert.False(HatPanel.HatDataList.Hats[0].Unlocked);
		Click(Appearance.HatMenu.OnBackClicked);
		Assert.True(Appearance.gameObject.activeSelf);
		// Leaving the hat menu saves the equipped hat.
		Assert.Equal("robot", PlayerPrefs.GetString("Hat"));

		Click(Appearance.OnHatClicked);
		Assert.NotNull(HatPanel.Preview.Hat.sprite);
		// Removing the hat from the preview clears its sprite, and the next save writes "None".
		HatPanel.Preview.RemoveHat();
		Assert.Null(HatPanel.Preview.Hat.sprite);
		Click(Appearance.HatMenu.OnBackClicked);
		Assert.Equal("None", PlayerPrefs.GetString("Hat"));
	}

	[Fact]
	public void StorePurchasesAreUnpaidAndOnlyAPaidAnswerCredits()
	{
		PlayerPrefs.SetInt("CurrentScrap", 100);
		OpenStore();
		Store.OnBuySmall();
		Store.OnBuyMedium();
		Store.OnBuyLarge();
		// Each of the three packs shows its own failure message, and scrap is unchanged.
		Assert.Equal(3, AndroidMessage.Shown.Count);
		Assert.Equal("Product Purchase Failed", AndroidMessage.Shown[2].title);
		Assert.Equal("3 Billing Unavailable", AndroidMessage.Shown[2].message);
		Assert.Equal(100u, Data.CurrentScrap);

		// Paid only in a test: the purchase asks to consume, which the stand-in answers "not owned".
		Answer(AndroidInAppPurchaseManager.ON_PRODUCT_PURCHASED, 0, "buy_scrap_4");
		// A paid purchase answer credits nothing by itself; it leads to a consume request, whose
		// failure is the fourth message.
		Assert.Equal("Product Cousume Failed", AndroidMessage.Shown[3].title);
		Assert.Equal(100u, Data.CurrentScrap);
		Answer(AndroidInAppPurchaseManager.ON_PRODUCT_CONSUMED, 0, "buy_scrap_4");
		// Only the consumed answer credits: pack 4 adds 2500 to the 100 held, which is saved and
		// shown on the thank-you screen.
		Assert.Equal(2600u, Data.CurrentScrap);
		Assert.Equal(2600, PlayerPrefs.GetInt("CurrentScrap"));
		Assert.True(Store.WatchedVideoScreen.activeSelf);
		Assert.Equal("THANKS FOR YOUR PURCHASE!", Store.WatchedTitle.text);
		Assert.Equal("+ 2500", Store.WatchScrapValue.text);
	}

	[Fact]
	public void PaidAnswersCreditEachPackAndUnlockHats()
	{
		PlayerPrefs.SetInt("CurrentScrap", 0);
		OpenHats();
		Answer(AndroidInAppPurchaseManager.ON_PRODUCT_PURCHASED, 0, "buy_hat_robot");
		// A paid hat answer sets the robot's bit 7 in the saved mask with no consume step, and the
		// open hat panel refreshes at once.
		Assert.Equal(1 << 7, PlayerPrefs.GetInt("UnlockedHats"));
		Assert.True(HatPanel.HatDataList.Hats[7].Unlocked);
		Assert.False(HatPanel.HatButtons[7].LockedIcon.activeSelf);
		Assert.Equal("EQUIP", HatPanel.HatButtons[7].RealButton.Price.text);
		Assert.True(Appearance.HatMenu.HatBought.activeSelf);

		Answer(AndroidInAppPurchaseManager.ON_PRODUCT_CONSUMED, 0, "buy_scrap_1");
		// Pack 1 adds 250 to the 0 held.
		Assert.Equal(250u, Data.CurrentScrap);
		// A cancelled purchase (-1005) shows nothing; other failures show their code.
		Answer(AndroidInAppPurchaseManager.ON_PRODUCT_PURCHASED, -1005, "buy_scrap_1");
		Answer(AndroidInAppPurchaseManager.ON_PRODUCT_CONSUMED, -1005, "buy_scrap_1");
		Assert.Empty(AndroidMessage.Shown);
		// Code 6 shows a message made of the code and the "Failed" text, and scrap stays as it
		// was.
		Answer(AndroidInAppPurchaseManager.ON_PRODUCT_CONSUMED, 6, "buy_scrap_1");
		Assert.Equal("6 Failed", AndroidMessage.Shown[0].message);
		Assert.Equal(250u, Data.CurrentScrap);
	}

	[Fact]
	public void FreeScrapVideoCreditsARewardedResult()
	{
		PlayerPrefs.SetInt("CurrentScrap", 100);
		OpenStore();
		Assert.Equal("Come back soon for more free scrap!", Store.WatchForScrapLabel.text);
		Assert.False(Store.WatchForScrapButton.isEnabled);
		AdColony.OnV4VCResult(false, "scrap", 50);
		Assert.Equal(100u, Data.CurrentScrap);
		// Only a rewarded result credits: its 50 lifts 100 to 150.
		AdColony.OnV4VCResult(true, "scrap", 50);
		Assert.Equal(150u, Data.CurrentScrap);
		Assert.Equal(150, PlayerPrefs.GetInt("CurrentScrap"));
		Assert.Equal("THANKS FOR WATCHING!", Store.WatchedTitle.text);
		Assert.Equal("+ 50", Store.WatchScrapValue.text);
		// Free scrap starts unavailable; the availability callback enables the button and changes
		// its label.
		AdColony.OnAdAvailabilityChange(true, "zone");
		Assert.Equal("Watch a short video for some scrap!", Store.WatchForScrapLabel.text);
		Assert.True(Store.WatchForScrapButton.isEnabled);
	}
}
