/*
 * Shows a context menu for an obstacle building and fills it with the inventories that building
 * requires. UI_DoVisible_Obstacle registers the menu with UIHanlder once and closes the other UIs.
 * It then stores the target building, activates the panel, asks the camera to move toward the
 * building's top cell and lays out the inventory slots. Slots are reused, not created: each
 * pre-placed object in inventoriesObjects is shown or hidden, positioned from a fixed table and
 * wired to a UICMDADObstacle drag-and-drop component aimed at the current building. Hiding only
 * deactivates the panel and notifies UIHanlder, so the slots keep their last contents.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// UIPanel prefab of Obstacle Context Menu
/// </summary>
public class UICMObstacle : MonoBehaviour, IUIProvider
{
    /// <summary>
    /// General panel of prefab
    /// </summary>
    public GameObject panel;
    /// <summary>
    /// Backing field for the resizable property.
    /// </summary>
    public bool uiResizableByScreenSize;
    /// <summary>
    /// Parent for instantiate inventories
    /// </summary>
    public GameObject uiCMInventoriesParent;

    public UI2DSprite uiCMBackground;
    public Sprite[] uiCMBackgroundSprites;
    /// <summary>
    /// Building the menu is open for. It is set only while opening and is read by both
    /// InventoriesCreate and UI_Position.
    /// </summary>
    public BuildingTypeObstacle buildingType;
    public int currentPage;
    public int maxPages;
    /// <summary>
    /// Reused slot objects, where index i shows the i-th required inventory. InvetoryCreate indexes
    /// this array directly, so it needs at least as many entries as there are required inventories.
    /// </summary>
    public GameObject[] inventoriesObjects;

    public bool uiOnUpdatedPosition;
    public int uiCMHeight = 865;
    public int uiCMWidth = 1153;
    #region
    public float uiContextMenuAdditionalSizeXRight;
    public float uiContextMenuAdditionalSizeXLeft;
    public float uiContextMenuAdditionalSizeYUp;
    public float uiContextMenuAdditionalSizeYDown;

    /// <summary>
    /// Default extents in UI root units, multiplied by the root's x scale in the UiContextMenuSize
    /// properties.
    /// </summary>
    private float uiContextMenuSizeUpDefault = 550f;
    private float uiContextMenuSizeDownDefault = 150f;
    private float uiContextMenuSizeLeftDefault = 450f;
    private float uiContextMenuSizeRightDefault = 250f;
    #endregion

    /// <summary>
    /// Singleton class of UICMObstacle.
    /// </summary>
    public static UICMObstacle get
    {
        get
        {
            return Singleton<UICMObstacle>.Instance;
        }
    }
    public bool inited { get; set; }
    public bool visible { get; set; }

    public bool resizable
    {
        get
        {
            return uiResizableByScreenSize;
        }
        set
        {
            uiResizableByScreenSize = value;
        }
    }
    public string name
    {
        get
        {
            return transform.name;
        }
        set
        {
            transform.name = value;
        }
    }

    public void UI_DoInit()
    {
        // Guard so the menu is added to UIHanlder only once, even though every opening calls this.
        if (!inited)
        {
            UIHanlder.get.UI_Add(this);
            inited = true;
        }
    }

    public void UI_DoVisible()
    {

    }

    public void UI_DoHide()
    {
        // Hiding an already hidden menu does nothing, so UI_Hided is never reported twice in a
        // row.
        if (visible)
        {
            UI_DoHide_Animation();
            visible = false;
            UIHanlder.get.UI_Hided(this);
        }
    }

    public void UI_DoUpdate()
    {

    }

    public void UI_DoResizeByScreenSize()
    {

    }

    /// <summary>
    /// Opening again for the same building while visible does nothing. Opening for a different
    /// building hides the menu and then recurses; the recursion takes the first branch because
    /// UI_DoHide has cleared visible.
    /// </summary>
    public void UI_DoVisible_Obstacle(BuildingTypeObstacle decorType)
    {
        UI_DoInit();
        if (!visible)
        {
            UIHanlder.get.UI_Close_BesidesThis(this);
            // Assigned before the animation step because UI_SetPosition and InventoriesCreate both
            // read buildingType.
            buildingType = decorType;
            UI_DoVisible_Animation();
            visible = true;
            UIHanlder.get.UI_DoVisibled(this);
        }
        else if (decorType != buildingType)
        {
            UI_DoHide();
            UI_DoVisible_Obstacle(decorType);
        }
    }

    /// <summary>
    /// Panel.SetActive(true) and change positions of panel
    /// </summary>
    public void UI_DoVisible_Animation()
    {
        panel.SetActive(true);
        UI_SetPosition();
        InventoriesCreate();
    }

    public void UI_DoHide_Animation()
    {
        panel.SetActive(false);
    }

    /// <summary>
    /// Just set position of Ui game object to zero vector and then somehow complex parameters
    /// </summary>
    public void UI_SetPosition()
    {
        StartCoroutine(UI_Position());
    }

    public void InventoriesCreate()
    {
        // Looks up inventory data for each ID the building requires. The length of the returned
        // array decides how many slots are shown and which layout table is used.
        InventoryData[] inventories = InventoryHandler.get.data.GetInventoriesByIDs(buildingType.data.RequireID.ToArray());

        // Shows only as many slots as there are inventories; for example, 3 inventories and 5
        // slots leaves slots 0–2 active and 3–4 hidden.
        for (int i = 0; i < inventoriesObjects.Length; i++)
        {
            inventoriesObjects[i].SetActive(i < inventories.Length);
        }
       
        for (int i = 0; i < inventories.Length; i++)
        {
            InvetoryCreate(inventories[i], i, inventories.Length);
        }
    }

    public void InvetoryCreate(InventoryData inventoryData, int iteration, int inventoriesCount)
    {
        GameObject go = inventoriesObjects[iteration];

        // The slot is positioned before its world position is read, so sourcePosition records the
        // new placement rather than the previous one.
        go.transform.localPosition = GetInventoryLocalPosition(iteration, inventoriesCount);

        Vector3 targetPosition = go.transform.position;

        UI2DSprite goSprite = GOM.FindInChild<UI2DSprite>(go, "item_sprite");
        
        // Uses only the first InventoryType entry's objectName for the picture.
        goSprite.sprite2D = ObjectPoolHandler.get.GetSprite(inventoryData.InventoryType[0].objectName);
        
        goSprite.material = GOM.MaterialBySpriteName(goSprite.sprite2D, false, false);
        SpriteSize.SetMiddle(goSprite, 140);
        UILabel goCountLabel = GOM.FindInChild<UILabel>(go, "item_count");
        goCountLabel.text = inventoryData.Count.ToString();

        // GetOrAddComponent reuses the drag-drop component from earlier openings, and every field
        // is overwritten with the current inventory and building.
        UICMDADObstacle UICMItemBandDragDrop = go.transform.GetOrAddComponent<UICMDADObstacle>();
        UICMItemBandDragDrop.inventoryData = inventoryData;
        UICMItemBandDragDrop.uiItemCountLabel = goCountLabel;
        UICMItemBandDragDrop.sourcePosition = targetPosition;
        UICMItemBandDragDrop.inventoryCountObject = goCountLabel.transform;
        UICMItemBandDragDrop.targetBuilding = buildingType;

        BoxCollider goCollider = go.transform.GetOrAddComponent<BoxCollider>();
        goCollider.size = new Vector3(100, 100, 3);
        goCountLabel.text = inventoryData.Count.ToString();
    }

    /// <summary>
    /// Converts the zero-based index to one-based and picks it from one of two fixed tables: two
    /// positions when itemsCount is 2 or less, otherwise five. Any index with no entry gets
    /// Vector3.zero, so with 6 inventories the sixth slot sits at (0, 0, 0).
    /// </summary>
    private Vector3 GetInventoryLocalPosition(int iteration, int itemsCount)
    {
        Vector3 localPosition = new Vector3();
        iteration += 1;

        if (itemsCount <= 2)
        {
            if (iteration == 1)
            {

                localPosition = new Vector3(83.500f, 02.000f, 00.000f);
            }

            if (iteration == 2)
            {
                localPosition = new Vector3(145, 75, 0);
            }
        }
        else
        {
            if (iteration == 1)
            {

                localPosition = new Vector3(65.000f, -95.000f, 00.000f);
            }

            if (iteration == 2)
            {
                localPosition = new Vector3(195f, -10f, 0);
            }

            if (iteration == 3)
            {
                localPosition = new Vector3(-80f, -35f, 0);
            }

            if (iteration == 4)
            {
                localPosition = new Vector3(38f, 62f, 0);
            }

            if (iteration == 5)
            {
                localPosition = new Vector3(190f, 140f, 0);
            }
        }

        return localPosition;
    }

    /// <summary>
    /// Resets the panel to its parent's origin, then asks the camera to move to the world position
    /// of the building's cell plus topCell, passing the panel along. All of the work runs before
    /// the single yield, that is, on the same frame StartCoroutine is called.
    /// </summary>
    IEnumerator UI_Position()
    {
        panel.transform.localPosition = Vector3.zero;
        CameraHandler.get.moveToObject = true;
        CameraHandler.get.CameraRepositionToPoint(CellHandler.get.CellVectorToWorldPosition(buildingType.GetCellPosition + buildingType.topCell), panel);

        yield return null;
    }

    /// <summary>
    /// The x and y of the UI root's world position.
    /// </summary>
    private Vector2 UiRootOffset
    {
        get
        {
            float w = GetUIRootPosition.x;
            float h = GetUIRootPosition.y;
            return new Vector2(w, h);
        }
    }

    public Vector3 GetUIRootPosition
    {
        get
        {
            return GameObjectHandler.get.uiRoot.transform.position;
        }
    }

    public float GetUIRootScale
    {
        get
        {
            return GameObjectHandler.get.uiRoot.transform.localScale.x;
        }
    }

    public Vector3 UiRootScale(Vector3 value)
    {
        return value * GetUIRootScale;
    }

    private float UiRootScale(float value)
    {
        return value * GetUIRootScale;
    }

    /// <summary>
    /// Divides by the root scale and then by 750 over the camera's orthographic size; for example,
    /// 300 at scale 0.5 with size 375 gives 600 / 2 = 300.
    /// </summary>
    private Vector3 UiRootScaleDevite(Vector3 value)
    {
        return value / GetUIRootScale / (750f / CameraHandler.get.mainCamera.orthographicSize);
    }

    private float UiRootScaleDevite(float value)
    {
        return (value / GetUIRootScale) / (750f / CameraHandler.get.mainCamera.orthographicSize);
    }

    /// <summary>
    /// Scaled default plus scaled additional extent; for example, at root scale 0.5 with an
    /// additional 100, the result is 275 + 50 = 325.
    /// </summary>
    public float UiContextMenuSizeUp
    {
        get
        {
            return UiRootScale(uiContextMenuSizeUpDefault) + UiContextMenuAdditionalSizeYUp;
        }
    }
    public float UiContextMenuSizeDown
    {
        get
        {
            return UiRootScale(uiContextMenuSizeDownDefault) + UiContextMenuAdditionalSizeYDown;
        }
    }
    public float UiContextMenuSizeLeft
    {
        get
        {
            return UiRootScale(uiContextMenuSizeLeftDefault) + UiContextMenuAdditionalSizeXLeft;
        }
    }
    public float UiContextMenuSizeRight
    {
        get
        {
            return UiRootScale(uiContextMenuSizeRightDefault) + UiContextMenuAdditionalSizeXRight;
        }
    }

    /// <summary>
    /// The getter returns the stored value times the root scale while the setter stores the raw
    /// value, so reading right after writing 100 at scale 0.5 returns 50.
    /// </summary>
    public float UiContextMenuAdditionalSizeXLeft
    {
        get
        {
            return UiRootScale(uiContextMenuAdditionalSizeXLeft);
        }
        set
        {
            uiContextMenuAdditionalSizeXLeft = value;
        }
    }
    public float UiContextMenuAdditionalSizeXRight
    {
        get
        {
            return UiRootScale(uiContextMenuAdditionalSizeXRight);
        }
        set
        {
            uiContextMenuAdditionalSizeXRight = value;
        }
    }
    public float UiContextMenuAdditionalSizeYUp
    {
        get
        {
            return UiRootScale(uiContextMenuAdditionalSizeYUp);
        }
        set
        {
            uiContextMenuAdditionalSizeYUp = value;
        }
    }
    public float UiContextMenuAdditionalSizeYDown
    {
        get
        {
            return UiRootScale(uiContextMenuAdditionalSizeYDown);
        }
        set
        {
            uiContextMenuAdditionalSizeYDown = value;
        }
    }
}
