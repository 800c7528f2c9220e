/*
 * Runs the same obstacle context menu as UICMInvert, line for line, but as a separate singleton
 * registered with UIHanlder on its own. Opening for a BuildingTypeObstacle activates the panel,
 * clamps it on screen while panning the camera, and binds pooled item slots to the inventories
 * that obstacle requires. The open flow, the positioning coroutine and slot filling all read the
 * one buildingType field, which UI_DoVisible_Obstacle sets first.
 */
using UnityEngine;
using System.Collections;

public class UICMInvertAndStore : MonoBehaviour, IUIProvider {
    public UICMInvertAndStore() {  }
    public static UICMInvertAndStore get { get { return Singleton<UICMInvertAndStore>.Instance; } }

    public GameObject panel;
    public bool inited { get; set; }
    public bool visible { get; set; }

    public bool uiResizableByScreenSize;
    public GameObject uiCMInventoriesParent;
    public UI2DSprite uiCMBackground;
    public Sprite[] uiCMBackgroundSprites;

    /// <summary>
    /// Limits in unscaled UI units; the panel is pushed back whenever its edges would pass plus or
    /// minus these values after root scaling.
    /// </summary>
    public int uiCMHeight = 865;
    public int uiCMWidth = 1153;

    public BuildingTypeObstacle buildingType;

    public int currentPage;
    public int maxPages;
    public GameObject[] inventoriesObjects;

    public bool uiOnUpdatedPosition;

    public bool resizable { get { return uiResizableByScreenSize; } set { uiResizableByScreenSize = value; } }
    /// <summary>
    /// Reads and writes the transform's name, so renaming here renames the GameObject.
    /// </summary>
    public string name { get { return transform.name; } set { transform.name = value; } }

    float uiContextMenuSizeUpDefault = 550;
    float uiContextMenuSizeDownDefault = 150;
    float uiContextMenuSizeLeftDefault = 450;
    float uiContextMenuSizeRightDefault = 250;

    /// <summary>
    /// Registers with UIHanlder only on the first call; later calls are no-ops, which lets each
    /// open call this freely.
    /// </summary>
    public void UI_DoInit() {
        if (!inited) {
            UIHanlder.get.UI_Add(this);
            inited = true;
        }
    }
    public void UI_DoVisible() {

    }
    /// <summary>
    /// Clears visible and notifies UIHanlder only if the panel was shown, so repeated hides report
    /// once.
    /// </summary>
    public void UI_DoHide() {
        if (visible) {
            UI_DoHide_Animation();
            visible = false;
            UIHanlder.get.UI_Hided(this);
        }
    }
    public void UI_DoUpdate() {
       
    }
    public void UI_DoResizeByScreenSize() {

    }

    /// <summary>
    /// The recursion depth is one: after UI_DoHide, visible is false and the nested call opens
    /// normally for the new obstacle.
    /// </summary>
    public void UI_DoVisible_Obstacle(BuildingTypeObstacle decorType) {
        UI_DoInit();
        if (!visible) {
            UIHanlder.get.UI_Close_BesidesThis(this);
            buildingType = decorType;
            UI_DoVisible_Animation();
            visible = true;
            UIHanlder.get.UI_DoVisibled(this);
        } else {
            if (decorType != buildingType) {
                UI_DoHide();
                UI_DoVisible_Obstacle(decorType);
            }
        }
    }
    public void UI_DoVisible_Animation() {

        panel.SetActive(true);
        UI_SetPosition();
        InventoriesCreate();
    }
    public void UI_DoHide_Animation() {

        panel.SetActive(false);
    }
    public void UI_SetPosition() {
        StartCoroutine(UI_Position());
    }
    
    public void InventoriesCreate() {

        // RequireID is converted to an array for the lookup; slots beyond the returned count are
        // deactivated so stale items from a previous obstacle stay hidden.
        var inventoryDatas = InventoryHandler.get.data.GetInventoriesByIDs(buildingType.data.RequireID.ToArray());
        for (int i=0; i<inventoriesObjects.Length; i++) {
            inventoriesObjects[i].SetActive(i < inventoryDatas.Length);
        }
        for (int i=0; i<inventoryDatas.Length; i++) {
            InvetoryCreate(inventoryDatas[i], i);
        }
    }
    public void InvetoryCreate(InventoryData inventoryData, int iteration) {

        var go = inventoriesObjects[iteration];
        var goPosition = go.transform.position;

        var textLabel = go.FindInChild<UILabel>("ui_cm_item_count");
        var sprite2D = go.FindInChild<UI2DSprite>("ui_cm_item_background_front");

        // Only the first entry of InventoryType picks the pooled sprite, so that list must hold at
        // least one element.
        sprite2D.sprite2D = ObjectPoolHandler.get.GetSprite(inventoryData.InventoryType[0].objectName);
        sprite2D.SetMiddle(140);

        // The drag component gets the inventory, the slot's start position, the count label and
        // the target obstacle.
        var uicmdadobstacle = go.transform.GetOrAddComponent<UICMDADObstacle>();
        uicmdadobstacle.inventoryData = inventoryData;
        uicmdadobstacle.sourcePosition = goPosition;
        uicmdadobstacle.inventoryCountObject = textLabel.transform;
        uicmdadobstacle.targetBuilding = buildingType;

        var collider = go.transform.GetOrAddComponent<BoxCollider>();
        // Set on every call, so an existing collider is resized to 100 by 100 by 3 too.
        collider.size = new Vector3(100, 100, 3);

        textLabel.text = inventoryData.Count.ToString();
    }

