using System.Collections.Generic;
using UnityEngine;

public class InventoryInit : MonoBehaviour
{
	private bool inited = false;

	public void Do_Load()
	{
		if (!inited)
		{
			InventoryHandler.get.InventoriesTypeData = new Dictionary<string, InventoryData>();
			InventoryHandler.get.InventoriesLevelGiftsData = new List<InventoryData>();
			InventoryHandler.get.requiredsData = new Dictionary<string, RequireTypeData>();

			foreach (string fileName in StaticData.INVENTORY_DATA_FILES)
			{
				foreach (InventoryTypeData inventoryTypeData in Load(fileName))
				{
					InventoryData inventoryData = InventoryHandler.get.data.GetDataFromTypeData(inventoryTypeData);
					InventoryHandler.get.InventoriesTypeData.Add(inventoryData.ID, inventoryData);
				}
			}

			foreach (InventoryTypeData inventoryTypeData in Load(StaticData.GAME_LEVEL_GIFTS))
			{
				InventoryHandler.get.InventoriesLevelGiftsData.Add(InventoryHandler.get.data.GetDataFromTypeData(inventoryTypeData));
			}

			// always from XML: GameHandler.SaveXML caches this file as InventoryTypeData
			foreach (string fileName in StaticData.INVENTORY_REQUIRE_DATA_FILES)
			{
				foreach (RequireTypeData requireTypeData in new XMLManager<RequireTypeData>().Load(fileName))
				{
					InventoryHandler.get.requiredsData.Add(requireTypeData.ID, requireTypeData);
				}
			}

			inited = true;
		}
	}

	private List<InventoryTypeData> Load(string fileName)
	{
		if (PlayerPrefs.HasKey("XMLVersion") && GameHandler.get.driveLinks.ContainsKey(fileName))
		{
			return new BGDataSaver<InventoryTypeData>().Load(fileName + ".bin");
		}
		return new XMLManager<InventoryTypeData>().Load(fileName);
	}
}
