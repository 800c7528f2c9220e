/*
 * Handles one animal on the farm map, from placing it to feeding it to collecting what it
 * produces. A long drag carries the animal onto a paddock whose ID matches the first required
 * building ID. There it is charged for and registered as one of the paddock's children. Feeding
 * consumes one inventory item, starts a timer with TimeActionHandler and notifies the server, and
 * when the timer completes the product can be collected into the barn. While the timer runs, the
 * animal alternates between walking and eating through Building_State_Handle, which is driven by
 * tween and animation callbacks. It draws random target cells from a pool of cells shared with the
 * other animals in its paddock, and movingLock stops the walking once the product is ready.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BuildingTypeAnimal : MonoBehaviour, BuildingType, CellObject
{
    #region Common

    /// <summary>
    /// Inventory state key last loaded by GI_Inventory_UpdateState; the inventory object is
    /// reloaded only when a different state arrives.
    /// </summary>
    public string inventoryLastState;
    public GameObject buildingObjectParent;
    public GameObject buildingInventoryObjectsParent;
    public GameObject buildingInventoryObject;
    public ViewTool buildingObjectViewTool;
    public ViewTool buildingInventoryObjectViewTool;
    public CellVector lastPlacedPosition;
    /// <summary>
    /// RealTime.time captured at drag start; OnDrag measures its 0.25 s arrow and 1 s move-mode
    /// thresholds from this value.
    /// </summary>
    public float PressedTime;
    public bool Placed;
    public bool Moving;
    public bool HasAddInventory;
    public Animator animator;
    public string animationLastState;
    /// <summary>
    /// Set by OnDragEnd or GetColorByPosition when the animal is over a matching paddock; feeding,
    /// collecting, speed-up and depth sorting all dereference it.
    /// </summary>
    public BuildingTypeAnimalPaddock buildingAnimalPaddock;
    public bool InventoryOnProduction;
    public int depthVector;
    /// <summary>
    /// True once production is ready; Inventory_Remove collects only while this is set.
    /// </summary>
    public bool inventoryCompleted;
    public TimeAction inventoryTimeAction;
    /// <summary>
    /// When set, all three drag handlers return at once, so the animal cannot be picked up.
    /// </summary>
    public bool onDragLock;
    /// <summary>
    /// Set when the product is ready so Building_Move returns without starting another walk;
    /// cleared when a new production starts.
    /// </summary>
    public bool movingLock;
    public PolygonCollider2D polygonCollider;
    /// <summary>
    /// Percentage of production still left at the moment of a paid speed-up, kept for the analytics
    /// call in Network_Inventory_SpeedUp_Complete.
    /// </summary>
    private int remainedTime;
    
    #region Replicated Variables

    /// <summary>
    /// Cell shape and position read and write straight through to data, so they stay in step with
    /// the saved building record.
    /// </summary>
    public List<CellVector> Shape 
    {
        get
        {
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

    public object BuildingTypeObject { get; set; }
    public BuildingData data { get; set; }

    public TimeAction buildingTimeAction { get; set; }
    public Dictionary<string, InventoryData> inventoryInProduction { get; set; }
    public Dictionary<string, InventoryData> inventoryInReady { get; set; }
    public InventoryData inventoryCurrent { get; set; }
    public GameObject buildingRoot { get; set; }
    public GameObject buildingObject { get; set; }
    public bool InventoryAffected { get; set; }
    #endregion
    public void Initialization()
    {
    }

    /// <summary>
    /// Ignored while Moving, so releasing a drag that entered move mode does not also open the
    /// paddock and progress bar.
    /// </summary>
    public void OnClick()
    {
        if (!Moving)
        {
            buildingAnimalPaddock.OnClick();
            UIInventoryProgressBar.get.UI_DoVisible_ByType(inventoryTimeAction, this);          
        }
    }

    public void OnPress(bool pressed)
    {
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
    /// Records the start time and the current cell so that OnDrag can measure how long the press
    /// has lasted.
    /// </summary>
    public void OnDragStart()
    {
        if (this.onDragLock)
        {
            return;
        }

        this.PressedTime = RealTime.time;
        this.lastPlacedPosition = this.GetCellPosition;
    }

    /// <summary>
    /// Works in two phases. Before move mode, a hold of 0.25 s shows the drag arrow and a hold of 1
    /// s enters move mode. For example, with a start at t=10.0, an event at 10.3 shows the arrow
    /// and an event at 11.0 starts moving. In move mode each event retints the animal as a
    /// placement preview and moves it to the pointer.
    /// </summary>
    public void OnDrag(Vector2 delta)
    {
        if (this.onDragLock)
        {
            return;
        }

        if (!Moving)
        {
            if (PressedTime + 0.25f <= RealTime.time)
            {
                UIBuildingDragArrow.get.UI_DoVisible_DragArrow(this.PressedTime);
            }

            if (PressedTime + 1f <= RealTime.time)
            {
                Moving = true;
                UIBuildingDragArrow.get.UI_DoHide();
                CameraHandler.get.onDraggedFromObject = true;
                // Depth 29000 draws the lifted animal above map objects, and Building_Up takes it
                // off the cell grid while it is carried.
                buildingObjectViewTool.SetDepth(29000);
                this.Building_Up();
            }


        }
        else
        {
            this.GI_Object_SetColor(this.GetColorByPosition);
            // delta is passed to ScreenToWorldPoint, so it is used as an absolute screen position,
            // not as an offset.
            this.GetBuildingWorldPosition = CameraHandler.get.mainCamera.ScreenToWorldPoint(delta);

        }
    }

    /// <summary>
    /// Only acts in move mode. A drop onto a paddock that matches RequireBuildingID[0] and has room
    /// builds the animal if both prices are affordable; otherwise it shows the gold shortfall and
    /// lets BuildOrDestroy decide. Every other drop destroys the animal's game object. Moving is
    /// reset on every path.
    /// </summary>
    public void OnDragEnd()
    {
        if (this.onDragLock)
        {
            return;
        }

        if (this.Moving)
        {
            CellObject buildingAtPosition = CellHandler.get.GetBuildingAtPosition(this.GetCellPosition);

            // RequireBuildingID must hold at least one entry; only its first ID counts as a valid
            // host.
            if (buildingAtPosition != null && buildingAtPosition.data != null && buildingAtPosition.data.ID == this.data.RequireBuildingID[0])
            {
                this.buildingAnimalPaddock = (BuildingTypeAnimalPaddock)BuildingHandler.get.data.GetBuildingOnMapByUID(CellHandler.get.GetBuildingAtPosition(this.GetCellPosition).data.UID);
                if (this.buildingAnimalPaddock.GetCanAddAnimal)
                {
                    if (this.Resource_Remove)
                    {
                        this.Build_It();

                    }
                    else
                    {
                        int buildingGoldPrice = BuildingHandler.get.data.GetBuildingCurrentGoldPrice(this.data);
                        // The shortfall is price minus current gold. For example, a price of 500
                        // with 320 gold asks for 180 more.
                        UINotEnough.get.NotEnoughGold(buildingGoldPrice - ResourceHandler.get.Gold, new Action<bool>(this.BuildOrDestroy));
                    }

                }
                else
                {
                    UnityEngine.Object.Destroy(base.transform.gameObject);
                }
            }
            else
            {
                UnityEngine.Object.Destroy(base.transform.gameObject);
            }


            Moving = false;
        }
    }

    /// <summary>
    /// Commits the purchase. It flies a gold icon with the price, registers the animal as a child
    /// of the paddock, enables its collider, deducts the gold and ruby prices, reopens the store
    /// and starts the hungry animation.
    /// </summary>
    public void Build_It()
    {
        int buildingGoldPrice = BuildingHandler.get.data.GetBuildingCurrentGoldPrice(this.data);
        UIAnimation.get.Move_SpriteAndLabel
        (
            "preview_icon_coin_gold",
            CameraHandler.get.uiCamera.ScreenToWorldPoint(CameraHandler.get.mainCamera.WorldToScreenPoint(base.transform.position + new Vector3(0f, 75f, 0f))),
            CameraHandler.get.uiCamera.ScreenToWorldPoint(CameraHandler.get.mainCamera.WorldToScreenPoint(base.transform.position - new Vector3(0f, 70f, 0f))),
            EaseType.Linear,
            buildingGoldPrice
        );
        buildingAnimalPaddock.Building_Child_Add(this, this);
        this.Building_Collision_Enable(true);
        ResourceHandler.get.data.RemoveGold(buildingGoldPrice);
        int buildingRubyPrice = BuildingHandler.get.data.GetBuildingCurrentRubyPrice(this.data);
        ResourceHandler.get.data.RemoveRuby(buildingRubyPrice);
        Log.get.Set("AnimalObject -> UID -> [" + buildingAnimalPaddock.data.UID + "]");
        // The store is reopened for further purchases but hidden again while a tutorial fade or
        // window UI is active.
        UIStore.get.UI_DoVisible();
        AudioHandler.get.AudioPlay("store_buy", base.gameObject);
        if(TutorialHandler.get.currentTutorialData != null)
        {
            if(TutorialHandler.get.currentTutorialData.UIType == TypesData.TUTORIAL_UI_FADE ||
               TutorialHandler.get.currentTutorialData.UIType == TypesData.TUTORIAL_UI_WINDOW)
            {
                UIStore.get.UI_DoHide();
            }
        }
        this.GI_Animation_Play(this.data.BuildingType.hungry);
    }
    
    /// <summary>
    /// Feeding; ignored while a product is already assigned. On a successful removal of one item,
    /// it takes the inventory data for data.CreateID and restarts it now with a fresh UID. It then
    /// starts production, tells the server and animates the item flying to the animal. On failure,
    /// if the item is flagged AnimalNotEnough, it opens a dialog asking for one of it, with
    /// Inventory_Add as the retry callback.
    /// </summary>
    public void Inventory_Add(InventoryData _inventoryItem)
    {
        if (!this.HasAddInventory)
        {
            InventoryData inventoryDataByID = InventoryHandler.get.data.GetInventoryDataByID(this.data.CreateID);

            if (InventoryHandler.get.data.RemoveInventory(_inventoryItem, 1))
            {
                // A new GUID keys the timer, because TimeActionHandler.TimeAction_Add registers it
                // under inventoryItem.UID.
                inventoryDataByID.UID = System.Guid.NewGuid().ToString();
                inventoryDataByID.TimeAction.StartTime = System.DateTime.Now;
                this.Inventory_Production(inventoryDataByID);

                this.HasAddInventory = true;

                string UID = this.data.UID;
                string UID2 = this.buildingAnimalPaddock.data.UID;
                string ID = this.data.ID;
                BGClientHandler.get.AnimalFeed(UID, UID2, ID, new Action<object>(this.Network_Inventory_Add_Complete));

                GameLogic.get.Update_Building_Inventory_Add(_inventoryItem.ID, _inventoryItem.UID, 1);
                UIAnimation.get.MoveItemToObject(_inventoryItem.ID, base.transform);
                this.InventoryAffected = true;
            }
            else
            {
                if (_inventoryItem.AnimalNotEnough == true)
                {
                    List<InventoryTypeData> inventoryTypes = new List<InventoryTypeData>();

                    InventoryTypeData inventoryType = new InventoryTypeData();

                    inventoryType.Count = 1;

                    inventoryType.ID = _inventoryItem.ID;

                    inventoryTypes.Add(inventoryType);

                    UINotEnoughInventory.get.UI_DoVisible_ByData(inventoryTypes, new Action<InventoryData>(Inventory_Add), _inventoryItem);
                }
                this.InventoryAffected = false;
            }
        }
    }

    public void Network_Inventory_Add_Complete(object networkResponseData)
    {
        AudioHandler.get.AudioPlay("animal_feed", base.gameObject);
    }

    /// <summary>
    /// Collecting. It does nothing unless production is completed. If the barn rejects the item,
    /// BarnFull is shown and all state is kept. On success it grants XP, animates the item into the
    /// barn icon, plays the destroy animation and then returns to hungry, tells the server, and
    /// clears the flags so the animal can be fed again.
    /// </summary>
    public void Inventory_Remove()
    {
        if (this.inventoryCompleted)
        {
            if (InventoryHandler.get.data.AddInventory(this.inventoryCurrent, 1))
            {
                GameLogic.get.Update_Building_Inventory_Remove(this.inventoryCurrent.ID, this.inventoryCurrent.UID, 1);

                UILevel.get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, this.inventoryCurrent.ExperienceData.AddedExperienceForBuy, this.transform.position, false);

                UIInventoryBar.get.DoVisible_ByType(TypesData.TYPE_INVENTORY_BARN);
                UIAnimation.get.MoveInventoryItem(this.inventoryCurrent.InventoryType[0].objectName, this.transform.position, UIAnimation.get.mInventoryIconParent.transform.position, new Action(UIAnimation.get.mInventoryIconSiloScale), 1, false);

                this.Building_Move_Stop();
                this.GI_Animation_Play_And_ReturnAnimation(this.data.BuildingType.destroy, this.data.BuildingType.hungry);

                string UID = this.data.UID;
                string UID2 = this.buildingAnimalPaddock.data.UID;
                string ID = this.data.ID;
                BGClientHandler.get.AnimalCollect(UID, UID2, ID, new Action<object>(this.Network_Inventory_Remove_Complete));

                // Cleared only after every use of inventoryCurrent above; moving this earlier
                // would make those calls dereference null.
                this.inventoryCurrent = null;

                this.inventoryCompleted = false;
                this.HasAddInventory = false;
                this.InventoryAffected = true;
                return;
                
            }
            UINotEnough.get.BarnFull();
        }

        this.InventoryAffected = false;
    }

    /// <summary>
    /// Plays the collect sound on every response; on success it counts toward achievements,
    /// otherwise it shows the connection-lost UI.
    /// </summary>
    public void Network_Inventory_Remove_Complete(object networkResponseData)
    {
        BGCommand.BGCommandResponse networkResponseData2 = networkResponseData as BGCommand.BGCommandResponse;

        AudioHandler.get.AudioPlay("animal_collect", base.gameObject);

        if (networkResponseData2.isDone)
        {
            AchievementHandler.get.Inventory(true, this.data.CreateID, 1);
        }
        else
        {
            UIConnectionLost.get.UI_DoVisible();
        }
    }

    /// <summary>
    /// Restores production from server-sent data: no inventory is removed and no request is sent,
    /// and the HasAddInventory guard prevents starting a second product.
    /// </summary>
    public void Network_Inventory_Add(InventoryData inventoryItem)
    {
        if(this.HasAddInventory == false)
        {
            this.Inventory_Production(inventoryItem);
            HasAddInventory = true;
        }
    }

    public void Network_Inventory_Add_Complete()
    {
    }
    

    /// <summary>
    /// First toggles the walk/eat state, then branches. An item already in STATE_READY locks
    /// movement and completes at once. Otherwise movement is unlocked, a timer is built from the
    /// item's own duration and start time, and it is registered with completion and update
    /// callbacks.
    /// </summary>
    public void Inventory_Production(InventoryData inventoryItem)
    {
        this.Building_State_Handle();

        if (inventoryItem.TimeAction.State == TypesData.STATE_READY)
        {
            this.movingLock = true;

            this.InventoryOnProduction = false;
            this.inventoryCompleted = true;
            this.inventoryCurrent = inventoryItem;
            this.Inventory_Production_Complete(this.inventoryCurrent);
        }
        else
        {
            this.movingLock = false;

            this.inventoryCompleted = false;
            this.InventoryOnProduction = true;
            this.inventoryCurrent = inventoryItem;
            // Using the item's stored StartTime means a product restored from the server keeps
            // counting from when it was originally fed.
            TimeAction timeAction = new TimeAction("BUILD", inventoryItem.TimeAction.DurationInSeconds, inventoryItem.TimeAction.StartTime, string.Empty);
            this.inventoryTimeAction = timeAction;

            this.Inventory_Production_Update(timeAction);
            TimeActionHandler.get.TimeAction_Add(inventoryItem.UID, timeAction, inventoryItem, new Action<object>(this.Inventory_Production_Complete), new Action<object>(this.Inventory_Production_Update));
            // Only these item IDs schedule a notification, each with its own event; any other ID
            // schedules none.
            if (inventoryItem.ID == "7061")
            {
                BGNotificationPooler.get.AddNotification(BGNotificationPooler.NotificationEvent.GATHER_EGG, timeAction);
            }
            else if (inventoryItem.ID == "7007")
            {
                BGNotificationPooler.get.AddNotification(BGNotificationPooler.NotificationEvent.GATHER_COW, timeAction);
            }
            else if (inventoryItem.ID == "7094")
            {
                BGNotificationPooler.get.AddNotification(BGNotificationPooler.NotificationEvent.GATHER_GOAT, timeAction);
            }
            else if (inventoryItem.ID == "7062")
            {
                BGNotificationPooler.get.AddNotification(BGNotificationPooler.NotificationEvent.MEET_COMPLETED, timeAction);
            }
            else if (inventoryItem.ID == "7063")
            {
                BGNotificationPooler.get.AddNotification(BGNotificationPooler.NotificationEvent.GATHER_MAMMONTH, timeAction);
            }

        }
    }

    public void Inventory_Production_Update(object returnObject)
    {
    }

    /// <summary>
    /// Marks the product ready, sets movingLock so no new walk starts, kills the current walk tween
    /// and plays the completion animation.
    /// </summary>
    public void Inventory_Production_Complete(object returnObject)
    {
        InventoryData inventoryData = returnObject as InventoryData;
        this.InventoryOnProduction = false;
        this.inventoryCompleted = true;
        movingLock = true;
        this.Building_Move_Stop();

        this.GI_Animation_Play(this.data.BuildingType.complete);
    }

    /// <summary>
    /// Nothing happens without a current product. If the active tutorial waits for an
    /// inventory-ready event whose TargetID[1] equals this item, the timer is finished through the
    /// tutorial server call without charging rubies. Otherwise affordable rubies are charged and
    /// the timer finished, and if they are not affordable the ruby purchase window opens.
    /// </summary>
    public void Inventory_SpeedUp(int speedUpCost)
    {
        if (this.inventoryCurrent != null)
        {
            if(TutorialHandler.get.currentTutorialData != null && 
               TutorialHandler.get.currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_INVENTORY_READY && 
               TutorialHandler.get.currentTutorialData.TargetID[1].Equals(this.inventoryCurrent.ID))
            {
                string UID = this.data.UID;
                string UID2 = this.buildingAnimalPaddock.data.UID;

                BGClientHandler.get.TutorialAnimalProductSpeedUp(UID, UID2, new Action<object>(this.Network_Inventory_Tut_SpeedUp_Complete));
                TimeActionHandler.get.SpeedUp(this.inventoryCurrent.UID);
            }
            else if (ResourceHandler.get.data.RubyCheckPrice(speedUpCost))
            {
                string UID = this.data.UID;
                string UID2 = this.buildingAnimalPaddock.data.UID;
                BGClientHandler.get.AnimalProductSpeedUp(UID, UID2, new Action<object>(this.Network_Inventory_SpeedUp_Complete));

                ResourceHandler.get.data.RemoveRuby(speedUpCost);
                
                // Read before SpeedUp, because afterwards the timer reports completion. For
                // example, 35.6% complete gives (int)64.4 = 64.
                this.remainedTime = (int)(100 - TimeActionHandler.get.GetTimeActionByUID(this.inventoryCurrent.UID).PercentageComplete);
                TimeActionHandler.get.SpeedUp(this.inventoryCurrent.UID);
            }
            else
            {
                UIInAppPurchase.get.UI_DoOpenRuby();
            }
        }
    }

    /// <summary>
    /// Analytics are sent only on success. The Purchase preference key marks a first buy after an
    /// in-app purchase and is deleted, so that event is sent once.
    /// </summary>
    public void Network_Inventory_SpeedUp_Complete(object networkResponseData)
    {
        BGCommand.BGCommandResponse networkResponseData2 = networkResponseData as BGCommand.BGCommandResponse;

        if (networkResponseData2.isDone)
        {
            BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_CONSUME_RUBY", "EVENT_SPEEDUP_ANIMAL_STRING", GameLogic.get.FloatToPercentRange(this.remainedTime), "PARAMETER_LEVEL_STRING", LevelHandler.get.Level.ToString());

            if(PlayerPrefs.HasKey("Purchase"))
            {
                BGUnityAnalytics.Instance.SubmitFirstBuyEvent("CATEGORY_IAB", "EVENT_IAB_FIRST_BUY_AFTER_PURCHASE", "EVENT_SPEEDUP_ANIMAL_STRING", "PARAMETER_FIRST_BUY", this.data.Name);
                PlayerPrefs.DeleteKey("Purchase");
            }
        }
    }
        
    public void Network_Inventory_Tut_SpeedUp_Complete(object networkResponseData)
    {
    }

    public void Network_Building_Child_Add(BuildingType buildingTypeChild, object buildingObject)
    {
    }

    public void Network_Building_Child_Remove()
    {
    }

    public void Building_SpeedUp(int speedUpCost)
    {

    }

    /// <summary>
    /// Removes the animal from the cell grid only if it was placed, so lifting an unplaced animal
    /// changes nothing.
    /// </summary>
    public void Building_Up()
    {
        if (this.Placed)
        {
            CellHandler.get.RemoveObject(this);
        }
    }

    public void Building_Place()
    {
        CellHandler.get.AddObjectAtPosition(this, this.GetCellPosition);
        this.Placed = true;
    }

    /// <summary>
    /// A placed animal sends a reposition request; otherwise a first-placement request is sent.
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

    /// <summary>
    /// Builds the collider on buildingRoot from the saved collision vectors;
    /// Building_Collision_Enabled relies on polygonCollider having been set here.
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
    /// Creates the collider lazily when buildingRoot has none, then applies the flag either way.
    /// </summary>
    public void Building_Collision_Enable(bool enableValue)
    {
        if (this.buildingRoot.GetComponent<PolygonCollider2D>() != null)
        {
            this.buildingRoot.GetComponent<PolygonCollider2D>().enabled = enableValue;
        }
        else
        {
            this.Building_SetCollision();
            this.buildingRoot.GetComponent<PolygonCollider2D>().enabled = enableValue;
        }
    }

    /// <summary>
    /// Converting world to cell and back to world lands the root on its cell's position.
    /// </summary>
    public void Building_SnapToGrid(Vector3 targetPosition)
    {
        CellVector cellPosition = CellHandler.get.WorldPositionToCellVector(targetPosition);
        this.GetBuildingLocalPosition = CellHandler.get.CellVectorToWorldPosition(cellPosition);
    }

    public void Building_ResetPosition()
    {
        this.Building_SetPosition(this.Position);
    }

    public void Building_SetPosition(CellVector cellPosition)
    {
        this.GetBuildingWorldPosition = CellHandler.get.CellVectorToWorldPosition(cellPosition);
    }

    /// <summary>
    /// Only reports whether both current gold and ruby prices are affordable; the actual deduction
    /// happens in Build_It.
    /// </summary>
    public bool Resource_Remove
    {
        get
        {
            bool result = false;
            int buildingGoldPrice = BuildingHandler.get.data.GetBuildingCurrentGoldPrice(this.data);
            int buildingRubyPrice = BuildingHandler.get.data.GetBuildingCurrentRubyPrice(this.data);
            Log.get.Set("BuildingGoldPrice -> " + buildingGoldPrice);
            result = (ResourceHandler.get.data.GoldCheckPrice(buildingGoldPrice) && ResourceHandler.get.data.RubyCheckPrice(buildingRubyPrice));
            return result;
        }
    }

    /// <summary>
    /// Callback from the not-enough-gold dialog: true destroys the animal, false completes the
    /// build.
    /// </summary>
    public void BuildOrDestroy(bool destroy)
    {
        if(destroy)
        {
            this.GI_Destroy();
        }
        else
        {
            this.Build_It();
        }
    }

    #endregion

    #region GameItems

    /// <summary>
    /// Sets up the root and the two child parents for the body and the inventory object, loads the
    /// body and starts the hungry animation. For ID 3004 built with onBuilt, idle is played right
    /// after and replaces hungry.
    /// </summary>
    public void GI_Init(bool onBuilt = false)
    {
        this.buildingRoot = base.transform.gameObject;
        this.inventoryInProduction = new Dictionary<string, InventoryData>();
        // Off-grid sentinel cell until Building_Move records a real starting position.
        this.buildingMoveLastCellPosition = new CellVector(-10000, 0);
        this.buildingObject = base.transform.gameObject;
        this.buildingObjectParent = GOM.CreateObjectLocal(base.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.buildingObjectParent);
        this.buildingInventoryObjectsParent = GOM.CreateObjectLocal(base.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.buildingObjectInventoryParent);

        this.GI_Object_Load(this.data.BuildingType);

        this.GI_Animation_Play(this.data.BuildingType.hungry);
        if(data.ID == "3004")
        {
            if(onBuilt)
            {
                this.GI_Animation_Play(data.BuildingType.idle);
            }
            
        }
    }

    /// <summary>
    /// Spawns the body under buildingObjectParent, attaches its ViewTool and registers it with
    /// AnimationHandler, which must happen before any GI_Animation_Play.
    /// </summary>
    public void GI_Object_Load(GameObjectType objectType)
    {
        this.buildingObject = GOM.InstantiatePoolObjectWorld(this.buildingObjectParent, objectType.Vector, objectType.ScaleVector, objectType.objectName);
        this.GI_Init_ViewTool();
        this.GI_Animation_Init();
    }

    public void GI_Init_ViewTool()
    {
        this.buildingObjectViewTool = this.buildingObject.AddComponent<ViewTool>();
        this.buildingObjectViewTool.Initialization(false, 0);
    }

    /// <summary>
    /// Depth is delegated to the paddock, which orders all its children together.
    /// </summary>
    public void GI_Object_SetDepth()
    {
        this.buildingAnimalPaddock.Building_Child_Handle();
    }

    /// <summary>
    /// Tints the body and, once loaded, the inventory object too.
    /// </summary>
    public void GI_Object_SetColor(Color buildingColor)
    {
        this.buildingObjectViewTool.SetColor(buildingColor);
        if (this.buildingInventoryObjectViewTool != null)
        {
            this.buildingInventoryObjectViewTool.SetColor(buildingColor);
        }
    }

    public void GI_Destroy()
    {
        DestroyObject(base.transform.gameObject);
    }

    /// <summary>
    /// Takes the first InventoryType entry whose state matches; if none matches, indexing [0] of
    /// the empty array throws.
    /// </summary>
    public void GI_Inventory_UpdateState(InventoryData inventoryItem, string inventoryState)
    {
        if (inventoryState != this.inventoryLastState)
        {
            GameObjectType objectType = (from b in inventoryItem.InventoryType
                                         where b.state == inventoryState
                                         select b).ToArray<GameObjectType>()[0];

            this.GI_Inventory_ObjectLoad(objectType);
            this.inventoryLastState = inventoryState;
        }
    }

    /// <summary>
    /// Destroys all current inventory children before loading the new one. It sets depth 4 above
    /// the body's last common depth so the item draws over the body.
    /// </summary>
    public void GI_Inventory_ObjectLoad(GameObjectType objectType)
    {
        foreach (Transform transform in this.buildingInventoryObjectsParent.transform)
        {
            DestroyObject(transform.gameObject);
            this.GI_Animation_Remove();
        }

        this.buildingInventoryObject = GOM.InstantiatePoolObjectLocal(this.buildingInventoryObjectsParent, objectType.Vector, Vector3.one, objectType.objectName);
        this.buildingInventoryObjectViewTool = this.buildingInventoryObject.AddComponent<ViewTool>();
        this.buildingInventoryObjectViewTool.SetDepthValue = this.buildingObjectViewTool.lastSettedCommonDepth + 4;
    }



    /// <summary>
    /// Derived each time from the root's world position, so it follows the animal while it is being
    /// dragged or tweened.
    /// </summary>
    public CellVector GetCellPosition
    {
        get
        {
            return CellHandler.get.WorldPositionToCellVector(this.GetBuildingWorldPosition);
        }
    }

    public Vector3 GetWorldPosition
    {
        get
        {
            return CellHandler.get.CellVectorToWorldPosition(this.GetCellPosition);
        }
    }

    /// <summary>
    /// Every write goes through GOM.ZeroYValue with -1 before reaching the transform.
    /// </summary>
    public Vector3 GetBuildingWorldPosition
    {
        get
        {
            return this.buildingRoot.transform.position;
        }
        set
        {
            this.buildingRoot.transform.position = GOM.ZeroYValue(value, -1f);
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
            this.buildingRoot.transform.localPosition = GOM.ZeroYValue(value, -1f);
        }
    }

    /// <summary>
    /// Uses the snapped cell position's z. For example, with cellDepthMinusValue 10000 and z 250
    /// the depth is 9750.
    /// </summary>
    public int GetDepthByPosition
    {
        get
        {
            return CellHandler.get.cellDepthMinusValue - (int)this.GetWorldPosition.z;
        }
    }

    /// <summary>
    /// White only over a matching paddock that can take another animal, red otherwise; as a side
    /// effect it assigns buildingAnimalPaddock, which OnDragEnd relies on.
    /// </summary>
    public Color GetColorByPosition
    {
        get
        {
            Color color = new Color();
            CellObject buildingAtPosition = CellHandler.get.GetBuildingAtPosition(this.GetCellPosition);

            if (buildingAtPosition != null && buildingAtPosition.data != null && buildingAtPosition.data.ID == this.data.RequireBuildingID[0])
            {
                this.buildingAnimalPaddock = (BuildingTypeAnimalPaddock)BuildingHandler.get.data.GetBuildingOnMapByUID(CellHandler.get.GetBuildingAtPosition(this.GetCellPosition).data.UID);
                if (this.buildingAnimalPaddock.GetCanAddAnimal)
                {
                    color = Color.white;
                }
                else
                {
                    color = Color.red;
                }
            }
            else
            {
                color = Color.red;
            }
            return color;
        }
    }

    #region Moves
    /// <summary>
    /// Walk bookkeeping: the last target cell and position, the active tween ID, whether a walk has
    /// begun, and the toggle that alternates moving and standing.
    /// </summary>
    public CellVector buildingMoveCurrentCellPosition;
    public Vector3 buildingMoveCurrentVectorPosition;
    public CellVector buildingMoveLastCellPosition;
    public Vector3 buildingMoveLastVectorPosition;
    public string buildingMoveAnimationID;
    public bool buildingMoveStarted, buildingMoveOrStandQueue;

    /// <summary>
    /// Alternates the two actions. A false toggle starts a walk and sets it true; a true toggle
    /// starts eating and sets it false. The walk tween's OnComplete and the eating animation's
    /// callback both return here, which keeps the loop running.
    /// </summary>
    public void Building_State_Handle()
    {
        if(this.buildingMoveOrStandQueue == false)
        {
            this.Building_Move();
            this.buildingMoveOrStandQueue = true;
        }
        else
        {
            this.Building_Stand();
            this.buildingMoveOrStandQueue = false;
        }
    }

    /// <summary>
    /// Does nothing once movingLock is set. The first call records the current position. Later
    /// calls return the previous target cell to the paddock's shared pool. It then picks and
    /// removes a random target and tweens there at 50 units per second: for example, 200 units away
    /// takes 4 s. Depth is updated each frame.
    /// </summary>
    public void Building_Move()
    {
        if(movingLock)
        {
            return;
        }
        if (this.buildingMoveStarted == false)
        {
            this.buildingMoveLastVectorPosition = buildingRoot.transform.localPosition;
            this.buildingMoveLastCellPosition = CellHandler.get.WorldPositionToCellVector(GetBuildingLocalPosition);
            this.buildingMoveStarted = true;
        }
        else
        {
            this.buildingAnimalPaddock.buildingChildsMovePositions.Add(this.buildingMoveLastCellPosition);
        }

        GOM.HTIDKill(this.buildingMoveAnimationID);

        this.GI_Animation_Play(GOM.RandomString(new string[] { data.BuildingType.walkAndEat, data.BuildingType.walk}));

        // Removing the chosen cell from the shared pool keeps other animals in the paddock from
        // picking the same target until it is returned.
        CellVector cellVector = GOM.RandomPositionAndRemove(this.buildingAnimalPaddock.buildingChildsMovePositions);
        Vector3 vectorPosition = GOM.ZeroYValue(CellHandler.get.CellVectorToWorldPosition(cellVector), -1f);

        float timePerStep = Vector3.Distance(vectorPosition, buildingMoveLastVectorPosition) / 50f;

        // A target to the left mirrors the sprite through GI_Building_Invert(false); otherwise it
        // faces normally.
        if(buildingMoveLastVectorPosition.x > vectorPosition.x)
        {
            this.GI_Building_Invert(false);
        }
        else
        {
            this.GI_Building_Invert(true);
        }

        this.buildingMoveAnimationID = GOM.RandomString();
        HOTween.To
        (
            buildingRoot.transform,
            timePerStep,
            new TweenParms().Prop
            (
                "localPosition", vectorPosition
            ).Id
            (
                this.buildingMoveAnimationID 
            ).OnComplete
            (
                new TweenDelegate.TweenCallback(this.Building_Move_OnComplete)
            ).Ease
            (
                EaseType.Linear
            ).OnUpdate
            (
                new TweenDelegate.TweenCallback(Building_Move_OnUpdate)
            )
        );

        this.buildingMoveLastCellPosition = cellVector;
        this.buildingMoveLastVectorPosition = vectorPosition;

        this.GI_Object_SetDepth();
    }

    /// <summary>
    /// false mirrors x to -1 and records data.Invert as true; true restores scale 1 and records
    /// false.
    /// </summary>
    public void GI_Building_Invert(bool doInvert)
    {
        if(doInvert == false)
        {
            buildingRoot.transform.localScale = new Vector3(-1f, 1f, 1f);
            data.Invert = true;
        }
        else
        {
            buildingRoot.transform.localScale = new Vector3(1f, 1f, 1f);
            data.Invert = false;
        }
    }

    public void Building_Move_OnUpdate()
    {
        this.GI_Object_SetDepth();
    }

    public void Building_Move_OnComplete()
    {
        Building_State_Handle();
    }

    public void Building_Move_Stop()
    {
        GOM.HTIDKill(this.buildingMoveAnimationID);
    }

    /// <summary>
    /// Kills any walk tween and plays eating; the animation's end callback calls
    /// Building_State_Handle, which starts the next walk.
    /// </summary>
    public void Building_Stand()
    {
        GOM.HTIDKill(this.buildingMoveAnimationID);
        GI_Animation_Play_And_ReturnMethod(data.BuildingType.eating, new Action(Building_State_Handle));
    }

    public void GI_Building_Stroke_Visible()
    {
        GI_Object_SetColor(Color.gray);
    }

    public void GI_Building_Stroke_Hide()
    {
        GI_Object_SetColor(Color.white);
    }

    #endregion

    #endregion

    #region Animation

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
        AnimationHandler.get.Play(this.buildingObject, animationName, 0f);
    }

    public void GI_Animation_Play_And_ReturnMethod(string animationName, Action returnMethod)
    {
        AnimationHandler.get.Play(this.buildingObject, animationName, returnMethod);
    }

    /// <summary>
    /// Plays animationName and then switches back to returnAnimation, as used after collecting to
    /// return to hungry.
    /// </summary>
    public void GI_Animation_Play_And_ReturnAnimation(string animationName, string returnAnimation)
    {
        AnimationHandler.get.Play(this.buildingObject, animationName, returnAnimation);
    }

    public void GI_Animation_Stop(string animationName)
    {
        AnimationHandler.get.Play(this.buildingObject, animationName, 0f);
    }

    #endregion

    #region Building
    public void Building_Common()
    {
        
    }
    #endregion
}
