/*
 * Shows a vital as a row of pellets: Init lays out one pellet per point (reusing those it already
 * has), and Value shows that many pellets full and the rest empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class HUDPelletBar : MonoBehaviour
{
	public UI2DSprite PelletPrefab;
	public Sprite FullPellet;
	public Sprite EmptyPellet;
	public float PelletSpacing = 20.0f;

	private List<UI2DSprite> Pellets = new List<UI2DSprite>();
	private int _Value;

	public int Value
	{
		get { return _Value; }
		set
		{
			_Value = value;

			for (int i = 0; i < Pellets.Count; i++)
				Pellets[i].sprite2D = (i < _Value) ? FullPellet : EmptyPellet;
		}
	}

	public void Init(int maxValue)
	{
		for (int i = Pellets.Count; i < maxValue; i++)
		{
			UI2DSprite pellet = Instantiate(PelletPrefab) as UI2DSprite;
			pellet.transform.parent = transform;
			pellet.transform.localPosition = new Vector3(i * PelletSpacing, 0.0f, 0.0f);
			pellet.transform.localScale = PelletPrefab.transform.localScale;
			Pellets.Add(pellet);
		}

		for (int i = 0; i < Pellets.Count; i++)
			Pellets[i].gameObject.SetActive(i < maxValue);

		Value = maxValue;
	}
}
