/*
 * Shows one weapon's name and sprite, scaled from a 200 by 200 base by the weapon's UIScale plus
 * 0.25; a UIScale of 0.75 gives exactly 200.
 */
using UnityEngine;

public class WeaponPanelItem : MonoBehaviour {

    public UILabel NameLabel;
    
    public SpriteRenderer WeaponSprite;

    private Vector3 OrignialScale = new Vector3(200, 200, 1);

	public void SetButton(WeaponSelectData data)
    {
        NameLabel.text = data.GetName();
        // The cast throws if the prefab's renderer is not a SpriteRenderer.
        WeaponSprite.sprite = ((SpriteRenderer)data.WeaponPrefab.renderer).sprite;
        WeaponSprite.transform.localScale = new Vector3(OrignialScale.x * (data.WeaponPrefab.UIScale + 0.25f), OrignialScale.y * (data.WeaponPrefab.UIScale + 0.25f),OrignialScale.z * (data.WeaponPrefab.UIScale + 0.25f));
    }
}
