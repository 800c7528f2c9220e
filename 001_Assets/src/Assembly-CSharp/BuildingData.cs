/*
 * Plain serializable record of one building with no methods: definition fields such as identity,
 * cost resources, level requirements, grid position, cell shapes, collision points and required
 * IDs, followed by per-instance state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BuildingData
{
	//Main properties
	public string UID;
	public string ID;
	public string Name;
	public string Description;
	public string Type;
	public int Count;
	public int RequireLevel;
	public LevelType ExperienceData;
	public int SlotsCount;
	public List<ResourceTypeData> Resource;
	public List<LevelTypeCount> LevelCount;
	public TimeActionTypeData TimeAction;
	public UITypeData UiType;
	
	public bool CanDrag;
	public bool CanInvert;
	public bool CanSelected;
	public bool CanSelectedOnOtherMap;
	public bool DoInvert;
	public GameObjectType BuildingType;
	public GameObjectType ConstructionIncompleteType;
	public GameObjectType ConstructionCompleteType;
	
	/// <summary>
	/// BuildingPosition and the two shape lists are CellVector grid coordinates, while the
	/// collision vectors and ColliderPath are SerializableVector points.
	/// </summary>
	public CellVector BuildingPosition;
	public List<CellVector> BuildingCellShape;
	public List<CellVector> BuildingBlockingShape;
	public List<SerializableVector> BuildingCollisionVectors;
	
	public string CreateID;
	public List<string> RequireID;
	public List<string> RequireBuildingID;
	
	public object AdditionalParam;

	public List<SerializableVector> ColliderPath;
	
	//Instance properties
	public bool Invert;
	public int CountWasBought;
	/// <summary>
	/// Removed is the only field given an explicit initial value, false.
	/// </summary>
	public bool Removed = false;
	public string FarmName;
	public string FacebookID;
	public string HelperID;
}
