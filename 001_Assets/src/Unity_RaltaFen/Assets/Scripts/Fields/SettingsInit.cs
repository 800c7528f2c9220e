/*
 * Loads the settings XML once through XMLManager and builds SettingsData from the first entry,
 * storing it on SettingsHandler. Later entries are ignored, and an empty or missing list leaves
 * settingsData unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class SettingsInit : MonoBehaviour {
	bool inited;
	public void Do_Load () {
		if(!inited){
			XMLManager<SettingsTypeData> dataManager = new XMLManager<SettingsTypeData>();
			List<SettingsTypeData> objectData = dataManager.Load(StaticData.GAME_SETTINGS_FILE_NAME);
			if(objectData != null && objectData.Count > 0){
				SettingsData s_Data = SettingsHandler.get.data.GetDataFromTypeData(objectData[0]);
				SettingsHandler.get.settingsData = s_Data;
			}
			
			inited = true;
		}
	}
	
	public void Do_Save () {
		
	}
	
	public void Do_Clear () {
		if(inited){
			inited = false;
		}
	}
}
