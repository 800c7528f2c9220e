/*
 * Loads map records from the XML data file into a dictionary keyed by Name, spawns the main map on
 * request and reports its position. Initialization must run before LoadMapMain, whose lookup
 * throws if the dictionary is null or has no "main" entry. Each load replaces any existing map
 * object and adds a ViewTool, then waits one frame before calling the callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MapHandler : MonoBehaviour {
	public const string MAP_MAIN = "main";

	public Dictionary<string, MapTypeData> mapsData;	// by name
	public GameObject mapObject;
	public ViewTool mapViewTool;

	public static MapHandler get {
		get {
			return Singleton<MapHandler>.Instance;
		}
	}

	public void Initialization () {
		// A non-null dictionary means this already ran; a missing file leaves it empty, and a
		// later call does not retry.
		if (mapsData == null) {
			mapsData = new Dictionary<string, MapTypeData>();
			List<MapTypeData> mapTypesData = new XMLManager<MapTypeData>().Load(StaticData.GAME_MAP_DATA_FILE_NAME);
			if (mapTypesData != null) {
				foreach (MapTypeData typeData in mapTypesData) {
					// Add throws on a repeated Name, which stops filling for all later records.
					mapsData.Add(typeData.Name, typeData);
				}
			}
		}
	}

	// world position of the map the farm stands on
	public Vector3 CurrentMapPosition {
		get {
			return mapObject != null ? mapObject.transform.position : Vector3.zero;
		}
	}

	public void LoadMapMain (Action onComplete) {
		StartCoroutine(LoadMap(mapsData[MAP_MAIN], onComplete));
	}

	IEnumerator LoadMap (MapTypeData mapData, Action onComplete) {
		if (mapObject != null) {
			Destroy(mapObject);
		}
		GameObjectType objectType = mapData.MapObjectType;
		mapObject = GOM.InstantiatePoolObjectWorld(GameObjectHandler.get.mapRoot, objectType.Vector, Vector3.one, objectType.objectName);
		mapViewTool = mapObject.AddComponent<ViewTool>();
		mapViewTool.Initialization(true, objectType.depth);
		// The callback runs a frame later, after Destroy has removed the old map object.
		yield return null;
		onComplete();
	}
}
