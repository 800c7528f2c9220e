/*
 * Keeps stock counts per item ID in InventoriesTypeData, and the barn and silo fill levels and
 * capacities on inventoryHandler. Every count change goes through Inventory_Change, which also
 * moves the matching storage size and tells GameLogic. Adds that check capacity refuse the whole
 * amount rather than partly filling the storage. Queries filter and sort the stored rows, and the
 * upgrade methods step a storage's capacity along its RequireTypeData list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The items' type data and the barn and silo contents. The stored InventoryData of an ID holds its count;
// GetInventoryDataByID/GetData/GetDataByType hand out copies that callers give a UID and a timer of their own.
public class InventoryDataManager : MonoBehaviour
{
	/// <summary>
	/// The IDs of the barn and silo rows in requiredsData.
	/// </summary>
	public const string BARN_ID = "5002";
	public const string SILO_ID = "5003";

	public InventoryHandler inventoryHandler;

	public Dictionary<string, InventoryData> InventoriesTypeData
	{
		get
		{
			return inventoryHandler.InventoriesTypeData;
		}
	}

	/// <summary>
	/// A field-for-field copy of a file row. Unlike GetData, TimeAction and the list fields are
	/// assigned by reference.
	/// </summary>
	public InventoryData GetDataFromTypeData(InventoryTypeData inventoryTypeData)
	{
		InventoryData inventoryData = new InventoryData();
		inventoryData.UID = inventoryTypeData.UID;
		inventoryData.ID = inventoryTypeData.ID;
		inventoryData.Name = inventoryTypeData.Name;
		inventoryData.Description = inventoryTypeData.Description;
		inventoryData.Type = inventoryTypeData.Type;
		inventoryData.ForType = inventoryTypeData.ForType;
		inventoryData.Count = inventoryTypeData.Count;
		inventoryData.RequireLevel = inventoryTypeData.RequireLevel;
		inventoryData.ExperienceData = inventoryTypeData.ExperienceData;
		inventoryData.Resource = inventoryTypeData.Resource;
		inventoryData.TimeAction = inventoryTypeData.TimeAction;
		inventoryData.UiType = inventoryTypeData.UiType;
		inventoryData.PurchaseRubyPrice = inventoryTypeData.PurchaseRubyPrice;
		inventoryData.InventoryGatherID = inventoryTypeData.InventoryGatherID;
		inventoryData.InventoryObject = inventoryTypeData.InventoryObject;
		inventoryData.requireObject = inventoryTypeData.requireObject;
		inventoryData.InventoryType = inventoryTypeData.InventoryType;
		return inventoryData;
	}

	/// <summary>
	/// Copies every field and gives the copy its own TimeAction through GetTypeDataClone, so a
	/// caller's timer changes don't reach the stored row. Resource, InventoryObject, requireObject
	/// and InventoryType are still the same lists. A null source returns null.
	/// </summary>
	public InventoryData GetData(InventoryData sourceInventoryData)
	{
		if (sourceInventoryData == null)
			return null;
		InventoryData inventoryData = new InventoryData();
		inventoryData.UID = sourceInventoryData.UID;
		inventoryData.ID = sourceInventoryData.ID;
		inventoryData.Name = sourceInventoryData.Name;
		inventoryData.Description = sourceInventoryData.Description;
		inventoryData.Type = sourceInventoryData.Type;
		inventoryData.ForType = sourceInventoryData.ForType;
		inventoryData.Count = sourceInventoryData.Count;
		inventoryData.RequireLevel = sourceInventoryData.RequireLevel;
		inventoryData.ExperienceData = sourceInventoryData.ExperienceData;
		inventoryData.Resource = sourceInventoryData.Resource;
		inventoryData.TimeAction = TimeActionHandler.get.data.GetTypeDataClone(sourceInventoryData.TimeAction);
		inventoryData.UiType = sourceInventoryData.UiType;
		inventoryData.PurchaseRubyPrice = sourceInventoryData.PurchaseRubyPrice;
		inventoryData.InventoryGatherID = sourceInventoryData.InventoryGatherID;
		inventoryData.InventoryObject = sourceInventoryData.InventoryObject;
		inventoryData.InventoryState = sourceInventoryData.InventoryState;
		inventoryData.requireObject = sourceInventoryData.requireObject;
		inventoryData.InventoryType = sourceInventoryData.InventoryType;
		inventoryData.DumbValue = sourceInventoryData.DumbValue;
		inventoryData.AnimalNotEnough = sourceInventoryData.AnimalNotEnough;
		return inventoryData;
	}

	/// <summary>
	/// Returns the live stored row, not a copy, so a caller that changes it changes the stock
	/// itself. A null or unknown id gives null.
	/// </summary>
	private InventoryData Stored(string id)
	{
		InventoryData inventoryData;
		return (id != null && InventoriesTypeData.TryGetValue(id, out inventoryData)) ? inventoryData : null;
	}

	private static bool InSilo(InventoryData inventoryData)
	{
		return inventoryData.Type == TypesData.TYPE_INVENTORY_SILO;
	}

	private static bool InBarn(InventoryData inventoryData)
	{
		// Items of the destroyer type are counted against the barn too.
		return inventoryData.Type == TypesData.TYPE_INVENTORY_BARN || inventoryData.Type == TypesData.TYPE_INVENTORY_DESTROYER;
	}

	#region Queries
	public InventoryData GetInventoryDataByID(string id)
	{
		return GetData(Stored(id));
	}

	public InventoryData GetDataByType(List<string> ids, string type)
	{
		// Copies the first stored row of the given type, taken in ids order. Returns null when
		// none match.
		return GetData(GetInventoriesByIDs(ids.ToArray()).FirstOrDefault(b => b.Type == type));
	}

	public InventoryData[] GetInventoriesByIDs(string[] ids)
	{
		// Unknown ids are dropped, so the result can be shorter than ids.
		return ids.Select(Stored).Where(b => b != null).ToArray();
	}

	// Items open now and up to two levels ahead (shown locked), the lowest level first.
	public InventoryData[] GetInventoriesByIDSortingByLevelTwo(string[] ids)
	{
		// With the player at level 5, items requiring up to level 7 are kept.
		return GetInventoriesByIDs(ids).Where(b => b.RequireLevel <= LevelHandler.get.Level + 2).OrderBy(b => b.RequireLevel).ToArray();
	}

	public InventoryData[] GetInventoriesByIDSortingByLevelTwoAndType(string[] ids, string type)
	{
		return GetInventoriesByIDSortingByLevelTwo(ids).Where(b => b.Type == type).ToArray();
	}

	public InventoryData[] GetInventoriesByCurrentLevel(int level)
	{
		// Returns live stored rows, not copies.
		return InventoriesTypeData.Values.Where(b => b.RequireLevel == level).ToArray();
	}

	public InventoryData[] GetLevelsGiftsThisLevel(int level)
	{
		// Level gifts live in their own list, not in InventoriesTypeData.
		return inventoryHandler.InventoriesLevelGiftsData.Where(b => b.RequireLevel == level).ToArray();
	}

	// A building gift shows the building, an item gift the item, a coin gift its own picture.
	public string GetLevelsGiftsSpriteNameById(InventoryData gift)
	{
		// The gift's ID must exist in the building data here, and in the stock for an item gift.
		// Every branch reads the first InventoryType entry except the building one.
		if (gift.Type == TypesData.TYPE_GIFT_BUILDING)
			return BuildingHandler.get.data.GetBuildingDataByID_NotClone(gift.ID).UiType.sprite_name;
		if (gift.Type == TypesData.TYPE_GIFT_INVNETORY)
			return Stored(gift.ID).InventoryType[0].objectName;
		return gift.InventoryType[0].objectName;
	}

	// What the barn and the silo hold: the most first.
	public InventoryData[] GetItemsTypeBarnSortedByCountAndRequireLevel
	{
		get
		{
			// Items with a count of zero are left out. When counts tie, the lower required level
			// comes first.
			return InventoriesTypeData.Values.Where(b => InBarn(b) && b.Count > 0).OrderByDescending(b => b.Count).ThenBy(b => b.RequireLevel).ToArray();
		}
	}

	public InventoryData[] GetItemsTypeSiloSortedByCountAndRequireLevel
	{
		get
		{
			return InventoriesTypeData.Values.Where(b => InSilo(b) && b.Count > 0).OrderByDescending(b => b.Count).ThenBy(b => b.RequireLevel).ToArray();
		}
	}

	public int GetInventoryCount(string id)
	{
		InventoryData inventoryData = Stored(id);
		// Unknown ids count as zero.
		return inventoryData != null ? inventoryData.Count : 0;
	}
	#endregion

	#region Add - Remove
	// Refused (false) when the item's storage has no room for all of them.
	public bool AddInventory(InventoryData inventoryData, int count)
	{
		// Only the ID finds the stored row. The passed object's own Count is ignored, and its UID
		// goes on to GameLogic.
		InventoryData stored = Stored(inventoryData.ID);
		if (stored == null)
			return false;
		// Capacity is checked against the whole count: with the silo at 48 of 50, adding 3 fails
		// and nothing is added. Items in neither storage skip both checks.
		if (InSilo(stored) && inventoryHandler.SiloSize + count > inventoryHandler.SiloMaxSize)
			return false;
		if (InBarn(stored) && inventoryHandler.BarnSize + count > inventoryHandler.BarnMaxSize)
			return false;
		Inventory_Change(stored, inventoryData.UID, count);
		return true;
	}

	// Items bought with rubies and used at once, and gifts: they go in even when the storage is full.
	public void AddInventoryWithoutCheck(InventoryData inventoryData, int count)
	{
		// Unknown IDs are ignored.
		InventoryData stored = Stored(inventoryData.ID);
		if (stored != null)
			Inventory_Change(stored, inventoryData.UID, count);
	}

	public void AddInventories(string[] ids, int[] counts)
	{
		for (int i = 0; i < ids.Length; i++)
		{
			InventoryData stored = Stored(ids[i]);
			// These adds carry an empty UID and skip the capacity checks. ids and counts are
			// paired by index, so counts must be at least as long as ids.
			if (stored != null)
				Inventory_Change(stored, string.Empty, counts[i]);
		}
	}

	// The missing materials of a barn or silo upgrade, bought with rubies.
	public void AddInventoryToIncrease(InventoryData inventoryData, int count)
	{
		AddInventoryWithoutCheck(inventoryData, count);
	}

	public bool RemoveInventory(InventoryData inventoryData, int count)
	{
		// The check runs first, so a shortfall changes nothing and returns false.
		if (!RemoveInventoryCheck(inventoryData.ID, count))
			return false;
		Inventory_Change(Stored(inventoryData.ID), inventoryData.UID, -count);
		return true;
	}

	public bool RemoveInventoryCheck(string id, int count)
	{
		InventoryData stored = Stored(id);
		return stored != null && stored.Count >= count;
	}

	// True when using count of a crop would leave none of it to plant again.
	public bool IsLastCrop(string id, int count)
	{
		InventoryData stored = Stored(id);
		// With 2 of a silo item stored, using 2 returns true and using 1 returns false. Items
		// outside the silo always give false.
		return stored != null && InSilo(stored) && stored.Count > 0 && stored.Count <= count;
	}

	private void Inventory_Change(InventoryData stored, string uid, int count)
	{
		// The sign of count picks the direction and GameLogic always receives a positive amount.
		// Zero is reported as an add.
		stored.Count += count;
		if (InSilo(stored))
			inventoryHandler.SiloSize += count;
		else if (InBarn(stored))
			inventoryHandler.BarnSize += count;
		if (count >= 0)
			GameLogic.get.Update_Inventory_Add(stored.ID, uid, count);
		else
			GameLogic.get.Update_Inventory_Remove(stored.ID, uid, -count);
	}

	// A gift the server gave with a harvest (its inventory ID) flies from the building to the storage.
	public void SpecialGiftHandle(Transform from, string storageType, string giftData)
	{
		// giftData is an inventory ID, and an unknown one does nothing. The item is added before
		// the fly animation starts and skips the capacity check.
		InventoryData gift = GetInventoryDataByID(giftData);
		if (gift == null)
			return;
		AddInventoryWithoutCheck(gift, 1);
		Action afterEffect = UIAnimation.get.mInventoryIconBarnScale;
		// Any storage type other than the silo flies to the barn icon.
		if (storageType == TypesData.TYPE_INVENTORY_SILO)
			afterEffect = UIAnimation.get.mInventoryIconSiloScale;
		UIAnimation.get.MoveInventoryItem(gift.InventoryType[0].objectName, from.position, UIAnimation.get.mInventoryIconParent.transform.position, afterEffect, 1, false);
	}
	#endregion

	#region Barn and silo upgrades
	// RequireTypeData of the barn (5002) and the silo (5003): increaseXpCount lists the capacities, the
	// starting one at [2]; increaseSizeCount counts the upgrades made; countByIncreaseCount[upgrades] is
	// what the next upgrade needs of each material.
	public RequireTypeData GetRequiredById(string id)
	{
		RequireTypeData requireTypeData;
		// Unknown IDs give null. The methods below expect the barn and silo rows to exist.
		return inventoryHandler.requiredsData.TryGetValue(id, out requireTypeData) ? requireTypeData : null;
	}

	public void SetRequiredIncreaseCount(string id)
	{
		// Counts one more upgrade made, which also moves which countByIncreaseCount entry the next
		// upgrade needs.
		GetRequiredById(id).increaseSizeCount++;
	}

	public int GetSiloIncreaseCount
	{
		get
		{
			return GetRequiredById(SILO_ID).increaseSizeCount;
		}
	}

	public int GetBarnIncreaseCount
	{
		get
		{
			return GetRequiredById(BARN_ID).increaseSizeCount;
		}
	}

	private int NextCount(string id, int maxSize)
	{
		RequireTypeData requireTypeData = GetRequiredById(id);
		// The starting capacity sits at entry 2, so the next capacity is at upgrades made plus 3:
		// after 0 upgrades it is entry 3. Past the end of the list the current maximum is
		// returned, so capacity stops growing.
		int next = requireTypeData.increaseSizeCount + 3;
		return next < requireTypeData.increaseXpCount.Count ? requireTypeData.increaseXpCount[next] : maxSize;
	}

	public int GetSiloNextCount()
	{
		return NextCount(SILO_ID, inventoryHandler.SiloMaxSize);
	}

	public int GetBarnNextCount()
	{
		return NextCount(BARN_ID, inventoryHandler.BarnMaxSize);
	}

	public void AddSiloMaxCount()
	{
		// Capacity is raised before the upgrade count because NextCount reads that count; swapping
		// the two would skip an entry.
		inventoryHandler.SiloMaxSize = GetSiloNextCount();
		SetRequiredIncreaseCount(SILO_ID);
	}

	public void AddBarnMaxCount()
	{
		inventoryHandler.BarnMaxSize = GetBarnNextCount();
		SetRequiredIncreaseCount(BARN_ID);
	}
	#endregion
}