    IEnumerator UI_Position() {
        var buildingPositionOnMainCamera = new Vector3();
        var buildingPositionOnUiCamera = new Vector3();

        var offset = new Vector3();
        
        if (buildingType != null) {
            buildingPositionOnMainCamera = CameraHandler.get.mainCamera.WorldToScreenPoint(buildingType.transform.position);
            buildingPositionOnUiCamera = CameraHandler.get.uiCamera.ScreenToWorldPoint(buildingPositionOnMainCamera);
        } else {
            buildingPositionOnUiCamera = CameraHandler.get.uiCamera.ScreenToWorldPoint(CameraHandler.get.lastTouchPosition);
        }
        var target = (Vector3)buildingPositionOnUiCamera;

        // At most one vertical correction applies: overflow at the top is checked first, and the
        // bottom only if the top fits.
        if (target.y + UiContextMenuSizeUp > UiRootScale(uiCMHeight)) {
            offset += new Vector3(0, target.y + UiContextMenuSizeUp - UiRootScale(uiCMHeight), 0);
        } else if (target.y - UiContextMenuSizeDown < UiRootScale(-uiCMHeight)) {
            offset += new Vector3(0, target.y - UiContextMenuSizeDown - UiRootScale(-uiCMHeight), 0);
        }
        // Horizontal tests subtract the UI root's x first, so left and right limits are measured
        // from the root. For example, with x 2.0 relative to the root, SizeRight 0.5 and limit
        // 2.306, the overflow is 0.194.
        if (target.x - UiRootOffset.x + UiContextMenuSizeRight > UiRootScale(uiCMWidth)) {
            offset += new Vector3(target.x - UiRootOffset.x + UiContextMenuSizeRight - UiRootScale(uiCMWidth), 0,  0);
        } else if (target.x - UiRootOffset.x - UiContextMenuSizeLeft < UiRootScale(-uiCMWidth)) {
            offset += new Vector3(target.x - UiRootOffset.x - UiContextMenuSizeLeft - UiRootScale(-uiCMWidth), 0, 0);
        }

        if (!uiOnUpdatedPosition) {
            CameraHandler.get.moveToObject = true;
            // Each axis's correction is negated and converted back to main-camera units, so the
            // camera moves by the same amount the panel was pulled in.
            CameraHandler.get.CameraReposition(UiRootScaleDevite(-offset));
        } else {
            CameraHandler.get.moveToObject = true;
            CameraHandler.get.CameraRepositionSingle(UiRootScaleDevite(-offset));
        }
        panel.transform.position = target - offset;

        yield return null;
    }

    #region container
    Vector2 UiRootOffset { get { return new Vector2(GetUIRootPosition.x, GetUIRootPosition.y); } }
    public Vector3 GetUIRootPosition { get { return GameObjectHandler.get.uiRoot.transform.position; } }
    public float GetUIRootScale { get { return GameObjectHandler.get.uiRoot.transform.localScale.x; } }
    public Vector3 UiRootScale(Vector3 value) { return value * GetUIRootScale; }
    float UiRootScale(float value) { return value * GetUIRootScale; }
    Vector3 UiRootScaleDevite(Vector3 value) { return value / GetUIRootScale / (750 / CameraHandler.get.mainCamera.orthographicSize); }
    float UiRootScaleDevite(float value) { return value / GetUIRootScale / (750 / CameraHandler.get.mainCamera.orthographicSize); }

    /// <summary>
    /// Each size is its default times the root scale plus the scaled extra margin, e.g. 150 * 0.002
    /// + 0 = 0.3 below.
    /// </summary>
    public float UiContextMenuSizeUp { get { return UiRootScale(uiContextMenuSizeUpDefault) + UiContextMenuAdditionalSizeYUp; } }
    public float UiContextMenuSizeDown { get { return UiRootScale(uiContextMenuSizeDownDefault) + UiContextMenuAdditionalSizeYDown; } }
    public float UiContextMenuSizeLeft { get { return UiRootScale(uiContextMenuSizeLeftDefault) + UiContextMenuAdditionalSizeXLeft; } }
    public float UiContextMenuSizeRight { get { return UiRootScale(uiContextMenuSizeRightDefault) + UiContextMenuAdditionalSizeXRight; } }

    public float uiContextMenuAdditionalSizeXRight;
    public float uiContextMenuAdditionalSizeXLeft;
    public float uiContextMenuAdditionalSizeYUp;
    public float uiContextMenuAdditionalSizeYDown;

    public float UiContextMenuAdditionalSizeXLeft { get { return UiRootScale(uiContextMenuAdditionalSizeXLeft); } set { uiContextMenuAdditionalSizeXLeft = value; } }
    public float UiContextMenuAdditionalSizeXRight { get { return UiRootScale(uiContextMenuAdditionalSizeXRight); } set { uiContextMenuAdditionalSizeXRight = value; } }
    public float UiContextMenuAdditionalSizeYUp { get { return UiRootScale(uiContextMenuAdditionalSizeYUp); } set { uiContextMenuAdditionalSizeYUp = value; } }
    public float UiContextMenuAdditionalSizeYDown { get { return UiRootScale(uiContextMenuAdditionalSizeYDown); } set { uiContextMenuAdditionalSizeYDown = value; } }
    #endregion
}
