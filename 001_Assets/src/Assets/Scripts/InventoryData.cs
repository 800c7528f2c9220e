/*
 * Holds one inventory item with no behavior: identity, type, count, level requirement, resources,
 * timing, UI data, purchase price and required objects. Only AnimalNotEnough has an explicit
 * default (false); the other fields start at null or zero.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;
using UnityEngine;

public class InventoryData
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
	
    /// <summary>
    /// Starts as null, so a list must be created before items are added to it.
    /// </summary>
    public List<ResourceTypeData> Resource;
    
    public TimeActionTypeData TimeAction;
	
    public UITypeData UiType;
	
    public int PurchaseRubyPrice;

    public string InventoryGatherID;
	
    public List<UITypeData> InventoryObject;
    
    public TimeActionState InventoryState;
    
    public List<InventoryTypeData> requireObject;
	
    /// <summary>
    /// Starts as null like the other list fields.
    /// </summary>
    public List<GameObjectType> InventoryType;
    
    public int DumbValue;
    
    public bool AnimalNotEnough = false;
}
