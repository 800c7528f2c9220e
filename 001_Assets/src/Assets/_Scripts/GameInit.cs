/*
 * Runs the one-time startup setup that GameHandler.Initialization calls before loading. It reads
 * the game settings from XML into GameHandler.gameData once, until Do_Clear resets the flag. Then,
 * on every call, it resets the notification pooler and rebuilds the tables that map each data file
 * name to its download URL. GameHandler later downloads the files of the second table.
 */
using UnityEngine;

public class GameInit : MonoBehaviour {
	private bool inited;

	public void Do_Load()
	{
		// Set on every call, including calls after the first load.
		Application.targetFrameRate = 70;

		// Only the first call, or the first after Do_Clear, sets the LOADING state and reads the
		// settings file.
		if (!inited) {
			GameHandler.get.gameState = GameState.LOADING;
			XMLManager<GameTypeData> xmlGameData = new XMLManager<GameTypeData> ();
			var data = xmlGameData.Load (StaticData.GAME_GAME_FILE_NAME);

			// With a null or empty result, gameData keeps whatever value it had before.
			if (data != null && data.Count > 0) {
				GameHandler.get.gameData = GameHandler.get.data.GetDataFromTypeData(data [0]);
			}

			inited = true;
		}
		BGNotificationPooler.get.Init ();
		BGNotificationPooler.get.DeactivateNotifications ();
		// Runs on every call; it creates new dictionaries first, so repeated calls do not hit
		// duplicate-key errors from Add.
		InitLinks();
	}

	public void Do_Save()
	{

	}


	public void Do_Clear()
	{
		if (inited) {
			inited = false;
		}
	}

	/// <summary>
	/// Each table gets 14 entries: eight building files, of which one has a literal key, and six
	/// inventory, level, resource and tutorial files. The keys become result ids and file names in
	/// GameHandler.SaveXML, so they must match the names that SaveXML checks. The count of 14 must
	/// match the completion check in GameHandler.OnXMLDownLoadComplete.
	/// </summary>
	private void InitLinks() {
		GameHandler.get.driveLinks = new System.Collections.Generic.Dictionary<string, string> ();
		GameHandler.get.dropboxLinks = new System.Collections.Generic.Dictionary<string, string> ();

		#region DRIVE_LINKS
		GameHandler.get.driveLinks.Add (StaticData.BUILDINGS_TYPE_DATA_FILES_NAME [2], "https://backup.example/Game_BuildingDataAnimal.xml");
		GameHandler.get.driveLinks.Add ("Game_BuildingDataBuilding", "https://backup.example/Game_BuildingDataBuilding.xml");
		GameHandler.get.driveLinks.Add (StaticData.BUILDINGS_TYPE_DATA_FILES_NAME [4], "https://backup.example/Game_BuildingDataDecor.xml");
		GameHandler.get.driveLinks.Add (StaticData.BUILDINGS_TYPE_DATA_FILES_NAME [0], "https://backup.example/Game_BuildingDataField.xml");
		GameHandler.get.driveLinks.Add (StaticData.BUILDINGS_TYPE_DATA_FILES_NAME [6], "https://backup.example/Game_BuildingDataObstacle.xml");
		GameHandler.get.driveLinks.Add (StaticData.BUILDINGS_TYPE_DATA_FILES_NAME [1], "https://backup.example/Game_BuildingDataProductionBuilding.xml");
		GameHandler.get.driveLinks.Add (StaticData.BUILDINGS_TYPE_DATA_FILES_NAME [5], "https://backup.example/Game_BuildingDataProductionTree.xml");
		GameHandler.get.driveLinks.Add (StaticData.BUILDINGS_TYPE_DATA_FILES_NAME [3], "https://backup.example/Game_BuildingStaticSpecial.xml");

		GameHandler.get.driveLinks.Add (StaticData.INVENTORY_DATA_FILES [0], "https://backup.example/Game_InventoryData.xml");
		GameHandler.get.driveLinks.Add (StaticData.INVENTORY_REQUIRE_DATA_FILES [0], "https://backup.example/Game_InventoryRequireData.xml");
		GameHandler.get.driveLinks.Add (StaticData.LEVEL_DATA_FILE_NAME, "https://backup.example/Game_LevelData.xml");
		GameHandler.get.driveLinks.Add (StaticData.GAME_LEVEL_GIFTS, "https://backup.example/Game_LevelGifts.xml");
		GameHandler.get.driveLinks.Add (StaticData.GAME_RESOURCE_DATA_FILE_NAME, "https://backup.example/Game_ResourceData.xml");
		GameHandler.get.driveLinks.Add (StaticData.GAME_TUTORIAL_DATA_FILE_NAME, "https://backup.example/Game_TutorialData.xml");
		#endregion

		#region DROPBOX_LINKS
		// These entries are the ones that GameHandler.UpdateXMLFiles downloads.
		GameHandler.get.dropboxLinks.Add (StaticData.BUILDINGS_TYPE_DATA_FILES_NAME [2], "https://data.example/Game_BuildingDataAnimal.xml");
		GameHandler.get.dropboxLinks.Add ("Game_BuildingDataBuilding", "https://data.example/Game_BuildingDataBuilding.xml");
		GameHandler.get.dropboxLinks.Add (StaticData.BUILDINGS_TYPE_DATA_FILES_NAME [4], "https://data.example/Game_BuildingDataDecor.xml");
		GameHandler.get.dropboxLinks.Add (StaticData.BUILDINGS_TYPE_DATA_FILES_NAME [0], "https://data.example/Game_BuildingDataField.xml");
		GameHandler.get.dropboxLinks.Add (StaticData.BUILDINGS_TYPE_DATA_FILES_NAME [6], "https://data.example/Game_BuildingDataObstacle.xml");
		GameHandler.get.dropboxLinks.Add (StaticData.BUILDINGS_TYPE_DATA_FILES_NAME [1], "https://data.example/Game_BuildingDataProductionBuilding.xml");
		GameHandler.get.dropboxLinks.Add (StaticData.BUILDINGS_TYPE_DATA_FILES_NAME [5], "https://data.example/Game_BuildingDataProductionTree.xml");
		GameHandler.get.dropboxLinks.Add (StaticData.BUILDINGS_TYPE_DATA_FILES_NAME [3], "https://data.example/Game_BuildingStaticSpecial.xml");

		GameHandler.get.dropboxLinks.Add (StaticData.INVENTORY_DATA_FILES [0], "https://data.example/Game_InventoryData.xml");
		GameHandler.get.dropboxLinks.Add (StaticData.INVENTORY_REQUIRE_DATA_FILES [0], "https://data.example/Game_InventoryRequireData.xml");
		GameHandler.get.dropboxLinks.Add (StaticData.LEVEL_DATA_FILE_NAME, "https://data.example/Game_LevelData.xml");
		GameHandler.get.dropboxLinks.Add (StaticData.GAME_LEVEL_GIFTS, "https://data.example/Game_LevelGifts.xml");
		GameHandler.get.dropboxLinks.Add (StaticData.GAME_RESOURCE_DATA_FILE_NAME, "https://data.example/Game_ResourceData.xml");
		GameHandler.get.dropboxLinks.Add (StaticData.GAME_TUTORIAL_DATA_FILE_NAME, "https://data.example/Game_TutorialData.xml");
		#endregion
	}
}
