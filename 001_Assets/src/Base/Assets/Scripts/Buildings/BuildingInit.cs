/*
 * Builds and tears down the building state held on BuildingHandler. Do_Load makes new template and
 * map collections and fills the templates from each configured description file. Do_Clear empties
 * the map state and destroys every building object under the scene roots. The inited flag pairs
 * the two calls: a load runs only after a clear or on first use, and a clear only after a load.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

//BUILDING INIT
public class BuildingInit : MonoBehaviour
{
    private bool inited;

    public void Do_Load()
    {
        // Repeated calls do nothing until Do_Clear resets the flag.
        if (!inited)
        {
            BuildingHandler.get.BuildingsTypeData = new Dictionary<string, BuildingData>();
            BuildingHandler.get.BuildingsOnMap = new Dictionary<string, BuildingType>();
            BuildingHandler.get.DeletedDecorBuildings = new List<BuildingData>();

            string[] buildingsFiles = StaticData.BUILDINGS_TYPE_DATA_FILES_NAME;
            if (buildingsFiles != null)
            {
                foreach (string fileName in buildingsFiles)
                {
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        //load building description file
                        XMLManager<BuildingTypeData> xmlData = new XMLManager<BuildingTypeData>();
                        List<BuildingTypeData> loadDataList = xmlData.Load(fileName);
                        // The XML file is always loaded first. Its list is replaced by the binary
                        // file fileName + ".bin" when an "XMLVersion" preference exists and the
                        // file name has an entry in driveLinks.
                        if (PlayerPrefs.HasKey("XMLVersion") && GameHandler.get.driveLinks.ContainsKey(fileName))
                        {
                            BGDataSaver<BuildingTypeData> saver = new BGDataSaver<BuildingTypeData>();
                            loadDataList = saver.Load(fileName + ".bin");
                        }

                        foreach (BuildingTypeData buildingTypeData in loadDataList)
                        {
                            BuildingData data = BuildingHandler.get.data.GetBuildingDataFromTypeData(buildingTypeData);
                            // Dictionary.Add throws ArgumentException if two entries across the
                            // files share an ID.
                            BuildingHandler.get.BuildingsTypeData.Add(data.ID, data);
                        }
                    }
                }
            }
            inited = true;
        }
    }

    public void Do_Clear()
    {
        if (inited)
        {
            // BuildingsTypeData is left as is here, because Do_Load replaces it with a new
            // dictionary on the next load.
            BuildingHandler.get.BuildingsOnMap.Clear();
            BuildingHandler.get.DeletedBuildings.Clear();

#pragma warning disable CA1062 // Validate arguments of public methods
            foreach (Transform item in GameObjectHandler.get.buildingsRootField.transform)
            {
                // Unity's Destroy takes effect at the end of the frame, so removing children
                // inside this foreach doesn't change the transform being iterated.
                Destroy(item.gameObject);
            }

            foreach (Transform item in GameObjectHandler.get.buildingsRootBuilding.transform)
            {
                Destroy(item.gameObject);
            }

            foreach (Transform item in GameObjectHandler.get.buildingsRootProductionBuilding.transform)
            {
                Destroy(item.gameObject);
            }

            foreach (Transform item in GameObjectHandler.get.buildingsRootProductionTree.transform)
            {
                Destroy(item.gameObject);
            }

            foreach (Transform item in GameObjectHandler.get.buildingsRootAnimalPaddock.transform)
            {
                Destroy(item.gameObject);
            }

            foreach (Transform item in GameObjectHandler.get.buildingsRootDecor.transform)
            {
                Destroy(item.gameObject);
            }

            foreach (Transform item in GameObjectHandler.get.buildingsRootDecor.transform)
            {
                Destroy(item.gameObject);
            }

            foreach (Transform item in GameObjectHandler.get.buildingsRootDecorTiled.transform)
            {
                Destroy(item.gameObject);
            }

            foreach (Transform item in GameObjectHandler.get.buildingsRootStaticBuilding.transform)
            {
                Destroy(item.gameObject);
            }

            foreach (Transform item in GameObjectHandler.get.buildingsRootObstacle.transform)
            {
                Destroy(item.gameObject);
            }

            foreach (Transform item in GameObjectHandler.get.buildingsRootNewTerritory.transform)
            {
                Destroy(item.gameObject);
            }

#pragma warning restore CA1062 // Validate arguments of public methods
            // Resetting the flag lets the next Do_Load rebuild the collections and reload the
            // templates.
            inited = false;
        }
    }
}
