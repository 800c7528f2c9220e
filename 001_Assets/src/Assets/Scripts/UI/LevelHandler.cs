/*
 * Holds the player's level, experience and threshold table. Initialization builds the table from
 * level data, and Network_UpdateData sets level and experience from the server's loading reply.
 * LevelDataManager changes the same fields when experience is added.
 */
using System.Collections.Generic;
using UnityEngine;

// The player's level and experience; UILevel shows them.
public class LevelHandler : MonoBehaviour
{
	public LevelDataManager levelDataManager;

	public int Level;
	public int Experience;

	// Indexed by level: the experience needed at that level to reach the next one (from Game_LevelData).
	public List<int> ExperienceLevelTable;

	public static LevelHandler get
	{
		get
		{
			return Singleton<LevelHandler>.Instance;
		}
	}

	public LevelDataManager data
	{
		get
		{
			return levelDataManager;
		}
	}

	public void Initialization()
	{
		List<LevelTypeData> levelsData = new XMLManager<LevelTypeData>().Load(StaticData.LEVEL_DATA_FILE_NAME);
		if (PlayerPrefs.HasKey("XMLVersion") && GameHandler.get.driveLinks.ContainsKey(StaticData.LEVEL_DATA_FILE_NAME))
		{
			// The downloaded binary copy replaces the bundled data only when an XML version was
			// stored and the level file has a download link.
			levelsData = new BGDataSaver<LevelTypeData>().Load(StaticData.LEVEL_DATA_FILE_NAME + ".bin");
		}
		ExperienceLevelTable = new List<int>();
		foreach (LevelTypeData levelData in levelsData)
		{
			// Pads with zeros so that the list index equals the level. For example, rows for
			// levels 1 and 3 give [0, e1, 0, e3].
			while (ExperienceLevelTable.Count <= levelData.Level)
				ExperienceLevelTable.Add(0);
			ExperienceLevelTable[levelData.Level] = levelData.Experience;
		}
	}

	// BGLoadingDataResponse.data.count: [2] level, [3] experience.
	public void Network_UpdateData(object networkResponseData)
	{
		BGLoadingData.BGLoadingDataResponse response = networkResponseData as BGLoadingData.BGLoadingDataResponse;
		Level = response.data.count[2];
		Experience = response.data.count[3];
		UILevel.get.UI_DoUpdate_Value();
	}
}
