/*
 * Volume settings: sliders show half the stored volume and write back twice the slider value, so a
 * slider at 0.5 stores 1.0. Music changes are pushed to MusicController at once, and stats are
 * saved when the menu closes.
 */
using UnityEngine;

public class OptionsMenu : BackMenu
{
	public UISlider MusicSlider;
	public UISlider SoundSlider;
	
	public MusicController MusicController;
	
	public bool InGame = false;
	public GameObject RestorePurchases;

	public void OnRestorePurchases()
	{
	}
	
	public void OnEnable()
	{
		MusicSlider.value 	= Singleton<GlobalData>.Instance.MusicVolume*0.5f;
		SoundSlider.value 	= Singleton<GlobalData>.Instance.SoundVolume*0.5f;
	}
	
	public void SFXVolumeUpdated(float newValue)
	{
		Singleton<GlobalData>.Instance.SoundVolume = newValue*2.0f;
	}
	
	public void MusicVolumeUpdated(float newValue)
	{
		Singleton<GlobalData>.Instance.MusicVolume = newValue*2.0f;
		
		if(this.MusicController == null)
		{
			// Looked up once, only when no controller was assigned.
			this.MusicController = FindObjectOfType<MusicController>();
		}
		
		this.MusicController.UpdateVolume();
	}



	public void OnDisable()
	{
		Singleton<GlobalData>.Instance.SaveStatsData();
	}
}
