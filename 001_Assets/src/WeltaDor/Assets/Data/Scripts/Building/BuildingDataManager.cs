/*
 * Keeps the building catalog and the set of placed buildings in step for a Unity scene. Catalog
 * entries in buildingHandler.BuildingsTypeData are keyed by ID and handed out as clones through
 * GetData, so callers can change a copy's UID, position and timer without touching the template;
 * the _NotClone lookup and the filtered queries return the entries themselves. Two creation paths
 * turn a BuildingData into a GameObject carrying a type-specific component: CreateBuildingByData
 * restores saved buildings and places and registers them, while CreateNewBuildingByData builds
 * from a catalog ID, assigns a fresh UID and does not call Building_Place. Registration through
 * Building_OnMap_Add stores the component in BuildingsOnMap keyed by UID, raises the catalog's
 * CountWasBought and notifies GameLogic. Price and limit lookups then read how many instances of
 * an ID are on the map and how many LevelCount tiers the player's level unlocks.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class BuildingDataManager : MonoBehaviour
{
    /// <summary>
    /// Shared store this manager reads and writes: BuildingsTypeData is the catalog keyed by ID,
    /// BuildingsOnMap holds placed components keyed by UID, and DeletedBuildings and
    /// DeletedDecorBuildings record removals. As a public field of a MonoBehaviour it can be set in
    /// the Inspector; every method dereferences it, so it must be set before any call.
    /// </summary>
    public BuildingHandler buildingHandler;
    /// <summary>
    /// Builds a BuildingData from a type definition field by field. UID, SlotsCount, DoInvert,
    /// Invert, AdditionalParam and CountWasBought are not copied, so they keep the values a new
    /// BuildingData starts with.
    /// </summary>
    public BuildingData GetBuildingDataFromTypeData(BuildingTypeData buildingTypeData)
    {
         BuildingData buildingData=new BuildingData();
         buildingData.ID = buildingTypeData.ID;
         buildingData.Name = buildingTypeData.Name;
         buildingData.Description = buildingTypeData.Description;
         buildingData.Type = buildingTypeData.Type;
         buildingData.Count = buildingTypeData.Count;
         buildingData.RequireLevel = buildingTypeData.RequireLevel;
         buildingData.ExperienceData = buildingTypeData.ExperienceData;
         buildingData.Resource = buildingTypeData.Resource;
         buildingData.LevelCount = buildingTypeData.LevelCount;
         // TimeAction is assigned as it stands here, whereas GetData passes it through
         // TimeActionHandler's GetTypeDataClone.
         buildingData.TimeAction = buildingTypeData.TimeAction;
         buildingData.UiType = buildingTypeData.UiType;
         buildingData.CanDrag = buildingTypeData.CanDrag;
         buildingData.CanInvert = buildingTypeData.CanInvert;
         buildingData.CanSelected = buildingTypeData.CanSelected;
         buildingData.CanSelectedOnOtherMap = buildingTypeData.CanSelectedOnOtherMap;
         buildingData.BuildingType = buildingTypeData.BuildingType;
         buildingData.ConstructionIncompleteType = buildingTypeData.ConstructionIncompleteType;
         buildingData.ConstructionCompleteType = buildingTypeData.ConstructionCompleteType;
         buildingData.BuildingPosition = buildingTypeData.BuildingPosition;
         // The two shape lists are rebuilt as new lists holding the same elements, so adding or
         // removing cells on the result leaves the definition's lists unchanged;
         // BuildingCollisionVectors below is assigned as it stands.
         buildingData.BuildingCellShape = new List<CellVector>();
         for (int i = 0; i < buildingTypeData.BuildingCellShape.Count; i++)
         {
             buildingData.BuildingCellShape.Add(buildingTypeData.BuildingCellShape[i]);
         }
         buildingData.BuildingBlockingShape = new List<CellVector>();
         for (int i = 0; i < buildingTypeData.BuildingBlockingShape.Count; i++)
         {
             buildingData.BuildingBlockingShape.Add(buildingTypeData.BuildingBlockingShape[i]);
         }
         buildingData.ColliderPath = buildingTypeData.ColliderPath;
         buildingData.BuildingCollisionVectors = buildingTypeData.BuildingCollisionVectors;
         buildingData.CreateID = buildingTypeData.CreateID;
         buildingData.RequireID = buildingTypeData.RequireID;
         buildingData.RequireBuildingID = buildingTypeData.RequireBuildingID;
         return buildingData;
    }

    /// <summary>
    /// Copies a BuildingData, including UID and the per-instance values that
    /// GetBuildingDataFromTypeData skips. Every lookup through GetBuildingDataByID passes through
    /// here, which gives callers an object they may rename and give a new UID without altering the
    /// catalog entry.
    /// </summary>
    public BuildingData GetData(BuildingData sourceBuildingData)
    {
        BuildingData buildingData = new BuildingData();
        buildingData.UID = sourceBuildingData.UID;
        buildingData.ID = sourceBuildingData.ID;
        buildingData.Name = sourceBuildingData.Name;
        buildingData.Description = sourceBuildingData.Description;
        buildingData.Type = sourceBuildingData.Type;
        buildingData.Count = sourceBuildingData.Count;
        buildingData.RequireLevel = sourceBuildingData.RequireLevel;
        buildingData.ExperienceData = sourceBuildingData.ExperienceData;
        buildingData.SlotsCount = sourceBuildingData.SlotsCount;
        buildingData.Resource = sourceBuildingData.Resource;
        buildingData.LevelCount = sourceBuildingData.LevelCount;
        // TimeAction goes through TimeActionHandler's GetTypeDataClone instead of being assigned
        // directly as the surrounding fields are.
        buildingData.TimeAction = TimeActionHandler.get.data.GetTypeDataClone(sourceBuildingData.TimeAction);
        buildingData.UiType = sourceBuildingData.UiType;
        
        buildingData.CanDrag = sourceBuildingData.CanDrag;
        buildingData.CanInvert = sourceBuildingData.CanInvert;
        buildingData.CanSelected = sourceBuildingData.CanSelected;
        buildingData.CanSelectedOnOtherMap = sourceBuildingData.CanSelectedOnOtherMap;
        
        buildingData.DoInvert = sourceBuildingData.DoInvert;

        buildingData.BuildingType = sourceBuildingData.BuildingType;

        buildingData.ConstructionIncompleteType = sourceBuildingData.ConstructionIncompleteType;
        buildingData.ConstructionCompleteType = sourceBuildingData.ConstructionCompleteType;
        buildingData.ColliderPath = sourceBuildingData.ColliderPath;
        buildingData.BuildingPosition = sourceBuildingData.BuildingPosition;
        // New lists again, as in GetBuildingDataFromTypeData; the CellVector elements themselves
        // are added as they are.
        buildingData.BuildingCellShape = new List<CellVector>();
        for (int i = 0; i < sourceBuildingData.BuildingCellShape.Count; i++)
        {
            buildingData.BuildingCellShape.Add(sourceBuildingData.BuildingCellShape[i]);
        }
        buildingData.BuildingBlockingShape = new List<CellVector>();
        for (int i = 0; i < sourceBuildingData.BuildingBlockingShape.Count; i++)
        {
            buildingData.BuildingBlockingShape.Add(sourceBuildingData.BuildingBlockingShape[i]);
        }
        buildingData.BuildingCollisionVectors = sourceBuildingData.BuildingCollisionVectors;
        buildingData.CreateID = sourceBuildingData.CreateID;
        buildingData.RequireID = sourceBuildingData.RequireID;
        buildingData.RequireBuildingID = sourceBuildingData.RequireBuildingID;
        buildingData.AdditionalParam = sourceBuildingData.AdditionalParam;
        
        buildingData.Invert = sourceBuildingData.Invert;
        
        buildingData.CountWasBought = sourceBuildingData.CountWasBought;
        return buildingData;
    }

    /// <summary>
    /// Returns the catalog entries themselves, not clones; changing one changes what later lookups
    /// by that ID copy from.
    /// </summary>
    public BuildingData[] GetBuildingsData()//get all building data 
    {
        return buildingHandler.BuildingsTypeData.Values.ToArray();
    }

    /// <summary>
    /// Returns a clone made by GetData. When the ID is not in the catalog, a fresh default
    /// BuildingData is cloned instead, so this method does not return null for an unknown ID.
    /// </summary>
    public BuildingData GetBuildingDataByID(string buildingID)
    {
        BuildingData buildingData=new BuildingData();
        if (buildingHandler.BuildingsTypeData.ContainsKey(buildingID))
        {
            buildingData = buildingHandler.BuildingsTypeData[buildingID];
        }
        buildingData=GetData(buildingData);
        return buildingData;
    }
    /// <summary>
    /// Returns the catalog instance itself, or null for an unknown ID; writes through the result,
    /// such as the CountWasBought increment in Building_OnMap_Add, change the shared catalog entry.
    /// </summary>
    public BuildingData GetBuildingDataByID_NotClone(string buildingID)
    {
      
        if (buildingHandler.BuildingsTypeData.ContainsKey(buildingID))
        {
            return buildingHandler.BuildingsTypeData[buildingID];
        }
         return null;
    }
    /// <summary>
    /// Goes through GetBuildingDataByID, so the whole entry is cloned just to read Type; an unknown
    /// ID yields the Type of a default BuildingData.
    /// </summary>
    public string GetBuildingType(string buildingID)//get building type by id 
    {
        return GetBuildingDataByID(buildingID).Type;
    }

    /// <summary>
    /// Ignores its argument and returns true.
    /// </summary>
    public bool GetCanBuildingBuild(string buildingTypeId)
    {

        return true;
    }
    /// <summary>
    /// True when the type's Count is at least buildingCount: Count 3 with buildingCount 3 gives
    /// true, with 4 gives false.
    /// </summary>
    public bool GetCanBuildingBuildByCount(BuildingData buildingData,int buildingCount)
    {

        if (buildingData.Count >= buildingCount)
        {
            return true;
        }
        else { return false; }
    }
    /// <summary>
    /// True only when the current level is strictly above RequireLevel: RequireLevel 5 at level 5
    /// gives false, at level 6 gives true. BuildingIsRequireLevel below uses &lt;= and gives true
    /// at level 5.
    /// </summary>
    public bool GetBuildingIsRequireLevel(string buildingID)
    {
        return GetBuildingDataByID(buildingID).RequireLevel >= LevelHandler.get.Level ? false : true;
    }
    /// <summary>
    /// This and the filters below match catalog instances, not buildings on the map, and return
    /// those instances rather than clones.
    /// </summary>
    public BuildingData[] GetBuildingsByType(string buildingNeedType)
    {
        return buildingHandler.BuildingsTypeData.Values.Where(b=>b.Type==buildingNeedType).ToArray();
    }
    public BuildingData[] GetBuildingsByUIType(string buildingsNeedUIType)
    {
        // Reads UiType.ui_type on every entry, so each catalog entry is expected to carry a
        // non-null UiType.
        return buildingHandler.BuildingsTypeData.Values.Where(b => b.UiType.ui_type == buildingsNeedUIType).ToArray();
    }
    public BuildingData[] GetBuildingsByUITypeAndSortByLevelAscending(string buildingsNeedUIType)
    {
       BuildingData[] buildingDataArray=GetBuildingsByUIType(buildingsNeedUIType);
       // Sorts in place by RequireLevel ascending; System.Array.Sort is not stable, so entries
       // sharing a level may come back in any order.
       System.Array.Sort(buildingDataArray, (p1, p2) => (p1.RequireLevel.CompareTo(p2.RequireLevel)));
       return buildingDataArray;
    }
    /// <summary>
    /// Filters exactly as GetBuildingsByUIType does.
    /// </summary>
    public BuildingData[] GetObjectsByStoreType(string buildingsNeedUIType)
    {

        return buildingHandler.BuildingsTypeData.Values.Where(b => b.UiType.ui_type == buildingsNeedUIType).ToArray();

    }
    public BuildingData[] GetBuildingsByUITypeAndLevel(string buildingsNeedUIType,int buildingsNeedLevel)
    {
        // Keeps entries unlocked at or below the given level: level 4 keeps RequireLevel 1 through
        // 4.
        return buildingHandler.BuildingsTypeData.Values.Where(b => b.UiType.ui_type == buildingsNeedUIType && b.RequireLevel<=buildingsNeedLevel).ToArray();
    }
    public BuildingData[] GetObjectsByStoreTypeAndCurrentLevel(string buildingsNeedUIType)
    {
            // Same filter with the player's current level from LevelHandler in place of an
            // argument.
            return buildingHandler.BuildingsTypeData.Values.Where(b => b.UiType.ui_type == buildingsNeedUIType && b.RequireLevel <= LevelHandler.get.Level).ToArray();
    }
    public BuildingData[] GetBuildingsByUITypeAndLessTwoRequireLevel(string buildingsNeedUIType)
    {
        // Keeps entries whose RequireLevel is at least two below the current level: at level 7 the
        // cutoff is 5; at level 1 it is -1, so only entries with a negative RequireLevel pass.
        return buildingHandler.BuildingsTypeData.Values.Where(b => b.UiType.ui_type == buildingsNeedUIType && b.RequireLevel <= (LevelHandler.get.Level-2)).ToArray();
    }
    public BuildingData[] GetBuildingsByLevel(int buildingsNeedLevel)
    {
        // Exact match on RequireLevel, giving the entries that become available at that level.
        return buildingHandler.BuildingsTypeData.Values.Where(b =>  b.RequireLevel == buildingsNeedLevel).ToArray();
    }
    public BuildingData[] GetBuildingsByCurrentLevel(int level)
    {
        // Takes the level as an argument rather than reading the current level, and leaves out
        // static buildings.
        return buildingHandler.BuildingsTypeData.Values.Where(b => b.RequireLevel == level&&b.Type!= TypesData.TYPE_STATIC_BUILDING).ToArray();
    }
    /// <summary>
    /// Maps saved state text to the enum by exact, case-sensitive comparison; any other text, null
    /// included, falls back to READY.
    /// </summary>
    public TimeActionState GetStateFromString(string _stringState)
    {
        TimeActionState curState = TimeActionState.READY;
        
        if (_stringState == "BUILT")
        {
            curState = TimeActionState.BUILT;
        }
        else if (_stringState == "IN_PROGRESS")
        {
            curState = TimeActionState.IN_PROGRESS;
        }
        else if (_stringState == "MOVING")
        {
            curState = TimeActionState.MOVING;
        }
        else if (_stringState == "PLACING")
        {
            curState = TimeActionState.PLACING;
        }
        else if (_stringState == "READY")
        {
            curState = TimeActionState.READY;
        }
        return curState;
    }

    #region Instantiate OnMap
    /// <summary>
    /// Registers a component under its data UID. If that UID is already a key, a random integer
    /// from 1 to 19 (the int overload of Random.Range excludes its upper bound) is appended to the
    /// UID text, e.g. Well_2 with a draw of 7 becomes Well_27, and the changed UID stays on the
    /// data. The Add on BuildingsOnMap follows with no second check.
    /// </summary>
    public void Building_OnMap_Add(BuildingType buildingType)
    {
        if(buildingHandler.BuildingsOnMap.ContainsKey(buildingType.data.UID))
        {
            buildingType.data.UID += Random.Range(1, 20);
        }

        // Increments the catalog entry's CountWasBought, so the count is kept per building ID
        // across all its instances; an ID missing from the catalog makes the lookup return null
        // and this line throw NullReferenceException before anything is registered.
        GetBuildingDataByID_NotClone(buildingType.data.ID).CountWasBought++;
        buildingHandler.BuildingsOnMap.Add(buildingType.data.UID,buildingType);
        // GameLogic is told about each registration with the ID, the UID and a quantity of 1;
        // Building_OnMap_Remove sends the matching removal.
        GameLogic.get.Update_Building_OnMap_Add(buildingType.data.ID,buildingType.data.UID,1);
    }
    /// <summary>
    /// Linear scan over all placed buildings on each call, matching on data.Type.
    /// </summary>
    public BuildingType[] GetFieldsOnMap()
    {
        return buildingHandler.BuildingsOnMap.Values.Where(b => b.data.Type == TypesData.TYPE_FIELD).ToArray();
    }

    /// <summary>
    /// Matches any placed building whose ID equals the argument, whatever its type.
    /// </summary>
    public BuildingType[] GetAnimalsOnMapByID(string ID)
    {
        return buildingHandler.BuildingsOnMap.Values.Where(b => b.data.ID == ID).ToArray();
    }
    /// <summary>
    /// Null when the UID is not registered; same lookup as GetBuildingOnMapByUID.
    /// </summary>
    public BuildingType Building_OnMap_Get(string buildingUID)
    {
        BuildingType buildingTypeReturn=null;
        if (buildingHandler.BuildingsOnMap.ContainsKey(buildingUID))
        {
            buildingTypeReturn=buildingHandler.BuildingsOnMap[buildingUID];
        }
        return buildingTypeReturn;
    }
    /// <summary>
    /// Unregistered buildings are ignored. GameLogic is notified before the entry is removed, and
    /// the catalog's CountWasBought is not decremented here.
    /// </summary>
    public void Building_OnMap_Remove(BuildingType buildingType)
    {
        
        if (buildingHandler.BuildingsOnMap.ContainsKey(buildingType.data.UID))
        {
            GameLogic.get.Update_Building_OnMap_Remove(buildingType.data.ID, buildingType.data.UID, 1);
            buildingHandler.BuildingsOnMap.Remove(buildingType.data.UID);
        }
    }
    /// <summary>
    /// Returns the first placed building with that ID in the order BuildingsOnMap enumerates its
    /// values, or null when none matches.
    /// </summary>
    public BuildingType Building_OnMap_Get_By_ID(string buildingOnMapID)
    {
        BuildingType[] currentOnMapBuilding = buildingHandler.BuildingsOnMap.Values.Where(b => b.data.ID == buildingOnMapID).ToArray();
        if (currentOnMapBuilding == null) { return null; }
        if (currentOnMapBuilding.Length == 0) { return null; }
        BuildingType findedBuildingOnMap = (BuildingType)currentOnMapBuilding[0];
        return findedBuildingOnMap;
    }
    /// <summary>
    /// Same as the ID lookup above, matching on data.Name.
    /// </summary>
    public BuildingType Building_OnMap_Get_By_Name(string buildingOnMapName)
    {
        BuildingType[] currentOnMapBuilding = buildingHandler.BuildingsOnMap.Values.Where(b => b.data.Name == buildingOnMapName).ToArray();
        if (currentOnMapBuilding == null) { return null; }
        if (currentOnMapBuilding.Length == 0) { return null; }
        BuildingType findedBuildingOnMap = (BuildingType)currentOnMapBuilding[0];
        return findedBuildingOnMap;
    }
    /// <summary>
    /// Counts placed instances with that ID; GetUID and GetDecorUID build new UIDs from this count.
    /// </summary>
    public int Building_OnMap_GetCount_By_ID(string buildingOnMapID)
    {

        int count = 0;
        BuildingType[] currentOnMapBuilding = buildingHandler.BuildingsOnMap.Values.Where(b => b.data.ID == buildingOnMapID).ToArray();
        if (currentOnMapBuilding != null)
        {
            count = currentOnMapBuilding.Length;
        }
        return count;
    }
    /// <summary>
    /// Records a deleted building as a string; DeletedBuilding_CheckID tests membership by exact
    /// value.
    /// </summary>
    public void DeletedBuilding_Add(string buildingData)
    {
        buildingHandler.DeletedBuildings.Add(buildingData);
    }
    /// <summary>
    /// Decor loaded with Removed set lands here instead of on the map, and GetDecorUID later takes
    /// UIDs from this list.
    /// </summary>
    public void DeletedDecorBuilding_Add(BuildingData buildingData)
    {
        buildingHandler.DeletedDecorBuildings.Add(buildingData);
    }
    public int DeletedDecorBuildingCountByID(string ID)
    {
        return buildingHandler.DeletedDecorBuildings.Where(b => b.ID == ID).ToArray().Length;
    }
    /// <summary>
    /// List.Find returns null when no entry has that ID, and reading UID then throws; GetDecorUID
    /// calls this only after DeletedDecorBuildingCountByID returned a nonzero count.
    /// </summary>
    public string DeletedDecorBuildingUIDByID(string ID)
    {
        return buildingHandler.DeletedDecorBuildings.Find(b => b.ID == ID).UID;
    }
    /// <summary>
    /// Finds the UID of the first deleted decor with this ID, then removes the first entry carrying
    /// that UID. With no entry for the ID, Find returns null and reading UID throws.
    /// </summary>
    public void DeletedDecorBuildingRemove(string ID)
    {

        string UID = buildingHandler.DeletedDecorBuildings.Find(b => b.ID == ID).UID;
        buildingHandler.DeletedDecorBuildings.Remove(buildingHandler.DeletedDecorBuildings.Find(b => b.UID == UID));
    }
    public bool DeletedBuilding_CheckID(string chekedBuildingDeletedID)
    {
        return buildingHandler.DeletedBuildings.Contains(chekedBuildingDeletedID);
    }
    /// <summary>
    /// True when BuildingsOnMap has no key equal to buildingData.ID. Its keys are the UIDs set by
    /// Building_OnMap_Add, so an ID is compared against UIDs here; both creation dispatchers run
    /// this first and create nothing when it returns false.
    /// </summary>
    public bool IsNullBuildingOnMap(BuildingData buildingData)
    {
        return !buildingHandler.BuildingsOnMap.ContainsKey(buildingData.ID) ? true : false;
    }
    /// <summary>
    /// Load path for a saved building. The type is read from the catalog by ID, not from
    /// buildingData.Type, and buildingData itself becomes the component's data, so the component
    /// shares the caller's object. An empty or unlisted type creates nothing; trees marked Removed
    /// are skipped, and removed decor is routed to the deleted list by the decor creators.
    /// </summary>
    public void CreateBuildingByData(BuildingData buildingData)
    {
        if (IsNullBuildingOnMap(buildingData))
        {
            string buildingType = GetBuildingType(buildingData.ID);
            if (!string.IsNullOrEmpty(buildingType))
            {
                if (buildingType == TypesData.TYPE_FIELD)
                {
                    CreateBuildingTypeField(buildingData);
                }
                else if (buildingType == TypesData.TYPE_PRODUCTION_BUILDING)
                {
                    CreateBuildingTypeProductionBuilding(buildingData);
                }
                else if (buildingType == TypesData.TYPE_PRODUCTION_TREE)
                {
                    if (!buildingData.Removed)
                    {
                        CreateBuildingTypeProductionTree(buildingData);
                    }
                }              
                else if (buildingType == TypesData.TYPE_ANIMAL_PADDOCK)
                {
                    CreateBuildingTypeAnimalPaddock(buildingData);
                }
                else if (buildingType == TypesData.TYPE_ANIMAL)
                {
                    CreateBuildingTypeAnimal(buildingData);
                }
                else if (buildingType == TypesData.TYPE_DECOR)
                {
                    CreateBuildingTypeDecor(buildingData);
                }          
                else if (buildingType == TypesData.TYPE_DECOR_TILED)
                {
                    CreateBuildingTypeDecorTiled(buildingData);
                }
                else if (buildingType == TypesData.TYPE_BUILDING)
                {
                    CreateBuildingTypeBuilding(buildingData);
                }
                else if (buildingType == TypesData.TYPE_STATIC_BUILDING)
                {
                    CreateBuildingTypeSpecialBuilding(buildingData);
                }
                else if(buildingType == TypesData.TYPE_OBSTACLE)
                {
                    CreateBuildingTypeObstacle(buildingData);
                }
                else if(buildingType == TypesData.TYPE_STATIC_BUILDING_TERRITORY)
                {
                    CreateBuildingTypeNewTerritory(buildingData);
                }                
            }
        }
    }
    /// <summary>
    /// The loaders below mostly follow this order: create a named child under the type's root, add
    /// the component, attach the data, GI_Init, Building_Place, reposition and invert, then
    /// register. Field resets its position before GI_Check_Invert, the reverse of most other
    /// loaders; other differences are noted on each.
    /// </summary>
    public void CreateBuildingTypeField(BuildingData buildingData)
    {
        // The object name is the building name followed by the UID in brackets, e.g.
        // Barn_[Barn_0].
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootField,Vector3.zero,Vector3.one,buildingData.Name+ "_[" + buildingData.UID +"]");
        BuildingTypeField buildingType = buildingObject.AddComponent<BuildingTypeField>();
        buildingType.data = buildingData;
        buildingType.GI_Init();
        buildingType.Building_Place();
        buildingType.Building_ResetPosition();
        buildingType.GI_Check_Invert();
        
        Building_OnMap_Add(buildingType);
    }    
    public void CreateBuildingTypeProductionBuilding(BuildingData buildingData)
    {
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootProductionBuilding, Vector3.zero, Vector3.one, buildingData.Name + "_[" + buildingData.UID + "]");
        BuildingTypeProductionBuilding buildingType = buildingObject.AddComponent<BuildingTypeProductionBuilding>();
        buildingType.data = buildingData;
        buildingType.GI_Init();
        buildingType.Building_Place();
        buildingType.GI_Check_Invert();
        buildingType.Building_ResetPosition();
        Building_OnMap_Add(buildingType);       
    }
    public void CreateBuildingTypeProductionTree(BuildingData buildingData)
    {
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootProductionTree,Vector3.zero,Vector3.one,buildingData.Name + "_[" + buildingData.UID + "]");
        BuildingTypeProductionTree buildingType = buildingObject.AddComponent<BuildingTypeProductionTree>();
        buildingType.data = buildingData;
        buildingType.GI_Init();
        buildingType.Building_Place();
        buildingType.GI_Check_Invert();
        buildingType.Building_ResetPosition();
        // Trees are additionally given a new empty InventoryData through Network_Inventory_Add
        // before they are registered.
        buildingType.Network_Inventory_Add(new InventoryData());      
        
        Building_OnMap_Add(buildingType);       
    }  
    /// <summary>
    /// Paddocks skip GI_Check_Invert.
    /// </summary>
    public void CreateBuildingTypeAnimalPaddock(BuildingData buildingData)
    {
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootAnimalPaddock,Vector3.zero,Vector3.one, buildingData.Name + "_[" + buildingData.UID + "]");
        BuildingTypeAnimalPaddock buildingType = buildingObject.AddComponent<BuildingTypeAnimalPaddock>();
        buildingType.data = buildingData;
        buildingType.GI_Init();
        buildingType.Building_Place();
        buildingType.Building_ResetPosition();
        Building_OnMap_Add(buildingType);
        
    }    
    /// <summary>
    /// AdditionalParam must hold the parent building's UID as a string, and that parent must
    /// already be registered, so the parent has to be loaded before its animals.
    /// </summary>
    public void CreateBuildingTypeAnimal(BuildingData buildingData)
    {
        string stringParentUID = buildingData.AdditionalParam as string;
        BuildingType parentBuilding = GetBuildingOnMapByUID(stringParentUID);
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootAnimalPaddock, Vector3.zero, Vector3.one, buildingData.Name + "_[" + buildingData.UID + "]");
        BuildingTypeAnimal buildingType = buildingObject.AddComponent<BuildingTypeAnimal>();
        buildingType.data = buildingData;
        // GI_Init gets false here and true on the CreateNewBuildingTypeAnimal path.
        buildingType.GI_Init(false);
        buildingType.Building_Place();
        buildingType.Building_ResetPosition();
        Building_OnMap_Add(buildingType);
        // The child link is made after registration; if the parent was not found, parentBuilding
        // is null and this call throws with the animal already in BuildingsOnMap.
        parentBuilding.Network_Building_Child_Add(buildingType, buildingType);
    }
    /// <summary>
    /// Removed decor is not instantiated; it goes to DeletedDecorBuildings, where GetDecorUID can
    /// hand its UID to the next new decor of that ID.
    /// </summary>
    public void CreateBuildingTypeDecor(BuildingData buildingData)
    {
        if (buildingData.Removed)
        {
            DeletedDecorBuilding_Add(buildingData);
        }
        else
        {
            GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootDecor, Vector3.zero, Vector3.one, buildingData.Name + "_[" + buildingData.UID + "]");
            BuildingTypeDecor buildingType = buildingObject.AddComponent<BuildingTypeDecor>();
            buildingType.data = buildingData;
            buildingType.GI_Init();
            buildingType.Building_Place();
            buildingType.GI_Check_Invert();
            buildingType.Building_ResetPosition();
            Building_OnMap_Add(buildingType);
        }
    }
    public void CreateBuildingTypeDecorTiled(BuildingData buildingData)
    {
        if (buildingData.Removed)
        {
            DeletedDecorBuilding_Add(buildingData);
        }
        else
        {
            GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootDecorTiled, Vector3.zero, Vector3.one, buildingData.Name + "_[" + buildingData.UID + "]");
            BuildingTypeDecorTiled buildingType = buildingObject.AddComponent<BuildingTypeDecorTiled>();
            buildingType.data = buildingData;
            buildingType.GI_Init();
            buildingType.Building_Place();
            buildingType.GI_Check_Invert();
            buildingType.Building_ResetPosition();
            // setRefference runs after positioning and before registration.
            buildingType.setRefference();
            Building_OnMap_Add(buildingType);
        }
    }  
    public void CreateBuildingTypeBuilding(BuildingData buildingData)
    {
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootBuilding,Vector3.zero,Vector3.one,buildingData.Name + "_[" + buildingData.UID + "]");
        BuildingTypeBuilding buildingType = buildingObject.AddComponent<BuildingTypeBuilding>();
        buildingType.data = buildingData;
        buildingType.GI_Init();
        buildingType.Building_Place();
        buildingType.Building_ResetPosition();
        Building_OnMap_Add(buildingType);
    }
    /// <summary>
    /// Loaded static buildings get BuildingTypeMine when the UID is exactly Mine and
    /// BuildingTypeSpecialBuilding otherwise; the choice is made by UID, not by ID.
    /// </summary>
    public void CreateBuildingTypeSpecialBuilding(BuildingData buildingData)
    {
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootStaticBuilding, Vector3.zero, Vector3.one, buildingData.Name + "_[" + buildingData.UID + "]");
        if (buildingData.UID == "Mine")
        {
            BuildingTypeMine buildingType = buildingObject.AddComponent<BuildingTypeMine>();
            buildingType.data = buildingData;
            buildingType.GI_Init();
            buildingType.Building_Place();
            buildingType.GI_Check_Invert();
            buildingType.Building_ResetPosition();
            // Only the mine applies the saved timer state through SetState before it is
            // registered.
            buildingType.SetState(buildingData.TimeAction.State);
            Building_OnMap_Add(buildingType);
        }
        else
        {
            BuildingTypeSpecialBuilding buildingType = buildingObject.AddComponent<BuildingTypeSpecialBuilding>();
            buildingType.data = buildingData;
            buildingType.GI_Init();
            buildingType.Building_Place();
            buildingType.GI_Check_Invert();
            buildingType.Building_ResetPosition();
            Building_OnMap_Add(buildingType);
        }
    }
    public void CreateBuildingTypeObstacle(BuildingData buildingData)
    {
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootObstacle, Vector3.zero, Vector3.one, buildingData.Name + "_[" + buildingData.UID + "]");
        BuildingTypeObstacle buildingType = buildingObject.AddComponent<BuildingTypeObstacle>();
        buildingType.data = buildingData;
        // Loaded obstacles get a fresh GUID string as UID, replacing the saved one; the GameObject
        // name created above still carries the saved UID.
        buildingType.data.UID = System.Guid.NewGuid().ToString();
        buildingType.GI_Init();
        buildingType.Building_Place();
        buildingType.Building_ResetPosition();
        Building_OnMap_Add(buildingType);
    }

    /// <summary>
    /// Territory objects are created, placed and given a GUID UID but are not passed to
    /// Building_OnMap_Add, so lookups on BuildingsOnMap do not find them and CountWasBought is not
    /// incremented.
    /// </summary>
    public void CreateBuildingTypeNewTerritory(BuildingData buildingData)
    {
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootNewTerritory, Vector3.zero, Vector3.one, buildingData.Name + "_[" + buildingData.UID + "]");
        BuildingTypeSpecialBuildingStone buildingType = buildingObject.AddComponent<BuildingTypeSpecialBuildingStone>();
        buildingType.data = buildingData;
        buildingType.data.UID = System.Guid.NewGuid().ToString();
        buildingType.GI_Init();
        buildingType.Building_Place();
        buildingType.Building_ResetPosition();
    }
    /// <summary>
    /// Returns null for an unknown UID; UpdateAwaitingTrees relies on that, and
    /// CreateBuildingTypeAnimal uses the result without a check.
    /// </summary>
    public BuildingType GetBuildingOnMapByUID(string needBuildingUID)
    {
        BuildingType buildTypeReturn=null;
        if (buildingHandler.BuildingsOnMap.ContainsKey(needBuildingUID))
        {
            buildTypeReturn=buildingHandler.BuildingsOnMap[needBuildingUID];
        }
        return buildTypeReturn;
    }
    #endregion

    #region CreateNewBuilding
    /// <summary>
    /// Creation path for a building chosen from the catalog: the entry is cloned, the dispatch uses
    /// the clone's Type, and the created GameObject is returned. It returns null when the type is
    /// empty or not listed, TYPE_STATIC_BUILDING_TERRITORY included, or when IsNullBuildingOnMap
    /// returns false.
    /// </summary>
    public GameObject CreateNewBuildingByData(string buildingID)//create  and init building script on scene
    {
        BuildingData buildingData = GetBuildingDataByID(buildingID); 
        if (IsNullBuildingOnMap(buildingData))
        {           
            string buildingType = buildingData.Type;
            if (!string.IsNullOrEmpty(buildingType))
            {
                if (buildingType == TypesData.TYPE_FIELD)
                {
                    return CreateNewBuildingTypeField(buildingData);
                }
                else if (buildingType == TypesData.TYPE_PRODUCTION_BUILDING)
                {
                    return CreateNewBuildingTypeProductionBuilding(buildingData);              
                }
                else if (buildingType == TypesData.TYPE_PRODUCTION_TREE)
                {
                    return CreateNewBuildingTypeProductionTree(buildingData);
                }  
                else if (buildingType == TypesData.TYPE_ANIMAL_PADDOCK)
                {
                    return CreateNewBuildingTypeAnimalPaddock(buildingData);
                }
                else if (buildingType == TypesData.TYPE_ANIMAL)
                {
                    return CreateNewBuildingTypeAnimal(buildingData);
                }
                else if (buildingType == TypesData.TYPE_DECOR)
                {
                    return CreateNewBuildingTypeDecor(buildingData);
                }               
                else if (buildingType == TypesData.TYPE_DECOR_TILED)
                {
                    return CreateNewBuildingTypeDecorTiled(buildingData);
                }
                else if (buildingType == TypesData.TYPE_BUILDING)
                {
                    return CreateNewBuildingTypeBuilding(buildingData);
                }
                else if(buildingType == TypesData.TYPE_STATIC_BUILDING)
                {
                    return CreateNewBuildingTypeSpecialBuilding(buildingData);
                }
                else if (buildingType == TypesData.TYPE_OBSTACLE)
                {
                    return CreateNewBuildingTypeObstacle(buildingData);
                }
            }
        }
        return null;
    }
    /// <summary>
    /// None of the new-building creators call Building_Place. GetUID replaces the clone's UID after
    /// the GameObject was named, so the name keeps the UID copied from the catalog entry. Of these
    /// creators only Building, SpecialBuilding and Obstacle call Building_OnMap_Add; the others
    /// return an unregistered object.
    /// </summary>
    public GameObject CreateNewBuildingTypeField(BuildingData buildingData)
    {
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootField,Vector3.zero,Vector3.one,buildingData.Name + "_[" + buildingData.UID + "]");
        BuildingTypeField buildingType = buildingObject.AddComponent<BuildingTypeField>();
        // The UID becomes Name_n, where n counts placed instances of the ID; see GetUID.
        buildingData.UID = GetUID(buildingData);
        buildingType.data = buildingData;
        buildingType.GI_Init();
        buildingType.Building_ResetPosition();
         return buildingObject;
    }
    public GameObject CreateNewBuildingTypeProductionBuilding(BuildingData buildingData)
    {
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootProductionBuilding, Vector3.zero, Vector3.one, buildingData.Name + "_[" + buildingData.UID + "]");
        BuildingTypeProductionBuilding buildingType = buildingObject.AddComponent<BuildingTypeProductionBuilding>();
        buildingData.UID = GetUID(buildingData);
        buildingType.data = buildingData;
        buildingType.GI_Init();
        buildingType.Building_ResetPosition();
        return buildingObject;
    }
    public GameObject CreateNewBuildingTypeProductionTree(BuildingData buildingData)
    {
        Log.get.Set("CreateNew -> ID -> "+buildingData.ID);
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootProductionTree,Vector3.zero,Vector3.one,buildingData.Name + "_[" + buildingData.UID + "]");
        BuildingTypeProductionTree buildingType = buildingObject.AddComponent<BuildingTypeProductionTree>();
        buildingData.UID = GetUID(buildingData);
        buildingType.data = buildingData;
        buildingType.GI_Init();
        buildingType.Building_ResetPosition();
        return buildingObject;
    }  
    public GameObject CreateNewBuildingTypeAnimalPaddock(BuildingData buildingData)
    {
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootAnimalPaddock,Vector3.zero,Vector3.one,buildingData.Name + "_[" + buildingData.UID + "]");
        BuildingTypeAnimalPaddock buildingType = buildingObject.AddComponent<BuildingTypeAnimalPaddock>();
        buildingData.UID = GetUID(buildingData);
        buildingType.data = buildingData;
        buildingType.GI_Init();
        buildingType.Building_ResetPosition();
        return buildingObject;
    }
    public GameObject CreateNewBuildingTypeAnimal(BuildingData buildingData)
    {
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootAnimalPaddock, Vector3.zero, Vector3.one, buildingData.Name + "_[" + buildingData.UID + "]");
        BuildingTypeAnimal buildingType = buildingObject.AddComponent<BuildingTypeAnimal>();
        buildingData.UID = GetUID(buildingData);
        buildingType.data = buildingData;
        buildingType.GI_Init(true);
        buildingType.Building_ResetPosition();
        return buildingObject;
    }
    public GameObject CreateNewBuildingTypeDecor(BuildingData buildingData)
    {
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootDecor, Vector3.zero, Vector3.one, buildingData.Name + "_[" + buildingData.UID + "]");
        BuildingTypeDecor buildingType = buildingObject.AddComponent<BuildingTypeDecor>();
        // Decor takes its UID from GetDecorUID, which may reuse the UID of a deleted decor of the
        // same ID.
        buildingData.UID = GetDecorUID(buildingData);
        buildingType.data = buildingData;
        buildingType.GI_Init();
        buildingType.Building_ResetPosition();
        return buildingObject;
    }
    public GameObject CreateNewBuildingTypeDecorTiled(BuildingData buildingData)
    {
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootDecorTiled, Vector3.zero, Vector3.one, buildingData.Name + "_[" + buildingData.UID + "]");
        BuildingTypeDecorTiled buildingType = buildingObject.AddComponent<BuildingTypeDecorTiled>();
        buildingData.UID = GetDecorUID(buildingData);
        buildingType.data = buildingData;
        buildingType.GI_Init();
        buildingType.Building_ResetPosition();

        return buildingObject;
    }
    public GameObject CreateNewBuildingTypeBuilding(BuildingData buildingData)
    {
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootBuilding, Vector3.zero, Vector3.one, buildingData.Name + "_[" + buildingData.UID + "]");
        BuildingTypeBuilding buildingType = buildingObject.AddComponent<BuildingTypeBuilding>();
        buildingData.UID = GetUID(buildingData);
        buildingType.data = buildingData;
        buildingType.GI_Init();
        buildingType.Building_ResetPosition();
        Building_OnMap_Add(buildingType);
        return buildingObject;
    }
    /// <summary>
    /// Always adds BuildingTypeSpecialBuilding; the Mine branch of the load path has no counterpart
    /// here.
    /// </summary>
    public GameObject CreateNewBuildingTypeSpecialBuilding(BuildingData buildingData)
    {
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootStaticBuilding, Vector3.zero, Vector3.one, buildingData.Name + "_[" + buildingData.UID + "]");
        BuildingTypeSpecialBuilding buildingType = buildingObject.AddComponent<BuildingTypeSpecialBuilding>();
        buildingData.UID = GetUID(buildingData);
        buildingType.data = buildingData;
        buildingType.GI_Init();
        buildingType.Building_ResetPosition();
        Building_OnMap_Add(buildingType);
        return buildingObject;
    }
    public GameObject CreateNewBuildingTypeObstacle(BuildingData buildingData)
    {
        GameObject buildingObject = GOM.CreateObjectLocal(GameObjectHandler.get.buildingsRootObstacle, Vector3.zero, Vector3.one, buildingData.Name + "_[" + buildingData.UID + "]");
        BuildingTypeObstacle buildingType = buildingObject.AddComponent<BuildingTypeObstacle>();
        // GetUID's result is overwritten two lines below by a GUID string, which is the UID the
        // obstacle is registered under.
        buildingData.UID = GetUID(buildingData);
        buildingType.data = buildingData;
        buildingType.data.UID = System.Guid.NewGuid().ToString();
        buildingType.GI_Init();
        buildingType.Building_ResetPosition();
        Building_OnMap_Add(buildingType);
        return buildingObject;
    }
    #endregion

    /// <summary>
    /// True when RequireLevel is at most the current level: RequireLevel 5 at level 5 gives true.
    /// </summary>
    public bool BuildingIsRequireLevel(BuildingData inventoryData)
    {
        return inventoryData.RequireLevel <= LevelHandler.get.Level ? true : false;
    }
    /// <summary>
    /// Sets collision on every placed building: those with CanSelectedOnOtherMap get true whatever
    /// isEnabled is, all others get isEnabled.
    /// </summary>
    public void BuildingsCollisionEnabled(bool isEnabled)
    {
        // The values are copied into an array first, so the loop walks that copy rather than the
        // collection itself while the calls run.
        BuildingType[] _buildingType=buildingHandler.BuildingsOnMap.Values.ToArray();
        foreach (BuildingType btype in _buildingType)
        {
             bool canSelected=btype.data.CanSelectedOnOtherMap;
             if (!canSelected)
            { 
                btype.Building_Collision_Enabled(isEnabled);
            }
             else
             {
                 Log.get.Set("____CanSelected");
                 btype.Building_Collision_Enabled(canSelected); 
             }
        }
    }

    #region Check For Map
    /// <summary>
    /// Counts live placed instances of the ID, not the catalog's CountWasBought, so removing a
    /// building from the map lowers this count and with it the next price.
    /// </summary>
    public int GetBuildingWasBought(BuildingData buildingData)
    {
        int count=0;
        BuildingType[] wasBoughtBuilding = buildingHandler.BuildingsOnMap.Values.ToList().Where(b=>b.data.ID==buildingData.ID).ToArray();
        count = wasBoughtBuilding.Length;
        return count;
    }
    /// <summary>
    /// The gold price steps through the gold-type Resource entries in list order, indexed by how
    /// many instances are already placed; past the end the last one repeats. With gold values 100,
    /// 200, 400: none placed gives 100, one gives 200, five give 400. With no gold entry, index -1
    /// is read and throws IndexOutOfRangeException.
    /// </summary>
    public int GetBuildingCurrentGoldPrice(BuildingData buildingData)
    {
        int returnPrice=0;
        int wasBought = GetBuildingWasBought(buildingData);
        ResourceTypeData[] gResources=buildingData.Resource.Where(b=>b.Type==TypesData.TYPE_RESOURCE_GOLD).ToArray();
        ResourceTypeData currenGoldResource=null;
        if(wasBought<gResources.Length)
        {
            currenGoldResource=gResources[wasBought];
        }
        else
        {
            currenGoldResource = gResources[gResources.Length - 1];
        }
        returnPrice = currenGoldResource.Value;
        return returnPrice;
    }
    /// <summary>
    /// Same tiering as the gold price, over ruby-type Resource entries.
    /// </summary>
    public int GetBuildingCurrentRubyPrice(BuildingData buildingData)
    {
        int returnPrice = 0;
        int wasBought = GetBuildingWasBought(buildingData);
        ResourceTypeData[] gResources = buildingData.Resource.Where(b => b.Type == TypesData.TYPE_RESOURCE_RUBY).ToArray();
        ResourceTypeData currenGoldResource = null;
        if (wasBought < gResources.Length)
        {
            currenGoldResource = gResources[wasBought];
        }
        else
        {
            currenGoldResource = gResources[gResources.Length - 1];
        }
        returnPrice = currenGoldResource.Value;
        return returnPrice;
    }
    #endregion
    /// <summary>
    /// Sums Count over every LevelCount tier whose Level is at or below the current level. Tiers
    /// (1,1), (5,2), (10,3) at level 6 give 1 + 2 = 3.
    /// </summary>
    public int GetBuildingAvailableCount(BuildingData buildingData)
    {
         int availableBuilding=0;
         LevelTypeCount[] _nextUnlocedLevels = buildingData.LevelCount.Where(b => b.Level <= LevelHandler.get.Level).ToArray();
         for (int i = 0; i < _nextUnlocedLevels.Length; i++)
         {
             availableBuilding += _nextUnlocedLevels[i].Count;
         }
         return availableBuilding;
    }
    /// <summary>
    /// Takes n as the number of unlocked tiers and returns the Level of LevelCount[n], which is the
    /// first locked tier when LevelCount is sorted by Level. With the tiers above, level 6 gives n
    /// = 2 and returns 10; level 10 gives n = 3 and returns -1; below the first tier n is 0 and it
    /// also returns -1.
    /// </summary>
    public int GetBuildingNextLevelUnlockCount(BuildingData buildingData)
    {
        int nextLevel = -1;
        LevelTypeCount[] _nextUnlocedLevels = buildingData.LevelCount.Where(b => b.Level <= LevelHandler.get.Level).ToArray();
        if (_nextUnlocedLevels != null && _nextUnlocedLevels.Length > 0 &&(_nextUnlocedLevels.Length+1)<=buildingData.LevelCount.Count)
        {
            Log.get.Set("Count : " + buildingData.LevelCount.Count + "length: " + _nextUnlocedLevels.Length);
            nextLevel = buildingData.LevelCount[_nextUnlocedLevels.Length].Level;
        }
        return nextLevel;
    }


    /// <summary>
    /// True when any placed tree's data has SlotsCount equal to 5.
    /// </summary>
    public bool CheckTreesNeedHelp()
    {
        BuildingType[] _needTrees=buildingHandler.BuildingsOnMap.Values.ToList().Where(b => b.data.Type == TypesData.TYPE_PRODUCTION_TREE && b.data.SlotsCount==5).ToArray();
        return (_needTrees != null && _needTrees.Length > 0);
    }
    /// <summary>
    /// The four lists are parallel: entry i of each belongs to UIDs[i], so each other list must be
    /// at least as long as UIDs. UIDs that are not placed, or whose component is not a
    /// BuildingTypeProductionTree, are skipped through the as cast.
    /// </summary>
    public void UpdateAwaitingTrees(List<string> UIDs, List<string> facebookID, List<string> farmName, List<string> helperID)
    {
        for (int i = 0; i < UIDs.Count; i++)
        {
            BuildingTypeProductionTree _production= GetBuildingOnMapByUID(UIDs[i]) as BuildingTypeProductionTree;
            if (_production != null)
            {
                _production.UpdateAwaiting(facebookID[i], farmName[i], helperID[i]);
            }
        }
    }
    /// <summary>
    /// With no deleted decor of this ID the UID is Name_n, n being the placed instances of the ID;
    /// otherwise it reuses the UID of the first deleted decor with that ID. The deleted entry is
    /// not removed here.
    /// </summary>
    public string GetDecorUID(BuildingData buildingData)
    {
        string UID = string.Empty;
        int _wasBoughtBuildingOnMap = Building_OnMap_GetCount_By_ID(buildingData.ID);
            if (DeletedDecorBuildingCountByID(buildingData.ID) == 0)
            {
                UID = buildingData.Name + "_" + _wasBoughtBuildingOnMap.ToString();
            }
            else
            {
                UID = DeletedDecorBuildingUIDByID(buildingData.ID);
            }
       Log.get.Set("UID -> "+UID);

        return UID;
    }
    /// <summary>
    /// Name_n, where n counts placed instances of the same ID: with two Well instances on the map
    /// the next UID is Well_2. After a removal the count drops, so a later instance can get a UID
    /// another instance still holds, which Building_OnMap_Add then extends with a random suffix.
    /// </summary>
    public string GetUID(BuildingData buildingData)
    {
        string UID = string.Empty;
        int _wasBoughtBuildingOnMap = Building_OnMap_GetCount_By_ID(buildingData.ID);
            UID = buildingData.Name + "_" + _wasBoughtBuildingOnMap.ToString();
        Log.get.Set("UID -> " + UID);
        return UID;
    }
}
