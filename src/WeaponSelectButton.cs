/*
 * One weapon tile: it shows the item's sprite, name, and ammo or cost, highlights itself by
 * swapping UIButton's default color, and passes clicks to the WeaponInfoPanel singleton. The same
 * class serves both the equipped slot buttons, through Equip and OnEquippedWeaponClicked, and the
 * tiles in the select panel.
 */
using UnityEngine;

public class WeaponSelectButton : MonoBehaviour
{
	public GameObject LockedOverlay;
	public UILabel WeaponName;
	public UILabel AmmoLabel;
	public UILabel CostLabel;
	public UI2DSprite WeaponSpriteRenderer;

	public Color SelectColor = Color.red;
    private Color StartColor;

	public WeaponSelectData WeaponData { get; set; }

	private UIButton Button;

	public void Awake()
	{
		Button = GetComponent<UIButton>();
		// The starting color is captured here so DeselectButton can restore it.
		StartColor = Button.defaultColor;
	}

	public void SelectButton()
	{
		Button.defaultColor = SelectColor;
	}

	public void DeselectButton()
	{
		Button.defaultColor = StartColor;
	}

	public void DeselectEquipped()
	{
		Button.defaultColor = StartColor;
	}

	public void InitButton(WeaponSelectData weaponData)
	{
		WeaponData = weaponData;
		WeaponName.text = WeaponData.GetName();
		// If the prefab has no renderer, the sprite from the previous InitButton call is kept and
		// sized.
		if (weaponData.WeaponPrefab.renderer != null)
		{
			WeaponSpriteRenderer.sprite2D = ((SpriteRenderer)weaponData.WeaponPrefab.renderer).sprite;
		}
		// The widget is sized to the sprite's texture rect and then scaled by the prefab's
		// UIScale.
		WeaponSpriteRenderer.height = (int)WeaponSpriteRenderer.sprite2D.textureRect.height;
		WeaponSpriteRenderer.width = (int)WeaponSpriteRenderer.sprite2D.textureRect.width;
		WeaponSpriteRenderer.transform.localScale = new Vector3(weaponData.WeaponPrefab.UIScale, weaponData.WeaponPrefab.UIScale, weaponData.WeaponPrefab.UIScale);
		if (weaponData.Unlocked)
		{
			// Ammo is shown only when an unlocked item's pickup quantity is above zero. Locked
			// items show a black silhouette, the lock overlay and their cost instead.
			if (weaponData.WeaponPrefab.Ammo.PickUpQuanity <= 0)
			{
				AmmoLabel.gameObject.SetActive(false);
			}
			else
			{
				AmmoLabel.text = weaponData.WeaponPrefab.Ammo.PickUpQuanity.ToString();
				AmmoLabel.gameObject.SetActive(true);
			}
			WeaponSpriteRenderer.color = Color.white;

			LockedOverlay.gameObject.SetActive(false);
			CostLabel.gameObject.SetActive(false);
		}
		else
		{
			AmmoLabel.gameObject.SetActive(false);
			LockedOverlay.gameObject.SetActive(true);
			WeaponSpriteRenderer.color = Color.black;
			CostLabel.text = weaponData.Cost.ToString();
			CostLabel.gameObject.SetActive(true);
		}
	}

	public void OnEquippedWeaponClicked()
	{
		// Clearing the panel's current highlight first leaves no unequipped tile selected while an
		// equipped slot's info is showing.
		if (MonoSingleton<WeaponInfoPanel>.instance.CurrentButton != null)
		{
			MonoSingleton<WeaponInfoPanel>.instance.CurrentButton.DeselectButton();
			MonoSingleton<WeaponInfoPanel>.instance.CurrentButton = null;
		}
		MonoSingleton<WeaponInfoPanel>.instance.SetInfo(WeaponData, this);
	}

	public void OnSelectWeaponClicked()
	{
		MonoSingleton<WeaponInfoPanel>.instance.SetInfo(WeaponData, this);
	}

	public void Equip(WeaponSelectData weaponData)
	{
		InitButton(weaponData);
		weaponData.Equipped = true;
	}
}
