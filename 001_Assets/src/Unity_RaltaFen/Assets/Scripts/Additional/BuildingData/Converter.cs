using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Reads building definitions as ObjectTypeData from each listed file, converts each one to
/// BuildingData, and writes the gathered set out under a "New_" prefixed name.
/// </summary>
public class Converter : MonoBehaviour {

	public string[] OBJECT_DATA_FILES = new string[]{
		"go_static_special_building_stone",
	};
	
	public Dictionary<string, BuildingData> loadingObjects;
	
	/// <summary>
	/// The dictionary must exist before LoadXMLData runs, because every converted entry is added to
	/// it.
	/// </summary>
	void Start () {
		loadingObjects = new Dictionary<string, BuildingData>();
		LoadXMLData();
	}
	
	void LoadXMLData () {
		if(OBJECT_DATA_FILES != null){
			foreach(string dataFile in OBJECT_DATA_FILES){
				// Null or empty entries in the list are skipped instead of being passed to the
				// loader.
				if(!string.IsNullOrEmpty(dataFile)){
					LoadBuildingData(dataFile, true);
				}
			}
		}
	}
	
	/// <summary>
	/// When skipDuplicates is true, any exception from converting or adding an entry drops only
	/// that entry, and the loop goes on.
	/// </summary>
	void LoadBuildingData (string dataFile, bool skipDuplicates) {
		XMLManager<ObjectTypeData> dataManager = new XMLManager<ObjectTypeData>();
		List<ObjectTypeData> objectData = dataManager.Load(dataFile);
		
		foreach (var objectTypeData in objectData){
			try{
				var buildingData = GetBuildingDataFromObjectTypeData(objectTypeData);
				// Dictionary.Add throws on an ID that is already present, so the first entry with
				// a given ID is kept.
				loadingObjects.Add(buildingData.ID, buildingData);
			}catch(System.Exception e){
				if(!skipDuplicates){
					throw(e);
				}
			}
		}
		// This saves every entry gathered so far, not just this file's, so a later file's output
		// also holds the buildings of earlier files.
		SaveData(dataFile, loadingObjects.Values.ToList());
	}
	
	void SaveData (string dataFile, List<BuildingData> objectData) {
		XMLManager<BuildingData> dataManager = new XMLManager<BuildingData>();
		dataManager.Save(objectData, "New_"+dataFile);
	}
	
	/// <summary>
	/// previewSprite, shape, blockShape and colVecs must be non-null, or the entry throws.
	/// CanInvert and CanSelected are fixed values here, not read from the source.
	/// </summary>
	BuildingData GetBuildingDataFromObjectTypeData(ObjectTypeData objectTypeData) {
		var objectData = new BuildingData();
		
		objectData.ID = objectTypeData.id;
		objectData.Name = objectTypeData.name;
		
		objectData.Description = objectTypeData.description;
		
		objectData.Type = objectTypeData.type;
		
		objectData.Count = objectTypeData.count;
		objectData.RequireLevel = objectTypeData.requireLevel;
		LevelType experience = new LevelType();
		experience.AddedExperienceForBuy = objectTypeData.addXP;
		objectData.ExperienceData = experience;
		objectData.BuildingPosition = cvfrgp(objectTypeData.position);

		TimeActionTypeData action = new TimeActionTypeData();
		action.DurationInSeconds = objectTypeData.buildTime;
		objectData.TimeAction = action;
			
		UITypeData uiData = new UITypeData();
		uiData.sprite_name = objectTypeData.previewSprite.sprite_name;
		
		objectData.UiType = uiData;

		objectData.CanDrag = !objectTypeData.isNoDrag;
		objectData.CanInvert = false;
		objectData.CanSelected = true;
		
		objectData.BuildingType = objectTypeData.objectAnimation;
		// A construction type is assigned only when present, so a missing one leaves the
		// BuildingData default.
		if(objectTypeData.constructionAnimationIncomplete != null){
			objectData.ConstructionIncompleteType = objectTypeData.constructionAnimationIncomplete;
		}
		if(objectTypeData.constructionAnimationComplete != null){
			objectData.ConstructionCompleteType = objectTypeData.constructionAnimationComplete;
		}
		objectData.BuildingCellShape = CVFROMGP(objectTypeData.shape);
		objectData.BuildingBlockingShape = CVFROMGP(objectTypeData.blockShape);

		objectData.BuildingCollisionVectors = SPTOSV(objectTypeData.colVecs);
		
		objectData.RequireID = objectTypeData.requireId;
		
		Log.get.Set(objectData.ID);
		return objectData;
	}
	
	List<CellVector> CVFROMGP (List<GridPosition> gps) {
		var list = new List<CellVector>();
		for(int i = 0; i < gps.Count; i++){
			list.Add(cvfrgp(gps[i]));
		}
		return list;
	}

	CellVector cvfrgp (GridPosition gp) {
		CellVector cv = new CellVector(gp.x, gp.y);
		return cv;
	}
	
	List<CellVector> CVFROMSP (List<SpritePosition> gps) {
		var list = new List<CellVector>();
		for(int i = 0; i < gps.Count; i++){
			list.Add(cvfrsp(gps[i]));
		}
		return list;
	}
	
	CellVector cvfrsp (SpritePosition sp) {
		CellVector cv = new CellVector((int)sp.x, (int)sp.y);
		return cv;
	}
	
	/// <summary>
	/// Keeps the float x and y as they are, while the grid conversions produce integer cells.
	/// </summary>
	List<SerializableVector> SPTOSV (List<SpritePosition> lsp) {
		var list = new List<SerializableVector>();
		for(int i = 0; i < lsp.Count; i++){
			SerializableVector sv = new SerializableVector();
			sv.x = lsp[i].x;
			sv.y = lsp[i].y;
			list.Add(sv);
		}
		return list;
	}

}
