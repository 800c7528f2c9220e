/*
 * Implements a paddock building on the cell map that can be dragged into place, bought, stocked
 * with animals and given one production item at a time. Its shape and position live in the shared
 * BuildingData, while its actual location is read back from the root transform. A press held for a
 * second lifts it off the grid into a moving state, and releasing it either places it, buys it or
 * puts it back. Production runs through TimeActionHandler callbacks that swap the shown inventory
 * model through four progress stages. Animals are reparented under it, registered on the map and
 * layered by depth between its rear and front sprites.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using System;
using System.Linq;

public class BuildingTypeAnimalPaddock : MonoBehaviour, BuildingType, CellObject
{
    /// <summary>
    /// Reads and writes go straight to data, so data must be assigned before anything touches
    /// Shape, including GI_Init.
    /// </summary>
    public List<CellVector> Shape
    {
        get
        {
            return data.BuildingCellShape;
        }
        set
        {
            data.BuildingCellShape = value;
        }
    }

    public CellVector Position
    {
        get
        {
            return data.BuildingPosition;
        }
        set
        {
            data.BuildingPosition = value;
        }
    }

    public object BuildingTypeObject { get; set; }

    public BuildingData data { get; set; }

    public TimeAction buildingTimeAction { get; set; }


    public Dictionary<string, InventoryData> inventoryInProduction { get; set; }
    public Dictionary<string, InventoryData> inventoryInReady { get; set; }
    public InventoryData inventoryCurrent { get; set; }
    /// <summary>
    /// The last stage string shown for the inventory model, so the model is only rebuilt when the
    /// stage changes.
    /// </summary>
    public string inventoryLastState;

    public GameObject buildingObjectParent;
    public GameObject buildingInventoryObjectsParent;
    public GameObject buildingInventoryObject;

    public ViewTool buildingObjectViewToolRear;
    public ViewTool buildingObjectViewToolFront;
    public ViewTool buildingInventoryObjectViewTool;

    /// <summary>
    /// The cell the building stood on when the drag began, used to put it back after a drop on a
    /// blocked cell.
    /// </summary>
    public CellVector lastPlacedPosition;
	/// <summary>
	/// Time the drag started; OnDrag compares it with RealTime.time to decide when to show the
	/// arrow and when to start moving.
	/// </summary>
	public float PressedTime;

    /// <summary>
    /// True once the building sits in the cell grid; it decides between repositioning and first
    /// placement, and between restoring and destroying on a bad drop.
    /// </summary>
    public bool Placed;
    public bool Moving;
    /// <summary>
    /// Guards production so that only one item can be added at a time; it is cleared again when the
    /// item is taken out.
    /// </summary>
    public bool HasAddInventory;

    public Animator animator;
    public string animationLastState;

    public GameObject buildingRoot { get; set; }
    public GameObject buildingObject { get; set; }



    public GameObject buildingChildsParent;

    public List<BuildingTypeAnimal> buildingChildsAnimal;
    /// <summary>
    /// Interior cells used for animals; buildingChildsPositions is a separate copy that shrinks as
    /// animals take cells.
    /// </summary>
    public List<CellVector> buildingChildsMovePositions;
    public List<CellVector> buildingChildsPositions;

    public PolygonCollider2D polygonCollider;


    /// <summary>
    /// A cell offset added to the current cell to find the point the camera centres on.
    /// </summary>
    public CellVector topCell;


    #region [Init Initialization]
    public void Initialization()
    {

    }
    #endregion

    #region [OnObject OnPressed OnUp]
    public void OnDoubleClick()
    {
        string tweenID = Guid.NewGuid().ToString();
        CameraHandler.get.cameraAnimationMoveID = tweenID;
        // Tweens the orthographic size to zoomMin over half a second, and the camera is re-centred
        // on every tween update. The tween id is stored on the camera handler so that it can tell
        // which move animation is current.
        HOTween.To(CameraHandler.get.mainCamera, .5f,
            new TweenParms().Prop("orthographicSize", CameraHandler.get.zoomMin).Ease(EaseType.Linear).Id(tweenID).OnUpdate(UpdateCameraPosition));
    }

    public void UpdateCameraPosition()
    {
        // The target is the building's current cell plus the topCell offset, not data.Position, so
        // it follows the building even if it was moved.
        CameraHandler.get.UpdateCameraPosition(CellHandler.get.CellVectorToWorldPosition(GetCellPosition + topCell), UICMAnimalPaddock.get.panel);
    }

    public void OnClick()
    {
        
        // Clicks are ignored while the building is being dragged.
        if (!Moving)
        {
            if (GetAnimalsCount > 0)
            {
                UICMAnimalPaddock.get.UI_DoVisible_AnimalPaddock(this);
                AudioHandler.get.AudioPlay("paddock_click", data.Name, gameObject);
            }
            else
            {
                // An empty paddock opens the store on the animal tab and highlights the animals
                // that belong to this paddock's ID, instead of opening the paddock panel.
                UIStore.get.UI_DoVisible_OpenTab(TypesData.STORE_TYPE_ANIMAL);
                UIStore.get.data.BlickAnimalByPaddockId(data.ID);
            }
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

    public void OnDragStart()
    {
        PressedTime = RealTime.time;
        lastPlacedPosition = GetCellPosition;
    }

    public void OnDrag(Vector2 delta)
    {
        if (!Moving)
        {
            // After a quarter second of dragging the arrow is shown. At one second both checks
            // pass in the same call, so the arrow is hidden again and moving starts.
            if (PressedTime + 0.25f <= RealTime.time)
            {
                UIBuildingDragArrow.get.UI_DoVisible_DragArrow(PressedTime);
            }

            if (PressedTime + 1 <= RealTime.time)
            {

                Moving = true;
                UIBuildingDragArrow.get.UI_DoHide();
                CameraHandler.get.onDraggedFromObject = true;
                GI_Object_SetDepth(29000);
                // Lifting the building out of the grid first keeps its own cells from blocking the
                // placement checks made during the drag.
                Building_Up();
                SetColor_Blink_Start();
				UIHanlder.get.CloseAll();
            }
        }
        else
        {
            // Blocked cells stop the blink and show solid red, and free cells restart the blink,
            // so the tint is refreshed on every drag event.
            if (!CellHandler.get.CanObjectBePlacedAtPosition(data.BuildingCellShape, GetCellPosition))
            {
                SetColor_Blink_Stop();
                GI_Object_SetColor(Color.red);
            }
            else
            {
                SetColor_Blink_Start();
            }

            // The delta is converted as a screen point and snapped to the nearest cell position.
            Building_SnapToGrid(CameraHandler.get.mainCamera.ScreenToWorldPoint(delta));

        }
    }

    public void OnDragEnd()
    {
        UIBuildingDragArrow.get.UI_DoHide();

        if (Moving)
        {
            if (CellHandler.get.CanObjectBePlacedAtPosition(data.BuildingCellShape, GetCellPosition))
            { 
                // Network_Building_Place runs before Building_Place on purpose: it reads Placed to
                // choose a reposition request, and Building_Place is what sets Placed to true.
                if (Placed)
                {
                    Network_Building_Place();
                    Building_Place();
                    GI_Object_SetDepth();    
                }
                else
                {
                    if (Resource_Remove)
                    {
                        Build_It();
                    }
                    else
                    {
                        // The shortfall passed to the dialog is price minus current gold, for
                        // example 500 − 320 = 180, and the dialog answers through BuildOrDestroy.
                        int priceIndex = BuildingHandler.get.data.GetBuildingCurrentGoldPrice(data);
                        UINotEnough.get.NotEnoughGold(priceIndex - ResourceHandler.get.Gold, BuildOrDestroy);
                    }
                }
            }
            else
            {
                // On a blocked drop a placed building goes back to its old cell and back into the
                // grid, while an unbought one is destroyed.
                if (Placed)
                {
                    Building_SetPosition(lastPlacedPosition);
                    Building_Place();
                }
                else
                {
                    GI_Destroy();
                }
            }

            // Moving is cleared in every branch, so the next drag starts the press timer again.
            Moving = false;
            SetColor_Blink_Stop();
            GI_Object_SetColor(Color.white);
        }
    }

    public void Build_It()
    {
        // Placed is still false here, so Network_Building_Place sends a first-placement request
        // rather than a reposition.
        BuildingHandler.get.data.Building_OnMap_Add(this);
        Network_Building_Place();
        Building_Place();
        GI_Object_SetDepth();

        // Gold and ruby prices are looked up again here, then deducted, after the building is
        // already on the map.
        int buildingAddedGoldPrice = BuildingHandler.get.data.GetBuildingCurrentGoldPrice(data);
        ResourceHandler.get.data.RemoveGold(buildingAddedGoldPrice);

        int buildingAddedRubyPrice = BuildingHandler.get.data.GetBuildingCurrentRubyPrice(data);
        ResourceHandler.get.data.RemoveRuby(buildingAddedRubyPrice);

        UILevel.get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, data.ExperienceData.AddedExperienceForBuy, transform.position, false);
        UIStore.get.UI_DoVisible();

        AudioHandler.get.AudioPlay("store_buy", gameObject);

        if (TutorialHandler.get.currentTutorialData != null)
        {
            // During fade or window tutorial steps the store that was just reopened is hidden
            // again.
            if (TutorialHandler.get.currentTutorialData.UIType == TypesData.TUTORIAL_UI_FADE || TutorialHandler.get.currentTutorialData.UIType == TypesData.TUTORIAL_UI_WINDOW)
            {
                UIStore.get.UI_DoHide();
            }
        }
    }
    #endregion

    #region [Inventory]
    public void Inventory_Add(InventoryData inventoryItem)
    {
        if (!HasAddInventory)
        {
            List<InventoryTypeData> inventoryRequired = inventoryItem.requireObject;

            bool inventoryCanBeProduction = true;

            // Every requirement is checked, and the loop does not stop at the first one that
            // fails; any missing count blocks production.
            for (int i = 0; i < inventoryRequired.Count; i++)
            {

                if (!InventoryHandler.get.data.RemoveInventoryCheck(inventoryRequired[i].ID, inventoryRequired[i].Count))
                {
                    inventoryCanBeProduction = false;
                }
            }


            // Besides the requirements, one unit of the item itself must be removable from the
            // player's inventory before production starts.
            if (inventoryCanBeProduction && InventoryHandler.get.data.RemoveInventory(inventoryItem, 1))
            {
                // A fresh UID keys the item in inventoryInProduction and in TimeActionHandler, and
                // the start time is taken now.
                inventoryItem.UID = Guid.NewGuid().ToString();
                inventoryItem.TimeAction.StartTime = DateTime.Now;
                inventoryInProduction.Add(inventoryItem.UID, inventoryItem);
                Inventory_Production(inventoryItem);

                HasAddInventory = true;
            }

        }
    }

    public void Inventory_Remove()
    { 
        // The item is only taken out if AddInventory accepts it with the value 2.
        // Dictionary.Remove on inventoryInReady does nothing if the UID is missing.
        if (HasAddInventory && InventoryHandler.get.data.AddInventory(inventoryCurrent, 2))
        {
            inventoryInReady.Remove(inventoryCurrent.UID);
            inventoryCurrent = null;

            HasAddInventory = false;
        }
    }

    /// <summary>
    /// Restores an item that came from the server with its own UID and start time, and removes no
    /// inventory or requirements.
    /// </summary>
    public void Network_Inventory_Add(InventoryData inventoryItem)
    { 
		if (!HasAddInventory)
		{
			inventoryInProduction.Add(inventoryItem.UID, inventoryItem);
			Inventory_Production(inventoryItem);

			HasAddInventory = true;
		}
    }

    public void Network_Inventory_Add_Complete()
    {
    }

    public void Inventory_Production(InventoryData inventoryItem)
    {

        inventoryCurrent = inventoryItem;

        // The action is rebuilt from the item's duration and stored start time, so an item resumed
        // partway through its time shows its progress right away.
        TimeAction action = new TimeAction("BUILD", inventoryItem.TimeAction.DurationInSeconds, inventoryItem.TimeAction.StartTime, string.Empty);
        // Calling the update once before registering shows the right stage at once, instead of
        // waiting for the first tick.
        Inventory_Production_Update(action);
        TimeActionHandler.get.TimeAction_Add(inventoryItem.UID, action, inventoryItem, Inventory_Production_Complete, Inventory_Production_Update);

    }

    public void Inventory_Production_Update(object returnObject)
    {
        TimeAction action = returnObject as TimeAction;

        // Maps progress to a stage: [0, 0.3) is "1", [0.3, 0.6) is "2", [0.6, 1) is "3" and 1 or
        // more is "4". For example, 0.45 gives "2". A negative value changes nothing.
        if (action.PercentageComplete >= 0.0f && action.PercentageComplete < .3f)
        {
            GI_Inventory_UpdateState(inventoryCurrent, "1");
        }
        else if (action.PercentageComplete >= .3f && action.PercentageComplete < .6f)
        {
            GI_Inventory_UpdateState(inventoryCurrent, "2");
        }
        else if (action.PercentageComplete >= .6f && action.PercentageComplete < 1f)
        {
            GI_Inventory_UpdateState(inventoryCurrent, "3");
        }
        else if (action.PercentageComplete >= 1f)
        {
            GI_Inventory_UpdateState(inventoryCurrent, "4");
        }
    }

    public void Inventory_Production_Complete(object returnObject)
    {

        InventoryData inventory = returnObject as InventoryData;
    }

    public void Inventory_SpeedUp(int speedUpCost)
    {
        if (inventoryInProduction.Count > 0 && inventoryCurrent != null)
        {
        }
    }


    #endregion

    #region [Building Child]

    public void Building_Child_Add(BuildingType buildingTypeChild, object buildingObject)
    {
        BuildingTypeAnimal obj = buildingObject as BuildingTypeAnimal;
        // The animal is reparented under the paddock, so it moves with the paddock when it is
        // dragged.
        obj.buildingRoot.transform.parent = buildingChildsParent.transform;

        buildingChildsAnimal.Add(obj);
        obj.buildingAnimalPaddock = this;
        obj.GI_Object_SetDepth();
        obj.Building_SetCollision();
        // Animals inside a paddock cannot be dragged on their own.
        obj.onDragLock = true;

        // The server is told about the animal, and the animal is also added to the map's building
        // list.
        BGClientHandler.get.AnimalAddToPaddock(buildingTypeChild.data.UID, data.UID, buildingTypeChild.data.ID, Network_Building_Child_Add_Complete);
        BuildingHandler.get.data.Building_OnMap_Add(obj);
    }

    public void Network_Building_Child_Add(BuildingType buildingTypeChild, object buildingObject)
    {
        BuildingTypeAnimal obj = buildingObject as BuildingTypeAnimal;
        obj.buildingRoot.transform.parent = buildingChildsParent.transform;

        // Unity's integer Random.Range excludes the upper bound, so this picks an index from the
        // free cells that are left.
        int randomItem = UnityEngine.Random.Range(0, buildingChildsPositions.Count);
        obj.GetBuildingLocalPosition = CellHandler.get.CellVectorToWorldPosition(buildingChildsPositions[randomItem], Shape);

        if (buildingChildsPositions.Count > 0)
        {
            // The chosen cell is taken out of the pool, so the next restored animal lands on a
            // different cell.
            buildingChildsPositions.RemoveAt(randomItem);
        }

        buildingChildsAnimal.Add(obj);

        obj.buildingAnimalPaddock = this;

        obj.GI_Object_SetDepth();
        obj.Building_SetCollision();
        obj.onDragLock = true;
    }

    public void Network_Building_Child_Add_Complete(object networkResponseData)
    {
    }

    public void Network_Building_Child_Remove()
    {

    }
    #endregion


    #region [Building]
    public void Building_SpeedUp(int speedUpCost)
    {
    }
    #endregion




    #region [Building Objects]

    public void Building_Up()
    {
        if (Placed)
        {
            // Only a placed building occupies grid cells, so an unplaced one has nothing to
            // remove.
            CellHandler.get.RemoveObject(this);
        }
    }

    public void Building_Place()
    {
        CellHandler.get.AddObjectAtPosition(this, GetCellPosition);
        Placed = true;
    }

    public void Network_Building_Place()
    {
        if (Placed)
        {
            // The request type depends on Placed: a placed building sends a reposition, and a new
            // one sends a first placement.
            BGClientHandler.get.BuildingRepositionOnMap(data.UID, data.ID, GetCellPosition, Network_Building_Place_Complete);
        }
        else
        {
            BGClientHandler.get.BuildingPositionOnMap(data.UID, data.ID, GetCellPosition, Network_Building_Place_Complete);
        }
    }


    public void Network_Building_Place_Complete(object networkResponseData)
    {
    }

    public void Building_Build()
    {
    }


    public void Building_SetCollision()
    {
        // Builds the polygon collider on the root from the collision points stored in data.
        polygonCollider = GOM.CreatePolygonCollider(buildingRoot, GOM.SerializableVectorToVector(data.BuildingCollisionVectors));
    }

    public void Building_GetCollision()
    {
    }

    public void Building_Collision_Enabled(bool isEnabled)
    {
        polygonCollider.enabled = isEnabled;
    }

    public void Building_SnapToGrid(Vector3 targetPosition)
    {
        CellVector targetCellPosition = CellHandler.get.WorldPositionToCellVector(targetPosition);
        // The target point is turned into a cell and back into a world position for the shape,
        // which snaps it to the grid.
        GetBuildingLocalPosition = CellHandler.get.CellVectorToWorldPosition(targetCellPosition, Shape);
    }

    public void Building_ResetPosition()
    {
        // Moves the object back to the cell stored in data, not to the cell under its current
        // transform.
        Building_SetPosition(Position);
    }

    public void Building_SetPosition(CellVector cellPosition)
    {
        // The depth is refreshed after every move because it comes from the world position.
        GetBuildingWorldPosition = CellHandler.get.CellVectorToWorldPosition(cellPosition, Shape);
        GI_Object_SetDepth();
    }
    #endregion


    #region [Resource Remove]
    public bool Resource_Remove
    {
        get
        {
            // This only checks that both gold and ruby are affordable; nothing is deducted until
            // Build_It.
            bool Resource_Remove = false;

            int buildingCurrentGoldPrice = BuildingHandler.get.data.GetBuildingCurrentGoldPrice(data);
            int buildingCurrentRubyPrice = BuildingHandler.get.data.GetBuildingCurrentRubyPrice(data);

            Log.get.Set("BuildingGoldPrice -> " + buildingCurrentGoldPrice);

            Resource_Remove = ResourceHandler.get.data.GoldCheckPrice(buildingCurrentGoldPrice) && ResourceHandler.get.data.RubyCheckPrice(buildingCurrentRubyPrice);

            return Resource_Remove;
        }
    }

    public void BuildOrDestroy(bool destroy)
    {
        // Called back by the not-enough-gold dialog: true throws away the unbought building, and
        // false goes on with the purchase.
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


    #region [GI Operations]
    public void GI_Init()
    {
        buildingRoot = gameObject;
        // The dictionaries must exist before any inventory call, because Inventory_Add and
        // Network_Inventory_Add write to them without checks.
        inventoryInProduction = new Dictionary<string, InventoryData>();
        inventoryInReady = new Dictionary<string, InventoryData>();


        buildingObject = gameObject;

        buildingObjectParent = GOM.CreateObjectLocal(gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.buildingObjectParent);
        buildingInventoryObjectsParent = GOM.CreateObjectLocal(gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.buildingObjectInventoryParent);

        // The visuals must be loaded before Building_ResetPosition, because that method sets depth
        // on the rear and front view tools found here.
        GI_Object_Load(data.BuildingType);

        buildingChildsAnimal = new List<BuildingTypeAnimal>();
        buildingChildsParent = GOM.CreateObjectLocal(gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.buildingObjectChildsParent);

        Building_SetCollision();
        Building_ResetPosition();
        // By default every shape cell is open to animals; the branches below trim the list for
        // particular building IDs.
        buildingChildsMovePositions = new List<CellVector>(Shape);

        //Child Positions Start
        if (data.ID.Equals("3003"))
        {
            // Keeps cells 0–4 and 6–7, which drops cell 5 and any cell from 8 on.
            buildingChildsMovePositions = Shape.GetRange(0, 5);
            buildingChildsMovePositions.AddRange(Shape.GetRange(6, 2));
        }
        else if (data.ID.Equals("3001"))
        {
            // Drops the last shape cell, then also drops index 11 of what is left.
            buildingChildsMovePositions = Shape.GetRange(0, Shape.Count - 1);
            buildingChildsMovePositions.RemoveAt(11);
        }
        else if (data.ID.Equals("3007"))
        {
            buildingChildsMovePositions.RemoveAt(0);
        }

        CellVector topCellHelper = Shape[0];

        // A cell replaces the current one if either x or y is larger. For example, (2,1) is
        // replaced by (1,3) because 3 > 1. The result is not a strict maximum on both axes.
        foreach (var item in Shape)
        {
            if ((item.x > topCellHelper.x) || (item.y > topCellHelper.y))
            {
                topCellHelper = item;
            }
        }

        topCell = topCellHelper;

        buildingChildsPositions = new List<CellVector>();
        // Copies the move cells into a separate list, so taking cells for animals does not shrink
        // buildingChildsMovePositions.
        buildingChildsMovePositions.ForEach(item => buildingChildsPositions.Add(item));
        //Child Positions End
    }

    public void GI_Object_Load(GameObjectType objectType)
    {
        // Unity's Destroy acts at the end of the frame, so the child count and indexes stay the
        // same while this loop runs.
        for (int i = 0; i < buildingObjectParent.transform.childCount; i++)
        {
            Destroy(buildingObjectParent.transform.GetChild(i).gameObject);
        }
        buildingObject = GOM.InstantiatePoolObjectWorld(buildingObjectParent, objectType.Vector, Vector3.one, objectType.objectName);

        // The rear and front view tools are looked up again because the model they live in was
        // just replaced.
        GI_Init_ViewTool();
    }

    public void GI_Init_ViewTool()
    {
        buildingObjectViewToolRear = GOM.FindInChild<ViewTool>(buildingObject, GameObjectHandler.get.buildingObjectAnimalRear);
        buildingObjectViewToolFront = GOM.FindInChild<ViewTool>(buildingObject, GameObjectHandler.get.buildingObjectAnimalFront);
    }

    public void GI_Object_SetDepth()
    {
        // The rear is drawn at base depth, animals at base + 1 and the front at base + 130. For
        // example, a position depth of 1000 gives 935, 936 and 1065.
        int depth = GetDepthByPosition - 65;
        buildingObjectViewToolRear.SetDepth(depth);
        buildingObjectViewToolFront.SetDepth(depth + 130);

        if (buildingChildsAnimal != null)
        {
            for (int i = 0; i < buildingChildsAnimal.Count; i++)
            {
                buildingChildsAnimal[i].buildingObjectViewTool.SetDepth(depth + 1);
            }
        }
    }

    public void GI_Object_SetDepth(int targetDepth)
    {
        // Same layering as the other overload, but from a fixed value; 29000 gives a rear of 28935
        // and a front of 29065, which keeps a dragged building on top.
        targetDepth = targetDepth - 65;

        int depth = GetDepthByPosition - 65;
        buildingObjectViewToolRear.SetDepth(targetDepth);
        buildingObjectViewToolFront.SetDepth(targetDepth + 130);

        if (buildingChildsAnimal != null)
        {
            for (int i = 0; i < buildingChildsAnimal.Count; i++)
            {
                buildingChildsAnimal[i].buildingObjectViewTool.SetDepth(targetDepth + 1);
            }
        }
    }

    public void GI_Object_SetColor(Color buildingColor)
    {
        buildingObjectViewToolRear.SetColor(buildingColor);
        buildingObjectViewToolFront.SetColor(buildingColor);

        // The tint is passed on to every animal and to the inventory model, if there is one, so
        // the whole paddock turns gray or red together.
        foreach (var item in buildingChildsAnimal)
        {
            item.GI_Object_SetColor(buildingColor);
        }

        if (buildingInventoryObjectViewTool != null)
        {
            buildingInventoryObjectViewTool.SetColor(buildingColor);
        }
    }

    public void SetColor_Blink_Start()
    {
        buildingObjectViewToolRear.SetColor_Blink_Start();
        buildingObjectViewToolFront.SetColor_Blink_Start();

        // Blinking covers the rear, the front and the animals, but not the inventory model.
        foreach (var item in buildingChildsAnimal)
        {
            item.buildingObjectViewTool.SetColor_Blink_Start();
        }
    }

    public void SetColor_Blink_Stop()
    {
        buildingObjectViewToolRear.SetColor_Blink_Stop();
        buildingObjectViewToolFront.SetColor_Blink_Stop();

        foreach (var item in buildingChildsAnimal)
        {
            item.buildingObjectViewTool.SetColor_Blink_Stop();
        }
    }

    public void GI_Destroy()
    {
        Destroy(gameObject);
    }

    public void GI_Inventory_UpdateState(InventoryData inventoryItem, string inventoryState)
    {
        // The model is only rebuilt when the stage changes, so repeated progress ticks within one
        // stage do nothing.
        if (inventoryState != inventoryLastState)
        {
            // Takes the first entry whose state matches; indexing [0] of an empty array throws
            // IndexOutOfRangeException if no entry matches.
            GameObjectType state = inventoryItem.InventoryType.Where(b => b.state == inventoryState).ToArray()[0];

            GI_Inventory_ObjectLoad(state);

            inventoryLastState = inventoryState;
        }
    }

    public void GI_Inventory_ObjectLoad(GameObjectType objectType)
    {
        if (buildingInventoryObject != null)
        {
            Destroy(buildingInventoryObject);
        }
        buildingInventoryObject = GOM.InstantiatePoolObjectLocal(buildingInventoryObjectsParent, objectType.Vector, Vector3.one, objectType.objectName);
        // A ViewTool is added to the new model so that GI_Object_SetColor can tint it.
        buildingInventoryObjectViewTool = buildingInventoryObject.AddComponent<ViewTool>();
    }

    public void Anim_Play(string animationStateName, bool animationValue)
    {
        // The Animator is fetched from the current model on every call, so it stays valid after
        // GI_Object_Load replaces the model.
        animator = buildingObject.GetComponent<Animator>();
        animator.SetBool(animationStateName, animationValue);

        animationLastState = animationStateName;

    }
    #endregion




    #region [Get Values]
    public CellVector GetCellPosition
    {
        get
        {
            // The cell is worked out from the live transform, not from data.Position, so during a
            // drag it is the cell under the building.
            return CellHandler.get.WorldPositionToCellVector(GetBuildingWorldPosition);
        }
    }

    public Vector3 GetWorldPosition
    {
        get
        {
            return CellHandler.get.CellVectorToWorldPosition(GetCellPosition, Shape);
        }
    }

    public Vector3 GetBuildingWorldPosition
    {
        get
        {
            return buildingRoot.transform.position;
        }
        set
        {
            buildingRoot.transform.position = GOM.ZeroY(value);
        }
    }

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

    public int GetDepthByPosition
    {
        get
        {
            // A larger world z gives a smaller depth, measured against the grid's
            // cellDepthMinusValue.
            return CellHandler.get.cellDepthMinusValue - (int)GetWorldPosition.z;
        }
    }

    public Color GetColorByPosition
    {
        get
        {
            // White where the shape fits at the current cell, red where it does not.
            return CellHandler.get.CanObjectBePlacedAtPosition(data.BuildingCellShape, GetCellPosition) ? Color.white : Color.red;
        }
    }

    public void Building_Child_Handle()
    {
        StartCoroutine(Building_Child_Handle_Coroutine());
    }

    IEnumerator Building_Child_Handle_Coroutine()
    {
        BuildingTypeAnimal[] buildAnimalDepth = new BuildingTypeAnimal[buildingChildsAnimal.Count];

        for (int i = 0; i < buildingChildsAnimal.Count; i++)
        {
            buildAnimalDepth[i] = buildingChildsAnimal[i];
        }

        // Sorts animals by local y from highest to lowest.
        Array.Sort(buildAnimalDepth,
            delegate(BuildingTypeAnimal p1, BuildingTypeAnimal p2)
            {
                return p2.GetBuildingLocalPosition.y.CompareTo(p1.GetBuildingLocalPosition.y);
            });

        for (int i = 0; i < buildAnimalDepth.Length; i++)
        {
            // Depths go up by 20 down the list. For example, y values 2, 5 and 1 are ordered 5, 2,
            // 1 and get rear + 1, rear + 21 and rear + 41, so lower animals are drawn over higher
            // ones.
            buildAnimalDepth[i].buildingObjectViewTool.SetDepth(buildingObjectViewToolRear.SetDepthValue + 1 + 20 * i);
        }
        // All the work is done before this yield; the coroutine then waits one frame and ends.
        yield return null;
    }

    public void Building_Common()
    { 
    }


    public int GetAnimalsCount
    {
        get
        {
            // A null list, as before GI_Init, counts as zero animals.
            return buildingChildsAnimal != null ? buildingChildsAnimal.Count : 0;
        }
    }

    public bool GetCanAddAnimal
    {
        get
        {
            // A paddock holds at most five animals: this is true only while the count is four or
            // less.
            return GetAnimalsCount < 5 ? true : false;
        }
    }
    #endregion
}
