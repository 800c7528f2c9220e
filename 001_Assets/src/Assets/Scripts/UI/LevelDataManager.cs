using UnityEngine;

public class LevelDataManager : MonoBehaviour
{
	public LevelHandler levelHandler;

	// Experience past the level's threshold raises the level (more than once if it must); the rest carries over.
	public void AddExperience(int count)
	{
		levelHandler.Experience += count;
		GameLogic.get.Update_Expirience(count);

		bool levelUp = false;
		while (levelHandler.Level + 1 < levelHandler.ExperienceLevelTable.Count && levelHandler.Experience >= levelHandler.ExperienceLevelTable[levelHandler.Level])
		{
			levelHandler.Experience -= levelHandler.ExperienceLevelTable[levelHandler.Level];
			levelHandler.Level++;
			levelUp = true;
			GameLogic.get.Update_Level();
			Level_Gifts_Add(levelHandler.Level);
		}

		UILevel.get.UI_DoUpdate_Value();
		if (levelUp)
		{
			// the window shows what the level opens and pays its gold and ruby gifts
			UINewLevel.get.level = levelHandler.Level;
			UINewLevel.get.UI_DoVisible();
		}
	}

	private void Level_Gifts_Add(int level)
	{
		foreach (InventoryData gift in InventoryHandler.get.data.GetLevelsGiftsThisLevel(level))
		{
			InventoryData inventoryData = InventoryHandler.get.data.GetInventoryDataByID(gift.ID);
			if (gift.Type == TypesData.TYPE_GIFT_INVNETORY && inventoryData != null)
				InventoryHandler.get.data.AddInventoryWithoutCheck(inventoryData, gift.Count);
		}
	}
}
