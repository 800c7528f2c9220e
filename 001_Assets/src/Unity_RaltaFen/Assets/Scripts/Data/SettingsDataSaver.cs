/*
 * SettingsData is the in-memory copy of the game settings, kept on SettingsHandler.
 * SettingsDataManager builds it and passes changes through to it.
 */
using UnityEngine;

public class SettingsData {
	public bool SoundEnable;
    public bool MusicEnable;
    public string Language;
}

public class SettingsDataManager : MonoBehaviour {
	public SettingsHandler settingsHandler;
	
	string music = "music_handle";
	string sound = "sound_handle";
	
	/// <summary>
	/// Sound and music are read from PlayerPrefs, not from typeData's own flags, and a missing key
	/// reads as 1, so both default to enabled. Only Language comes from typeData.
	/// </summary>
	public SettingsData GetDataFromTypeData(SettingsTypeData typeData){
		return new SettingsData {
			SoundEnable = PlayerPrefs.GetInt(sound, 1) == 1 ? true : false,
			MusicEnable = PlayerPrefs.GetInt(music, 1) == 1 ? true : false,
			Language = typeData.Language,
		};
	}
	
	public bool GetSoundEnable {
		get {
			return settingsHandler.settingsData.SoundEnable;
		}
		// Updates the shared settings object and then writes 1 or 0, saving at once so the choice
		// survives a restart.
		set {
			settingsHandler.settingsData.SoundEnable = value;
			if(value == true){
				PlayerPrefs.SetInt (sound, 1);
			}else{
				PlayerPrefs.SetInt (sound, 0);
			}
			PlayerPrefs.Save ();
		}
	}
	
	public bool GetMusicEnable {
		get {
			return settingsHandler.settingsData.MusicEnable;
		}
		set {
			settingsHandler.settingsData.MusicEnable = value;
			if(value == true){
				PlayerPrefs.SetInt (music, 1);
			}else{
				PlayerPrefs.SetInt (music, 0);
			}
			PlayerPrefs.Save ();
		}
	}
	
	public string GetLanguage {
		get {
			return settingsHandler.settingsData.Language;
		}
		// Changes only the in-memory value, because language is not written to PlayerPrefs.
		set {
			settingsHandler.settingsData.Language = value;
		}
	}
}
