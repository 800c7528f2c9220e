/*
 * Fills the InventoryHandler tables once: item rows keyed by ID, level gifts in file order, and
 * storage upgrade rows keyed by ID. Each file is read from a saved binary copy when an XML version
 * is stored and the file has a drive link, and from XML otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryInit : MonoBehaviour
{
	private bool inited = false;

	public void Do_Load()
	{
		// Later calls do nothing, so the tables are built only on the first call.
		if (!inited)
		{
			InventoryHandler.get.InventoriesTypeData = new Dictionary<string, InventoryData>();
			InventoryHandler.get.InventoriesLevelGiftsData = new List<InventoryData>();
			InventoryHandler.get.requiredsData = new Dictionary<string, RequireTypeData>();

			foreach (string fileName in StaticData.INVENTORY_DATA_FILES)
			{
				foreach (InventoryTypeData inventoryTypeData in Load<InventoryTypeData>(fileName))
				{
					InventoryData inventoryData = InventoryHandler.get.data.GetDataFromTypeData(inventoryTypeData);
					// Dictionary.Add throws if an ID appears twice across the files.
					InventoryHandler.get.InventoriesTypeData.Add(inventoryData.ID, inventoryData);
				}
			}

			foreach (InventoryTypeData inventoryTypeData in Load<InventoryTypeData>(StaticData.GAME_LEVEL_GIFTS))
			{
				InventoryHandler.get.InventoriesLevelGiftsData.Add(InventoryHandler.get.data.GetDataFromTypeData(inventoryTypeData));
			}

			foreach (string fileName in StaticData.INVENTORY_REQUIRE_DATA_FILES)
			{
				foreach (RequireTypeData requireTypeData in Load<RequireTypeData>(fileName))
				{
					InventoryHandler.get.requiredsData.Add(requireTypeData.ID, requireTypeData);
				}
			}

			inited = true;
		}
	}

	private List<T> Load<T>(string fileName)
	{
		if (PlayerPrefs.HasKey("XMLVersion") && GameHandler.get.driveLinks.ContainsKey(fileName))
		{
			return new BGDataSaver<T>().Load(fileName + ".bin");
		}
		return new XMLManager<T>().Load(fileName);
	}
}
