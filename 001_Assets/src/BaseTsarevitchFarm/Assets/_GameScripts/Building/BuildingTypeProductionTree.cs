/*
 * Runs one production tree or bush on the farm grid as a cycle of stages counted by
 * data.SlotsCount. Stages 1 to 3 and 6 produce a yield on a timer, 4 and 7 are grown stages held
 * in STATE_BUILT, and 5 waits for a friend's help; once the listed yields run out, collecting
 * removes the tree with a destroyer-type tool item. GI_Init builds the view, and
 * GI_Inventory_ObjectLoad picks the body and item children for the current stage.
 * Inventory_Production registers a TimeAction whose completion marks the tree ready, and
 * Inventory_Remove collects into the silo, advances SlotsCount and either starts the next cycle or
 * plays the grown animation. The drag handlers lift the tree off the CellHandler grid, snap it to
 * cells and on release reposition it, buy and plant it with gold, or put it back; two-cell bushes
 * can also be mirrored, with their footprint rewritten. Changes go to the server through
 * BGClientHandler, and buildingState, SlotsCount, Placed and Moving are the state these paths
 * share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
///     This class is the boilerplate for a Building that is part of a production chain.
/// </summary>
public class BuildingTypeProductionTree : MonoBehaviour, BuildingType, CellObject
{
    #region Variables for Backward Compatibility
    /// <summary>
    /// Only for save/load
    /// </summary>
    [HideInInspector]
    public string inventoryLastState;
    /// <summary>
    /// Only for save/load
    /// </summary>
    [HideInInspector]
    public GameObject buildingObjectParent,
        buildingInventoryObjectsParent, buildingInventoryObject;
    /// <summary>
    /// Only for save/load
    /// </summary>
    [HideInInspector]
    public ViewTool buildingObjectViewTool, buildingInventoryObjectViewTool;
    /// <summary>
    /// Only for save/load
    /// </summary>
    [HideInInspector]
    public CellVector lastPlacedPosition;
    /// <summary>
    /// Only for save/load
    /// </summary>
    [HideInInspector]
    public float PressedTime;
    /// <summary>
    /// Only for save/load
    /// </summary>
    [HideInInspector]
    public bool Placed, Builded, Moving, HasAddInventory;


    /// <summary>
    /// The four body variants of the tree, found by child name under the loaded prefab;
    /// GI_Inventory_ObjectLoad keeps at most one of them active according to data.SlotsCount.
    /// </summary>
    [HideInInspector]
    public GameObject treeBodyStateOne, treeBodyStateTwo, treeBodyStateThree, treeBodyStateFour;
    /// <summary>
    /// Child named "help" on the building object; its visibility on load comes from helpRequested
    /// and it is hidden again once help arrives.
    /// </summary>
    [HideInInspector]
    public GameObject helpSign;

    /// <summary>
    /// currentBodyState is the active body variant and the target of stage animations;
    /// itemsStateOne (shown while in progress) and itemsStateTwo (shown when ready) are children of
    /// that body, and currentItemState is whichever of them is shown.
    /// </summary>
    [HideInInspector]
    public GameObject currentBodyState, currentItemState, itemsStateOne, itemsStateTwo;

    [HideInInspector]
    public GameObjectType currentGameObjectType;

    /// <summary>
    /// Holds a TypesData state: STATE_IN_PROGRESS while a timer runs, STATE_READY when it completes
    /// and STATE_BUILT for stages 4, 5 and 7; Inventory_Production does nothing while it is
    /// STATE_BUILT.
    /// </summary>
    [HideInInspector]
    public string buildingState;
    [HideInInspector]
    public int inventoryCurrentCount;

    /// <summary>
    /// The "destroyed" child of the fourth body; it carries both the destroy animation and the
    /// animation played on entering stage 6.
    /// </summary>
    [HideInInspector]
    public GameObject animationDestroyObject;
    #endregion

    #region BuildingType Variables
    /// <summary>
    /// Both grid properties read and write through data, so data must be assigned before either is
    /// used.
    /// </summary>
    public List<CellVector> Shape
    {
        get { return data.BuildingCellShape; }
        set { data.BuildingCellShape = value; }
    }

    public CellVector Position
    {
        get { return data.BuildingPosition; }
        set { data.BuildingPosition = value; }
    }

    public System.Object BuildingTypeObject { get; set; }

    public BuildingData data { get; set; }

    /// <summary>
    /// Timer of the current production cycle, replaced by each Inventory_Production call and handed
    /// to the progress bar when the tree is clicked mid-cycle.
    /// </summary>
    public TimeAction buildingTimeAction { get; set; }

    public Dictionary<string, InventoryData> inventoryInProduction { get; set; }
    public Dictionary<string, InventoryData> inventoryInReady { get; set; }

    /// <summary>
    /// The inventory item being produced or waiting to be collected; it supplies the yield counts,
    /// the XP and the UID used for the timer lookup and server calls.
    /// </summary>
    public InventoryData inventoryCurrent { get; set; }

    public GameObject buildingRoot { get; set; }

    public GameObject buildingObject { get; set; }
    #endregion

    #region Custom Variables
    public CellVector buildingMoveLastCellPosition;
    public PolygonCollider2D polygonCollider;
    /// <summary>
    /// Percent of the current cycle still left when a speed-up is bought, kept for the analytics
    /// event sent after the server confirms it.
    /// </summary>
    private int remainedTime;
    /// <summary>
    /// True while the tree waits for a friend's help; GI_Init sets it from SlotsCount == 5 before
    /// the help sign is loaded.
    /// </summary>
    public bool helpRequested;
    /// <summary>
    /// Yield counts of collects still awaiting a server reply, oldest first;
    /// Network_Inventory_Remove_Complete removes the front entry when a reply succeeds.
    /// </summary>
    private List<int> countQueue = new List<int>();
    #endregion

    public void Initialization() { }

    #region BuildingType World Interactions (Clicking, Pressing, Dragging)
    /// <summary>
    /// Zooms the camera to zoomMin over half a second with a linear ease, tagging the tween with a
    /// fresh id stored on CameraHandler; UpdateCameraPosition runs on each tween step.
    /// </summary>
    public void OnDoubleClick()
    {
        CameraHandler.@get.cameraAnimationMoveID = System.Guid.NewGuid().ToString();
        HOTween.To(CameraHandler.@get.mainCamera, 0.5f, new TweenParms().Prop("orthographicSize", CameraHandler.@get.zoomMin).Ease(EaseType.Linear).Id(CameraHandler.@get.cameraAnimationMoveID).OnUpdate(UpdateCameraPosition));
    }

    /// <summary>
    /// Repositions the camera on this tree's cell relative to the production tree menu panel, so
    /// the view follows the tree as the zoom changes.
    /// </summary>
    public void UpdateCameraPosition()
    {
        CameraHandler.@get.UpdateCameraPosition(CellHandler.@get.CellVectorToWorldPosition(GetCellPosition), UICMProductionTree.@get.panel);
    }

    /// <summary>
    /// Ignored while dragging. On the own farm a ready or grown tree opens UICMProductionTree and
    /// any other state opens the progress bar with the running timer; on a friend's farm only a
    /// tree at SlotsCount 5, waiting for help, reacts.
    /// </summary>
    public void OnClick()
    {
        if (!Moving)
        {
            if (!UIRoadsideShop.@get.isFriend)
            {
                if (buildingState == TypesData.STATE_READY ||
                    buildingState == TypesData.STATE_BUILT)
                {
                    UICMProductionTree.@get.UI_DoVisible_ByType(this);
                }
                else
                {
                    UIInventoryProgressBar.@get.UI_DoVisible_ByType(buildingTimeAction, this);
                }
            }
            else
            {
                // Helping a friend sends command 10100004, moves SlotsCount from 5 to 6, grants 5
                // XP and restarts production; buildingState is set to STATE_IN_PROGRESS first
                // because Inventory_Production skips a tree left in STATE_BUILT.
                if (data.SlotsCount == 5)
                {
                    BGClientHandler.@get.SetCommand(UserHandler.@get.data.GetLogin, 10100004, data.UID, UIUserMap.@get.friendId, string.Empty, 0, 0);
                    BGClientHandler.@get.SendCommand(Network_Building_Place_Complete);
                    data.SlotsCount++;
                    UILevel.@get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, 5, this.transform.position, false);
                    InventoryData inventory = InventoryHandler.@get.data.GetDataByType(data.RequireID, TypesData.TYPE_INVENTORY_SILO);
                    // A new UID and a start time of now mark the start of a fresh production
                    // cycle.
                    inventory.UID = System.Guid.NewGuid().ToString();
                    inventory.TimeAction.StartTime = System.DateTime.Now;
                    inventoryCurrentCount = 0;
                    buildingState = TypesData.STATE_IN_PROGRESS;
                    Inventory_Production(inventory);
                    helpSign.SetActive(false);

                    UITortugaBoat.@get.CheckHighlight();
                }
            }
        }
    }

    /// <summary>
    /// Tints gray while pressed and white on release; on a friend's farm only a tree awaiting help
    /// gets this feedback.
    /// </summary>
    public void OnPress(bool pressed)
    {
        if (!UIRoadsideShop.@get.isFriend || data.SlotsCount == 5)
        {
            if (pressed)
                GI_Object_SetColor(Color.gray);
            else
                GI_Object_SetColor(Color.white);
        }
    }

    /// <summary>
    /// Records when the drag began, which the OnDrag thresholds are measured from, and the cell to
    /// return to if the move ends on a blocked cell.
    /// </summary>
    public void OnDragStart()
    {
        PressedTime = RealTime.time;
        lastPlacedPosition = GetCellPosition;
    }

    /// <summary>
    /// Long press to move: after 0.25 s of dragging the drag arrow appears and after 1 s the tree
    /// enters move mode. Once moving, each call tints the tree red on a blocked cell or blinks it
    /// on a free one, snaps it to the cell under the pointer and refreshes the invert menu. Nothing
    /// happens on a friend's farm.
    /// </summary>
    public void OnDrag(Vector2 delta)
    {
        if (!UIRoadsideShop.@get.isFriend)
        {
            if (!Moving)
            {
                if (PressedTime + 0.25f <= RealTime.time)
                {
                    UIBuildingDragArrow.@get.UI_DoVisible_DragArrow(PressedTime);
                }

                // This block runs once per drag, since setting Moving sends every later call to
                // the move branch.
                if (PressedTime + 1f <= RealTime.time)
                {
                    Moving = true;

                    // Releases the tree's cells on the grid while it is being moved; a tree not
                    // yet placed holds none.
                    Building_Up();

                    if (Placed)
                    {
                        // Only an already placed tree offers the invert control, shown or hidden
                        // depending on whether the flipped footprint fits at the current cell.
                        UICMInvertProductionTree.@get.UI_DoVisible_ByType(this);
                        if (canInvert())
                        {
                            UICMInvertProductionTree.@get.UI_DoVisible_Animation();
                        }
                        else
                        {
                            UICMInvertProductionTree.@get.UI_DoHide_Animation();
                        }
                    }

                    UIBuildingDragArrow.@get.UI_DoHide();
                    CameraHandler.@get.onDraggedFromObject = true;
                    // A fixed depth of 29000 replaces the position-based one while dragging;
                    // GI_Object_SetDepth restores the position-based depth after placement.
                    this.buildingObjectViewTool.SetDepth(29000);
                    SetColor_Blink_Start();
                }
            }
            else
            {
                if (!CellHandler.@get.CanObjectBePlacedAtPosition(data.BuildingCellShape, GetCellPosition))
                {
                    SetColor_Blink_Stop();
                    GI_Object_SetColor(Color.red);
                }
                else
                {
                    SetColor_Blink_Start();
                }

                // delta is converted as a screen point to world space and then snapped to a cell.
                Building_SnapToGrid(CameraHandler.@get.mainCamera.ScreenToWorldPoint(delta));
                Building_Move();
            }
        }
    }

    /// <summary>
    /// Resolves a move. On a free cell a placed tree is repositioned on the server and grid, while
    /// a new tree is bought if gold suffices, otherwise the not-enough-gold dialog offers
    /// BuildOrDestroy. On a blocked cell a placed tree returns to lastPlacedPosition and a new one
    /// is destroyed. Moving and the tint are reset in each case.
    /// </summary>
    public void OnDragEnd()
    {
        UIBuildingDragArrow.@get.UI_DoHide();

        if (Moving)
        {
            if (CellHandler.@get.CanObjectBePlacedAtPosition(data.BuildingCellShape, GetCellPosition))
            {
                if (Placed)
                {
                    Network_Building_Place();
                    Building_Place();
                    GI_Object_SetDepth();
                }
                else
                {
                    UICMInvertProductionTree.@get.UI_DoHide_Animation();
                    if (Resource_Remove)
                    {
                        Build_It();
                    }
                    else
                    {
                        int price = BuildingHandler.@get.data.GetBuildingCurrentGoldPrice(data);
                        // Passes the shortfall: for a price of 100 with 60 gold the dialog asks
                        // for 40 more.
                        UINotEnough.@get.NotEnoughGold(price - ResourceHandler.@get.Gold, BuildOrDestroy);
                    }
                }
            }
            else if (Placed)
            {
                // Restores the cell recorded at drag start and registers the tree on the grid
                // there again.
                Building_SetPosition(lastPlacedPosition);
                Building_Place();
            }
            else
            {
                GI_Destroy();
            }

            Moving = false;
            SetColor_Blink_Stop();
            GI_Object_SetColor(Color.white);
        }
    }

    /// <summary>
    /// First purchase of the tree: takes the gold, registers it on the map, starts the first
    /// production cycle, then places it and reopens the store.
    /// </summary>
    public void Build_It()
    {
        //remove gold
        int currentGoldValue = BuildingHandler.@get.data.GetBuildingCurrentGoldPrice(data);
        ResourceHandler.@get.data.RemoveGold(currentGoldValue);

        //set in building list
        BuildingHandler.@get.data.Building_OnMap_Add(this);

        //set inventory production
        InventoryData inventory = InventoryHandler.@get.data.GetDataByType(data.RequireID, TypesData.TYPE_INVENTORY_SILO);
        inventory.UID = System.Guid.NewGuid().ToString();
        inventory.TimeAction.StartTime = System.DateTime.Now;
        Inventory_Production(inventory);

        // Network_Building_Place must run before Building_Place: while Placed is still false it
        // sends the plant command rather than a reposition, and Building_Place then sets Placed.
        Network_Building_Place();
        Building_Place();
        GI_Object_SetDepth();

        UIStore.@get.UI_DoVisible();
        AudioHandler.@get.AudioPlay("store_buy", gameObject);

        // During a tutorial step shown as a fade or window, the store is closed again straight
        // away.
        if (TutorialHandler.@get.currentTutorialData != null)
        {
            if (TutorialHandler.@get.currentTutorialData.UIType == TypesData.TUTORIAL_UI_FADE ||
                TutorialHandler.@get.currentTutorialData.UIType == TypesData.TUTORIAL_UI_WINDOW)
            {
                UIStore.@get.UI_DoHide();
            }
        }
    }

    /// <summary>
    /// Tests the footprint the two named bushes would have after a flip, at the current cell: an
    /// inverted bush would go back to cells (-1,0) and (0,0), a normal one to (0,-1) and (0,0),
    /// matching what normalizeCells writes. Any other tree returns true without a check.
    /// </summary>
    public bool canInvert()
    {
        List<CellVector> cellVectors = new List<CellVector>();

        if (data.Name.Equals("Raspberry Bush") || data.Name.Equals("Kiwi Bush"))
        {
            if (data.Invert)
            {
                CellVector lCV = new CellVector(-1, 0);
                CellVector lCV2 = new CellVector(0, 0);

                cellVectors.Add(lCV);
                cellVectors.Add(lCV2);

                if (CellHandler.@get.CanObjectBePlacedAtPosition(cellVectors, GetCellPosition))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                CellVector lCV = new CellVector(0, -1);
                CellVector lCV2 = new CellVector(0, 0);

                cellVectors.Add(lCV);
                cellVectors.Add(lCV2);

                if (CellHandler.@get.CanObjectBePlacedAtPosition(cellVectors, GetCellPosition))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        return true;
    }


    #endregion

    #region Inventory Behaviour, Animations, Server Commands
    public void Inventory_Add(InventoryData inventoryItem)
    {
    }

    /// <summary>
    /// Collects the ready yield. While SlotsCount is within requireObject, or equals 6, the amount
    /// is requireObject[SlotsCount - 1].Count, or 4 at stage 6; at SlotsCount 2 it is
    /// requireObject[1].Count. If the silo accepts it, the yield animates, XP is added, the count
    /// is queued, SlotsCount advances and the next cycle or grown animation follows. A full silo
    /// shows a message and changes nothing. Past the listed stages, collecting removes the tree
    /// with a tool instead.
    /// </summary>
    public void Inventory_Remove()
    {
        if (data.SlotsCount <= inventoryCurrent.requireObject.Count || data.SlotsCount == 6)
        {
            if (InventoryHandler.@get.data.AddInventory(inventoryCurrent, (data.SlotsCount == 6) ? 4 : inventoryCurrent.requireObject[data.SlotsCount - 1].Count))
            {
                UIInventoryBar.@get.DoVisible_ByType(TypesData.TYPE_INVENTORY_SILO);
                UIAnimation.@get.MoveInventoryItem(inventoryCurrent.InventoryType[0].objectName, this.transform.position, UIAnimation.@get.mInventoryIconParent.transform.position, UIAnimation.@get.mInventoryIconSiloScale, (data.SlotsCount == 6) ? 4 : inventoryCurrent.requireObject[data.SlotsCount - 1].Count, false); //POSITION OF THE GOOD !
                UILevel.@get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, inventoryCurrent.ExperienceData.AddedExperienceForBuy, this.transform.position, false);

                countQueue.Add((data.SlotsCount == 6) ? 4 : inventoryCurrent.requireObject[data.SlotsCount - 1].Count);
                // Clearing the flag lets a later Network_Inventory_Add start a cycle again.
                HasAddInventory = false;
                BGClientHandler.@get.ProductionTreeCollect(inventoryCurrent.UID, data.UID, inventoryCurrent.ID, Network_Inventory_Remove_Complete);

                data.SlotsCount++;
                InventoryData inventory = InventoryHandler.@get.data.GetDataByType(data.RequireID, TypesData.TYPE_INVENTORY_SILO);
                inventory.UID = System.Guid.NewGuid().ToString();
                inventory.TimeAction.StartTime = System.DateTime.Now;
                inventoryCurrentCount = 0;
                currentItemState.SetActive(false);

                // Reaching 4 or 7 plays state_3 on the current body, and GI_Inventory_ObjectLoad
                // then switches to the fourth body, which keeps buildingState at STATE_BUILT so no
                // production starts.
                if (data.SlotsCount == 4 || data.SlotsCount == 7)
                {
                    buildingState = TypesData.STATE_BUILT;
                    GI_Animation_Play(data.BuildingType.state_3, currentBodyState, GI_Inventory_ObjectLoad);
                }
                else
                {
                    Inventory_Production(inventory);
                }
            }
            else
            {
                UINotEnough.@get.SiloFull();
            }
        }
        else
        {
            // Takes the first required item of type TYPE_INVENTORY_DESTROYER; RequireID must list
            // one for this branch to work.
            InventoryData[] lInventoryData = InventoryHandler.@get.data.GetInventoriesByIDs(data.RequireID.ToArray()).Where(_item => _item.Type == TypesData.TYPE_INVENTORY_DESTROYER).ToArray();
            DestroyObstacleCheck(lInventoryData[0]);
        }
    }

    /// <summary>
    /// Shows the help sign, advances SlotsCount (from 4 this gives 5, the stage at which friends'
    /// clicks and UpdateAwaiting act) and sends command 10100003.
    /// </summary>
    public void RequestHelp()
    {
        helpSign.SetActive(true);
        data.SlotsCount++;
        helpRequested = true;
        BGClientHandler.@get.SetCommand(UserHandler.@get.data.GetLogin, 10100003, data.UID, string.Empty, string.Empty, 0, 0);
        BGClientHandler.@get.SendCommand(Network_Building_Place_Complete);
    }

    /// <summary>
    /// Sharing is allowed when no FacebookHelp timestamp is stored, or when the stored value, in
    /// milliseconds since the Unix epoch, plus 64800000 ms (18 hours) is earlier than now. A player
    /// who is not logged in is sent to login instead.
    /// </summary>
    public void RequestHelpFacebook()
    {
        if (BGFacebook.Instance.isLoggedIn())
        {
            if (!PlayerPrefs.HasKey("FacebookHelp") ||
                Int64.Parse(PlayerPrefs.GetString("FacebookHelp")) + 64800000L < ((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0)).TotalMilliseconds))
            {
                BGFacebook.Instance.ShareWaterTree();
            }
            else
            {
                UIPopupMessage.@get.UI_DoVisible("You can request help on Facebook once a day!");
            }
        }
        else
        {
            BGFacebook.Instance.Login();
        }
    }

    /// <summary>
    /// Spends one tool item to remove the tree: on success it plays the destroy animation, whose
    /// completion grants XP, fades the view and destroys it, and it sends command 10100005. Without
    /// the item, a dialog asks for one of it and calls BuyAxe afterwards, which runs this check
    /// again.
    /// </summary>
    public void DestroyObstacleCheck(InventoryData inventoryItem)
    {
        if (InventoryHandler.@get.data.RemoveInventory(InventoryHandler.@get.data.GetData(inventoryItem), 1))
        {
            GI_Animation_Play(data.BuildingType.destroy);
            AudioHandler.@get.AudioPlay("obstacle_destroy", data.Name, gameObject);
            BGClientHandler.@get.SetCommand(UserHandler.@get.data.GetLogin, 10100005, data.UID, string.Empty, string.Empty, 0, 0);
            BGClientHandler.@get.SendCommand(Network_Destroy_Complete);
        }
        else
        {
            List<InventoryTypeData> inventoriesToDisplay = new List<InventoryTypeData>();
            InventoryTypeData inventoryTypeData = new InventoryTypeData();
            inventoryTypeData.ID = inventoryItem.ID;
            inventoryTypeData.Count = 1;
            inventoriesToDisplay.Add(inventoryTypeData);
            UINotEnoughInventory.@get.UI_DoVisible_ByData(inventoriesToDisplay, BuyAxe, inventoryItem);
        }
    }

    /// <summary>
    /// Replies are matched to collects in send order: a successful reply reports the oldest queued
    /// count to achievements and drops it, while a failure shows the connection-lost window and
    /// leaves the queue as it is.
    /// </summary>
    public void Network_Inventory_Remove_Complete(object networkResponseData)
    {
        BGCommand.BGCommandResponse obj = networkResponseData as BGCommand.BGCommandResponse;
        InventoryData inventory = InventoryHandler.@get.data.GetDataByType(data.RequireID, TypesData.TYPE_INVENTORY_SILO);
        if (obj.isDone)
        {
            AchievementHandler.@get.Inventory(true, inventoryCurrent.ID, countQueue[0]);
            countQueue.RemoveAt(0);
        }
        else
        {
            UIConnectionLost.@get.UI_DoVisible();
        }
    }

    /// <summary>
    /// After the server confirms the removal, lowers CountWasBought on the building definition
    /// returned for this ID.
    /// </summary>
    public void Network_Destroy_Complete(System.Object networkResponseData)
    {
        BuildingHandler.@get.data.GetBuildingDataByID_NotClone(data.ID).CountWasBought--;
    }

    public void BuyAxe(InventoryData inventoryItem)
    {
        DestroyObstacleCheck(inventoryItem);
    }

    /// <summary>
    /// Restores the running cycle from saved building data on load; HasAddInventory turns repeated
    /// calls into no-ops. A saved ready state sets the duration to 0, so the restored timer has no
    /// time left.
    /// </summary>
    public void Network_Inventory_Add(InventoryData inventoryItem)
    {
        if (!HasAddInventory)
        {
            InventoryData inventory = InventoryHandler.@get.data.GetDataByType(data.RequireID, TypesData.TYPE_INVENTORY_SILO);
            inventory.UID = System.Guid.NewGuid().ToString();
            inventory.TimeAction.StartTime = data.TimeAction.StartTime;
            if (data.TimeAction.State == TypesData.STATE_READY)
            {
                inventory.TimeAction.DurationInSeconds = 0;
            }
            Inventory_Production(inventory);
            inventoryCurrent = inventory;
            HasAddInventory = true;
        }
    }

    public void Network_Inventory_Add_Complete()
    {
    }
    #endregion

    #region Production Behaviour, Animations, Server Commands
    /// <summary>
    /// Callback after a stage animation: switches to the body for the current SlotsCount, then
    /// shows the item children that match buildingState.
    /// </summary>
    public void UpdateState_Inventory()
    {
        GI_Inventory_ObjectLoad();
        GI_Inventory_UpdateState(inventoryCurrent, buildingState);
    }

    /// <summary>
    /// Starts a production cycle unless the tree is grown. The stage animation plays on
    /// currentBodyState, the body shown before the call, and UpdateState_Inventory swaps bodies
    /// when it ends: state_1 entering stage 2, state_2 entering stage 3, and state_4 on the
    /// destroyed child entering stage 6; stage 1 plays none. A TimeAction copying the item's
    /// duration and start time is then registered under its UID.
    /// </summary>
    public void Inventory_Production(InventoryData _inventoryItem)
    {
        if (buildingState != TypesData.STATE_BUILT)
        {
            InventoryData lInventoryItem = InventoryHandler.@get.data.GetData(_inventoryItem);
            buildingState = TypesData.STATE_IN_PROGRESS;
            if (data.SlotsCount == 2)
            {
                GI_Animation_Play(data.BuildingType.state_1, currentBodyState, UpdateState_Inventory);
            }
            else if (data.SlotsCount == 3)
            {
                GI_Animation_Play(data.BuildingType.state_2, currentBodyState, UpdateState_Inventory);
            }
            else if (data.SlotsCount == 6)
            {
                GI_Animation_Play(data.BuildingType.state_4, animationDestroyObject, UpdateState_Inventory);
            }

            inventoryCurrent = lInventoryItem;
            TimeAction productTimeAction = new TimeAction("BUILD", lInventoryItem.TimeAction.DurationInSeconds, lInventoryItem.TimeAction.StartTime, string.Empty);
            this.buildingTimeAction = productTimeAction;
            Inventory_Production_Update(productTimeAction);
            TimeActionHandler.@get.TimeAction_Add(lInventoryItem.UID, productTimeAction, lInventoryItem, Inventory_Production_Complete, Inventory_Production_Update);
        }
    }

    public void Inventory_Production_Update(System.Object returnObject)
    {
    }

    /// <summary>
    /// At the end of the timer the tree is marked ready, the ready items are shown and
    /// HasAddInventory is set, so Network_Inventory_Add will not restart this cycle.
    /// </summary>
    public void Inventory_Production_Complete(System.Object returnObject)
    {
        buildingState = TypesData.STATE_READY;
        GI_Inventory_UpdateState(inventoryCurrent, buildingState);
        HasAddInventory = true;
    }

    /// <summary>
    /// Does nothing without a current item or enough rubies. Otherwise it takes the rubies, records
    /// the percent left (30 percent done gives 70), finishes the timer and notifies the server.
    /// </summary>
    public void Inventory_SpeedUp(int speedUpCost)
    {
        if (inventoryCurrent != null && ResourceHandler.@get.data.RubyCheckPrice(speedUpCost))
        {
            ResourceHandler.@get.data.RemoveRuby(speedUpCost);
            remainedTime = (int)(100f - TimeActionHandler.@get.GetTimeActionByUID(inventoryCurrent.UID).PercentageComplete);
            TimeActionHandler.@get.SpeedUp(inventoryCurrent.UID);
            BGClientHandler.@get.ProductionTreeProductSpeedUp(inventoryCurrent.UID, data.UID, data.ID, Network_Inventory_SpeedUp_Complete);
        }
    }

    public void Network_Inventory_SpeedUp_Complete(System.Object networkResponseData)
    {
        BGCommand.BGCommandResponse obj = networkResponseData as BGCommand.BGCommandResponse;

        // On success, logs the speed-up with the share that was skipped and, if a Purchase key
        // exists, a first-buy-after-purchase event, then deletes the key so that event is reported
        // only once.
        if (obj.isDone)
        {
            BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_CONSUME_RUBY", "EVENT_SPEEDUP_TREE_STRING", GameLogic.@get.FloatToPercentRange(remainedTime), "PARAMETER_LEVEL_STRING", LevelHandler.@get.Level.ToString());
            if (PlayerPrefs.HasKey("Purchase"))
            {
                BGUnityAnalytics.Instance.SubmitFirstBuyEvent("CATEGORY_IAB", "EVENT_IAB_FIRST_BUY_AFTER_PURCHASE", "EVENT_SPEEDUP_TREE_STRING", "PARAMETER_FIRST_BUY", data.Name);
                PlayerPrefs.DeleteKey("Purchase");
            }
        }
    }
    #endregion

    #region BuildingType Methods - functions
    /// <summary>
    /// Asks the server to add a slot to this building; the completion callback does nothing with
    /// the reply.
    /// </summary>
    public void Network_Inventory_Add_Slot()
    {
        BGClientHandler.@get.ProductionBuildingSlotsAdd(data.UID, Network_Inventory_Add_Slot_Complete);
    }

    public void Network_Inventory_Add_Slot_Complete(System.Object responseData)
    {
    }
    public void Network_Building_Child_Add(BuildingType buildingTypeChild, System.Object buildingObject)
    {
    }

    public void Network_Building_Child_Remove()
    {
    }

    public void Building_SpeedUp(int speedUpCost)
    {
    }

    /// <summary>
    /// Picks the Building up from the building cell snap point.
    /// </summary>
    public void Building_Up()
    {
        // Only a placed tree occupies grid cells, so only a placed tree is removed from the grid.
        if (Placed)
        {
            CellHandler.@get.RemoveObject(this);
        }
    }

    /// <summary>
    /// Places the Building down at the building cell snap point.
    /// </summary>
    public void Building_Place()
    {
        // Registers the tree at the cell under its current transform and marks it placed.
        CellHandler.@get.AddObjectAtPosition(this, GetCellPosition);
        Placed = true;
        if (!Placed)
        {
            InventoryData inventory = InventoryHandler.@get.data.GetDataByType(data.RequireID, TypesData.TYPE_INVENTORY_SILO);
            inventory.UID = System.Guid.NewGuid().ToString();
            inventory.TimeAction.StartTime = System.DateTime.Now;
            Inventory_Production(inventory);
        }
    }

    /// <summary>
    /// Sends the building placement to the server.
    /// </summary>
    public void Network_Building_Place()
    {
        // A tree that is already placed sends a reposition; otherwise the placement is sent as a
        // first planting.
        if (Placed)
        {
            BGClientHandler.@get.BuildingRepositionOnMap(data.UID, data.ID, GetCellPosition, Network_Building_Place_Complete);
        }
        else
        {
            BGClientHandler.@get.ProductionTreePlant(data.UID, data.ID, GetCellPosition, Network_Building_Place_Complete);
        }
    }

    public void Network_Building_Place_Complete(System.Object networkResponseData)
    {
    }

    public void Building_Build()
    {
        //NOT IMPLEMENTED ON THE TREE
    }

    /// <summary>
    /// Building's collision object.
    /// </summary>
    public void Building_SetCollision()
    {
        // Builds the polygon collider on buildingRoot from the saved collision vectors;
        // Building_Collision_Enabled relies on this having run.
        polygonCollider = GOM.CreatePolygonCollider(buildingRoot, GOM.SerializableVectorToVector(data.BuildingCollisionVectors));
    }

    /// <summary>
    /// Building's collision object.
    /// </summary>
    public void Building_GetCollision()
    {
        //NOT IMPLEMENTED ON PRODUCTION TREE
    }

    /// <summary>
    /// Shows or hides the collider.
    /// </summary>
    /// <param name="isEnabled">Enables or disables collider..</param>
    public void Building_Collision_Enabled(bool isEnabled)
    {
        polygonCollider.enabled = isEnabled;
    }

    /// <summary>
    /// Changes the building's local position to snap to the grid.
    /// </summary>
    /// <param name="targetPosition">The position in world space to snap to the grid.</param>
    public void Building_SnapToGrid(Vector3 targetPosition)
    {
        // Converts the world point to a cell and back with the shape, so the tree moves in
        // whole-cell steps; the result is applied as the local position.
        CellVector lCellVector = CellHandler.@get.WorldPositionToCellVector(targetPosition);
        GetBuildingLocalPosition = CellHandler.@get.CellVectorToWorldPosition(lCellVector, Shape);
    }

    /// <summary>
    /// Resets to its cell-snapped position.
    /// </summary>
    public void Building_ResetPosition()
    {
        // Position reads the stored data.BuildingPosition, not the current transform.
        Building_SetPosition(Position);
    }

    /// <summary>
    /// Changes the building's world position to a cell-snapped position.
    /// </summary>
    /// <param name="cellPosition">The cell position.</param>
    public void Building_SetPosition(CellVector cellPosition)
    {
        // Also refreshes the draw depth, which depends on the new position.
        GetBuildingWorldPosition = CellHandler.@get.CellVectorToWorldPosition(cellPosition, Shape);
        GI_Object_SetDepth();
    }

    /// <summary>
    /// Only checks whether the current gold price is affordable and logs it; nothing is removed
    /// here, because Build_It takes the gold.
    /// </summary>
    public bool Resource_Remove
    {
        get
        {
            bool value = false;
            int buildingGoldPrice = (int)(BuildingHandler.@get.data.GetBuildingCurrentGoldPrice(data));
            Log.@get.Set("BuildingGoldPrice -> " + buildingGoldPrice);
            value = ResourceHandler.@get.data.GoldCheckPrice(buildingGoldPrice);
            return value;
        }
    }


    /// <summary>
    /// Callback of the not-enough-gold dialog: true discards the unplaced tree, false calls
    /// Build_It.
    /// </summary>
    public void BuildOrDestroy(bool destroy)
    {
        if (destroy)
        {
            GI_Destroy();
        }
        else
        {
            Build_It();
        }
    }
    #endregion

    #region GameItem Methodologies (Global)
    /// <summary>
    /// GI_Init Builds the world object for use in all future methods.
    /// </summary>
    public void GI_Init()
    {
        // A SlotsCount of 0 is treated as stage 1, and stage 5 means help is already requested;
        // both must be known before GI_Object_Load, which picks the body and help sign from them.
        data.SlotsCount = (data.SlotsCount == 0) ? 1 : data.SlotsCount;
        helpRequested = data.SlotsCount == 5;
        buildingRoot = gameObject;

        inventoryInProduction = new Dictionary<string, InventoryData>();

        // The parents are created first because GI_Object_Load instantiates the building under
        // buildingObjectParent.
        buildingObjectParent = GOM.CreateObjectLocal(gameObject, Vector3.zero, Vector3.one, GameObjectHandler.@get.buildingObjectParent);
        buildingInventoryObjectsParent = GOM.CreateObjectLocal(gameObject, Vector3.zero, Vector3.one, GameObjectHandler.@get.buildingObjectInventoryParent);


        GI_Object_Load(data.BuildingType);
        Building_SetCollision();
        // Runs after GI_Object_Load, so the view tool exists for the depth update.
        Building_ResetPosition();

        // Shows the in-progress items; for stages 4, 5 and 7 GI_Inventory_UpdateState skips this,
        // because no item children were looked up.
        GI_Inventory_UpdateState(inventoryCurrent, TypesData.STATE_IN_PROGRESS);
    }

    /// <summary>
    /// GI_Object_Load loads the building object and its state children.
    /// </summary>
    /// <param name="objectType">The object type to load.</param>
    public void GI_Object_Load(GameObjectType objectType)
    {
        // Reloading replaces the previous building object instead of adding a second one.
        if (buildingObject != null)
        {
            GameObject.Destroy(buildingObject);
        }
        currentGameObjectType = objectType;
        buildingObject = GOM.InstantiatePoolObjectLocal(buildingObjectParent, objectType.Vector, Vector3.one, objectType.objectName);

        // Building Specific Workload
        treeBodyStateOne = buildingObject.transform.
            FindChild(GameObjectHandler.@get.buildingProductionTreeState_One).gameObject;
        treeBodyStateTwo = buildingObject.transform.
            FindChild(GameObjectHandler.@get.buildingProductionTreeState_Two).gameObject;;
        treeBodyStateThree = buildingObject.transform.
            FindChild(GameObjectHandler.@get.buildingProductionTreeState_Three).gameObject;;
        treeBodyStateFour = buildingObject.transform.
            FindChild(GameObjectHandler.@get.buildingProductionTreeState_Four).gameObject;

        // The destroyed and help children are looked up by fixed names and must exist in the
        // prefab.
        animationDestroyObject = treeBodyStateFour.transform.FindChild("destroyed").gameObject;

        helpSign = buildingObject.transform.FindChild("help").gameObject;

        helpSign.SetActive(helpRequested);
        // Building Specific Workload

        GI_Init_ViewTool();
        // The view tool must exist before the depth is set, and the body objects must be found
        // before stage selection and animation registration.
        GI_Object_SetDepth();
        GI_Inventory_ObjectLoad();
        GI_Animation_Init();
    }

    /// <summary>
    /// GI_Init_ViewTool Initializes the ToolView by gameObject.
    /// </summary>
    public void GI_Init_ViewTool()
    {
        // Adds a new ViewTool to the building object; the depth, colour and blink calls all go
        // through it.
        this.buildingObjectViewTool = buildingObject.AddComponent<ViewTool>();
    }

    /// <summary>
    /// GI_Object_SetDepth sets the depth based on world position.
    /// </summary>
    public void GI_Object_SetDepth()
    {
        int depth = GetDepthByPosition;
        this.buildingObjectViewTool.SetDepth(depth);
    }

    /// <summary>
    /// GI_Object_SetColor sets the building object color.
    /// </summary>
    /// <param name="buildingColor">The color.</param>
    public void GI_Object_SetColor(Color buildingColor)
    {
        this.buildingObjectViewTool.SetColor(buildingColor);
    }

    /// <summary>
    /// Sets the color blink start for strokes.
    /// </summary>
    public void SetColor_Blink_Start()
    {
        buildingObjectViewTool.SetColor_Blink_Start();
        if (buildingInventoryObjectViewTool != null)
        {
            buildingInventoryObjectViewTool.SetColor_Blink_Start();
        }
    }

    /// <summary>
    /// Sets the color blink stop for strokes.
    /// </summary>
    public void SetColor_Blink_Stop()
    {
        this.buildingObjectViewTool.SetColor_Blink_Stop();
        if (buildingInventoryObjectViewTool != null)
        {
            buildingInventoryObjectViewTool.SetColor_Blink_Stop();
        }
    }

    /// <summary>
    /// Destroys the view from client memory.
    /// </summary>
    public void GI_Destroy()
    {
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// Shows the body for the current stage: the first, second or third body for 1, 2, 3 and 6, and
    /// the fourth body for 4, 5 and 7, which also sets STATE_BUILT. For the other stages it looks
    /// up items_state_1 and items_state_2 on that body, hides both and links each child of
    /// items_state_2 back to this tree through an InventoryProductionTreeType component.
    /// </summary>
    public void GI_Inventory_ObjectLoad()
    {
        treeBodyStateOne.SetActive(false);
        treeBodyStateTwo.SetActive(false);
        treeBodyStateThree.SetActive(false);
        treeBodyStateFour.SetActive(false);

        if (data.SlotsCount == 1)
        {
            treeBodyStateOne.SetActive(true);
            currentBodyState = treeBodyStateOne;
        }
        else if (data.SlotsCount == 2)
        {
            treeBodyStateTwo.SetActive(true);
            currentBodyState = treeBodyStateTwo;
        }
        else if (data.SlotsCount == 3 || data.SlotsCount == 6)
        {
            treeBodyStateThree.SetActive(true);
            currentBodyState = treeBodyStateThree;
        }
        else if (data.SlotsCount == 4 || data.SlotsCount == 7 || data.SlotsCount == 5)
        {
            treeBodyStateFour.SetActive(true);
            currentBodyState = treeBodyStateFour;

            buildingState = TypesData.STATE_BUILT;
        }

        if (data.SlotsCount != 4 && data.SlotsCount != 7 && data.SlotsCount != 5)
        {
            itemsStateOne = currentBodyState.transform.FindChild("items_state_1").gameObject;
            itemsStateTwo = currentBodyState.transform.FindChild("items_state_2").gameObject;

            itemsStateOne.SetActive(false);
            itemsStateTwo.SetActive(false);
            foreach (Transform inventoryTransform in itemsStateTwo.transform)
            {
                InventoryProductionTreeType inventoryView = inventoryTransform.GetOrAddComponent<InventoryProductionTreeType>();
                inventoryView.buildingType = this;
            }
        }
    }

    /// <summary>
    /// Updates the state of the inventory depending on the state.
    /// </summary>
    /// <param name="inventoryItem">The inventory item.</param>
    /// <param name="inventoryState">State of the inventory.</param>
    public void GI_Inventory_UpdateState(InventoryData inventoryItem, string inventoryState)
    {
        // Only stages that looked up item children (below 4, or 6) are handled, so this guard must
        // match GI_Inventory_ObjectLoad. STATE_IN_PROGRESS shows the first set and STATE_READY the
        // second; any other state shows the previous currentItemState again.
        if (data.SlotsCount < 4 || data.SlotsCount == 6)
        {
            itemsStateOne.SetActive(false);
            itemsStateTwo.SetActive(false);

            if (inventoryState == TypesData.STATE_IN_PROGRESS)
            {
                currentItemState = itemsStateOne;
            }
            else if (inventoryState == TypesData.STATE_READY)
            {
                currentItemState = itemsStateTwo;
            }

            currentItemState.SetActive(true);
        }
    }
    #endregion

    #region BuildingTypeProduction Methodologies (Local)
    /// <summary>
    /// Gets the cell position by the world position.
    /// </summary>
    /// <value>The cell position.</value>
    public CellVector GetCellPosition
    {
        // Derived from the actual transform, so during a drag it follows the object rather than
        // the stored Position.
        get { return CellHandler.@get.WorldPositionToCellVector(GetBuildingWorldPosition); }
    }

    /// <summary>
    /// Gets the world position by the cell position.
    /// </summary>
    /// <value>The world position.</value>
    public Vector3 GetWorldPosition
    {
        get { return CellHandler.@get.CellVectorToWorldPosition(GetCellPosition, Shape); }
    }

    /// <summary>
    /// Gets or sets the building world position.
    /// </summary>
    /// <value>The building world position.</value>
    public Vector3 GetBuildingWorldPosition
    {
        get { return buildingRoot.transform.position; }
        // The value is passed through GOM.ZeroY before it is applied; the local position setter
        // below does the same.
        set { buildingRoot.transform.position = GOM.ZeroY(value); }
    }

    /// <summary>
    /// Gets or sets the building local position.
    /// </summary>
    /// <value>The building local position.</value>
    public Vector3 GetBuildingLocalPosition
    {
        get { return buildingRoot.transform.localPosition; }
        set { buildingRoot.transform.localPosition = GOM.ZeroY(value); }
    }

    /// <summary>
    /// Gets the depth, based on the object's position.
    /// </summary>
    /// <value>The depth.</value>
    public int GetDepthByPosition
    {
        // If cellDepthMinusValue were 1000, a tree at snapped z 12 would get depth 988, so trees
        // further along z get lower depths.
        get { return CellHandler.@get.cellDepthMinusValue - (int)GetWorldPosition.z; }
    }

    /// <summary>
    /// Gets the color by position.
    /// </summary>
    /// <value>The color by position.</value>
    public Color GetColorByPosition
    {
        // White where the shape fits at the current cell, red otherwise.
        get { return CellHandler.@get.CanObjectBePlacedAtPosition(data.BuildingCellShape, GetCellPosition) ? Color.white : Color.red; }
    }
    #endregion

    #region BuildingTypeProduction Methodologies (Game Logic)
    /// <summary>
    /// Building's boilerplate functions.
    /// </summary>
    public void Building_Common()
    {
    }
    #endregion

    #region BuildingTypeProduction Methodologies (GI)
    /// <summary>
    /// GI_Building_Stroke_Visible highlights the building.
    /// </summary>
    public void GI_Building_Stroke_Visible()
    {
        GI_Object_SetColor(Color.gray);
    }

    /// <summary>
    /// GI_Building_Stroke_Hide removes the building highlight.
    /// </summary>
    public void GI_Building_Stroke_Hide()
    {
        GI_Object_SetColor(Color.white);
    }

    #region Animations
    /// <summary>
    /// Registers the destroyed child and all four bodies with AnimationHandler, so that stage and
    /// destroy animations can be played on them.
    /// </summary>
    public void GI_Animation_Init()
    {
        AnimationHandler.@get.Add(animationDestroyObject);
        AnimationHandler.@get.Add(treeBodyStateOne);
        AnimationHandler.@get.Add(treeBodyStateTwo);
        AnimationHandler.@get.Add(treeBodyStateThree);
        AnimationHandler.@get.Add(treeBodyStateFour);
    }

    public void GI_Animation_Remove()
    {
        AnimationHandler.@get.Remove(animationDestroyObject);
    }

    /// <summary>
    /// Plays on the destroyed child and chains DestroyAnimationComplete, so this overload starts
    /// the removal sequence.
    /// </summary>
    public void GI_Animation_Play(string animationName)
    {
        AnimationHandler.@get.Play(animationDestroyObject, animationName, DestroyAnimationComplete);
    }

    public void GI_Animation_Play(string animationName, GameObject animatedObject, System.Action returnMethod)
    {
        AnimationHandler.@get.Play(animatedObject, animationName, returnMethod);
    }

    /// <summary>
    /// Grants the building's XP, then fades the view over 1 second before the final cleanup.
    /// </summary>
    public void DestroyAnimationComplete()
    {
        UILevel.@get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, data.ExperienceData.AddedExperienceForBuy, this.transform.position, false);
        buildingObjectViewTool.SetColorDisappear(1f, DestroyDisappearComplete);
    }

    /// <summary>
    /// Frees the grid cells before the object is destroyed.
    /// </summary>
    public void DestroyDisappearComplete()
    {
        Building_Up();
        GI_Destroy();
    }

    public int GetSlotsCount
    {
        // Returns SlotsCount plus 2; at stage 1 this gives 3.
        get { return (data.SlotsCount + 2); }
    }

    #endregion

    #region Helps via Facebook
    /// <summary>
    /// Owner-side counterpart of a friend's help: on the own farm at stage 5 it stores the helper's
    /// farm name and ids, moves to stage 6, restarts production and hides the help sign.
    /// </summary>
    public void UpdateAwaiting(string facebookID, string farmName, string helperID)
    {
        if (!UIRoadsideShop.@get.isFriend && data.SlotsCount == 5)
        {
            data.SlotsCount++;
            data.FarmName = farmName;
            data.FacebookID = facebookID;
            data.HelperID = helperID;
            InventoryData inventory = InventoryHandler.@get.data.GetDataByType(data.RequireID, TypesData.TYPE_INVENTORY_SILO);
            inventory.UID = System.Guid.NewGuid().ToString();
            inventory.TimeAction.StartTime = System.DateTime.Now;
            inventoryCurrentCount = 0;
            buildingState = TypesData.STATE_IN_PROGRESS;
            Inventory_Production(inventory);
            helpSign.SetActive(false);
        }
    }
    #endregion

    #region Move

    public void Building_Move()
    {
        // Refreshes the invert menu's position and visibility when the cell under a placed tree
        // differs from buildingMoveLastCellPosition.
        if (buildingMoveLastCellPosition != GetCellPosition)
        {
            if (Placed)
            {
                UICMInvertProductionTree.@get.UI_SetPosition_Update();
                if (canInvert())
                {
                    UICMInvertProductionTree.@get.UI_DoVisible_Animation();
                }
                else
                {
                    UICMInvertProductionTree.@get.UI_DoHide_Animation();
                }
            }
        }
    }

    #endregion

    #region Invert

    private void BG_Callback(object obj)
    {

    }

    public void GI_Building_Invert()
    {
        // Mirrors the tree by turning it 180 degrees around world Y, flips the saved flag,
        // rewrites the grid footprint and sends command 10010008; the reply is ignored.
        buildingRoot.transform.Rotate(0, 180, 0, Space.World);
        data.Invert = !data.Invert;
        normalizeCells();
        BGClientHandler.@get.SetCommand(UserHandler.@get.data.GetLogin, 10010008, data.UID, string.Empty, string.Empty, 0, 0);
        BGClientHandler.@get.SendCommand(BG_Callback);
    }

    /// <summary>
    /// Applied on load: a tree saved as inverted gets the same turn and footprint, while the flag
    /// itself is left unchanged.
    /// </summary>
    public void GI_Check_Invert()
    {
        if (data.Invert)
        {
            buildingRoot.transform.Rotate(0, 180, 0, Space.World);
            normalizeCells();
        }

    }
    #endregion

    /// <summary>
    /// Only the two named bushes change footprint. The tree is lifted off the grid, the first shape
    /// cell is rewritten, to (0,-1) when inverted and to (-1,0) otherwise, and the tree is placed
    /// again so grid occupancy matches the new shape.
    /// </summary>
    public void normalizeCells()
    {
        if (data.Name.Equals("Raspberry Bush") || data.Name.Equals("Kiwi Bush"))
        {
            if (data.Invert)
            {
                Building_Up();
                CellVector item = data.BuildingCellShape[0];
                item.x = 0;
                item.y = -1;
                data.BuildingCellShape[0] = item;
                Building_Place();
            }
            else
            {
                Building_Up();
                CellVector item = data.BuildingCellShape[1];
                item.x = -1;
                item.y = 0;
                data.BuildingCellShape[0] = item;
                Building_Place();
            }
        }
    }
    #endregion
}
