/*
 * Runs a mine building on the cell grid through four states. Each state's integer value picks a
 * row of child sprite names, and Update_Building turns that row on and every other row off.
 * OnClick first checks the player's level, then acts by state: it opens the build window, shows
 * construction progress, collects a ready item, opens the mine menu, or asks the server to check
 * the mine. Spending an inventory item sends CollectMine, and its callback records each returned
 * item in inventoryInReady, spawns a glowing icon and moves the mine to BUILT. GI_Init must run
 * first: it creates the root, loads the visual whose view tool becomes buildingPrefab, and then
 * calls Initialization, which builds the state map and the ready collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using UnityEngine;

public class BuildingTypeMine : MonoBehaviour, BuildingType
{
	public string buildingPrefabName = "go_special_building_mine";
	/// <summary>
	/// Indexed by the integer value of STATE, so the row order must match the enum order:
	/// STILL_NOT_BUILT shows nothing, IN_PROGRESS shows the unfinished sprite, and BUILT and GIFT
	/// each list their own children. Every name must exist as a child of buildingPrefab and carry a
	/// SpriteRenderer, because Update_Building toggles both.
	/// </summary>
	public string[][] objectsToActivate = new string[][]
	{
		new string[0],
		new string[]{ "go_special_building_mine_unfinished (2)" },
		new string[]{ "go_special_building_mine_complete", "go_special_building_mine_kruk_part1", "go_special_building_mine_kruk_part2", "go_special_building_mine_bant_lantaern" },
		new string[]{ "go_special_building_mine_complete", "go_special_building_mine_bant", "go_special_building_mine_bant_part1", "go_special_building_mine_bant_part2" }
	};
	private Vector3[][] positions = new Vector3[][]
	{
		new Vector3[]
		{
			new Vector3(-90f, 20f, 0f)
		},
		new Vector3[]
		{
			new Vector3(-124f, 15f, 0f),
			new Vector3(-95f, 22f, 0f)
		},
		new Vector3[]
		{
			new Vector3(-137f, 2f, 0f),
			new Vector3(-110f, 10f, 0f),
			new Vector3(-80f, 20f, 0f)
		},
		new Vector3[]
		{
			new Vector3(-137f, 2f, 0f),
			new Vector3(-110f, 10f, 0f),
			new Vector3(-80f, 20f, 0f),
			new Vector3(-60f, 25f, 0f)
		}
	};
	/// <summary>
	/// Member values 0 to 3 double as indices into objectsToActivate, so adding or reordering
	/// members changes which sprites each state shows.
	/// </summary>
	public enum STATE
	{
		STILL_NOT_BUILT,
		IN_PROGRESS,
		BUILT,
		/// <summary>
		/// Reached through SetState with the string "READY", not "GIFT".
		/// </summary>
		GIFT
	}
	/// <summary>
	/// Last state name passed to GI_Inventory_UpdateState; a repeated call with the same name does
	/// nothing.
	/// </summary>
	public string inventoryLastState;
	public GameObject buildingObjectParent;
	public GameObject buildingInventoryObjectsParent;
	public GameObject buildingInventoryObject;
	public ViewTool buildingObjectViewTool;
	public ViewTool buildingInventoryObjectViewTool;
	public GameObject inventoryReadyGlowObject;
	public CellVector lastPlacedPosition;
	public float PressedTime;
	/// <summary>
	/// Chooses between the reposition request and the first-placement request in
	/// Network_Building_Place.
	/// </summary>
	public bool Placed;
	public bool Moving;
	/// <summary>
	/// True while collected items wait in inventoryInReady. Inventory_Remove recomputes it from the
	/// count, and ChangeState and OnClick branch on it.
	/// </summary>
	public bool HasAddInventory;
	public Animator animator;
	public string animationLastState;
	public PolygonCollider2D polygonCollider;
	public GameObjectType currentGameObjectType;
	public CellVector positionLast;
	public CellVector positionCurrent;
	public GameObject buildingPrefab;
	public GameObject uiMineBuildWindow;
	/// <summary>
	/// Maps the strings SetState accepts to states. It stays null until Initialization runs, and
	/// SetState uses that null as its cue to initialize.
	/// </summary>
	public Dictionary<string, BuildingTypeMine.STATE> stateMathString;
	public BuildingTypeMine.STATE mineState;
	/// <summary>
	/// Percentage of construction still left when the speed-up was bought, kept until the server
	/// replies so the analytics event can report it.
	/// </summary>
	private int remainedTime;

	public List<CellVector> Shape
	{
		get
		{
			// Shape and Position read and write through data, so data must be assigned before any
			// positioning call.
			return this.data.BuildingCellShape;
		}
		set
		{
			this.data.BuildingCellShape = value;
		}
	}

	public CellVector Position
	{
		get
		{
			return this.data.BuildingPosition;
		}
		set
		{
			this.data.BuildingPosition = value;
		}
	}

	/// <summary>
	/// Derived from the root's current transform, so during a move it gives the cell under the
	/// building now, not the saved Position.
	/// </summary>
	public CellVector GetCellPosition
	{
		get
		{
			return CellHandler.get.WorldPositionToCellVector(this.GetBuildingWorldPosition);
		}
	}

	/// <summary>
	/// Rounds the current transform to its cell and converts it back with the shape, which gives
	/// the snapped world position that depth is computed from.
	/// </summary>
	public Vector3 GetWorldPosition
	{
		get
		{
			return CellHandler.get.CellVectorToWorldPosition(this.GetCellPosition, this.Shape);
		}
	}

	public Vector3 GetBuildingWorldPosition
	{
		get
		{
			return this.buildingRoot.transform.position;
		}
		set
		{
			this.buildingRoot.transform.position = GOM.ZeroY(value);
		}
	}

	public Vector3 GetBuildingLocalPosition
	{
		get
		{
			return this.buildingRoot.transform.localPosition;
		}
		set
		{
			this.buildingRoot.transform.localPosition = GOM.ZeroY(value);
		}
	}

	/// <summary>
	/// A larger z gives a smaller depth; for example, with cellDepthMinusValue 1000 and a z of 40
	/// the result is 960.
	/// </summary>
	public int GetDepthByPosition
	{
		get
		{
			return CellHandler.get.cellDepthMinusValue - (int)this.GetWorldPosition.z;
		}
	}

	/// <summary>
	/// Tests the saved Position from data rather than the cell under the current transform.
	/// </summary>
	public Color GetColorByPosition
	{
		get
		{
			return (!CellHandler.get.CanObjectBePlacedAtPosition(this.data.BuildingCellShape, this.Position)) ? Color.red : Color.white;
		}
	}

	public object BuildingTypeObject { get; set; }

	public BuildingData data { get; set; }

	public TimeAction buildingTimeAction { get; set; }

	public Dictionary<string, InventoryData> inventoryInProduction { get; set; }

	public Dictionary<string, InventoryData> inventoryInReady { get; set; }

	public List<GameObject> inventoryInReadyObjects { get; set; }

	public InventoryData inventoryCurrent { get; set; }

	public GameObject buildingRoot { get; set; }

	public GameObject buildingObject { get; set; }

	/// <summary>
	/// Needs buildingObjectViewTool already set, because buildingPrefab is taken from its
	/// GameObject before Update_Building searches its children. Each call builds a new map and also
	/// resets inventoryInReady and inventoryInReadyObjects to empty, which drops any ready items
	/// being tracked.
	/// </summary>
	public void Initialization()
	{
		this.stateMathString = new Dictionary<string, BuildingTypeMine.STATE>();
		this.stateMathString.Add("STILL_NOT_BUILT", BuildingTypeMine.STATE.STILL_NOT_BUILT);
		this.stateMathString.Add("BUILT", BuildingTypeMine.STATE.BUILT);
		this.stateMathString.Add("IN_PROGRESS", BuildingTypeMine.STATE.IN_PROGRESS);
		this.stateMathString.Add("READY", BuildingTypeMine.STATE.GIFT);
		this.buildingPrefab = this.buildingObjectViewTool.gameObject;
		this.Update_Building(null);
		this.inventoryInReady = new Dictionary<string, InventoryData>();
		this.inventoryInReadyObjects = new List<GameObject>();
	}

	public void OnPress(bool pressed)
	{
		if (pressed)
		{
			this.GI_Object_SetColor(Color.gray);
		}
		else
		{
			this.GI_Object_SetColor(Color.white);
		}
	}

	public void SetState(string state)
	{
		// SetState may be called before Initialization has run, and the null map triggers it here.
		if (this.stateMathString == null)
		{
			this.Initialization();
		}
		// An unknown string leaves mineState unchanged, but the visuals are still refreshed.
		if (this.stateMathString.ContainsKey(state))
		{
			BuildingTypeMine.STATE value = this.stateMathString[state];
			this.mineState = value;
		}
		this.Update_Building(null);
	}

	/// <summary>
	/// Spends one unit of the player's own stock with the same ID, looked up in InventoryHandler.
	/// With a positive count it removes that unit, animates it to the building and asks the server
	/// to collect; the reply goes to CollectMineCallback. With none, it opens the not-enough window
	/// for a one-unit list and passes this method and the same item as the retry.
	/// </summary>
	public void Inventory_Add(InventoryData _inventoryItem)
	{
		InventoryData inventoryDataByID = InventoryHandler.get.data.GetInventoryDataByID(_inventoryItem.ID);
		List<InventoryTypeData> list = new List<InventoryTypeData>();
		list.Add(new InventoryTypeData
		{
			ID = _inventoryItem.ID,
			Count = 1
		});
		bool hasInventory = false;
		if (inventoryDataByID.Count > 0)
		{
			hasInventory = true;
		}
		if (hasInventory)
		{
			InventoryHandler.get.data.RemoveInventory(inventoryDataByID, 1);
			UIAnimation.get.MoveItemToObject(inventoryDataByID.ID, base.transform);
			BGClientHandler.get.CollectMine(inventoryDataByID.ID, new Action<object>(this.CollectMineCallback));
		}
		else
		{
			UINotEnoughInventory.get.UI_DoVisible_ByData(list, new Action<InventoryData>(this.Inventory_Add), _inventoryItem);
		}
	}

	/// <summary>
	/// Treats obj as a BGMineResponse whose id_type and id_obj lists line up by index: id_type[i]
	/// is the item ID and id_obj[i] is the UID written onto the record looked up for it.
	/// Dictionary.Add throws if a UID is already waiting in inventoryInReady.
	/// </summary>
	private void CollectMineCallback(object obj)
	{
		BGMine.BGMineResponse mineResponse = (BGMine.BGMineResponse)obj;
		for (int i = 0; i < mineResponse.id_type.Count; i++)
		{
			string typeID = mineResponse.id_type[i];
			InventoryData inventoryDataByID = InventoryHandler.get.data.GetInventoryDataByID(typeID);
			inventoryDataByID.UID = mineResponse.id_obj[i];
			this.Inventory_Production(inventoryDataByID);
			GameLogic.get.Update_Building_Inventory_Add(inventoryDataByID.ID, inventoryDataByID.UID, 1);
			// If the production menu is open, it is hidden and shown again so it redraws with the
			// new item.
			if (UICMProductionBuilding.get.visible)
			{
				UICMProductionBuilding.get.UI_DoHide();
				UICMProductionBuilding.get.UI_DoVisible();
			}
			AudioHandler.get.AudioPlay("building_production_working", this.data.Name, base.gameObject);
			this.HasAddInventory = true;
			this.inventoryInReady.Add(inventoryDataByID.UID, inventoryDataByID);
			this.GI_Inventory_ObjectLoad(inventoryDataByID);
		}
		// If the response holds no items, HasAddInventory keeps its earlier value, and ChangeState
		// decides the state from that.
		this.ChangeState();
	}

	/// <summary>
	/// Lowers each icon's sortingOrder by twice the icon count plus one; for example, with two
	/// icons left each drops by 6. The loop counts inventoryInReady but indexes
	/// inventoryInReadyObjects, so both must hold the same number of entries.
	/// </summary>
	public void ChildItemsReposition()
	{
		int num = this.inventoryInReadyObjects.Count + 1;
		for (int i = 0; i < this.inventoryInReady.Count; i++)
		{
			GameObject gameObject = this.inventoryInReadyObjects[i];
			SpriteRenderer component = gameObject.GetComponent<SpriteRenderer>();
			component.sortingOrder -= num * 2;
		}
	}

	/// <summary>
	/// Collects one item: the first value of inventoryInReady together with the first icon in
	/// inventoryInReadyObjects.
	/// </summary>
	public void Inventory_Remove()
	{
		if (this.inventoryInReady.Count > 0)
		{
			InventoryData inventoryData = this.inventoryInReady.Values.ToArray<InventoryData>()[0];
			int num = 1;
			// If the barn cannot take the item, the barn-full message opens and the item stays
			// ready.
			if (InventoryHandler.get.data.AddInventory(inventoryData, num))
			{
				GameLogic.get.Update_Building_Inventory_Remove(inventoryData.ID, inventoryData.UID, 1);
				BGClientHandler.get.ProductionBuildingCollectProd(inventoryData.UID, this.data.UID, inventoryData.ID, new Action<object>(this.Network_Inventory_Remove_Complete));
				GameObject gameObject = this.inventoryInReadyObjects.ToArray()[0];
				// The experience awarded comes from the item's own AddedExperienceForBuy.
				UILevel.get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, inventoryData.ExperienceData.AddedExperienceForBuy, base.transform.position, false);
				UIInventoryBar.get.DoVisible_ByType(TypesData.TYPE_INVENTORY_BARN);
				// The flight starts at the icon's position, which is read here before the icon is
				// destroyed below.
				UIAnimation.get.MoveInventoryItem(inventoryData.InventoryType[0].objectName, gameObject.transform.position, UIAnimation.get.mInventoryIconParent.transform.position, new Action(UIAnimation.get.mInventoryIconBarnScale), num, false);
				this.inventoryInReady.Remove(inventoryData.UID);
				this.inventoryInReadyObjects.Remove(gameObject);
				UnityEngine.Object.Destroy(gameObject);
				// Recomputed from what remains, so the next click either collects again or opens
				// the mine menu.
				this.HasAddInventory = (this.inventoryInReady.Count > 0);
				this.ChildItemsReposition();
				this.ChangeState();
			}
			else
			{
				UINotEnough.get.BarnFull();
			}
		}
	}

	/// <summary>
	/// Acts only in IN_PROGRESS. It restarts the timer at the current time with the stored duration
	/// and registers it under data.UID, with Building_Construction_Ready on completion and
	/// Update_Building on each update. In any other state it only refreshes the visuals.
	/// </summary>
	public void Building_Construction()
	{
		if (this.mineState == BuildingTypeMine.STATE.IN_PROGRESS)
		{
			this.data.TimeAction.StartTime = DateTime.Now;
			this.mineState = BuildingTypeMine.STATE.IN_PROGRESS;
			TimeAction timeAction = new TimeAction("BUILD", this.data.TimeAction.DurationInSeconds, this.data.TimeAction.StartTime, string.Empty);
			this.buildingTimeAction = timeAction;
			TimeActionHandler.get.TimeAction_Add(this.data.UID, timeAction, null, new Action<object>(this.Building_Construction_Ready), new Action<object>(this.Update_Building), TypesData.TIME_ACTION_TYPE_BUILDING);
		}
		this.Update_Building(null);
	}

	/// <summary>
	/// When construction finishes, the mine moves to GIFT and the player gets a fixed 28 experience
	/// at the building.
	/// </summary>
	public void Building_Construction_Ready(object returnObject)
	{
		this.mineState = BuildingTypeMine.STATE.GIFT;
		this.Update_Building(null);
		UILevel.get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, 28, base.transform.position, false);
	}

	/// <summary>
	/// First disables every child listed for the other states, then enables the current row. A name
	/// shared by two rows, such as the complete sprite in BUILT and GIFT, therefore ends up visible
	/// whenever either state is active. The parameter is ignored; it lets this method serve as a
	/// TimeAction callback.
	/// </summary>
	public void Update_Building(object returnObject = null)
	{
		for (int i = 0; i < this.objectsToActivate.Length; i++)
		{
			if (i != (int)this.mineState)
			{
				string[] array = this.objectsToActivate[i];
				for (int j = 0; j < array.Length; j++)
				{
					string childName = array[j];
					GameObject gameObject = GOM.FindChild(this.buildingPrefab, childName);
					SpriteRenderer component = gameObject.GetComponent<SpriteRenderer>();
					gameObject.SetActive(false);
					component.enabled = false;
				}
			}
		}
		string[] array2 = this.objectsToActivate[(int)this.mineState];
		for (int k = 0; k < array2.Length; k++)
		{
			string childName2 = array2[k];
			GameObject gameObject2 = GOM.FindChild(this.buildingPrefab, childName2);
			SpriteRenderer component2 = gameObject2.GetComponent<SpriteRenderer>();
			gameObject2.SetActive(true);
			component2.enabled = true;
		}
	}

	/// <summary>
	/// With items waiting the mine goes to BUILT. With none, in GIFT, SetState("READY") maps back
	/// to GIFT, so the state is kept. SetState already refreshes, so the visuals are updated at
	/// least once.
	/// </summary>
	public void ChangeState()
	{
		if (this.HasAddInventory)
		{
			this.SetState("BUILT");
		}
		else if (!this.HasAddInventory && this.mineState == BuildingTypeMine.STATE.GIFT)
		{
			this.SetState("READY");
		}
		this.Update_Building(null);
	}

	public void OnClick()
	{
		// The click animation plays even when the level gate below stops the action.
		this.GI_Animation_Play(this.data.BuildingType.click);
		if (LevelHandler.get.Level < this.data.RequireLevel)
		{
			string content = string.Format("Unlocks at level {0}", this.data.RequireLevel);
			UIPopupMessage.get.UI_DoVisible(content);
			return;
		}
		if (this.mineState == BuildingTypeMine.STATE.GIFT)
		{
			// The server reply is not inspected: CheckMineCallback switches to BUILT whatever
			// comes back.
			BGClientHandler.get.CheckOnMap("Mine", new Action<object>(this.CheckMineCallback));
		}
		else if (this.mineState == BuildingTypeMine.STATE.STILL_NOT_BUILT)
		{
			UIMine.get.specialName = this.data.Name;
			UIMine.get.buildingCost = this.data.Resource[0].Value;
			UIMine.get.UI_DoVisible();
		}
		else if (this.mineState == BuildingTypeMine.STATE.IN_PROGRESS)
		{
			UIBuildingProgressBar.get.UI_DoVisible_ByType(this.buildingTimeAction, this);
		}
		else if (this.mineState == BuildingTypeMine.STATE.BUILT && this.HasAddInventory)
		{
			this.Inventory_Remove();
		}
		else if (this.mineState == BuildingTypeMine.STATE.BUILT && !this.HasAddInventory)
		{
			UICMMine.get.UI_DoVisible_SpecialBuilding(this);
		}
	}

	private void CheckMineCallback(object obj)
	{
		this.mineState = BuildingTypeMine.STATE.BUILT;
		this.Update_Building(null);
	}

	/// <summary>
	/// Registers a ready item and its icon without a server request or a state change. It needs the
	/// collections made by Initialization, and it throws on a duplicate UID.
	/// </summary>
	public void Network_Inventory_Add(InventoryData inventoryItem)
	{
		this.HasAddInventory = true;
		this.inventoryInReady.Add(inventoryItem.UID, inventoryItem);
		this.GI_Inventory_ObjectLoad(inventoryItem);
	}

	public void Network_Inventory_Add_Complete(object returnObject)
	{
	}

	public void Network_Inventory_Add_Complete()
	{
	}

	public void Inventory_Production(InventoryData inventoryItem)
	{
	}

	public void Inventory_Production_Update(object returnObject)
	{
	}

	public void Inventory_Production_Complete(object returnObject)
	{
	}

	public void Inventory_SpeedUp(int speedUpCost)
	{
	}

	public void Network_Building_Child_Add(BuildingType buildingTypeChild, object buildingChildObject)
	{
	}

	public void Network_Building_Child_Remove()
	{
	}

	/// <summary>
	/// Checks and removes the rubies locally, records the remaining percentage, finishes the timer
	/// locally and only then tells the server. Without enough rubies, the purchase window opens
	/// instead.
	/// </summary>
	public void Building_SpeedUp(int speedUpCost)
	{
		if (ResourceHandler.get.data.RubyCheckPrice(speedUpCost))
		{
			ResourceHandler.get.data.RemoveRuby(speedUpCost);
			// For example, a PercentageComplete of 62.5 gives 100 minus 62.5, which is 37.5, and
			// the cast truncates it to 37.
			this.remainedTime = (int)(100f - TimeActionHandler.get.GetTimeActionByUID(this.data.UID).PercentageComplete);
			TimeActionHandler.get.SpeedUp(this.data.UID);
			BGClientHandler.get.BuildingSpeedUp(this.data.UID, new Action<object>(this.Network_Building_SpeedUp_Complete));
		}
		else
		{
			UIInAppPurchase.get.UI_DoOpenRuby();
		}
	}

	/// <summary>
	/// The mine becomes GIFT whether or not the server reports isDone; only the analytics events
	/// depend on it. The "Purchase" preference key makes the first-buy event fire once, after which
	/// the key is deleted.
	/// </summary>
	public void Network_Building_SpeedUp_Complete(object networkResponseData)
	{
		BGCommand.BGCommandResponse response = networkResponseData as BGCommand.BGCommandResponse;
		if (response.isDone)
		{
			BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_CONSUME_RUBY", "EVENT_SPEEDUP_BUILDING_STRING", GameLogic.get.FloatToPercentRange((float)this.remainedTime), "PARAMETER_LEVEL_STRING", LevelHandler.get.Level.ToString());
			if (PlayerPrefs.HasKey("Purchase"))
			{
				BGUnityAnalytics.Instance.SubmitFirstBuyEvent("CATEGORY_IAB", "EVENT_IAB_FIRST_BUY_AFTER_PURCHASE", "EVENT_SPEEDUP_BUILDING_STRING", "PARAMETER_FIRST_BUY", this.data.Name);
				PlayerPrefs.DeleteKey("Purchase");
			}
		}
		this.mineState = BuildingTypeMine.STATE.GIFT;
		this.Update_Building(null);
	}

	public void Building_Up()
	{
	}

	public void Building_Place()
	{
	}

	/// <summary>
	/// Both requests send the cell under the current transform, not the saved Position.
	/// </summary>
	public void Network_Building_Place()
	{
		if (this.Placed)
		{
			BGClientHandler.get.BuildingRepositionOnMap(this.data.UID, this.data.ID, this.GetCellPosition, new Action<object>(this.Network_Building_Place_Complete));
		}
		else
		{
			BGClientHandler.get.BuildingPositionOnMap(this.data.UID, this.data.ID, this.GetCellPosition, new Action<object>(this.Network_Building_Place_Complete));
		}
	}

	public void Network_Building_Place_Complete(object networkResponseData)
	{
	}

	public void Building_Build()
	{
	}

	public void Resource_Remove()
	{
	}

	/// <summary>
	/// The collection was applied locally before the request, so on failure only the
	/// connection-lost window opens here.
	/// </summary>
	public void Network_Inventory_Remove_Complete(object networkResponseData)
	{
		BGCommand.BGCommandResponse response = networkResponseData as BGCommand.BGCommandResponse;
		if (!response.isDone)
		{
			UIConnectionLost.get.UI_DoVisible();
		}
	}

	/// <summary>
	/// Building_Collision_Enabled relies on this collider, so it must be created first.
	/// </summary>
	public void Building_SetCollision()
	{
		this.polygonCollider = GOM.CreatePolygonCollider(this.buildingRoot, GOM.SerializableVectorToVector(this.data.BuildingCollisionVectors));
	}

	public void Building_GetCollision()
	{
	}

	public void Building_Collision_Enabled(bool isEnabled)
	{
		this.polygonCollider.enabled = isEnabled;
	}

	/// <summary>
	/// Converts the target to its cell and back, so the building lands on a cell-aligned spot.
	/// Unlike Building_SetPosition, it sets the local position and does not update depth.
	/// </summary>
	public void Building_SnapToGrid(Vector3 targetPosition)
	{
		CellVector cellVector = CellHandler.get.WorldPositionToCellVector(targetPosition);
		this.GetBuildingLocalPosition = CellHandler.get.CellVectorToWorldPosition(cellVector, this.Shape);
	}

	public void Building_ResetPosition()
	{
		this.Building_SetPosition(this.Position);
	}

	public void Building_SetPosition(CellVector cellPosition)
	{
		this.GetBuildingWorldPosition = CellHandler.get.CellVectorToWorldPosition(cellPosition, this.Shape);
		// Depth comes from the snapped z, so it is recalculated after every move.
		this.GI_Object_SetDepth();
	}

	public void GI_Building_Stroke_Visible()
	{
		this.GI_Object_SetColor(Color.gray);
	}

	public void GI_Building_Stroke_Hide()
	{
		this.GI_Object_SetColor(Color.white);
	}

	/// <summary>
	/// Order matters. The root comes first because positions read it. The parents come before
	/// GI_Object_Load, which instantiates into buildingObjectParent. Positioning comes after the
	/// visual exists, since it sets depth through the view tool. Initialization comes last because
	/// it takes buildingPrefab from that view tool. A saved in-progress timer is registered again
	/// so construction resumes.
	/// </summary>
	public void GI_Init()
	{
		this.buildingRoot = base.transform.gameObject;
		this.inventoryInProduction = new Dictionary<string, InventoryData>();
		this.buildingObjectParent = GOM.CreateObjectLocal(base.transform.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.buildingObjectParent);
		this.buildingInventoryObjectsParent = GOM.CreateObjectLocal(base.transform.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.buildingObjectInventoryParent);
		this.GI_Object_Load(this.data.BuildingType);
		this.Building_SetCollision();
		this.Building_ResetPosition();
		this.buildingTimeAction = new TimeAction
		{
			DurationInSeconds = this.data.TimeAction.DurationInSeconds,
			EndTime = this.data.TimeAction.EndTime,
			StartTime = this.data.TimeAction.StartTime
		};
		if (this.data.TimeAction.State == TypesData.STATE_IN_PROGRESS)
		{
			TimeActionHandler.get.TimeAction_Add(this.data.UID, this.buildingTimeAction, null, new Action<object>(this.Building_Construction_Ready), new Action<object>(this.Update_Building), TypesData.TIME_ACTION_TYPE_BUILDING);
		}
		this.Initialization();
	}

	/// <summary>
	/// Replaces any existing visual, first unregistering its animation and destroying it. A zero
	/// ScaleVector is treated as unset and becomes one.
	/// </summary>
	public void GI_Object_Load(GameObjectType objectType)
	{
		if (this.buildingObject != null)
		{
			this.GI_Animation_Remove();
			UnityEngine.Object.Destroy(this.buildingObject);
		}
		this.currentGameObjectType = objectType;
		this.buildingObject = GOM.InstantiatePoolObjectWorld(this.buildingObjectParent, objectType.Vector, (!(objectType.ScaleVector != Vector3.zero)) ? Vector3.one : objectType.ScaleVector, objectType.objectName);
		this.GI_Init_ViewTool();
		this.GI_Object_SetDepth();
		this.GI_Animation_Init();
	}

	public void GI_Init_ViewTool()
	{
		// A new view tool is added to each freshly loaded object, and the old one goes away with
		// the destroyed object.
		this.buildingObjectViewTool = this.buildingObject.AddComponent<ViewTool>();
	}

	public void GI_Object_SetDepth()
	{
		int depthByPosition = this.GetDepthByPosition;
		this.buildingObjectViewTool.SetDepth(depthByPosition);
		if (this.buildingInventoryObjectViewTool != null)
		{
			// The inventory visual gets a depth value one higher than the building.
			this.buildingInventoryObjectViewTool.SetDepth(depthByPosition + 1);
		}
	}

	public void GI_Object_SetColor(Color buildingColor)
	{
		this.buildingObjectViewTool.SetColor(buildingColor);
		if (this.buildingInventoryObjectViewTool != null)
		{
			this.buildingInventoryObjectViewTool.SetColor(buildingColor);
		}
	}

	public void SetColor_Blink_Start()
	{
		this.buildingObjectViewTool.SetColor_Blink_Start();
		if (this.buildingInventoryObjectViewTool != null)
		{
			this.buildingInventoryObjectViewTool.SetColor_Blink_Start();
		}
	}

	public void SetColor_Blink_Stop()
	{
		this.buildingObjectViewTool.SetColor_Blink_Stop();
		if (this.buildingInventoryObjectViewTool != null)
		{
			this.buildingInventoryObjectViewTool.SetColor_Blink_Stop();
		}
	}

	public void GI_Destroy()
	{
		UnityEngine.Object.Destroy(base.transform.gameObject);
	}

	public void GI_Inventory_UpdateState(InventoryData inventoryItem, string inventoryState)
	{
		if (inventoryState != this.inventoryLastState)
		{
			// Takes the first InventoryType whose state matches and throws if none match.
			GameObjectType gameObjectType = (from b in inventoryItem.InventoryType
			where b.state == inventoryState
			select b).ToArray<GameObjectType>()[0];
			this.inventoryLastState = inventoryState;
		}
	}

	/// <summary>
	/// Lays icons out in rows of three. With n as the icon count plus one, n/3 picks the row and
	/// n%3 the slot: n=1 gives (0,0), n=2 gives (20,5), n=3 gives (-10,26) and n=4 gives (10,20).
	/// Scale is 0.6 times 0.95 to the power of the row, so row 1 is 0.57. A sortingOrder of 31000
	/// minus 2n draws later icons behind earlier ones.
	/// </summary>
	public void GI_Inventory_ObjectLoad(InventoryData inventoryItem)
	{
		int num = this.inventoryInReadyObjects.Count + 1;
		int num2 = num / 3;
		Vector3 position;
		if (num % 3 == 1)
		{
			position = new Vector3((float)(0 + num2 * 10), (float)(num2 * 20), 0f);
		}
		else if (num % 3 == 2)
		{
			position = new Vector3((float)(20L + (long)num2 * 10L), (float)(5L + (long)num2 * 20L), 0f);
		}
		else
		{
			position = new Vector3((float)(-20L + (long)num2 * 10L), (float)(6L + (long)num2 * 20L), 0f);
		}
		GameObject gameObject = GOM.CreateObjectLocal(this.buildingInventoryObjectsParent, position, new Vector3(Mathf.Pow(0.95f, (float)num2) * 0.6f, Mathf.Pow(0.95f, (float)num2) * 0.6f, 1f), inventoryItem.UID);
		SpriteRenderer spriteRenderer = gameObject.AddComponent<SpriteRenderer>();
		spriteRenderer.sprite = ObjectPoolHandler.get.GetSprite(inventoryItem.InventoryType[0].objectName);
		spriteRenderer.sortingOrder = 31000 - num * 2;
		SpriteRenderer itemRenderer = spriteRenderer;
		Material material = GOM.MaterialBySpriteName(spriteRenderer.sprite, false, false);
		spriteRenderer.sharedMaterial = material;
		itemRenderer.sharedMaterial = material;
		// The field keeps only the newest glow; earlier glows stay as children of their own icons
		// and are destroyed with them.
		this.inventoryReadyGlowObject = new GameObject();
		this.inventoryReadyGlowObject.transform.parent = gameObject.transform;
		this.inventoryReadyGlowObject.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
		this.inventoryReadyGlowObject.transform.localPosition = Vector3.zero;
		SpriteRenderer orAddComponent = this.inventoryReadyGlowObject.transform.GetOrAddComponent<SpriteRenderer>();
		orAddComponent.sprite = ObjectPoolHandler.get.GetSprite("vfx_icon_item_glow");
		Material material2 = (Material)Resources.Load("Sprites/Atlases/atlas_others/atlas_others_mat", typeof(Material));
		orAddComponent.sharedMaterial = material2;
		orAddComponent.sortingOrder = spriteRenderer.sortingOrder - 1;
		Color color = orAddComponent.color;
		color.a = 0f;
		// Fades the glow's alpha to zero and back over one second each way, looping forever in
		// yoyo mode.
		HOTween.To(orAddComponent, 1f, new TweenParms().Prop("color", color).Loops(-1, LoopType.Yoyo));
		this.inventoryReadyGlowObject.transform.parent = gameObject.transform;
		this.inventoryReadyGlowObject.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
		this.inventoryReadyGlowObject.transform.localPosition = Vector3.zero;
		this.inventoryReadyGlowObject.GetComponent<SpriteRenderer>().sortingOrder = spriteRenderer.sortingOrder - 1;
		this.inventoryInReadyObjects.Add(gameObject);
	}

	public void Building_Common()
	{
	}

	/// <summary>
	/// Sends a fixed command code with the building UID; BG_Callback ignores the reply.
	/// </summary>
	public void GI_Do_Invert()
	{
		BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, 10010008, this.data.UID, string.Empty, string.Empty, 0, 0);
		BGClientHandler.get.SendCommand(new Action<object>(this.BG_Callback));
	}

	/// <summary>
	/// Flipping multiplies the current x scale by -1, so a second call with Invert set restores the
	/// unflipped scale.
	/// </summary>
	public void GI_Check_Invert()
	{
		Vector3 localScale = this.buildingObject.transform.localScale;
		if (!this.data.Invert)
		{
			this.buildingObject.transform.localScale = new Vector3(localScale.x, localScale.y, localScale.z);
		}
		else
		{
			this.buildingObject.transform.localScale = new Vector3(localScale.x * -1f, localScale.y, localScale.z);
		}
	}

	private void BG_Callback(object obj)
	{
	}

	public void GI_Animation_Init()
	{
		AnimationHandler.get.Add(this.buildingObject);
	}

	public void GI_Animation_Remove()
	{
		AnimationHandler.get.Remove(this.buildingObject);
	}

	public void GI_Animation_Play(string animationName)
	{
		// Null or empty names are skipped here and in the other Play and Stop methods below.
		if (string.IsNullOrEmpty(animationName))
		{
			return;
		}
		Log.get.Set(animationName);
		AnimationHandler.get.Play(this.buildingObject, animationName, 0f);
	}

	public void GI_Animation_Play_And_ReturnMethod(string animationName, Action returnMethod)
	{
		if (string.IsNullOrEmpty(animationName))
		{
			return;
		}
		AnimationHandler.get.Play(this.buildingObject, animationName, returnMethod);
	}

	public void GI_Animation_Play_And_ReturnAnimation(string animationName, string returnAnimation)
	{
		if (string.IsNullOrEmpty(animationName))
		{
			return;
		}
		AnimationHandler.get.Play(this.buildingObject, animationName, returnAnimation);
	}

	public void GI_Animation_Stop(string animationName)
	{
		if (string.IsNullOrEmpty(animationName))
		{
			return;
		}
		AnimationHandler.get.Stop(this.buildingObject, animationName);
	}

	public void OnDragStart()
	{
	}

	public void OnDrag(Vector2 delta)
	{
	}

	public void OnDragEnd()
	{
	}
}
