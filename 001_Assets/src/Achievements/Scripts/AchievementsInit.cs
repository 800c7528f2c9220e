/*
 * Builds the achievement state once per load cycle: it gives AchievementHandler new collections,
 * fills the definitions from the XML file named in StaticData, then restores saved progress and
 * the action log from local storage when saved data exists. Do_Clear only resets the flag, so the
 * next Do_Load replaces everything.
 */
using System.Collections.Generic;

public class AchievementInit: UnityEngine.MonoBehaviour {
	private bool inited = false;
	
	// Load
	public void Do_Load() {
		if (inited == false) {
			AchievementHandler.get.achievementsTypeData = new Dictionary<string, AchievementTypeData>();
			AchievementHandler.get._achievementsData = new Dictionary<string, AchievementData>();
			AchievementHandler.get.achievementsActionData = new List<AchievementActionData>();
			
			
			if (!string.IsNullOrEmpty(StaticData.ACHIEVEMENT_DATA_FILE_NAME)) {
				XMLManager<AchievementTypeData> XMLTypesDataManager = new XMLManager<AchievementTypeData>();
				List<AchievementTypeData> achievementTypeData = XMLTypesDataManager.Load(StaticData.ACHIEVEMENT_DATA_FILE_NAME);
				foreach(AchievementTypeData achievementType in achievementTypeData) {
					// Dictionary.Add throws on a duplicate ID, which would stop the load before
					// inited is set.
					AchievementHandler.get.achievementsTypeData.Add(achievementType.ID, achievementType);
				}
			}
	
			if (LocalStorageHandler.get != null && LocalStorageHandler.get.data.Data_GetExist()) {
				LocalStorageData localData = LocalStorageHandler.get.data.Data_Get();
				if (localData.achievementData != null) {
					foreach(AchievementData achievement in localData.achievementData) {
						// Saved achievements without an ID are skipped.
						if (!string.IsNullOrEmpty(achievement.ID)) {
							AchievementHandler.get._achievementsData.Add(achievement.ID, achievement);
						}
					}
				}

				if (localData.achievementsActionData != null) {
					// The saved list object itself becomes the handler's log, so actions recorded
					// later are added to that same list.
					AchievementHandler.get.achievementsActionData = localData.achievementsActionData;
				}
			}
			
			inited = true;
		}	
	}
		
	// Save
	public void Do_Save() {
		
	}
	
	// Clear
	public void Do_Clear() {
		if (inited == true) {
			inited = false;
		}
	}
	
}
