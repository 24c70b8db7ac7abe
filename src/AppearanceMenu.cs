/*
 * Menu that opens the hat screen with itself as caller, and hides the bought-hat notice when
 * backing out.
 */
using UnityEngine;

public class AppearanceMenu : BackMenu 
{
	public HatsScreen HatMenu;
	public GameObject HatBought;

	public override void OnBackClicked()
	{
		base.OnBackClicked ();
		HatBought.SetActive(false);
	}

	public void OnHatClicked()
	{
		HatMenu.ShowHatsMenu(this);
	}
	
	public void OnSurvivorClicked()
	{
	}
}
