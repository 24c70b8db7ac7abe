/*
 * Holds the player's progress and settings in one singleton and persists them through PlayerPrefs.
 * LoadData reads every part and then sets StatsLoaded. SaveStatsData writes scrap, volumes, input
 * type, stats, levels and skills, while SaveEquipment writes only scrap and equipment. Both end
 * with PlayerPrefs.Save.
 */
using UnityEngine;

public class GlobalData : Singleton<GlobalData>
{
	public Stats PlayerStats = new Stats();
	public Equipment PlayerEquipment = new Equipment();
	public LevelStats Levels = new LevelStats("Sur");
	public LevelStats CampaginLevels = new LevelStats("Camp");
	public SkillsStats Skills = new SkillsStats();
	public string CurrentLevel = "Burbs";
	public uint CurrentScrap;
	public int SelectedLevel;
	public LevelData SelectedLevelData;
	/// <summary>
	/// Slot counts passed to LevelStats.Load for the survival and campaign level sets.
	/// </summary>
	private int LevelCount = 12;
	private int CampaginLevelCount = 36;
	public LevelType LevelMode;
	public Input_Type InputType;
	/// <summary>
	/// Static flags shared across scenes; StatsLoaded becomes true only at the end of LoadData.
	/// </summary>
	public static bool StatsLoaded = false;
	public static bool MenuLoaded = false;
	public static bool GotDisconnected = false;
	public float MusicVolume = 1;
	public float SoundVolume = 1;

	public void LoadData()
	{
		PlayerStats.Load();
		PlayerEquipment.Load();
		Skills.Load();
		Levels.Load(LevelCount);
		CampaginLevels.Load(CampaginLevelCount);
		CurrentScrap = (uint)PlayerPrefs.GetInt("CurrentScrap", 999999999);
		SoundVolume = PlayerPrefs.GetFloat("SoundVolume", 1);
		MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1);
		// The input type is stored as its integer value, and 0 is used when no value is saved.
		InputType = (Input_Type)PlayerPrefs.GetInt("InputType", (int)Input_Type.DYNAMIC_STICKS);
		StatsLoaded = true;
	}

	public void SaveStatsData()
	{
		// Scrap is stored through an int cast, and the uint cast in LoadData restores the same
		// value.
		PlayerPrefs.SetInt("CurrentScrap", (int)CurrentScrap);
		PlayerPrefs.SetFloat("SoundVolume", SoundVolume);
		PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
		PlayerPrefs.SetInt("InputType", (int)InputType);
		PlayerStats.Save();
		Levels.Save();
		CampaginLevels.Save();
		Skills.Save();
		PlayerPrefs.Save();
	}

	public void SaveEquipment()
	{
		PlayerPrefs.SetInt("CurrentScrap", (int)CurrentScrap);
		PlayerEquipment.Save();
		PlayerPrefs.Save();
	}
}
