/*
 * Loads silo and barn storage figures from a network loading response and keeps them on a shared
 * singleton. Network_UpdateData reads both capacities, then walks the remaining name/count pairs,
 * writes each known item's Count into InventoriesTypeData and adds it to the silo or barn total.
 * The totals are added to, not reset, so they build on whatever they already hold.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class InventoryHandler : MonoBehaviour
{
	public InventoryInit inventoryInit;

	public InventoryDataManager inventoryDataManager;

	public Dictionary<string, InventoryData> InventoriesTypeData;

	public List<InventoryData> InventoriesLevelGiftsData;

	public Dictionary<string, RequireTypeData> requiredsData;

	public int siloInventoriesCount;

	public int barnInventoriesCount;

	protected int barnMaxSize;

	protected int siloMaxSize;

	/// <summary>
	/// Network_UpdateData adds its totals through this accessor, so they land on the singleton's
	/// fields even when another instance is called.
	/// </summary>
	public static InventoryHandler @get
	{
		get
		{
			return Singleton<InventoryHandler>.Instance;
		}
	}

	public void Initialization()
	{
		inventoryInit.Do_Load();
	}

	public InventoryDataManager data
	{
		get
		{
			return inventoryDataManager;
		}
	}

	public int SiloSize
	{
		get
		{
			return siloInventoriesCount;
		}
		set
		{
			siloInventoriesCount = value;
		}
	}

	public int BarnSize
	{
		get
		{
			return barnInventoriesCount;
		}
		set
		{
			barnInventoriesCount = value;
		}
	}

	public int BarnMaxSize
	{
		get
		{
			return barnMaxSize;
		}
		set
		{
			barnMaxSize = value;
		}
	}

	public int SiloMaxSize
	{
		get
		{
			return siloMaxSize;
		}
		set
		{
			siloMaxSize = value;
		}
	}

	public void Network_UpdateData(object networkResponseData)
	{
		// Any other response type makes the cast null and the next line throw.
		BGLoadingData.BGLoadingDataResponse bGLoadingDataResponse = networkResponseData as BGLoadingData.BGLoadingDataResponse;
		// Entries 6 and 7 of count hold the barn and silo capacities. The name and count lists are
		// read by the same index.
		BarnMaxSize = bGLoadingDataResponse.data.count[6];
		SiloMaxSize = bGLoadingDataResponse.data.count[7];
		for (int i = 8; i < bGLoadingDataResponse.data.name.Count; i++)
		{
			string text = bGLoadingDataResponse.data.name[i];
			int num = bGLoadingDataResponse.data.count[i];
			// Names missing from InventoriesTypeData are skipped and add to no total.
			if (!InventoriesTypeData.ContainsKey(text))
			{
				continue;
			}
			InventoryData inventoryData = InventoriesTypeData[text];
			inventoryData.Count = num;
			if (inventoryData.Type == TypesData.TYPE_INVENTORY_SILO)
			{
				@get.siloInventoriesCount += num;
			}
			else if (inventoryData.Type == TypesData.TYPE_INVENTORY_BARN)
			{
				@get.barnInventoriesCount += num;
			}
			else if (inventoryData.Type == TypesData.TYPE_INVENTORY_DESTROYER)
			{
				@get.barnInventoriesCount += num;
			}
		}
	}
}
