/*
 * The player's audio and help settings, shared by the menus and the game. The values start from
 * what the Options screen last saved to PlayerPrefs, or from full volume with help on.
 */
using UnityEngine;

public class GameConfig : Singleton<GameConfig>
{
	public float SfxVolumeRatio = PlayerPrefs.GetFloat("SfxVolume", 1f);
	public float MusicVolumeRatio = PlayerPrefs.GetFloat("MusicVolume", 1f);
	public float SpeechVolumeRatio = PlayerPrefs.GetFloat("SpeechVolume", 1f);
	public bool HelpEnabled = PlayerPrefs.GetInt("HelpEnabled", 1) == 1;
}
