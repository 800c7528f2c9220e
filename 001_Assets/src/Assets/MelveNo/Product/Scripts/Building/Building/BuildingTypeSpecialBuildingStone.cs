/*
 * Lets a building on an isometric grid be long-pressed and dragged to a new cell; a click only
 * shows a popup message. GI_Init builds its visuals and collider and moves it to its stored cell.
 * The drag callbacks lift it off CellHandler's grid, snap it cell by cell, and tint it by whether
 * the footprint fits. On release it registers the new spot and reports it through BGClientHandler,
 * returns to the cell it left, or is destroyed if it was never placed. The Placed and Moving flags
 * decide which branch each step takes, and the Inventory_, Network_Inventory and speed-up members
 * have empty bodies.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class BuildingTypeSpecialBuildingStone : MonoBehaviour, BuildingType, CellObject {
    public object BuildingTypeObject { get; set; }
    public BuildingData data { get; set; }
    public List<CellVector> Shape {
        get { return data.BuildingCellShape; }
        set { data.BuildingCellShape = value; }
    }

    public CellVector Position {
        get { return data.BuildingPosition; }
        set { data.BuildingPosition = value; }
    }

    /// <summary>
    /// Inventory state last shown by GI_Inventory_UpdateState; passing the same state again skips
    /// reloading the inventory sprite.
    /// </summary>
    public string inventoryLastState;

    public TimeAction buildingTimeAction { get; set; }

    public Dictionary<string, InventoryData> inventoryInProduction { get; set; }
    public Dictionary<string, InventoryData> inventoryInReady { get; set; }
    public InventoryData inventoryCurrent { get; set; }

    public GameObject buildingRoot { get; set; }
    public GameObject buildingObject { get; set; }

    public GameObject buildingObjectParent;
    public GameObject buildingInventoryObjectsParent;
    public GameObject buildingInventoryObject;

    public ViewTool buildingObjectViewTool;
    public ViewTool buildingInventoryObjectViewTool;

    /// <summary>
    /// Cell read from the transform at drag start; OnDragEnd moves a placed building back here when
    /// the drop cell is blocked.
    /// </summary>
    public CellVector lastPlacedPosition;
    /// <summary>
    /// RealTime.time at drag start, compared in OnDrag against the 0.25 s arrow and 1 s lift
    /// thresholds.
    /// </summary>
    public float PressedTime;
    /// <summary>
    /// True once the footprint is registered in CellHandler; it chooses reposition over first
    /// placement in Network_Building_Place, and return over destroy on a failed drop.
    /// </summary>
    public bool Placed = false;
    public bool Moving = false;
    public bool HasAddInventory = false;

    public Animator animator;
    public string animationLastState;

    public PolygonCollider2D polygonCollider;

    public void Initialization() {
    }

    public void OnClick() {
        UIPopupMessage.@get.UI_DoVisible("Farm expansion is in development!!!");
    }

    public void OnPress(bool pressed) {
    }

    public void OnDragStart() {
        PressedTime = RealTime.time;
        lastPlacedPosition = GetCellPosition;
    }

    public void OnDrag(Vector2 delta) {
        // Lifting needs a hold: with PressedTime 10.0, the drag arrow shows from 10.25 and the
        // building lifts from 11.0 if data.CanDrag; before that, drag events only show the arrow.
        if (!Moving && data.CanDrag) {
            if (PressedTime + .25f <= RealTime.time) {
                UIBuildingDragArrow.@get.UI_DoVisible_DragArrow(PressedTime);
            }
            if (PressedTime + 1f <= RealTime.time) {
                Moving = true;
                UIBuildingDragArrow.@get.UI_DoHide();
                CameraHandler.@get.onDraggedFromObject = true;
                // A fixed depth is used while the building is lifted; GI_Object_SetDepth restores
                // a position-based depth on drop.
                buildingObjectViewTool.SetDepth(29000);

                // Building_Up frees the building's own cells first, so the footprint test below is
                // not blocked by the cells it is leaving.
                Building_Up();
                SetColor_Blink_Start();
            }
        }

        if (Moving) {
            // The List overload treats every occupied cell, locked ones included, as blocking; a
            // steady red tint marks a spot that won't fit, blinking marks one that will.
            if (!CellHandler.@get.CanObjectBePlacedAtPosition(data.BuildingCellShape, GetCellPosition)) {
                SetColor_Blink_Stop();
                GI_Object_SetColor(Color.red);
            } else {
                SetColor_Blink_Start();
            }
            // delta is converted as a screen point, and snapping goes world to cell and back to
            // world, so the building jumps whole cells.
            Building_SnapToGrid(CameraHandler.@get.mainCamera.ScreenToWorldPoint(delta));
        }
    }

    public void OnDragEnd() {
        UIBuildingDragArrow.@get.UI_DoHide();
        if (Moving) {
            // Re-tests the cell the transform was last snapped to, since that is where
            // GetCellPosition reads from.
            if (CellHandler.@get.CanObjectBePlacedAtPosition(data.BuildingCellShape, GetCellPosition)) {
                if (!Placed) {
                    Resource_Remove();
                }

                // Must run before Building_Place, which sets Placed, because
                // Network_Building_Place reads Placed to choose reposition over first placement.
                Network_Building_Place();
                Building_Place();
                GI_Object_SetDepth();
            } else {
                // if Building is already Placed on cell. Building go to last position.
                if (Placed) {
                    // Returns to the cell saved in OnDragStart and re-registers there, since
                    // Building_Up removed it from the grid when the lift began.
                    Building_SetPosition(lastPlacedPosition);
                    Building_Place();
                } else { // When add a new building from inventory or something and you can't place it on cell. Destroy!
                    GI_Destroy();
                }
            }

            // Runs on every lifted drop, so blinking stops and the tint resets to white whatever
            // the outcome.
            Moving = false;
            SetColor_Blink_Stop();
            GI_Object_SetColor(Color.white);
        }
    }

    public void Inventory_Add(InventoryData inventoryItem) {
    }

    public void Inventory_Remove() {
    }

    public void Network_Inventory_Add(InventoryData inventoryItem) {
    }

    public void Network_Inventory_Add_Complete() {
    }

    public void Inventory_Production(InventoryData inventoryItem) {
    }

    public void Inventory_Production_Update(object returnObject) {
    }

    public void Inventory_Production_Complete(object returnObject) {
    }

    public void Inventory_SpeedUp(int speedUpCost) {
    }

    public void Network_Building_Child_Add(BuildingType buildingTypeChild, object buildingObject) {
    }

    public void Network_Building_Child_Remove() {
    }

    public void Building_SpeedUp(int speedUpCost) {
    }

    /// <summary>
    /// Only a placed building has cells to release; RemoveObject would throw KeyNotFoundException
    /// for an object never registered.
    /// </summary>
    public void Building_Up() {
        if (Placed) {
            CellHandler.@get.RemoveObject(this);
        }
    }

    /// <summary>
    /// Registers at the cell derived from the current transform, not at data.BuildingPosition;
    /// AddObjectAtPosition overwrites occupants, so callers test the footprint first.
    /// </summary>
    public void Building_Place() {
        CellHandler.@get.AddObjectAtPosition(this, GetCellPosition);
        Placed = true;
    }

    /// <summary>
    /// Both calls send data.UID, data.ID and the current cell, and report back to
    /// Network_Building_Place_Complete, which has an empty body.
    /// </summary>
    public void Network_Building_Place() {
        if (Placed) {
            BGClientHandler.@get.BuildingRepositionOnMap(data.UID, data.ID, GetCellPosition, Network_Building_Place_Complete);
        } else {
            BGClientHandler.@get.BuildingPositionOnMap(data.UID, data.ID, GetCellPosition, Network_Building_Place_Complete);
        }
    }

    public void Network_Building_Place_Complete(object networkResponseData) {
    }

    public void Building_Build() {
    }

    /// <summary>
    /// Building_Collision_Enabled dereferences polygonCollider, so this must run before it.
    /// </summary>
    public void Building_SetCollision() {
        polygonCollider = GOM.CreatePolygonCollider(buildingRoot, GOM.SerializableVectorToVector(data.BuildingCollisionVectors));
    }

    public void Building_GetCollision() {
    }

    public void Building_Collision_Enabled(bool isEnabled) {
        polygonCollider.enabled = isEnabled;
    }

    public void Building_SnapToGrid(Vector3 targetPosition) {
        CellVector c_targetPositionCell = CellHandler.@get.WorldPositionToCellVector(targetPosition);
        // Sets the local position, unlike Building_SetPosition, which sets the world position.
        GetBuildingLocalPosition = CellHandler.@get.CellVectorToWorldPosition(c_targetPositionCell, Shape);
    }

    /// <summary>
    /// Moves the transform to data.BuildingPosition, the stored cell, and refreshes the depth.
    /// </summary>
    public void Building_ResetPosition() {
        Building_SetPosition(Position);
    }

    public void Building_SetPosition(CellVector cellPosition) {
        GetBuildingWorldPosition = CellHandler.@get.CellVectorToWorldPosition(cellPosition, Shape);

        GI_Object_SetDepth();
    }

    public void Resource_Remove() {
    }

    public void GI_Init() {
        // Order matters here: buildingRoot backs the position properties, and the parents must
        // exist before GI_Object_Load instantiates under them. Building_ResetPosition calls
        // GI_Object_SetDepth, which needs the ViewTool that GI_Object_Load attaches.
        buildingRoot = gameObject;
        inventoryInProduction = new Dictionary<string, InventoryData>();

        // Holds this object only until GI_Object_Load replaces it with the pooled sprite object.
        buildingObject = gameObject;

        buildingObjectParent = GOM.CreateObjectLocal(gameObject, Vector3.zero, Vector3.one, GameObjectHandler.@get.buildingObjectParent);
        buildingInventoryObjectsParent = GOM.CreateObjectLocal(gameObject, Vector3.zero, Vector3.one, GameObjectHandler.@get.buildingObjectInventoryParent);

        GI_Object_Load(data.BuildingType);

        Building_SetCollision();
        Building_ResetPosition();
    }

    public void GI_Object_Load(GameObjectType objectType) {
        // The pooled object goes under buildingObjectParent; its new ViewTool carries all later
        // depth and color changes.
        buildingObject = GOM.InstantiatePoolObjectWorld(buildingObjectParent, objectType.Vector, Vector3.one, objectType.objectName);

        GI_Init_ViewTool();
    }


    public void GI_Init_ViewTool() {
        buildingObjectViewTool = buildingObject.AddComponent<ViewTool>();
    }

    public void GI_Object_SetDepth() {
        // The inventory sprite takes the next depth value, so the two stay adjacent in sort order.
        int depth = GetDepthByPosition;

        buildingObjectViewTool.SetDepth(depth);
        if (buildingInventoryObjectViewTool != null) {
            buildingInventoryObjectViewTool.SetDepth(depth + 1);
        }
    }

    public void GI_Object_SetColor(Color buildingColor) {
        buildingObjectViewTool.SetColor(buildingColor);
        if (buildingInventoryObjectViewTool != null) {
            buildingInventoryObjectViewTool.SetColor(buildingColor);
        }
    }

    public void SetColor_Blink_Start() {
        buildingObjectViewTool.SetColor_Blink_Start();

        if (buildingInventoryObjectViewTool != null) {
            buildingInventoryObjectViewTool.SetColor_Blink_Start();
        }
    }

    public void SetColor_Blink_Stop() {
        buildingObjectViewTool.SetColor_Blink_Stop();

        if (buildingInventoryObjectViewTool != null) {
            buildingInventoryObjectViewTool.SetColor_Blink_Stop();
        }
    }

    public void GI_Destroy() {
        Destroy(gameObject);
    }

    //	M: Game Interface: Inventory

    public void GI_Inventory_UpdateState(InventoryData inventoryItem, string inventoryState) {
        if (inventoryState != inventoryLastState) {
            // Takes the first InventoryType entry whose state matches; ToArray()[0] throws
            // IndexOutOfRangeException when none match, and inventoryLastState is then left
            // unchanged.
            GameObjectType gotType = inventoryItem.InventoryType.Where(b => b.state == inventoryState).ToArray()[0];
            GI_Inventory_ObjectLoad(gotType);

            inventoryLastState = inventoryState;
        }
    }

    public void GI_Inventory_ObjectLoad(GameObjectType objectType) {
        // Clear all InventoryItem of Building
        foreach (Transform childTransform in buildingInventoryObjectsParent.transform) {
            // Unity's Destroy takes effect at the end of the frame, so the old children still
            // exist while the new one is created.
            Destroy(childTransform.gameObject);
        }
        buildingInventoryObject = GOM.InstantiatePoolObjectLocal(buildingInventoryObjectsParent, objectType.Vector, Vector3.one, objectType.objectName);
        // Replacing this ViewTool lets GI_Object_SetDepth, GI_Object_SetColor and the blink
        // methods drive the new inventory sprite together with the building.
        buildingInventoryObjectViewTool = buildingInventoryObject.AddComponent<ViewTool>();
    }

    //	M: Game Interface: Animator

    public void Anim_Play(string animationStateName, bool animationValue) {
        // The Animator is looked up on buildingObject at each call, so it follows whatever
        // GI_Object_Load last loaded.
        animator = buildingObject.GetComponent<Animator>();
        animator.SetBool(animationStateName, animationValue);
        animationLastState = animationStateName;
    }

    //	M: Getter/Setter

    public CellVector GetCellPosition {
        // Derived from the transform, so during a drag it tracks the snapped cell rather than the
        // stored data.BuildingPosition.
        get { return CellHandler.@get.WorldPositionToCellVector(GetBuildingWorldPosition); }
    }

    public Vector3 GetWorldPosition {
        get { return CellHandler.@get.CellVectorToWorldPosition(GetCellPosition, Shape); }
    }

    public Vector3 GetBuildingWorldPosition {
        get { return buildingRoot.transform.position; }
        set { buildingRoot.transform.position = GOM.ZeroY(value); }
    }

    public Vector3 GetBuildingLocalPosition {
        get { return buildingRoot.transform.localPosition; }
        set { buildingRoot.transform.localPosition = GOM.ZeroY(value); }
    }

    public int GetDepthByPosition {
        get {
            // If Shape is the single cell (0,0) at cell (2,3), CellVectorToWorldPosition gives z =
            // (1128 - 31000) / 2 = -14936, so the depth is 1000 - (-14936) = 15936 with the
            // default cellDepthMinusValue.
            return CellHandler.@get.cellDepthMinusValue - (int)GetWorldPosition.z;
        }
    }

    public Color GetColorByPosition {
        get {
            // Tests the stored Position with the List overload, so cells the building itself holds
            // count as blocked.
            return CellHandler.@get.CanObjectBePlacedAtPosition(data.BuildingCellShape, Position) ? Color.white : Color.red;
        }
    }

    public void Building_Common() {
    }
}
