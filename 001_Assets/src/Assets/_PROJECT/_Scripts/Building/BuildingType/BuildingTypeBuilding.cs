/*
 * A Unity component for a grid building that can be dragged to another cell and runs one inventory
 * production at a time. OnPress records when the press began, and OnDrag lifts the building off
 * the cell grid after a one-second hold and then snaps it to cells while tinting it. OnDragEnd
 * commits the new cell, returns to lastPlacedPosition, or destroys the object. Inventory_Add
 * spends the required items and hands the item to Inventory_Production, whose TimeAction update
 * callback swaps the displayed inventory model through four states. The building's data must be
 * set before GI_Init, and GI_Init must run before the other methods, since it creates the
 * dictionaries, parents and view tool they use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class BuildingTypeBuilding : MonoBehaviour, BuildingType, CellObject
{
    #region VARIABLES

        #region GAME

    /// <summary>
    /// The state key last shown for the inventory model. It starts null, so the first
    /// GI_Inventory_UpdateState call always loads a model.
    /// </summary>
    public string inventoryLastState;

    #endregion

        #region INTERFACE 
    #region BUILDING
    /// <summary>
    /// Shape and Position read and write straight through to data, so data must be assigned before
    /// either is used.
    /// </summary>
    public List<CellVector> Shape { get { return data.BuildingCellShape; } set { data.BuildingCellShape = value; } }
    public CellVector Position { get { return data.BuildingPosition; } set { data.BuildingPosition = value; } }
    public object BuildingTypeObject { get; set; }

    public BuildingData data { get; set; }
    #endregion

    #region TIME ACTION
    public TimeAction buildingTimeAction { get; set; }
    #endregion

    #region DICTIONARY
    public Dictionary<string, InventoryData> inventoryInProduction { get; set; }
    public Dictionary<string, InventoryData> inventoryInReady { get; set; }
    public InventoryData inventoryCurrent { get; set; }
    #endregion

    #endregion

        #region STATIC

    public GameObject buildingObjectParent;
    public GameObject buildingInventoryObjectsParent;
    public GameObject buildingRoot { get; set; }
    public GameObject buildingObject { get; set; }
    public GameObject buildingInventoryObject;
    public ViewTool buildingObjectViewTool;
    public ViewTool buildingInventoryObjectViewTool;

    #endregion

        #region LOGIC

    /// <summary>
    /// The cell the building occupied when the drag began, used to put it back when the drop cell
    /// is rejected.
    /// </summary>
    public CellVector lastPlacedPosition;

    #endregion

        #region TOUCH

    /// <summary>
    /// The press start time from RealTime.time, compared in OnDrag to decide when a hold becomes a
    /// move.
    /// </summary>
    public float PressedTime = 0.0f;

    #endregion

        #region OTHER

    public bool Placed = false;
    public bool Moving = false;
    /// <summary>
    /// True while an inventory item is in production or waiting to be collected; it blocks further
    /// Inventory_Add calls until Inventory_Remove clears it.
    /// </summary>
    public bool HasAddInventory = false;
    public Animator animator;
    public string animationLastState;
    public PolygonCollider2D polygonCollider;

    #endregion
    #endregion

    #region INITIALIZATION
    public void Initialization()
    {
    }

    #endregion

    #region TOUCH
    public void OnClick()
    {
        // Clicks are ignored mid-move; otherwise the panel depends on whether a production is
        // already running.
        if (!Moving)
        {
            if (!HasAddInventory)
            {
                UICMField.@get.UI_DoVisible();
            }
            else
            {
                UIBuildingProgressBar.@get.UI_DoVisible();
            }
        }
    }

    public void OnPress(bool pressed)
    {
        // Pressed
        if (pressed)
        {
            // Releasing the press restores the normal tint that dragging may have changed to red.
            PressedTime = RealTime.time;
        }
        // Not Pressed
        else
        {
            // Up Color
            GI_Object_SetColor(Color.white);
        }
    }

    public void OnDragStart()
    {
        // Captured before any movement so OnDragEnd can return the building here.
        lastPlacedPosition = GetCellPosition;
    }

    public void OnDrag(Vector2 delta)
    {
        if (!Moving)
        {
            if (PressedTime+0.25f <= RealTime.time)
            {
            }

            // The building starts moving only after a one-second hold. With a press at 10.0, a
            // drag at 10.6 does nothing and a drag at 11.0 lifts it.
            if (PressedTime + 1 <= RealTime.time)
            {
                UIBuildingDragArrow.@get.UI_DoHide();
                // The camera flag is raised so the camera handler can tell this drag came from an
                // object. Moving is set last, so later OnDrag calls take the snapping branch.
                CameraHandler.@get.onDraggedFromObject = true;
                Building_Up();
                Moving = true;
            }
        }
        else
        {
            // The tint comes from GetColorByPosition, white or red, before the building snaps to
            // the cell under the drag point.
            GI_Object_SetColor(GetColorByPosition);
            Building_SnapToGrid(CameraHandler.@get.mainCamera.ScreenToWorldPoint(delta));
        }
    }

    public void OnDragEnd()
    {
        if (Moving)
        {
            // Destination Collision False
            if (CellHandler.@get.CanObjectBePlacedAtPosition(data.BuildingCellShape, GetCellPosition))
            {
                // Position is committed first because Building_Up and Building_Place both act on
                // Position rather than on the transform.
                Position = GetCellPosition;
                // Building -> For prevent same position add
                if (Placed)
                {
                    Building_Up();
                    Building_Place();
                }
                else
                {
                    Building_Place();
                }
            }
            // Destination Collision True
            else
            {
                // Building
                if (Placed)
                {
                    Building_Up();
                    // The transform goes back to the saved cell. Position still holds the previous
                    // committed cell, so Building_Place re-registers it there.
                    Building_SetPosition(lastPlacedPosition);
                    Building_Place();
                }
                // Production Center
                else
                {
                    // An unplaced object with no valid drop cell is removed entirely.
                    GI_Destroy();
                }
            }

            Moving = false;
        }
    }
    #endregion

    #region INVENTORY
    public void Inventory_Add(InventoryData inventoryItem)
    {
        if (!HasAddInventory)
        {
            {
                // Every requirement is checked without stopping early; an empty list leaves
                // enoughInventory true.
                List<InventoryTypeData> requireObject = inventoryItem.requireObject;
                bool enoughInventory = true;

                for (int i = 0; i < requireObject.Count; i++)
                {
                    if (!InventoryHandler.@get.data.RemoveInventoryCheck(requireObject[i].ID, requireObject[i].Count))
                        enoughInventory = false;
                }

                // The item itself is removed only after all requirements pass. A fresh UID and a
                // start time of now are assigned only on success.
                if (enoughInventory && InventoryHandler.@get.data.RemoveInventory(inventoryItem, 1))
                {
                    inventoryItem.UID = Guid.NewGuid().ToString();
                    inventoryItem.TimeAction.StartTime = DateTime.Now;
                    inventoryInProduction.Add(inventoryItem.UID, inventoryItem);
                    Inventory_Production(inventoryItem);
                    HasAddInventory = true;
                }
            }
        }
    }

    public void Inventory_Remove()
    {
        // Collection happens only if a production exists and the inventory handler accepts the
        // item. Clearing the flag then lets Inventory_Add start a new one.
        if (HasAddInventory && InventoryHandler.@get.data.AddInventory(inventoryCurrent, 2))
        {
            inventoryInReady.Remove(inventoryCurrent.UID);
            inventoryCurrent = null;
            HasAddInventory = false;
        }
    }

    public void Network_Inventory_Add(InventoryData inventoryItem)
    {
        if (!HasAddInventory)
        {
            // Unlike Inventory_Add, no inventory is spent and the item keeps its existing UID and
            // StartTime, so production progress comes from the stored start time.
            inventoryInProduction.Add(inventoryItem.UID, inventoryItem);
            Inventory_Production(inventoryItem);
            HasAddInventory = true;
        }
    }

    public void Network_Inventory_Add_Complete()
    {
    }

        #region INVENTORY PRODUCTION
    public void Inventory_Production(InventoryData inventoryItem)
    {
        // inventoryCurrent must be set before the first update call, because
        // Inventory_Production_Update reads it to choose the model.
        inventoryCurrent = inventoryItem;

        // Create Time Action Object
        TimeAction timeAction = new TimeAction("BUILD", inventoryItem.TimeAction.DurationInSeconds, inventoryItem.TimeAction.StartTime, string.Empty);

        // Call Animation Update First Step
        Inventory_Production_Update(timeAction);

        // Add Time Action Pool
        TimeActionHandler.@get.TimeAction_Add(inventoryItem.UID, timeAction, inventoryItem, Inventory_Production_Complete, Inventory_Production_Update);
    }

    /// <summary>
    /// Maps progress to a state key: [0,0.3) gives "1", [0.3,0.6) gives "2", [0.6,1) gives "3", and
    /// 1 or more gives "4". For example, 0.45 selects "2". A negative value matches no branch and
    /// changes nothing.
    /// </summary>
    public void Inventory_Production_Update(object returnObject)
    {
        TimeAction timeAction = returnObject as TimeAction;

        if (timeAction.PercentageComplete >= 0 && timeAction.PercentageComplete < 0.3f)
        {
            GI_Inventory_UpdateState(inventoryCurrent, "1");
        }
        else if (timeAction.PercentageComplete >= 0.3f && timeAction.PercentageComplete < 0.6f)
        {
            GI_Inventory_UpdateState(inventoryCurrent, "2");
        }
        else if (timeAction.PercentageComplete >= 0.6f && timeAction.PercentageComplete < 1f)
        {
            GI_Inventory_UpdateState(inventoryCurrent, "3");
        }
        else if (timeAction.PercentageComplete >= 1f)
        {
            GI_Inventory_UpdateState(inventoryCurrent, "4");
        }
    }

    public void Inventory_Production_Complete(object returnObject)
    {
    }

        #endregion

    public void Inventory_SpeedUp(int speedUpCost)
    {
        // Acts only while something is registered in production and a current item exists.
        if (inventoryInProduction.Count > 0 && inventoryCurrent != null)
        {
        }
    }

    #endregion

    #region BUILDING
    public void Network_Building_Child_Add(BuildingType buildingTypeChild, object buildingObject)
    {
    }

    public void Network_Building_Child_Remove()
    {
    }

        #region BUILDING TIME ACTION
    public void Building_SpeedUp(int speedUpCost)
    {
    }

        #endregion

    public void Building_Up()
    {
        CellHandler.@get.RemoveObjectAtPosition(Position);
    }

    public void Building_Place()
    {
        CellHandler.@get.AddObjectAtPosition(this, Position);
    }

    public void Building_Build()
    {
    }
    #endregion

    #region BUILDING UTILS
        #region BUILDING COLLISION
    /// <summary>
    /// The collider is built on the root from the data's collision vectors.
    /// Building_Collision_Enabled needs this to have run first, or polygonCollider is null.
    /// </summary>
    public void Building_SetCollision()
    {
        polygonCollider = GOM.CreatePolygonCollider(buildingRoot, GOM.SerializableVectorToVector(data.BuildingCollisionVectors));
    }

    public void Building_GetCollision()
    {
    }

    public void Building_Collision_Enabled(bool isEnabled)
    {
        polygonCollider.enabled = isEnabled;
    }
        #endregion

    /// <summary>
    /// Converting world to cell and back lands the building on its cell's world position. This sets
    /// the local position and, unlike Building_SetPosition, does not update depth.
    /// </summary>
    public void Building_SnapToGrid(Vector3 targetPosition)
    {
        CellVector targetCellVector = CellHandler.@get.WorldPositionToCellVector(targetPosition);

        // Snap
        GetBuildingLocalPosition = CellHandler.@get.CellVectorToWorldPosition(targetCellVector);
    }

    public void Building_ResetPosition()
    {
        Building_SetPosition(Position);
    }

    public void Building_SetPosition(CellVector cellPosition)
    {
        // Sets the world position from the cell and then refreshes depth, so drawing order follows
        // the new cell.
        GetBuildingWorldPosition = CellHandler.@get.CellVectorToWorldPosition(cellPosition);
        GI_Object_SetDepth();
    }
    #endregion

        #region RESOURCE UTILS
    public void Resource_Remove()
    {
    }
    #endregion

    #region GAME INTERFACE
    public void GI_Init()
    {
        // Building Root
        buildingRoot = transform.gameObject;

        // Dictonary
        inventoryInProduction = new Dictionary<string, InventoryData>();
        inventoryInReady = new Dictionary<string, InventoryData>();

        // BUILDING GAME OBJECT PARENT
        buildingObject = transform.gameObject;
        // Two child parents are created under the root: one holds the building model and the other
        // the inventory model, so each can be replaced on its own.
        buildingObjectParent = GOM.CreateObjectLocal(transform.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.@get.buildingObjectParent);
        buildingInventoryObjectsParent = GOM.CreateObjectLocal(transform.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.@get.buildingObjectInventoryParent);

        // BUILDING OBJECT
        GI_Object_Load(data.BuildingType);
    }

        #region BUILDING OBJECT UTILS
    public void GI_Object_Load(GameObjectType objectType)
    {
        // Replaces the root reference placed in buildingObject by GI_Init with the instantiated
        // model, which the view tool and Anim_Play then use.
        buildingObject = GOM.InstantiatePoolObjectWorld(buildingObjectParent, objectType.Vector, Vector3.one, objectType.objectName);

        GI_Init_ViewTool();
    }

    public void GI_Init_ViewTool()
    {
        buildingObjectViewTool = buildingObject.AddComponent<ViewTool>();
    }

    public void GI_Object_SetDepth()
    {
        int depth = GetDepthByPosition;
        buildingObjectViewTool.SetDepth(depth);

        if (buildingInventoryObjectViewTool != null)
        {
            // The inventory model is drawn one depth above the building so it appears in front of
            // it.
            buildingInventoryObjectViewTool.SetDepth(depth + 1);
        }
    }

    public void GI_Object_SetColor(Color buildingColor)
    {
        buildingObjectViewTool.SetColor(buildingColor);

        if (buildingInventoryObjectViewTool != null)
        {
            buildingInventoryObjectViewTool.SetColor(buildingColor);
        }
    }
        #endregion

    public void GI_Destroy()
    {
        Destroy(transform.gameObject);
    }
        #region INVENTORY PRODUCTION OBJECT UTILS
    public void GI_Inventory_UpdateState(InventoryData inventoryItem, string inventoryState)
    {
        // Update Inventory State Change
        if (inventoryState != inventoryLastState)
        {
            // Needs at least one InventoryType entry whose state matches; with none, indexing the
            // empty array throws. The model is reloaded only when the state changes.
            GI_Inventory_ObjectLoad(inventoryItem.InventoryType.Where(b => b.state == inventoryState).ToArray()[0]);

            inventoryLastState = inventoryState;
        }
    }

    public void GI_Inventory_ObjectLoad(GameObjectType objectType)
    {
        // First -> Destroy All Object
        foreach (Transform child in buildingInventoryObjectsParent.transform)
        {
            // Existing inventory models are destroyed before the new one is created, so only one
            // is shown at a time.
            Destroy(child.gameObject);
        }

        // Second -> Create New Inventory Object
        buildingInventoryObject = GOM.InstantiatePoolObjectLocal(buildingInventoryObjectsParent, objectType.Vector, Vector3.one, objectType.objectName);
        buildingInventoryObjectViewTool = buildingInventoryObject.AddComponent<ViewTool>();
        // The new model is placed four above the building's last common depth until
        // GI_Object_SetDepth next sets it to depth plus one.
        buildingInventoryObjectViewTool.SetDepthValue = buildingObjectViewTool.lastSettedCommonDepth + 4;
    }

    public void Anim_Play(string animationStateName, bool animationValue)
    {
        // The Animator is looked up on every call. The state name is kept so the last requested
        // animation is known.
        animator = buildingObject.GetComponent<Animator>();
        animator.SetBool(animationStateName, animationValue);
        animationLastState = animationStateName;
    }
        #endregion
    #endregion

        #region VECTOR GETTER
    public CellVector GetCellPosition
    {
        get
        {
            // The cell under the root's current world position, which follows the building while
            // it is dragged.
            return CellHandler.@get.WorldPositionToCellVector(GetBuildingWorldPosition);
        }
    }

    public Vector3 GetWorldPosition
    {
        get
        {
            // Round-trips through the cell, so the result is the snapped cell position rather than
            // the raw transform position.
            return CellHandler.@get.CellVectorToWorldPosition(GetCellPosition);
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

    /// <summary>
    /// Depth falls as z rises, and the cast truncates: with cellDepthMinusValue 1000 and z 12.7 the
    /// depth is 1000 - 12 = 988.
    /// </summary>
    public int GetDepthByPosition { get { return CellHandler.@get.cellDepthMinusValue - (int)GetWorldPosition.z; } }

    /// <summary>
    /// Checks the shape against the stored Position and returns white if it can be placed,
    /// otherwise red.
    /// </summary>
    public Color GetColorByPosition { get { return CellHandler.@get.CanObjectBePlacedAtPosition(data.BuildingCellShape, Position) ? Color.white : Color.red; } }

    #endregion

        #region COMMON
    public void Building_Common()
    {
    }
#endregion
}
