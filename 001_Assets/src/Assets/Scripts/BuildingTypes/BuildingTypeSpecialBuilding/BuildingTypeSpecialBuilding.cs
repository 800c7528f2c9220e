/*
 * Represents a special building on the cell map, driven by the BuildingData in `data`. GI_Init
 * builds its child objects, collider, position and construction timer, and hands barn, silo, shop
 * and dock references to singleton UI handlers. Drag input runs OnDragStart, then OnDrag, then
 * OnDragEnd: a one-second hold switches the building to Moving, lifts it off the grid and snaps it
 * to cells, and release either places it (with a server call), sends it back, or destroys it.
 * OnClick picks a UI panel by data.Name, often gated by player level. When a BuildingTypeMine is
 * attached, Inventory_Add spends items and asks the server to collect; the callback fills
 * inventoryInReady and its sprites, and Inventory_Remove empties them one per call into the player
 * inventory.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;

/// <summary>
/// Building type special building.
/// </summary>
public class BuildingTypeSpecialBuilding : MonoBehaviour, BuildingType, CellObject
{
	/// <summary>
	/// State last passed to GI_Inventory_UpdateState; a call with the same state string does
	/// nothing.
	/// </summary>
	public string inventoryLastState;
	
	/// <summary>
	/// The building object parent.
	/// </summary>
	public GameObject buildingObjectParent;
	/// <summary>
	/// The building inventory objects parent.
	/// </summary>
	public GameObject buildingInventoryObjectsParent;

	/// <summary>
	/// The building inventory object.
	/// </summary>
	public GameObject buildingInventoryObject;
	/// <summary>
	/// The building object view tool.
	/// </summary>
	public ViewTool buildingObjectViewTool;
	/// <summary>
	/// The building inventory object view tool.
	/// </summary>
	public ViewTool buildingInventoryObjectViewTool;

    /// <summary>
    /// The inventory ready glow object.
    /// </summary>
    public GameObject inventoryReadyGlowObject;

	/// <summary>
	/// The last placed position.
	/// </summary>
	public CellVector lastPlacedPosition;
	
	/// <summary>
	/// The pressed time.
	/// </summary>
	public float PressedTime;
	
	/// <summary>
	/// The placed.
	/// </summary>
	public bool Placed;
	
	/// <summary>
	/// True from the moment a drag has been held for one second until OnDragEnd; while set, OnClick
	/// opens nothing and OnDrag snaps the building under the pointer.
	/// </summary>
	public bool Moving;

	/// <summary>
	/// Set true for each item collected in CollectMineCallback and set false after Inventory_Remove
	/// hands one item over.
	/// </summary>
	public bool HasAddInventory;

	public Animator animator;
	public string animationLastState;
	
	/// <summary>
	/// Created by Building_SetCollision from data.BuildingCollisionVectors, so
	/// Building_Collision_Enabled needs GI_Init to have run first.
	/// </summary>
	public PolygonCollider2D polygonCollider;

    /// <summary>
    /// Set by GI_Object_Load; its idle and click animation names are used by GI_Init and OnClick.
    /// </summary>
    public GameObjectType currentGameObjectType;

	/// <summary>
	/// Cells compared in OnDrag so the barn/silo invert menu is moved only when the building
	/// reaches a different cell.
	/// </summary>
	public CellVector positionLast;
	public CellVector positionCurrent;

    /// <summary>
    /// Percent of construction still left, captured in Building_SpeedUp before the timer is
    /// completed and reported by Network_Building_SpeedUp_Complete.
    /// </summary>
    private int remainedTime;

    /// <summary>
    /// When true, Building_Construction restarts an in-progress build from DateTime.Now instead of
    /// keeping the saved start time.
    /// </summary>
    public bool build;
	
	/// <summary>
	/// Gets or sets the shape.
	/// </summary>
	/// <value>
	/// The shape.
	/// </value>
	public List<CellVector> Shape
	{
		// Reads and writes data.BuildingCellShape directly, so data must be assigned before the
		// shape is used.
		get
		{
			return this.data.BuildingCellShape;
		}
		set
		{
			this.data.BuildingCellShape = value;
		}
	}
	
	/// <summary>
	/// Gets or sets the position.
	/// </summary>
	/// <value>
	/// The position.
	/// </value>
	public CellVector Position
	{
		// Stored cell position kept in data; Building_ResetPosition moves back to it and
		// GetColorByPosition tests it, whereas GetCellPosition is computed from the current
		// transform.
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
	/// Gets or sets the building type object.
	/// </summary>
	/// <value>
	/// The building type object.
	/// </value>
	public object BuildingTypeObject
	{
		get;
		set;
	}

	/// <summary>
	/// Gets or sets the data.
	/// </summary>
	/// <value>
	/// The data.
	/// </value>
	public BuildingData data
	{
		// Name selects behaviour throughout, TimeAction.State the construction stage, and UID
		// identifies the building in every server and timer call.
		get;
		set;
	}

    /// <summary>
	/// Gets or sets the building time action.
	/// </summary>
	/// <value>
	/// The building time action.
	/// </value>
	public TimeAction buildingTimeAction
	{
		// Replaced in GI_Init by a copy of the saved timings and again in Building_Construction
		// for an in-progress build; OnClick passes it to the progress bar.
		get;
		set;
	}

	/// <summary>
	/// Gets or sets the inventory in production.
	/// </summary>
	/// <value>
	/// The inventory in production.
	/// </value>
	public Dictionary<string, InventoryData> inventoryInProduction
	{
		get;
		set;
    }

    /// <summary>
	/// Gets or sets the inventory in ready.
	/// </summary>
	/// <value>
	/// The inventory in ready.
	/// </value>
	public Dictionary<string, InventoryData> inventoryInReady
	{
		// Collected items waiting to be taken, keyed by item UID; created in Initialization, not
		// GI_Init, so Initialization must run before any item is loaded.
		get;
		set;
    }

    /// <summary>
    /// Gets or sets the inventory in ready objects.
    /// </summary>
    /// <value>
    /// The inventory in ready objects.
    /// </value>
    public List<GameObject> inventoryInReadyObjects
    {
        // Sprite objects appended in load order; Inventory_Remove always works on index 0.
        get;
        set;
    }

    /// <summary>
	/// Gets or sets the inventory current.
	/// </summary>
	/// <value>
	/// The inventory current.
	/// </value>
	public InventoryData inventoryCurrent
	{ 
		get; 
		set;
	}
	
	/// <summary>
	/// This component's own GameObject, set first in GI_Init; every position property reads or
	/// writes its transform.
	/// </summary>
	public GameObject buildingRoot
    {
        get;
        set;
    }
	
	/// <summary>
	/// Visual object made by GI_Object_Load under buildingObjectParent; each load destroys the
	/// previous one, and glow and dock parts are found by child name inside it.
	/// </summary>
	public GameObject buildingObject
    {
        get;
        set;
    }

    /// <summary>
    /// Creates the ready-item collections; GI_Init creates only inventoryInProduction, so both
    /// calls are needed.
    /// </summary>
    public void Initialization()
    {
        inventoryInReady = new Dictionary<string, InventoryData>();
        inventoryInReadyObjects = new List<GameObject>();
    }

	/// <summary>
	/// Raises the click event.
	/// </summary>
	public void OnClick()
	{
        // While the building is being carried no panel opens and no click animation plays; only
        // the sound at the end still runs.
        if (this.Moving == false)
        {
            // Branch chosen by building name; a name matching no case opens nothing but still gets
            // the click animation and sound.
            if (this.data.Name == TypesData.TYPE_BUILDING_MAIN_HOUSE)
            {
                BGPlayServices.Instance.ShowAchievements();
            }
            else if (this.data.Name == TypesData.TYPE_BUILDING_BARN)
            {
                UIBarn.@get.UI_DoVisible_ByType(this);
            }
            else if (this.data.Name == TypesData.TYPE_BUILDING_SILO)
            {
                UISilo.@get.UI_DoVisible_ByType(this);
            }
            else if (this.data.Name == TypesData.TYPE_BUILDING_ORDER)
            {
                // Orders open at player level 4 or higher; below that a locked message shows.
                if (LevelHandler.@get.Level >= 4)
                {
                    UIOrders.@get.UI_DoVisible();
                }
                else
                {
                    UIPopupMessage.@get.UI_DoVisible("Unlocks at level 4");
                }
            }
            else if (this.data.Name == TypesData.TYPE_BUILDING_ROADSIDE_SHOP)
            {
                // The shop opens at level 7 or higher, or at any level when
                // UIRoadsideShop.isFriend is set.
                if (LevelHandler.@get.Level >= 7 || UIRoadsideShop.@get.isFriend)
                {
                    UIRoadsideShop.@get.UI_DoVisible();
                }
                else
                {
                    UIPopupMessage.@get.UI_DoVisible("Unlocks at level 7");
                }
            }
            else if (data.Name == TypesData.TYPE_BUILDING_NEWSPAPPER_TRAY)
            {
                // Same level 7 gate as the shop, but without the friend exception.
                if (LevelHandler.@get.Level >= 7)
                {
                    UINewspaper.@get.UI_DoVisible();
                }
                else
                {
                    UIPopupMessage.@get.UI_DoVisible("Unlocks at level 7");
                }
            }
            else if (this.data.Name == TypesData.TYPE_BUILDING_TORTUGA_BOAT)
            {
                // The dock needs level 14; everything inside, including the tutorial check, is
                // skipped below it.
                if (LevelHandler.@get.Level >= 14)
                {
                    if (UIRoadsideShop.@get.isFriend == false)
                    {
                        // Ready dock: CheckOnMap is sent and its callback marks the dock built and
                        // refreshes its parts, while the dock UI is initialized and the boat
                        // arrives straight away.
                        if (data.TimeAction.State == TypesData.STATE_READY)
                        {
                            BGClientHandler.@get.CheckOnMap(data.UID, CheckMineCallback);
                            UITortugaBoat.@get.dockBuilt = true;
                            UITortugaBoat.@get.UI_DoInit();
                            CharacterTurtleBoatHandler.@get.turtleBoat.Coming_In();
                        }
                        else if (data.TimeAction.State == TypesData.STATE_STILL_NOT_BUILT)
                        {
                            // Not yet built: the mine UI serves as the purchase dialog, with the
                            // first resource entry's value as the cost.
                            UIMine.@get.specialType = this;
                            UIMine.@get.specialName = data.Name;
                            UIMine.@get.buildingCost = data.Resource[0].Value;
                            UIMine.@get.UI_DoVisible();
                        }
                        else if(data.TimeAction.State == TypesData.STATE_IN_PROGRESS)
                        {
                            // In progress: the progress bar shows buildingTimeAction for this
                            // building.
                            UIBuildingProgressBar.@get.UI_DoVisible_ByType(buildingTimeAction, this);
                        }
                        else
                        {
                            // Any other state, such as built, opens the dock panel.
                            UITortugaBoat.@get.UI_DoVisible();
                        }
                    } else {
                        // On a friend's map only a dock built here and in the loaded friend boat
                        // data opens the panel; otherwise the tap does nothing.
                        if (data.TimeAction.State == TypesData.STATE_BUILT && UITortugaBoat.@get.currentTortugaBoat != null && UITortugaBoat.@get.currentTortugaBoat.state == TypesData.STATE_BUILT)
                        {
                            UITortugaBoat.@get.UI_DoVisible();
                        }
                    }

                    // A tutorial step waiting for a map tap is stopped by tapping the dock,
                    // whichever branch ran above.
                    if (TutorialHandler.@get.currentTutorialData != null)
                    {
                        if (TutorialHandler.@get.currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_TAP_ONMAP)
                        {
                            TutorialHandler.@get.Tutorial_Stop();
                        }
                    }
                }
                else
                {
                    UIPopupMessage.@get.UI_DoVisible("Unlocks at level 14");
                }
            }

            else if (this.data.Name == TypesData.TYPE_BUILDING_EVENT_BOARD)
            {
                UIPopupMessage.@get.UI_DoVisible("It's in development");
            }
            else if (this.data.Name == TypesData.TYPE_BUILDING_FISHING_ROAD)
            {
                UIPopupMessage.@get.UI_DoVisible("It's in development");
            }
            else if (this.data.Name == "Lure Workbench")
            {
                UIPopupMessage.@get.UI_DoVisible("It's in development");
            }

            // Plays the click animation and then returns to idle, only when the type defines a
            // click animation.
            if (!string.IsNullOrEmpty(currentGameObjectType.click))
            {
                GI_Animation_Play_And_ReturnAnimation(currentGameObjectType.click, currentGameObjectType.idle);
            }
        }

        // Played even while Moving.
        AudioHandler.@get.AudioPlay("building_static_special_click", this.data.Name, this.gameObject);
    }

	/// <summary>
	/// Raises the press event.
	/// </summary>
	public void OnPress(bool pressed)
	{
		// Gray tint while held, white on release, on both the building and its inventory view.
		if (pressed)
		{
			GI_Object_SetColor(Color.gray);
		}
		else
		{
			GI_Object_SetColor(Color.white);
		}
	}
	
	/// <summary>
	/// Raises the drag start event.
	/// </summary>
	public void OnDragStart()
	{	
		// Start of the hold timer read by OnDrag, and the cell to return to if the drop turns out
		// invalid.
		this.PressedTime = RealTime.time;
		this.lastPlacedPosition = this.GetCellPosition;
	}
	
	/// <summary>
	/// Raises the drag event.
	/// </summary>
	/// <param name='delta'>
	/// Delta.
	/// </param>
	public void OnDrag(Vector2 delta)
	{	
        // Before moving starts, a drag held 0.25 s shows the drag arrow and one held 1 s starts
        // the move; e.g. PressedTime 10.0 shows the arrow at 10.25 and moves at 11.0. Buildings
        // with data.CanDrag false never move.
        if (!Moving && data.CanDrag)
        {
            if (PressedTime + 0.25f <= RealTime.time)
            {
                UIBuildingDragArrow.@get.UI_DoVisible_DragArrow(PressedTime);
            }

            if (PressedTime + 1 <= RealTime.time)
            {
                // Entering move mode: a placed barn or silo shows its invert menu, the arrow
                // hides, camera drag is suppressed, depth is set to the fixed value 29000, and the
                // building starts blinking.
                Moving = true;
                if (Placed)
                {
                    if (this.data.Name == TypesData.TYPE_BUILDING_BARN || this.data.Name == TypesData.TYPE_BUILDING_SILO)
                    {
                        UICMInvertSpecialBuilding.@get.UI_DoVisible_Invert(this);
                    }
                }
                UIBuildingDragArrow.@get.UI_DoHide();
                CameraHandler.@get.onDraggedFromObject = true;
                this.buildingObjectViewTool.SetDepth(29000);
                // Removes the building from CellHandler when it was placed, before placement is
                // tested against the grid.
                this.Building_Up();
                this.SetColor_Blink_Start();
            }
        }

		if (this.Moving)
		{

			// Tested at the position before this frame's snap; an invalid spot shows steady red, a
			// valid one blinks.
			if (!CellHandler.@get.CanObjectBePlacedAtPosition(this.data.BuildingCellShape, GetCellPosition))
			{
                this.SetColor_Blink_Stop();
				this.GI_Object_SetColor(Color.red);
			}
            else
            {
                this.SetColor_Blink_Start();
            }
			
			// delta is converted as a screen point, not an offset, and the building snaps to the
			// cell under it.
			Building_SnapToGrid(CameraHandler.@get.mainCamera.ScreenToWorldPoint(delta));

            positionCurrent = GetCellPosition;
            // Only when the cell changes is the barn/silo invert menu moved along.
            if (positionLast != positionCurrent)
            {
                if (this.data.Name == TypesData.TYPE_BUILDING_BARN || this.data.Name == TypesData.TYPE_BUILDING_SILO)
                {
                    UICMInvertSpecialBuilding.@get.UI_SetPosition();
                }

                positionLast = positionCurrent;
            }
		}
	}
	
	/// <summary>
	/// Inventories the add.
	/// </summary>
	public void Inventory_Add(InventoryData _inventoryItem)
	{
        // Looks up the stored entry for the requested item; the passed object is kept only for the
        // retry dialog.
        InventoryData inventoryItem = InventoryHandler.@get.data.GetData(_inventoryItem);

        List<InventoryTypeData> inventoryRequire = inventoryItem.requireObject;
        bool enough = true;
        bool useRepeatCost = false;

        // If at least one of this item is owned, one of it is spent instead of the recipe; e.g.
        // Count 2 removes one item, Count 0 requires every requireObject entry to pass
        // RemoveInventoryCheck.
        if (inventoryItem.Count > 0)
        {
            useRepeatCost = true;
        }
        else
        {
            // Every ingredient is checked before any is removed, so one missing ingredient leaves
            // the inventory untouched.
            for (int i = 0; i < inventoryRequire.Count; i++)
            {
                if (InventoryHandler.@get.data.RemoveInventoryCheck(inventoryRequire[i].ID, inventoryRequire[i].Count) == false)
                {
                    enough = false;
                }
            }
        }

        if (enough || useRepeatCost)
        {
            if (useRepeatCost == false)
            {
                for (int i = 0; i < inventoryRequire.Count; i++)
                {
                    InventoryData item = InventoryHandler.@get.inventoryDataManager.GetInventoryDataByID(inventoryRequire[i].ID);
                    InventoryHandler.@get.data.RemoveInventory(item, inventoryRequire[i].Count);
                }
            }
            else
            {
                InventoryHandler.@get.data.RemoveInventory(inventoryItem, 1);
            }

            UIAnimation.@get.MoveItemToObject(inventoryItem.ID, this.transform);

            // The server collect call runs only when a BuildingTypeMine is attached; without one
            // the items are spent and nothing is collected.
            BuildingTypeMine mine = this.gameObject.GetComponent<BuildingTypeMine>();

            if (mine != null)
            {
                BGClientHandler.@get.CollectMine(inventoryItem.ID, CollectMineCallback);
            }
        }
        else
        {
            // Shows what is missing and passes Inventory_Add with the original item so the dialog
            // can retry.
            UINotEnoughInventory.@get.UI_DoVisible_ByData(inventoryRequire, Inventory_Add, _inventoryItem);
        }
	}

    /// <summary>
    /// Handles the collect reply: each entry in id_type becomes one ready item with a fresh UID,
    /// reported to GameLogic and the server, with its own sprite; e.g. two ids give two ready items
    /// and two sprites.
    /// </summary>
    private void CollectMineCallback(object obj)
    {
        BGMine.BGMineResponse mineResponse = (BGMine.BGMineResponse)obj;

        for (int i = 0; i < mineResponse.id_type.Count; i++)
        {
            string id_type = mineResponse.id_type[i];

            InventoryData item = InventoryHandler.@get.data.GetInventoryDataByID(id_type);
            // This fresh UID becomes the item's key in inventoryInReady and the name of its sprite
            // object.
            item.UID = System.Guid.NewGuid().ToString();
            Inventory_Production(item);
            GameLogic.@get.Update_Building_Inventory_Add(item.ID, item.UID, 1);
            BGClientHandler.@get.ProductionBuildingProduceProd(item.UID, data.UID, item.ID, Network_Inventory_Add_Complete);

            // Reopens the production menu when it is visible so it shows the new item.
            if (UICMProductionBuilding.@get.visible)
            {
                UICMProductionBuilding.@get.UI_DoHide();
                UICMProductionBuilding.@get.UI_DoVisible();
            }

            AudioHandler.@get.AudioPlay("building_production_working", data.Name, gameObject);

            HasAddInventory = true;

            GI_Inventory_ObjectLoad(item);
        }

        // After all items are added, the attached mine component, if any, updates its state.
        ChangeState();
    }
	
	/// <summary>
	/// Inventories the remove.
	/// </summary>
	public void Inventory_Remove()
	{
		// Takes one ready item per call; with none ready the method does nothing.
		if (this.inventoryInReady.Count > 0)
		{
			// First value enumerated from the dictionary, handled together with the sprite at
			// index 0 below.
			InventoryData inventoryItem = this.inventoryInReady.Values.ToArray()[0];
			int count = 1;

			// A false result means no room: nothing is removed and the barn-full notice shows
			// instead.
			if (InventoryHandler.@get.data.AddInventory(inventoryItem, count))
			{
				GameLogic.@get.Update_Building_Inventory_Remove(inventoryItem.ID, inventoryItem.UID, 1);
				
				UILevel.@get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, inventoryItem.ExperienceData.AddedExperienceForBuy, this.transform.position, false);
				UIInventoryBar.@get.DoVisible_ByType(TypesData.TYPE_INVENTORY_BARN);
				// The icon flies from the sprite's position to the inventory bar before the sprite
				// is destroyed.
				UIAnimation.@get.MoveInventoryItem(inventoryItem.InventoryType[0].objectName, inventoryInReadyObjects[0].transform.position, UIAnimation.@get.mInventoryIconParent.transform.position, UIAnimation.@get.mInventoryIconBarnScale, count, false);
				
				Destroy(inventoryInReadyObjects[0]);
				this.inventoryInReadyObjects.Remove(inventoryInReadyObjects[0]);

                // When sprites remain, the object held in inventoryReadyGlowObject is moved onto
                // the new first sprite, at unit scale, centred, and three sorting steps below it.
                if (inventoryInReadyObjects.Count > 0)
                {
                    inventoryReadyGlowObject.transform.parent = inventoryInReadyObjects[0].transform;
                    int sortingOrder = inventoryInReadyObjects[0].GetComponent<SpriteRenderer>().sortingOrder;
                    inventoryReadyGlowObject.transform.localScale = new Vector3(1, 1, 1);
                    inventoryReadyGlowObject.transform.localPosition = Vector3.zero;
                    inventoryReadyGlowObject.transform.GetOrAddComponent<SpriteRenderer>().sortingOrder = sortingOrder - 3;
                }

                this.HasAddInventory = false;

				this.inventoryInReady.Remove(inventoryItem.UID);

                ChangeState();
            }
			else
			{
				UINotEnough.@get.BarnFull();
			}
		}
	}

    /// <summary>
    /// Forwards to an attached BuildingTypeMine; without one it does nothing.
    /// </summary>
    public void ChangeState()
    {
        BuildingTypeMine mine = this.gameObject.GetComponent<BuildingTypeMine>();

        if (mine != null)
        {
            mine.ChangeState();
        }
    }

    /// <summary>
    /// Ignores the reply content; marks the dock built and shows its completed parts.
    /// </summary>
    private void CheckMineCallback(object obj)
    {
        data.TimeAction.State = TypesData.STATE_BUILT;
        UpdateObjectKostyl();
    }
	
	/// <summary>
	/// Raises the drag end event.
	/// </summary>
	public void OnDragEnd()
	{	
		UIBuildingDragArrow.@get.UI_DoHide();
		
		if (this.Moving)
		{	
			// Valid drop: a building not yet Placed first pays through Resource_Remove.
			// Network_Building_Place must come before Building_Place, because it reads Placed to
			// choose a reposition over a first placement.
			if (CellHandler.@get.CanObjectBePlacedAtPosition(this.data.BuildingCellShape, GetCellPosition))
			{
				if (this.Placed == false)
				{
					this.Resource_Remove();
				}
				
				this.Network_Building_Place();
				this.Building_Place();
                GI_Object_SetDepth();
			}
			else
			{
				// Invalid drop: a placed building goes back to the cell saved in OnDragStart and
				// is registered again; an unplaced one is destroyed.
				if (this.Placed == true)
				{
					this.Building_SetPosition(this.lastPlacedPosition);
					this.Building_Place();

                    if (this.data.Name == TypesData.TYPE_BUILDING_BARN || this.data.Name == TypesData.TYPE_BUILDING_SILO)
                    {
                        UICMInvertSpecialBuilding.@get.UI_SetPosition();
                    }
				}
				else
				{
					this.GI_Destroy();
				}
			}
			
			// Always leaves move mode with blinking stopped and a white tint.
			this.Moving = false;
            SetColor_Blink_Stop();
			this.GI_Object_SetColor(Color.white);
		}
	}

	/// <summary>
	/// Networks the inventory add.
	/// </summary>
	/// <param name='inventoryItem'>
	/// Inventory item.
	/// </param>
	public void Network_Inventory_Add(InventoryData inventoryItem)
	{
	}
	
	/// <summary>
	/// Event System
	/// </summary>
	public void Network_Inventory_Add_Complete()
	{
	}
	
	/// <summary>
	/// Networks the inventory add complete.
	/// </summary>
	public void Network_Inventory_Add_Complete(object returnObject)
	{}
	
	/// <summary>
	/// Inventory_s the production.
	/// </summary>
	public void Inventory_Production(InventoryData inventoryItem)
	{
	}
	
	/// <summary>
	/// Inventory_s the production_ update.
	/// </summary>
	public void Inventory_Production_Update(object returnObject)
	{}
	
	/// <summary>
	/// Inventory_s the production_ complete.
	/// </summary>
	public void Inventory_Production_Complete(object returnObject)
	{}
	
	/// <summary>
	/// Inventories the speed up.
    /// </summary>
    public void Inventory_SpeedUp(int speedUpCost)
	{}

	/// <summary>
	/// Networks the building child add.
	/// </summary>
	public void Network_Building_Child_Add(BuildingType buildingTypeChild, object buildingChildObject)
	{}

	/// <summary>
	/// Networks the building child remove.
	/// </summary>
	public void Network_Building_Child_Remove()
	{}

	/// <summary>
	/// Builds the speed up.
	/// </summary>
	public void Building_SpeedUp(int speedUpCost)
	{
        // Rubies are checked first; if there are enough they are removed and the timer completed
        // locally before the server call, otherwise the ruby purchase screen opens.
        if (ResourceHandler.@get.data.RubyCheckPrice(speedUpCost))
        {
            ResourceHandler.@get.data.RemoveRuby(speedUpCost);

            // Captured before SpeedUp completes the timer; e.g. 62.5 percent done gives (int)37.5
            // = 37.
            remainedTime = (int)(100f - TimeActionHandler.@get.GetTimeActionByUID(data.UID).PercentageComplete);
            
			TimeActionHandler.@get.SpeedUp(data.UID);
            BGClientHandler.@get.BuildingSpeedUp(data.UID, Network_Building_SpeedUp_Complete);
        }
        else
        {
            UIInAppPurchase.@get.UI_DoOpenRuby();
        }
	}
	
	public void Network_Building_SpeedUp_Complete(object networkResponseData)
    {
        BGCommand.BGCommandResponse response = networkResponseData as BGCommand.BGCommandResponse;

        // Analytics are sent only when the server confirms; the mine update below runs whether or
        // not it did.
        if (response.isDone)
        {
            BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_CONSUME_RUBY", "EVENT_SPEEDUP_BUILDING_STRING", GameLogic.@get.FloatToPercentRange(remainedTime),
                                                  "PARAMETER_LEVEL_STRING", LevelHandler.@get.Level.ToString());

            // When the Purchase key exists, a first-buy event is also sent and the key deleted, so
            // later speed-ups do not send it again.
            if (PlayerPrefs.HasKey("Purchase"))
            {
                BGUnityAnalytics.Instance.SubmitFirstBuyEvent("CATEGORY_IAB", "EVENT_IAB_FIRST_BUY_AFTER_PURCHASE",
                                                              "EVENT_SPEEDUP_BUILDING_STRING", "PARAMETER_FIRST_BUY", data.Name);

                PlayerPrefs.DeleteKey("Purchase");
            }
        }

        // A mine is set to BUILT and refreshed through its own component.
        if (data.Name == TypesData.TYPE_BUILDING_MINE)
        {
            BuildingTypeMine mineData = GetComponent<BuildingTypeMine>();

            mineData.mineState = BuildingTypeMine.STATE.BUILT;
            mineData.Update_Building(null);
        }
	}

	/// <summary>
	/// Building_s the up.
	/// </summary>
	public void Building_Up()
	{
		// Only a placed building occupies cells, so only then is it removed from CellHandler.
		if (this.Placed == true)
		{
			CellHandler.@get.RemoveObject(this);
		}
    }

	/// <summary>
	/// Building_s the place.
	/// </summary>
    public void Building_Place()
    {
		// Runs construction handling (timer, dock parts) on every placement, moves included, then
		// registers the cells and marks it Placed.
		this.Building_Construction();
		
		CellHandler.@get.AddObjectAtPosition(this, GetCellPosition);
		
		this.Placed = true;
	}
	
	/// <summary>
	/// Networks the building place.
	/// </summary>
	public void Network_Building_Place()
	{
		// Placed decides between a reposition request and a first placement request to the server.
		if (this.Placed == true)
        {
            BGClientHandler.@get.BuildingRepositionOnMap(this.data.UID, this.data.ID, GetCellPosition, Network_Building_Place_Complete);
        }
        else
        {
            BGClientHandler.@get.BuildingPositionOnMap(this.data.UID, this.data.ID, GetCellPosition, Network_Building_Place_Complete);
        }
	}
	
	/// <summary>
	/// Networks the building place complete.
	/// </summary>
	public void Network_Building_Place_Complete(object networkResponseData)
	{
	}
	
	/// <summary>
	/// Builds the construction.
	/// </summary>
	public void Building_Build()
	{}

	/// <summary>
	/// Builds the set collision.
	/// </summary>
	public void Building_SetCollision()
	{
		// Collider is built on buildingRoot from the stored collision points.
		polygonCollider = GOM.CreatePolygonCollider(buildingRoot, GOM.SerializableVectorToVector(data.BuildingCollisionVectors));
	}
	
	/// <summary>
	/// Buildings the get collision.
	/// </summary>
	public void Building_GetCollision()
	{
	}
	
	/// <summary>
	/// Buildings the collision_ enabled.
	/// </summary>
	/// <param name='isEnabled'>
	/// Is enabled.
	/// </param>
	public void Building_Collision_Enabled(bool isEnabled)
	{
		// polygonCollider must exist, so Building_SetCollision has to have run.
		polygonCollider.enabled = isEnabled;
	}
	
	/// <summary>
	/// Buildings the snapto grid.
	/// </summary>
	/// <param name='targetPosition'>
	/// Target position.
	/// </param>
	public void Building_SnapToGrid(Vector3 targetPosition)
	{
		// Converts the point to a cell and back, so the building lands on that cell's position for
		// this shape rather than under the exact pointer.
		CellVector cellVector = CellHandler.@get.WorldPositionToCellVector(targetPosition);

		this.GetBuildingLocalPosition = CellHandler.@get.CellVectorToWorldPosition(cellVector, this.Shape);
	}
	
	/// <summary>
	/// Buildings the reset position.
	/// </summary>
	public void Building_ResetPosition()
	{
		// Returns the building to the cell stored in data, not to lastPlacedPosition.
		this.Building_SetPosition(this.Position);
	}
	
	/// <summary>
	/// Buildings the set position.
	/// </summary>
	/// <param name='cellPosition'>
	/// Cell position.
	/// </param>
	public void Building_SetPosition(CellVector cellPosition)
	{
		// Depth is refreshed because it depends on the new position.
		this.GetBuildingWorldPosition = CellHandler.@get.CellVectorToWorldPosition(cellPosition, Shape);
		GI_Object_SetDepth();
	}
	
	/// <summary>
	/// Resource_s the remove.
	/// </summary>
	public void Resource_Remove()
	{}
	
	/// <summary>
	/// Building_s the color change_ stroke_ visible.
	/// </summary>
	public void GI_Building_Stroke_Visible()
	{
		this.GI_Object_SetColor(Color.gray);
	}
	
	/// <summary>
	/// Building_s the color change_ stroke_ hide.
	/// </summary>
	public void GI_Building_Stroke_Hide()
	{
		this.GI_Object_SetColor(Color.white);
	}
	
	/// <summary>
	/// Game_s the init.
	/// </summary>
	public void GI_Init()
	{
		// Order matters: buildingRoot first; GI_Object_Load then creates buildingObject and its
		// ViewTool, which Building_ResetPosition needs when it sets depth.
		this.buildingRoot = this.transform.gameObject;
        inventoryInProduction = new Dictionary<string, InventoryData>();

		this.buildingObjectParent = GOM.CreateObjectLocal(this.transform.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.@get.buildingObjectParent);
		this.buildingInventoryObjectsParent = GOM.CreateObjectLocal(this.transform.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.@get.buildingObjectInventoryParent);
		
		this.GI_Object_Load(this.data.BuildingType);
		this.Building_SetCollision();
		this.Building_ResetPosition();

        // Copies duration and times into a fresh TimeAction; State is not copied.
        TimeAction timeAction = new TimeAction();
        timeAction.DurationInSeconds = data.TimeAction.DurationInSeconds;
		timeAction.EndTime = data.TimeAction.EndTime;
		timeAction.StartTime = data.TimeAction.StartTime;

        buildingTimeAction = timeAction;

		// Hands barn and silo to their UI panels so those panels act on this building.
		if (this.data.Name == TypesData.TYPE_BUILDING_BARN)
		{
			UIBarn.@get.buildingType = this;
		}
		else if (this.data.Name == TypesData.TYPE_BUILDING_SILO)
		{
			UISilo.@get.buildingType = this;
        }

		//Playing idle animation for object.
		GI_Animation_Play(currentGameObjectType.idle);

		// Registers barn and silo with BuildingHandler as well.
		if (this.data.Name == TypesData.TYPE_BUILDING_BARN)
        {
            BuildingHandler.@get.BarnBuilding = this;
        }
        else if (this.data.Name == TypesData.TYPE_BUILDING_SILO)
        {
            BuildingHandler.@get.SiloBuilding = this;
        }

        // Shop glow is given to its UI; on a friend's map friend data is fetched, otherwise shop
        // data refreshes after five seconds.
        if(this.data.Name == TypesData.TYPE_BUILDING_ROADSIDE_SHOP)
        {
            GameObject roadsideShopGlow = buildingObject.FindChild("glow");
            UIRoadsideShop.@get.roadsideShopGlowObject = roadsideShopGlow;

            if(UIRoadsideShop.@get.isFriend)
            {
                GI_Point_Arrow();
            }
            else
            {
                StartCoroutine(this.StartUpdatingData());
            }
        }

        // On a friend's map the boat is initialized and hidden and the friend's dock data
        // requested; the glow is handed over in either case.
        if(this.data.Name == TypesData.TYPE_BUILDING_TORTUGA_BOAT)
        {
            if(UIRoadsideShop.@get.isFriend)
            {
                if(CharacterTurtleBoatHandler.@get.turtleBoat != null)
                {
                    CharacterTurtleBoatHandler.@get.turtleBoat.GI_Animation_Init();
                    CharacterTurtleBoatHandler.@get.turtleBoat.OFF();
                }
                
                UITortugaBoat.@get.Network_GetFriendData(UIUserMap.@get.friendId);
            }
            
            GameObject tortugaGlow = buildingObject.FindChild("glow");
            UITortugaBoat.@get.glowObject = tortugaGlow;
        }
	}

    /// <summary>
    /// Shows the dock part matching the state: built shows only complete; ready shows complete plus
    /// gift; in progress turns unfinished off and in-progress on, leaving gift and complete as they
    /// were; any other state shows only unfinished. Other buildings are untouched.
    /// </summary>
    public void UpdateObjectKostyl()
    {
        if (data.Name == TypesData.TYPE_BUILDING_TORTUGA_BOAT)
        {
            if (data.TimeAction.State == TypesData.STATE_BUILT)
            {
                GameObject obj = buildingObject.FindChild("building_tortuga_dock_gift");
                obj.SetActive(false);

                GameObject obj2 = buildingObject.FindChild("buildings_tortuga_dock_unfinished");
                obj2.SetActive(false);

                GameObject obj3 = buildingObject.FindChild("buildings_tortuga_dock_complete");
                obj3.SetActive(true);

                GameObject obj4 = buildingObject.FindChild("buildings_tortuga_dock_in_progress");
                obj4.SetActive(false);
            }
            else if (data.TimeAction.State == TypesData.STATE_READY)
            {
                GameObject obj = buildingObject.FindChild("building_tortuga_dock_gift");
                obj.SetActive(true);

                GameObject obj2 = buildingObject.FindChild("buildings_tortuga_dock_unfinished");
                obj2.SetActive(false);

                GameObject obj3 = buildingObject.FindChild("buildings_tortuga_dock_complete");
                obj3.SetActive(true);

                GameObject obj4 = buildingObject.FindChild("buildings_tortuga_dock_in_progress");
                obj4.SetActive(false);
            }
            else if (data.TimeAction.State == TypesData.STATE_IN_PROGRESS)
            {
                GameObject obj2 = buildingObject.FindChild("buildings_tortuga_dock_unfinished");
                obj2.SetActive(false);

                GameObject obj4 = buildingObject.FindChild("buildings_tortuga_dock_in_progress");
                obj4.SetActive(true);
            }
            else
            {
                GameObject obj = buildingObject.FindChild("building_tortuga_dock_gift");
                obj.SetActive(false);

                GameObject obj2 = buildingObject.FindChild("buildings_tortuga_dock_unfinished");
                obj2.SetActive(true);

                GameObject obj3 = buildingObject.FindChild("buildings_tortuga_dock_complete");
                obj3.SetActive(false);

                GameObject obj4 = buildingObject.FindChild("buildings_tortuga_dock_in_progress");
                obj4.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Starts the updating data.
    /// </summary>
    /// <returns>The updating data.</returns>
    public IEnumerator StartUpdatingData()
    {
        // Waits five seconds before the shop data refresh.
        yield return new WaitForSeconds(5f);
        UIRoadsideShop.@get.UpdateData();
    }

    /// <summary>
    /// Gis the point arrow.
    /// </summary>
    public void GI_Point_Arrow()
    {
        // Friend view fetches friend shop data; own view turns the shop highlight off.
        if(UIRoadsideShop.@get.isFriend)
        {
            UIRoadsideShop.@get.Network_GetFriendData();
        }
        else
        {
            UIRoadsideShop.@get.HighlightRoadsideShop(false);
        }
    }
	
	/// <summary>
	/// Game_s the object load.
	/// </summary>
	/// <param name='objectType'>
	/// Object type.
	/// </param>
	public void GI_Object_Load(GameObjectType objectType)
	{
		// The old visual is removed from AnimationHandler before it is destroyed.
		if (this.buildingObject != null)
        {
			this.GI_Animation_Remove();

            Destroy(this.buildingObject);
        }
		
		this.currentGameObjectType = objectType;
		
		// A zero ScaleVector counts as unset and falls back to unit scale.
		this.buildingObject = GOM.InstantiatePoolObjectWorld(buildingObjectParent, objectType.Vector, ((objectType.ScaleVector != Vector3.zero) ? objectType.ScaleVector : Vector3.one), objectType.objectName);
		
		// A ViewTool is added to each new visual before depth is set on it.
		this.GI_Init_ViewTool();
		this.GI_Object_SetDepth();
		//Init animator
		GI_Animation_Init();
	}
	
	/// <summary>
	/// Game_s the init_ view tool.
	/// </summary>
	public void GI_Init_ViewTool()
	{
		this.buildingObjectViewTool = buildingObject.AddComponent<ViewTool>();
    }
	
	/// <summary>
	/// Game_s the object_ set depth.
	/// </summary>
	public void GI_Object_SetDepth()
	{
		// Depth is cellDepthMinusValue minus the snapped world z, and the inventory view sits one
		// above; e.g. with a value of 10000 and z 40 the building gets 9960 and the inventory
		// 9961.
		int depth = this.GetDepthByPosition;
		
		this.buildingObjectViewTool.SetDepth(depth);
		
		if (this.buildingInventoryObjectViewTool != null)
		{
            this.buildingInventoryObjectViewTool.SetDepth(depth + 1);
		}
	}
	
	/// <summary>
	/// Game_s the object_ set color.
	/// </summary>
	public void GI_Object_SetColor(Color buildingColor)
	{
		// Tints the building and, when present, its inventory view with the same color.
		this.buildingObjectViewTool.SetColor(buildingColor);
		
		if (this.buildingInventoryObjectViewTool != null)
		{
			this.buildingInventoryObjectViewTool.SetColor(buildingColor);
        }
	}

    /// <summary>
    /// Starts blinking on the building and, when present, the inventory view; SetColor_Blink_Stop
    /// mirrors it.
    /// </summary>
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
	
	/// <summary>
	/// Game_s the destroy.
	/// </summary>
	public void GI_Destroy()
	{
		// Destroys the whole root, not just the visual.
		Destroy(this.transform.gameObject);
	}
	
	/// <summary>
	/// Building_s the construction.
	/// </summary>
	public void Building_Construction()
	{
        // dockBuilt is cleared on every pass and set again only for a built dock below.
        UITortugaBoat.@get.dockBuilt = false;
        
        // In progress: the timer is registered under data.UID, with Building_Construction_Ready on
        // completion, and a building-completed notification is scheduled from the same timer.
        if (this.data.TimeAction.State == TypesData.STATE_IN_PROGRESS)
        {
            if (this.build)
            {
                // A new build starts now; otherwise the saved StartTime is kept so time already
                // elapsed counts.
                this.data.TimeAction.StartTime = DateTime.Now;
            }
            
            this.data.TimeAction.State = TypesData.STATE_IN_PROGRESS;
            TimeAction timeAction = new TimeAction("BUILD", this.data.TimeAction.DurationInSeconds, this.data.TimeAction.StartTime, string.Empty);
            this.buildingTimeAction = timeAction;

            TimeActionHandler.@get.TimeAction_Add(this.data.UID, timeAction, null, Building_Construction_Ready, Building_Construction_Update, TypesData.TIME_ACTION_TYPE_BUILDING);
			BGNotificationPooler.@get.AddMultipleNotification(data.Name, BGNotificationPooler.NotificationEvent.BUILDING_COMPLETED, timeAction);
        }
        else if(this.data.TimeAction.State == TypesData.STATE_READY)
        {
            // Ready on arrival: marked ready immediately without a timer.
            Building_Construction_Ready(null);
        }
        else if(this.data.TimeAction.State == TypesData.STATE_BUILT && data.Name == TypesData.TYPE_BUILDING_TORTUGA_BOAT)
        {
            UITortugaBoat.@get.dockBuilt = true;
            UITortugaBoat.@get.UI_DoInit();
        }

        UpdateObjectKostyl();
	}
	
	/// <summary>
	/// Building_s the construction_ ready.
	/// </summary>
	public void Building_Construction_Ready(object returnObject)
	{
		// Called by TimeActionHandler when the build timer ends, or directly for a ready building.
		this.data.TimeAction.State = TypesData.STATE_READY;
        UpdateObjectKostyl();
	}
	
	/// <summary>
	/// Building_s the construction_ update. EMPTY
	/// </summary>
	public void Building_Construction_Update(object returnObject)
	{
	}
	
	/// <summary>
	/// Game_s the inventory update state.
	/// </summary>
	public void GI_Inventory_UpdateState(InventoryData inventoryItem, string inventoryState)
	{
		// Acts only when the state changes; ToArray()[0] throws when no type of the item has that
		// state.
		if (inventoryState != this.inventoryLastState)
		{
			GameObjectType goT = inventoryItem.InventoryType.Where(p => p.state == inventoryState).ToArray()[0];
			
			this.inventoryLastState = inventoryState;
		}
	}
	
	/// <summary>
	/// Game_s the inventory object load.
	/// </summary>
	/// <param name='inventoryItem'>
	/// Inventory item.
	/// </param>
	public void GI_Inventory_ObjectLoad(InventoryData inventoryItem)
	{
        // Each ready item gets a sprite at a fixed local offset with sorting order 31000, its glow
        // one order below.
        Vector3 position = new Vector3(-65, 2, 2);
        Vector3 scale = Vector3.one;
        
        GameObject barnObjectChild = GOM.CreateObjectLocal(buildingInventoryObjectsParent, position, scale, inventoryItem.UID);
		
		var bC = barnObjectChild.AddComponent<SpriteRenderer>();
		bC.sprite = ObjectPoolHandler.@get.GetSprite(inventoryItem.InventoryType[0].objectName);
		bC.sortingOrder = 31000;

        // A new glow object is made for every item; the field keeps only the most recent one.
        inventoryReadyGlowObject = new GameObject();
        inventoryReadyGlowObject.transform.parent = barnObjectChild.transform;
        inventoryReadyGlowObject.transform.localScale = new Vector3(1.25f, 1.25f, 1);
        inventoryReadyGlowObject.transform.localPosition = Vector3.zero;
        var replaceSprite = inventoryReadyGlowObject.transform.GetOrAddComponent<SpriteRenderer>();
        replaceSprite.sprite = ObjectPoolHandler.@get.GetSprite("vfx_icon_item_glow");
        replaceSprite.sortingOrder = bC.sortingOrder - 1;

        Color newColor = replaceSprite.color;
        newColor.a = 0f;

        // The glow fades to alpha 0 and back endlessly, one second each way (Yoyo with -1 loops).
        HOTween.To(replaceSprite, 1.0f, new TweenParms().Prop("color", newColor).Loops(-1, LoopType.Yoyo));

        inventoryReadyGlowObject.transform.parent = barnObjectChild.transform;
        inventoryReadyGlowObject.transform.localScale = new Vector3(1.25f, 1.25f, 1);
        inventoryReadyGlowObject.transform.localPosition = Vector3.zero;
        inventoryReadyGlowObject.GetComponent<SpriteRenderer>().sortingOrder = bC.sortingOrder - 1;

        // Dictionary.Add throws on a duplicate UID, so each loaded item needs its own UID.
        inventoryInReady.Add(inventoryItem.UID, inventoryItem);
        inventoryInReadyObjects.Add(barnObjectChild);
	}
	
	#region MVC

	/// <summary>
	/// Gets the cell position.
	/// </summary>
	/// <value>
	/// The cell position.
	/// </value>
	public CellVector GetCellPosition
	{
        get
        {
			// Computed from the current transform, so during a drag it follows the building,
			// unlike Position.
			return CellHandler.@get.WorldPositionToCellVector(GetBuildingWorldPosition);
        }
	}

	/// <summary>
	/// Gets the world position.
	/// </summary>
	/// <value>
	/// The world position.
	/// </value>
	public Vector3 GetWorldPosition
	{
        get
        {
			// Snaps the current cell back to world space for this shape.
			return CellHandler.@get.CellVectorToWorldPosition(GetCellPosition, Shape);
        }
	}

	/// <summary>
	/// Gets or sets the building world position.
	/// </summary>
	/// <value>
	/// The building world position.
	/// </value>
	public Vector3 GetBuildingWorldPosition
	{
		get
		{
			return buildingRoot.transform.position;
		}
		set
		{
			// Values written go through GOM.ZeroY before being applied to the root.
			buildingRoot.transform.position = GOM.ZeroY(value);
		}
    }
	
	/// <summary>
	/// Gets or sets the building local position.
	/// </summary>
	/// <value>
	/// The building local position.
	/// </value>
	public Vector3 GetBuildingLocalPosition
	{
		get
		{
			return buildingRoot.transform.localPosition;
		}
		set
		{
			buildingRoot.transform.localPosition = GOM.ZeroY(value);
		}
	}
	
	/// <summary>
	/// Gets the position by depth.
	/// </summary>
	/// <value>
	/// The position by depth.
	/// </value>
	public int GetDepthByPosition
	{
		get
		{
			return CellHandler.@get.cellDepthMinusValue - (int)GetWorldPosition.z;
		}
	}
	
	/// <summary>
	/// Gets the color by position.
	/// </summary>
	/// <value>
	/// The color by position.
	/// </value>
	public Color GetColorByPosition
	{
		get
		{
            // Tests the stored Position, not where the building currently stands.
            return CellHandler.@get.CanObjectBePlacedAtPosition(data.BuildingCellShape, Position) ? Color.white : Color.red;
        }
	}

	#region Model / Controller

	/// <summary>
	/// Construction
	/// </summary>
	public void Building_Common()
	{
	}

    /// <summary>
    /// Both branches mirror x; only the stored data.Invert differs, so each call flips the visual
    /// and toggles the flag. The building UID is then sent in command 10010008; BG_Callback ignores
    /// the reply.
    /// </summary>
    public void GI_Do_Invert()
    {
        Vector3 currentScale = buildingObject.transform.localScale;

        if(data.Invert == false)
        {
            buildingObject.transform.localScale = new Vector3(currentScale.x * -1f, currentScale.y, currentScale.z);
            data.Invert = true;
        }
        else
        {
            buildingObject.transform.localScale = new Vector3(currentScale.x * -1f, currentScale.y, currentScale.z);
            data.Invert = false;
        }

        BGClientHandler.@get.SetCommand(UserHandler.@get.data.GetLogin, 10010008, data.UID, string.Empty, string.Empty, 0, 0);
        BGClientHandler.@get.SendCommand(BG_Callback);
    }

    /// <summary>
    /// Applies the saved flag, mirroring x only when data.Invert is true; calling it twice in that
    /// case flips the visual back.
    /// </summary>
    public void GI_Check_Invert()
    {
        Vector3 currentScale = buildingObject.transform.localScale;

        if (data.Invert == false)
        {
            buildingObject.transform.localScale = new Vector3(currentScale.x, currentScale.y, currentScale.z);
        }
        else
        {
            buildingObject.transform.localScale = new Vector3(currentScale.x * -1f, currentScale.y, currentScale.z);
        }
    }

    private void BG_Callback(object obj)
    {
    }
	#region View / Controller

	/// <summary>
	/// Registers the current visual with AnimationHandler; GI_Object_Load calls this after every
	/// load.
	/// </summary>
	public void GI_Animation_Init()
	{
        inited = true;
        AnimationHandler.@get.Add(buildingObject);
	}

    private bool inited = false;
	
	public void GI_Animation_Remove()
	{
		AnimationHandler.@get.Remove(buildingObject);
	}

	/// <summary>
	/// Empty or null names are ignored; others are logged and played.
	/// </summary>
	public void GI_Animation_Play(string animationName)
	{
        if (string.IsNullOrEmpty(animationName)) return;

        Log.@get.Set(animationName);

		AnimationHandler.@get.Play(buildingObject, animationName, 0);
	}
	
	/// <summary>
	/// Plays the animation and passes returnMethod to AnimationHandler; empty names are ignored.
	/// </summary>
	public void GI_Animation_Play_And_ReturnMethod(string animationName, Action returnMethod)
    {
        if (string.IsNullOrEmpty(animationName)) return;

        AnimationHandler.@get.Play(buildingObject, animationName, returnMethod);
    }

    /// <summary>
    /// Plays animation.
    /// </summary>
    /// <param name="animationName">Animation name.</param>
    /// <param name="returnAnimation">Animation name.</param>
    public void GI_Animation_Play_And_ReturnAnimation(string animationName, string returnAnimation)
    {
        // Plays the animation and passes returnAnimation to follow it; OnClick uses it to return
        // to idle.
        if (string.IsNullOrEmpty(animationName)) return;

        AnimationHandler.@get.Play(buildingObject, animationName, returnAnimation);
    }

    public void GI_Animation_Stop(string animationName)
    {
		// Empty or null names are ignored.
		if (string.IsNullOrEmpty(animationName)) return;

		AnimationHandler.@get.Stop(buildingObject, animationName);
    }
	
	#endregion

	#endregion
	
	#endregion
}
