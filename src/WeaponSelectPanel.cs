/*
 * Pool of weapon tiles laid out by a UIGrid. Awake creates the tiles once, and InitSelectWeapons
 * reuses them for whichever data list is chosen.
 */
using UnityEngine;

public class WeaponSelectPanel : MonoBehaviour
{
	public WeaponSelectButton WeaponSelectPrefab;
	public WeaponSelectButton[] WeaponButtons;
	public int NumberOfButtonsToSpawn = 18;
	private UIGrid Grid;

	public void Awake()
	{
		for (int i = 0; i < NumberOfButtonsToSpawn; ++i)
		{
			WeaponSelectButton button = Instantiate(WeaponSelectPrefab) as WeaponSelectButton;
			var scale = button.transform.localScale;
            // Reparenting keeps the world transform, so the prefab's local scale is saved first
            // and restored after.
            button.transform.parent = transform;
			button.transform.localScale = scale;
		}
		
		// Only active children are collected, and any active buttons already under the panel are
		// included.
		WeaponButtons = GetComponentsInChildren<WeaponSelectButton>();
		foreach (WeaponSelectButton button in WeaponButtons)
		{
			button.gameObject.SetActive(false);
		}
		Grid = GetComponent<UIGrid>();
		Grid.Reposition();
	}

	public void InitSelectWeapons(WeaponSelectDataList weaponList)
	{
		for (int i = 0; i < WeaponButtons.Length; ++i)
		{
			// Tiles beyond the list's length are hidden. Equipped items stay visible but can't be
			// clicked.
			if (i >= weaponList.WeaponsDataList.Length)
			{
				WeaponButtons[i].gameObject.SetActive(false);
			}
			else
			{
				WeaponButtons[i].InitButton(weaponList.WeaponsDataList[i]);
				WeaponButtons[i].gameObject.SetActive(true);
				WeaponButtons[i].GetComponent<UIButton>().isEnabled = !weaponList.WeaponsDataList[i].Equipped;
			}
		}
		GetComponent<UIGrid>().Reposition();
	}


}
