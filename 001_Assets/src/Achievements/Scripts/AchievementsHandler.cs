/*
 * Tracks achievement progress and keeps a log of game actions. Some action-named methods submit
 * straight to BGPlayServices, while Orders(bool, ...) goes through AchievementsChecker, which
 * matches the loaded definitions by Action, ActionType and an optional ActionID and advances the
 * matching entries in _achievementsData. The Update_* methods append entries through AddAction,
 * and the GetActionsBy* methods filter that log. All three collections are created and filled by
 * AchievementInit.Do_Load, so Initialization has to run before AchievementsChecker is used; until
 * then the lookups return null or an empty object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;
	
public class AchievementHandler : MonoBehaviour {
	public AchievementInit achievementInit;

	/// <summary>
	/// Definitions keyed by their ID, filled at load and iterated by AchievementsCheckerCoroutine.
	/// </summary>
	public Dictionary<string, AchievementTypeData> achievementsTypeData;
	/// <summary>
	/// Player progress keyed by achievement ID; AchvCheck adds an entry the first time a definition
	/// matches.
	/// </summary>
	public Dictionary<string, AchievementData> _achievementsData;
	/// <summary>
	/// Log written by AddAction and filtered by the GetActionsBy* queries.
	/// </summary>
	public List<AchievementActionData> achievementsActionData;

	/// <summary>
	/// These strings are compared with a definition's Action and ActionType; Neighbor and
	/// RoadSideShop both use the type value "Sell", so a match depends on the Action string as
	/// well.
	/// </summary>
	public string achievActionOrders = "Orders";
	public string achievActionTypeOrdersSent = "Sent";
	public string achievActionTypeOrdersRemove = "Remove";
	public string achievActionTypeOrdersSentForTime = "SentForTime";
	
	public string achievActionNeighbor = "Neighbor";
	public string achievActionTypeNeighborSent = "Sell";
	
	public string achievActionRoadSideShop = "RoadSideShop";
	public string achievActionTypeRoadSideShopSell = "Sell";

	public string achievActionInventory = "Inventory";
	public string achievActionTypeInventoryRemove = "Remove";
	public string achievActionTypeInventoryCollect = "Collect";
	public string achievActionTypeInventoryCollectSiloForTime = "CollectSiloForTime";
	public string achievActionTypeInventoryCollectAnimalForTime = "CollectAnimalForTime";
	public string achievActionTypeInventoryCollectFruit = "CollectFruit";
	public string achievActionTypeInventoryCollectIngot = "CollectIngot";
	
	public string achievActionNewspaper = "Newspaper";
	public string achievActionTypeNewspaperPlace = "Place";
	
	public string achievActionBuildings = "Buildings";
	public string achievActionTypeProdBuildingsBuild = "ProdBuildBuild";
	public string achievActionTypeSpendOnDecor = "SpendOnDecor";
	
	public string achievActionRevive = "Revive";
	
	public string achievActionTypeFruitBerriTree = "FruitBerriTree";
	
	public string achievActionNewTerritory = "NewTerritory";
	public string achievActionTypeNewTerritoryAdd = "NewTerritoryAdd";
	
	public string achievActionFish = "Fish";
	public string achievActionTypeFishFishing = "Fishing";
	public string achievActionTypeFishFishingForTime = "FishingForTime";
	
	/// <summary>
	/// Shared instance resolved through Singleton&lt;AchievementHandler&gt;; AchievementInit fills
	/// its collections through it.
	/// </summary>
	public static AchievementHandler get {
		get {
			return Singleton<AchievementHandler>.Instance;
		}
	}
	
	// Initialization
	public void Initialization() {
		achievementInit.Do_Load();
	}
	
	/// <summary>
	/// Never returns null: before load or for an unknown ID it returns a fresh AchievementData that
	/// is not stored in _achievementsData, so changes made to it are not kept.
	/// </summary>
	public AchievementData GetAchievement(string achvID) {
		if (_achievementsData == null) {
			return new AchievementData();
		}
		if (_achievementsData.ContainsKey(achvID)) {
			return _achievementsData[achvID];
		}
		return new AchievementData();
	}
	
	/// <summary>
	/// Submits the same three fixed achievement IDs on every call.
	/// </summary>
	public void Orders(string actionType, int _amount) {
        BGPlayServices.Instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_01");
        BGPlayServices.Instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_02");
        BGPlayServices.Instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_03");
	}

	/// <summary>
	/// Routes to the checker with ActionType "Sent" when sent is true and "Remove" otherwise,
	/// passing the item ID and amount through unchanged.
	/// </summary>
	public void Orders(bool sent, string _id, int _amount) {
		if (sent) { 
			AchievementsChecker(achievActionOrders, achievActionTypeOrdersSent, _id, _amount);
		} else {
			AchievementsChecker(achievActionOrders, achievActionTypeOrdersRemove, _id, _amount);
		}
	}

	public void Neighbor(string _actionType, string _id, int _amount) {
        BGPlayServices.Instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_04");
        BGPlayServices.Instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_05");
        BGPlayServices.Instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_06");
	}

	/// <summary>
	/// Passes the gold amount with the achievement ID through the two-argument SubmitAchievement
	/// overload.
	/// </summary>
	public void RoadSideShop(int gold) {
        BGPlayServices.Instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_07", gold);
	}	

	/// <summary>
	/// Only added items are handled; a removal does nothing. Each listed ID submits one
	/// achievement, and the last two branches each accept either of two IDs and forward _amount
	/// with the submission.
	/// </summary>
	public void Inventory(bool added, string _id, int _amount) {

		if (added) {

            if (_id.Equals("7061"))
            {
                BGPlayServices.Instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_08");
            }
            else if (_id.Equals("7007"))
            {
                BGPlayServices.Instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_09");
            }
            else if (_id.Equals("7062"))
            {
                BGPlayServices.Instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_10");
            }
            else if (_id.Equals("7063"))
            {
                BGPlayServices.Instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_11");
            }
            else if (_id.Equals("7094"))
            {
                BGPlayServices.Instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_12");
            }
			else if (_id.Equals("7027") || _id.Equals("7028"))
			{
				BGPlayServices.Instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_13", _amount);
			}
			else if (_id.Equals("7043") || _id.Equals("7042"))
			{
				BGPlayServices.Instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_14", _amount);
			}

		}
	}
	
	public void Newspaper() {
        BGPlayServices.Instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_15"); 
	}
	
	/// <summary>
	/// Looks up the building definition for _id and submits only when its Type equals the
	/// production building type.
	/// </summary>
	public void Buildings(string _id, int _amount) {

		var btdata = BuildingHandler.get.data.GetBuildingDataByID(_id);
		string type = btdata.Type;

		if (type == TypesData.TYPE_PRODUCTION_BUILDING) {
            BGPlayServices.Instance.SubmitAchievement("YOUR_ACHIEVEMENT_ID_16");
		}
	}
    
    public void Revive() {
	}

	public void NewTerritory(CellVector _position, string _actionType) {
	}

	public void Fish() {
	}
	
	// AchievementsChecker
	public void AchievementsChecker(string action, string actionType, string _id, int _amount) {
		StartCoroutine(AchievementsCheckerCoroutine(action, actionType, _id, _amount));
	
	}
	
	IEnumerator AchievementsCheckerCoroutine(string action, string actionType, string _id, int _amount) {

		// Iterates a copied list of the definitions. A definition matches when Action and
		// ActionType are equal; a non-empty ActionID must also equal _id, while a null or empty
		// ActionID matches any item. Several definitions can match one call, and each is advanced
		// by the same _amount.
		foreach (AchievementTypeData achv in achievementsTypeData.Values.ToList()) {

			if (action == achv.Action && actionType == achv.ActionType) {
				
				if (!string.IsNullOrEmpty(achv.ActionID)) {
					if (achv.ActionID == _id) {
						AchvCheck(achv, _amount);
					}

				} else {
					AchvCheck(achv, _amount);

				}
			}
		}

		yield return null;
	}
	
	/// <summary>
	/// Adds _amount to the stored count, creating the entry on first match, then raises Level by at
	/// most one step. Example: thresholds [0, 10, 50], Level 0, count 8, amount 5 gives 13, which
	/// exceeds entry 1 (10), so Level becomes 1 and LevelUp is set; a count of exactly 10 would not
	/// level up, and a jump to 60 still stops at level 1 until a later call.
	/// </summary>
	private void AchvCheck(AchievementTypeData achv, int _amount) {
		if (_achievementsData.ContainsKey(achv.ID)) {
			AchievementData _achievement = _achievementsData[achv.ID];
					
			_achievement.ActionCount += _amount;
						
			// Update level
			if (_achievement.Level < achv.ActionCount.Count - 1) {
				if (_achievement.ActionCount > achv.ActionCount[_achievement.Level + 1]) {
						
					_achievement.Level ++;
					_achievement.LevelUp = true;
				}
			}
				
		} else {
			// Create achievement
			AchievementData _achievement = new AchievementData();
			_achievement.ID = achv.ID;
			
			_achievement.ActionCount += _amount;

			// Update level
			if (_achievement.Level < achv.ActionCount.Count - 1) {
				if (_achievement.ActionCount > achv.ActionCount[_achievement.Level + 1]) {
					
					_achievement.Level ++;
					_achievement.LevelUp = true;
				}
			}
			
			_achievementsData.Add(achv.ID, _achievement);
		}
	}
	
	/// <summary>
	/// Records a level entry with count 1 tagged with Level - 1; the experience, resource,
	/// inventory and building variants below tag the current level instead.
	/// </summary>
	public void Update_Level() {
		AddAction("-1002", string.Empty, TypesData.ACTION_LEVEL_ADD, LevelHandler.get.Level - 1, 1);
	}
	
	public void Update_Expirience(int expirienceAmount) {
		AddAction("-1002", string.Empty, TypesData.ACTION_EXPIRIENCE_ADD, LevelHandler.get.Level, expirienceAmount);
	}
	
	public void Update_Resource_Add(string resourceType, int resourceAmount) {
		AddAction(resourceType, string.Empty, TypesData.ACTION_RESOURCE_ADD, LevelHandler.get.Level, resourceAmount);
	}
	
	public void Update_Resource_Remove(string resourceType, int resourceAmount) {
		AddAction(resourceType, string.Empty, TypesData.ACTION_RESOURCE_REMOVE, LevelHandler.get.Level, resourceAmount);
	}
	
	public void Update_Inventory_Add(string inventoryID, string inventoryUID, int inventoryAmount) {
		AddAction(inventoryID, inventoryUID, TypesData.ACTION_INVENTORY_ADD, LevelHandler.get.Level, inventoryAmount);
	}
	
	public void Update_Inventory_Remove(string inventoryID, string inventoryUID, int inventoryAmount) {
		AddAction(inventoryID, inventoryUID, TypesData.ACTION_INVENTORY_REMOVE, LevelHandler.get.Level, inventoryAmount);
	}
	
	public void Update_Building_OnMap_Add(string buildingID, string buildingUID, int buildingAmount) {
		AddAction(buildingID, buildingUID, TypesData.ACTION_BUILDING_ON_MAP_ADD, LevelHandler.get.Level, buildingAmount);
	}
	
	public void Update_Building_OnMap_Remove(string buildingID, string buildingUID, int buildingAmount) {
		AddAction(buildingID, buildingUID, TypesData.ACTION_BUILDING_ON_MAP_REMOVE, LevelHandler.get.Level, buildingAmount);
	}
	
	public void Update_Building_Inventory_Add(string inventoryID, string inventoryUID, int inventoryAmount) {
		AddAction(inventoryID, inventoryUID, TypesData.ACTION_BUILDING_INVENTORY_ADD, LevelHandler.get.Level, inventoryAmount);
	}
	
	public void Update_Building_Inventory_Remove(string inventoryID, string inventoryUID, int inventoryAmount) {
		AddAction(inventoryID, inventoryUID, TypesData.ACTION_BUILDING_INVENTORY_REMOVE, LevelHandler.get.Level, inventoryAmount);
	}
	
	/// <summary>
	/// Entries are recorded only after Do_Load has created the list and the game reports itself
	/// loaded; earlier calls are dropped without error.
	/// </summary>
	public void AddAction(string id, string uid, string type, int level, int count) {
		if (achievementsActionData != null && GameHandler.get.gameLoaded) {
			AchievementActionData actionData = new AchievementActionData();
			actionData.ID = id;
			actionData.Type = type;
			actionData.Level = level;
			actionData.Count = count;
			achievementsActionData.Add(actionData);
		}
	}
	
	/// <summary>
	/// Each GetActionsBy* query returns null before load, otherwise a new array, possibly empty,
	/// built by a linear scan of the whole log.
	/// </summary>
	public AchievementActionData[] GetActionsByID(string id) {
		if (achievementsActionData == null) {
			return null;
		}
		return achievementsActionData.Where(b => b.ID == id).ToArray();
	}
	
	public AchievementActionData[] GetActionsByLevel(int level) {
		if (achievementsActionData == null) {
			return null;
		}
		return achievementsActionData.Where(b => b.Level == level).ToArray();
	}
	
	public AchievementActionData[] GetActionsByIDByLevel(string id, int level) {
		if (achievementsActionData == null) {
			return null;
		}
		return achievementsActionData.Where(b => b.ID == id && b.Level == level).ToArray();
	}
	
	public AchievementActionData[] GetActionsByType(string type) {
		if (achievementsActionData == null) {
			return null;
		}
		return achievementsActionData.Where(b => b.Type == type).ToArray();
	}
	
	public AchievementActionData[] GetActionsByType(string type, int level) {
		if (achievementsActionData == null) {
			return null;
		}
		return achievementsActionData.Where(b => b.Type == type && b.Level == level).ToArray();
	}
	
	/// <summary>
	/// Writes one Debug.Log line per recorded action, in the order they were added.
	/// </summary>
	public void PrintData() {
		if (achievementsActionData == null) {
			return;
		}
		for (int i = 0; i < achievementsActionData.Count; i++) {
			Debug.Log("ID: " + achievementsActionData[i].ID + " Level: " + achievementsActionData[i].Level + " Type: " + achievementsActionData[i].Type + " Count: " + achievementsActionData[i].Count);
		}
	}

}
