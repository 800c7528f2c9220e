using System;
using System.Collections.Generic;

// One item row of Game_InventoryData / Game_LevelGifts (the fields of InventoryData); also a plain {ID, Count} or {Name} pair.
[Serializable]
public class InventoryTypeData
{
	public string UID;
	public string ID;
	public string Name;
	public string Description;
	public string Type;
	public string ForType;
	public int Count;
	public int RequireLevel;
	public LevelType ExperienceData;
	public List<ResourceTypeData> Resource;
	public TimeActionTypeData TimeAction;
	public UITypeData UiType;
	public int PurchaseRubyPrice;
	public string InventoryGatherID;
	public List<UITypeData> InventoryObject;
	public List<InventoryTypeData> requireObject;
	public List<GameObjectType> InventoryType;
}
