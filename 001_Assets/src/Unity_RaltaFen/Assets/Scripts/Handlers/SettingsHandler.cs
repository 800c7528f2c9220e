/*
 * Holds the current SettingsData. Initialization fills it through SettingsInit, and data exposes
 * the manager that reads and writes it.
 */
using UnityEngine;

public class SettingsHandler : MonoBehaviour {
	public SettingsInit settingsInit;
	public SettingsDataManager settingsDataManager;
	public SettingsData settingsData;

	public static SettingsHandler get{
		get{
			return Singleton<SettingsHandler>.Instance;
		}
	}

	public void Initialization () {
		settingsInit.Do_Load();
	}
	
	public SettingsDataManager data {
		get {
			return settingsDataManager;
		}
	}
}
