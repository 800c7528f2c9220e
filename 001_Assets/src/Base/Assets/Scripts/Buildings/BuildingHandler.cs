/*
 * Rebuilds the player's farm map from one server loading response, turning parallel per-field
 * lists into building and inventory records. Network_UpdateData runs the steps in a fixed order:
 * map buildings first, then the obstacle and territory templates, animals, crop and product
 * inventory, and finally a pass over every building on the map. The later steps find their
 * building through GetBuildingOnMapByUID, so they depend on the map buildings already being
 * created. Server times come as elapsed milliseconds and are turned into local start times by
 * subtracting them from DateTime.Now.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BuildingHandler : MonoBehaviour
{
    public BuildingInit buildingInit;
    public BuildingDataManager buildingDataManager;

    /// <summary>
    /// Building templates keyed by their ID; BuildingInit.Do_Load fills it from the building
    /// description files.
    /// </summary>
    public Dictionary<string, BuildingData> BuildingsTypeData;
    /// <summary>
    /// Buildings placed on the map; Network_CreatedBuildingsCheck visits every value after a load.
    /// </summary>
    public Dictionary<string, BuildingType> BuildingsOnMap;
    public List<string> DeletedBuildings;
    public List<BuildingData> DeletedDecorBuildings;

    public BuildingType ActiveBuilding;

    public BuildingTypeSpecialBuilding SiloBuilding;
    public BuildingTypeSpecialBuilding BarnBuilding;
    public BuildingTypeSpecialBuilding OrderBoardBuilding;

    /// <summary>
    /// Static accessor used throughout the file and by BuildingInit, returning the shared
    /// Singleton&lt;BuildingHandler&gt; instance.
    /// </summary>
    public static BuildingHandler get
    {
        get
        {
            return Singleton<BuildingHandler>.Instance;
        }
    }

    public void Initialization()
    {
        buildingInit.Do_Load();
    }

    public BuildingDataManager data
    {
        get { return buildingDataManager; }
    }

    /// <summary>
    /// The response must be a BGLoadingDataResponse; the `as` cast gives null for any other type,
    /// and the first member access then throws.
    /// </summary>
    public void Network_UpdateData(object networkResponseData)
    {
        BGLoadingData.BGLoadingDataResponse dataResponse = networkResponseData as BGLoadingData.BGLoadingDataResponse;

        Network_CreateBuildings(dataResponse.map);

        Network_CreateBuildingAnimal(dataResponse);

        Network_CreateBuildingInventory(dataResponse);

        Network_CreatedBuildingsCheck();
    }

    public void Network_CreateBuildings(BGLoadingData.BGLoadingDataMap bgLoadingMapData)
    {
        // The map lists are parallel: index i in every list describes one building, so each list
        // needs at least id_type.Count entries.
        for (int i = 0; i < bgLoadingMapData.id_type.Count; i++)
        {
            string id_type = bgLoadingMapData.id_type[i];
            string id_obj = bgLoadingMapData.id_obj[i];
            string state = bgLoadingMapData.state[i];
            int slotCount = bgLoadingMapData.slotCount[i];
            bool invert = bgLoadingMapData.inverted[i];

            CellVector position = new CellVector(bgLoadingMapData.x[i], bgLoadingMapData.y[i]);

            DateTime dateTime = DateTime.Now;
            // timeStart is how long ago the action began. For example, 90000 ms gives a start time
            // 90 seconds before now.
            dateTime = dateTime.AddMilliseconds(-bgLoadingMapData.timeStart[i]);

            // A deletion marker in id_obj records id_type as a deleted obstacle instead of
            // creating anything. Network_CreateBuildingObstacle reads that record after this loop.
            if (bgLoadingMapData.id_obj[i] == TypesData.TYPE_OBSTACLE_DELETED)
            {
                data.DeletedBuilding_Add(id_type);
            }
            else
            {
                // create building
                BuildingData buildingData = data.GetBuildingDataByID(id_type);
                int durationInSeconds = buildingData.TimeAction.DurationInSeconds;
                buildingData.ID = id_type;
                buildingData.UID = id_obj;
                buildingData.BuildingPosition = position;
                buildingData.Invert = invert;
                buildingData.TimeAction = new TimeActionTypeData();
                buildingData.TimeAction.State = state;
                buildingData.TimeAction.StartTime = dateTime;
                buildingData.Removed = bgLoadingMapData.removed[i];
                buildingData.TimeAction.DurationInSeconds = durationInSeconds;
                buildingData.SlotsCount = slotCount;
                buildingData.FarmName = bgLoadingMapData.farmName[i];
                buildingData.FacebookID = bgLoadingMapData.facebookID[i];
                buildingData.HelperID = bgLoadingMapData.id_helper[i];
                Network_CreateBuilding(buildingData);
            }
        }

        // This runs after the loop so that every deletion marker in the response is already
        // recorded when obstacles are filtered.
        Network_CreateBuildingObstacle();
    }

    public void Network_CreateBuilding(BuildingData buildingData)
    {
        data.CreateBuildingByData(buildingData);
    }

    public void Network_CreateBuildingAnimal(BGLoadingData.BGLoadingDataResponse bgLoadingDataResponse)
    {
        for (int i = 0; i < bgLoadingDataResponse.animals.id_obj.Count; i++)
        {
            string id_animal = bgLoadingDataResponse.animals.id_type[i];
            // For animals, id_sub names the building that holds the animal and becomes its UID,
            // while the animal's own id_obj is kept in AdditionalParam.
            string id_building = bgLoadingDataResponse.animals.id_sub[i];
            string id_obj = bgLoadingDataResponse.animals.id_obj[i];
            string state = bgLoadingDataResponse.animals.state[i];

            DateTime dateTime = DateTime.Now;
            dateTime = dateTime.AddMilliseconds(-bgLoadingDataResponse.animals.timeStart[i]);

            BuildingData buildingData = data.GetBuildingDataByID(id_animal);
            // An animal ID with no template still gets a blank BuildingData, so every server entry
            // is passed on.
            if (buildingData == null)
            {
                buildingData = new BuildingData();
            }
            buildingData.ID = id_animal;
            buildingData.UID = id_building;
            buildingData.TimeAction = new TimeActionTypeData();
            buildingData.TimeAction.State = state;
            buildingData.TimeAction.StartTime = dateTime;
            buildingData.AdditionalParam = id_obj;
            Network_CreateBuilding(buildingData);

            // Only in-progress or ready animals get an inventory item: the product named by the
            // template's CreateID, with a new GUID as its UID and the same elapsed-time start.
            if (state == TypesData.STATE_IN_PROGRESS || state == TypesData.STATE_READY)
            {
                InventoryData inventoryData = InventoryHandler.get.data.GetInventoryDataByID(buildingData.CreateID);
                DateTime inventoryDateTime = DateTime.Now;
                inventoryDateTime = inventoryDateTime.AddMilliseconds(-bgLoadingDataResponse.animals.timeStart[i]);
                inventoryData.UID = Guid.NewGuid().ToString();
                inventoryData.TimeAction.StartTime = inventoryDateTime;
                inventoryData.TimeAction.State = bgLoadingDataResponse.animals.state[i];

                BuildingType buildingType = data.GetBuildingOnMapByUID(id_building);
                // If the holding building isn't on the map, the inventory item is dropped.
                if (buildingType != null)
                {
                    buildingType.Network_Inventory_Add(inventoryData);
                }
            }
        }
    }

    public void Network_CreateBuildingObstacle()
    {
        BuildingData[] buildingDataObstacle = data.GetBuildingsByType(TypesData.TYPE_OBSTACLE);
        for (int i = 0; i < buildingDataObstacle.Length; i++)
        {
            // Obstacle templates whose ID was marked deleted during Network_CreateBuildings are
            // skipped. Territory templates below are created without that check.
            if (!data.DeletedBuilding_CheckID(buildingDataObstacle[i].ID))
            {
                Network_CreateBuilding(buildingDataObstacle[i]);
            }
        }

        BuildingData[] buildingDataObstacle2 = data.GetBuildingsByType(TypesData.TYPE_STATIC_BUILDING_TERRITORY);
        for (int i = 0; i < buildingDataObstacle2.Length; i++)
        {
            Network_CreateBuilding(buildingDataObstacle2[i]);
        }
    }

    public void Network_CreateBuildingInventory(BGLoadingData.BGLoadingDataResponse bgLoadingDataResponse)
    {
        List<BuildingType> buildingTypeArr = new List<BuildingType>();
        for (int i = 0; i < bgLoadingDataResponse.crops.id_obj.Count; i++)
        {
            // Unlike animals, crop and product entries name the building in id_obj; id_sub becomes
            // the inventory item's UID. Entries for buildings not on the map are skipped.
            BuildingType buildingType = data.GetBuildingOnMapByUID(bgLoadingDataResponse.crops.id_obj[i]);
            if (buildingType != null)
            {
                string id_obj = bgLoadingDataResponse.crops.id_sub[i];
                string id = bgLoadingDataResponse.crops.id_type[i];

                InventoryData inventoryData = InventoryHandler.get.data.GetInventoryDataByID(id);
                DateTime inventoryDateTime = DateTime.Now;
                inventoryDateTime = inventoryDateTime.AddMilliseconds(-bgLoadingDataResponse.crops.timeStart[i]);
                inventoryData.UID = id_obj;
                inventoryData.ID = id;
                inventoryData.TimeAction.StartTime = inventoryDateTime;
                inventoryData.TimeAction.State = bgLoadingDataResponse.crops.state[i];
                buildingType.Network_Inventory_Add(inventoryData);

                // Distinct buildings are collected so that each receives
                // Network_Inventory_Add_Complete once, after all of its items from both lists are
                // added.
                if (!buildingTypeArr.Contains(buildingType))
                {
                    buildingTypeArr.Add(buildingType);
                }
            }
        }

        for (int i = 0; i < bgLoadingDataResponse.products.id_obj.Count; i++)
        {
            BuildingType buildingType = data.GetBuildingOnMapByUID(bgLoadingDataResponse.products.id_obj[i]);
            if (buildingType != null)
            {
                string id_obj = bgLoadingDataResponse.products.id_sub[i];
                string id = bgLoadingDataResponse.products.id_type[i];

                InventoryData inventoryData = InventoryHandler.get.data.GetInventoryDataByID(id);
                DateTime inventoryDateTime = DateTime.Now;
                inventoryDateTime = inventoryDateTime.AddMilliseconds(-bgLoadingDataResponse.products.timeStart[i]);
                inventoryData.UID = id_obj;
                inventoryData.ID = id;
                inventoryData.TimeAction.StartTime = inventoryDateTime;
                inventoryData.TimeAction.State = bgLoadingDataResponse.products.state[i];
                buildingType.Network_Inventory_Add(inventoryData);

                if (!buildingTypeArr.Contains(buildingType))
                {
                    buildingTypeArr.Add(buildingType);
                }
            }
        }

        for (int i = 0; i < buildingTypeArr.Count; i++)
        {
            buildingTypeArr[i].Network_Inventory_Add_Complete();
        }
    }

    public void Network_CreatedBuildingsCheck()
    {
        // The loop runs over a copied array of the values, not over the dictionary itself.
        BuildingType[] buildingArr = BuildingsOnMap.Values.ToArray();
        for (int i = 0; i < buildingArr.Length; i++)
        {
            buildingArr[i].Building_Common();
        }

        // The help indicator on the user map is shown only when CheckTreesNeedHelp reports a tree
        // needing help.
        UIUserMap.get.needHelpObject.SetActive(BuildingHandler.get.data.CheckTreesNeedHelp());
    }
}
