/*
 * Builds TutorialHandler's tutorial list. It reads the type definitions from XML, or from a binary
 * copy when an XMLVersion key is stored. It then takes the saved list from local storage and
 * appends new types, or makes one entry per type. Do_Clear resets the guard.
 */
using System.Collections.Generic;
using UnityEngine;


public class TutorialInit : MonoBehaviour {
	private bool inited;

	public TutorialInit() {
		
	}

	/// <summary>
	/// Do_s the load.
	/// </summary>
	public void Do_Load() {
		if (!inited) {
			TutorialHandler.get.tutorialsData = new List<TutorialData>();
			XMLManager<TutorialTypeData> xmlManager = new XMLManager<TutorialTypeData>();
			List<TutorialTypeData> tutorialsTypeData = xmlManager.Load(StaticData.GAME_TUTORIAL_DATA_FILE_NAME);
			if (PlayerPrefs.HasKey("XMLVersion")) {
				BGDataSaver<TutorialTypeData> binSaveTool = new BGDataSaver<TutorialTypeData>();
				tutorialsTypeData = binSaveTool.Load(StaticData.GAME_TUTORIAL_DATA_FILE_NAME + ".bin");
			}
			if (LocalStorageHandler.get.data.Data_GetExist()) {
				LocalStorageData lsd = LocalStorageHandler.get.data.Data_Get();
				TutorialHandler.get.tutorialsData = lsd.tutorialData;
				//INIT NEW TUTORIALS
				if (TutorialHandler.get.tutorialsData.Count < tutorialsTypeData.Count) {
					// Reached only when the saved list is shorter, e.g. 5 saved against 7 types
					// appends the types whose IDs are missing.
					for (int i = 0; i < tutorialsTypeData.Count; i++) {
						if (!TutorialHandler.get.tutorialsData.Exists(t => t.ID.Equals(tutorialsTypeData[i].ID))) {
							TutorialHandler.get.tutorialsData.Add(TutorialHandler.get.data.GetDataFromTypeData(tutorialsTypeData[i]));
						}
					}
				}
				// Returns before inited is set, so a later Do_Load repeats this load and merge.
				return;
			} else {
				for (int i = 0; i < tutorialsTypeData.Count; i++) {
					TutorialHandler.get.tutorialsData.Add(TutorialHandler.get.data.GetDataFromTypeData(tutorialsTypeData[i]));
				}
			}
			inited = true;
		}
	}

	/// <summary>
	/// Do_s the save.
	/// </summary>
	public void Do_Save() {
	}

	/// <summary>
	/// Do_s the clear.
	/// </summary>
	public void Do_Clear() {
		if (inited) {
			inited = false;
		}
	}
}
