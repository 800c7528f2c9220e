/*
 * Runs the silo window, which has two pages. The storage page lays out one tile for each silo
 * inventory item in a scrollable grid. The upgrade page lists the items the next upgrade needs,
 * lets missing ones be bought with rubies, and carries out the upgrade. UI_DoVisible is the entry
 * point: it initialises once, builds or refreshes both pages through coroutines, starts the gauge
 * animation toward InventoryHandler's silo size, and moves the camera to the building. Two
 * dictionaries keep one tile per InventoryData and per RequireType across openings, so later loads
 * only refresh counts and colours. uiIncreasePanelIncreaseSizeCan is reset to true by each
 * upgrade-page load, and every requirement tile ANDs its own sufficiency into it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class UISilo : MonoBehaviour, IUIProvider
{
    /// <summary>
    /// Cached in UI_DoInit. It selects the tile prefab, grid spacing, sprite and collider sizes,
    /// drag row height and the scroll threshold.
    /// </summary>
    bool isSmartphone;
    /// <summary>
    /// Taken from ui_size_label in UI_DoInit, so UI_Increase_Label_Update can only run after
    /// initialisation.
    /// </summary>
    UILabel size_label;

    #region ui

    public GameObject panel;
    public bool uiResizableByScreenSize;

    public UILabel pageChangeButtonLabel;

    public BuildingTypeSpecialBuilding buildingType;
    public Transform progressBarArrow;
    public UILabel progressBarCountLabel;
    /// <summary>
    /// progressBarSize and progressBarMaxSize are the target values. The two View fields hold what
    /// the gauge currently shows and are stepped toward the targets by the coroutine.
    /// </summary>
    public int progressBarSize;
    public int progressBarMaxSize;
    public int progressBarViewSize;
    public int progressBarViewMaxSize;

    /// <summary>
    /// False shows the storage page and true shows the upgrade page. UI_Pages_Change_Next flips it.
    /// </summary>
    public bool panelPageChange = false;

    /// <summary>
    /// One tile per inventory entry, created in UI_DoInit. A second load finds existing keys here
    /// and only rewrites the count label.
    /// </summary>
    public Dictionary<InventoryData, GameObject> uiMainPanelInventoriesData;
    public GameObject uiMainPanelItemsPanel;
    public GameObject uiMainPanelItemsParent;
    public GameObject uiMainPanelItemPrefab;
    public GameObject uiMainPanelItemPrefabSmartphone;
    /// <summary>
    /// The next free grid slot. The item loader and the sort both advance these, and the final row
    /// value also sets the drag limit borderMax.
    /// </summary>
    public int uiMainPanelTableColumn = 0;
    public int uiMainPanelTableRow = 0;

    /// <summary>
    /// One requirement tile per RequireType, kept across openings in the same way as the storage
    /// tiles.
    /// </summary>
    public Dictionary<RequireType, GameObject> uiIncreasePanelRequiresData;
    public GameObject uiIncreasePanelItemsPanel;
    public GameObject uiIncreasePanelItemsParent;
    public GameObject uiIncreasePanelItemPrefab;
    public GameObject uiIncreasePanelCheckButton;

    #endregion

    public static UISilo get
    {
        get
        {
            return Singleton<UISilo>.Instance;
        }
    }

    public bool inited { get; set; }

    public bool visible { get; set; }

    public bool resizable { get { return this.uiResizableByScreenSize; } set { this.uiResizableByScreenSize = value; } }

    public string name { get { return this.transform.name; } set { this.transform.name = value; } }

    /// <summary>
    /// The wrap test is column &gt; columnsInRow, so each grid row holds columnsInRow + 1 tiles,
    /// which is four with the value 3.
    /// </summary>
    private int columnsInRow = 3;
    /// <summary>
    /// Vertical span per grid row used to compute borderMax while dragging. UI_DoInit raises it to
    /// 340 on smartphones.
    /// </summary>
    private int rowWidthDrag = 250;
    /// <summary>
    /// Set to 1, 2 or 3 by DetectBuldingLevel from the silo's maximum size.
    /// </summary>
    private int siloLevel = 1;

    /// <summary>
    /// Safe to call repeatedly, because the inited flag makes the body run once. It registers the
    /// window with UIHanlder, creates both tile dictionaries and caches the smartphone flag and
    /// size label.
    /// </summary>
    public void UI_DoInit()
    {
        if (inited == false)
        {
            UIHanlder.get.UI_Add(this);

            uiMainPanelInventoriesData = new Dictionary<InventoryData, GameObject>();
            uiIncreasePanelRequiresData = new Dictionary<RequireType, GameObject>();

            inited = true;

            RequireTypeData requireTypeData = InventoryHandler.get.data.GetRequiredById(buildingType.data.ID);
            int iteration = 2;
            // Reads increaseXpCount from index 2 upward until an entry reaches the current
            // SiloMaxSize. SetRequiredIncreaseCount is called once for each extra index read, so
            // the count of calls equals the number of steps the loop needs.
            int required = requireTypeData.increaseXpCount[iteration];
            
            // If no entry ever reaches SiloMaxSize, the index keeps rising past the end of the
            // list.
            while (required < InventoryHandler.get.SiloMaxSize)
            {
                required = requireTypeData.increaseXpCount[++iteration];
                InventoryHandler.get.data.SetRequiredIncreaseCount("5003");
            }

            isSmartphone = SmartphoneDetector.get.IsSmartphone;
            // Phones use their own tile prefab and a taller drag row, and the rest of the layout
            // code checks isSmartphone for its other sizes.
            if (isSmartphone)
            {
                uiMainPanelItemPrefab = uiMainPanelItemPrefabSmartphone;
                rowWidthDrag = 340;
            }

            size_label = ui_size_label.GetComponent<UILabel>();
        }
    }

    /// <summary>
    /// Shows or removes a full-screen dimming layer behind the silo panel. When shown, the layer is
    /// a new child of the panel's parent, so hiding can find it by name under that same parent.
    /// </summary>
    private void UI_DarkBackground(bool doVisible)
    {
        Transform parentPanel = panel.transform.parent;
        if (doVisible)
        {
            GameObject darkBackgroundPanelObject = GOM.CreateObjectLocal(parentPanel.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundPanelName);
            darkBackgroundPanelObject.layer = parentPanel.gameObject.layer;

            UIPanel darkBackgroundPanel = darkBackgroundPanelObject.AddComponent<UIPanel>();
            // One depth below the silo panel, so the dimming draws under the window but above what
            // lies behind it.
            darkBackgroundPanel.depth = panel.GetComponent<UIPanel>().depth - 1;

            GameObject darkBackgroundObject = GOM.CreateObjectLocal(darkBackgroundPanelObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundName);
            UI2DSprite darkBackgroundSprite = darkBackgroundObject.AddComponent<UI2DSprite>();
            darkBackgroundSprite.gameObject.layer = darkBackgroundPanel.gameObject.layer;

            darkBackgroundSprite.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
            darkBackgroundSprite.color = UIHanlder.get.uiDarkBackgroundColor;

            // Sized to the UI resolution, with UIStretch keeping it stretched on both axes.
            darkBackgroundSprite.width = ResolutionManager.WidthForUI;
            darkBackgroundSprite.height = ResolutionManager.HeightForUI;

            darkBackgroundPanel.sortingOrder = 0;

            darkBackgroundSprite.autoResizeBoxCollider = true;

            UIStretch stretch = darkBackgroundObject.AddComponent<UIStretch>();
            stretch.style = UIStretch.Style.Both;

            // A screen-sized collider, 3 units deep, so touches outside the window land on the
            // dimming layer instead of on objects behind it.
            BoxCollider bc = darkBackgroundObject.AddComponent<BoxCollider>();
            bc.size = new Vector3(ResolutionManager.WidthForUI, ResolutionManager.HeightForUI, 3.0f);
        }
        else
        {
            // Looks up the layer by the same name it was created with.
            GameObject darkBackgroundPanelObject = parentPanel.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
            if (darkBackgroundPanelObject != null)
            {
                GameObject.Destroy(darkBackgroundPanelObject);
            }
        }
    }

    /// <summary>
    /// Does nothing while already visible. Every other window is closed first, and the tiles are
    /// created before UI_Main_Panel_Items_Sort reorders them.
    /// </summary>
    public void UI_DoVisible()
    {
        if (visible == false)
        {
            UI_DoInit();

            UIHanlder.get.UI_Close_BesidesThis(this);

            UI_DoVisible_Animation();

            // The item coroutines run up to their first yield inside StartCoroutine, so every tile
            // already exists when the sort below runs.
            UI_Main_Panel_Items_Load();
            UI_Increase_Panel_Items_Load();
            UI_DoVisible_ProgressBar_Update();

            UI_Reposition();
            UI_Main_Panel_Items_Sort();

            visible = true;
            
            UIHanlder.get.UI_DoVisibled(this);
            UI_Increase_Label_Update();
            // The dimming layer is added last, after the panel depth it copies is already in
            // place.
            UI_DarkBackground(true);
        }
    }

    /// <summary>
    /// Does nothing while already hidden. It also closes the info panel and the dimming layer.
    /// </summary>
    public void UI_DoHide()
    {
        if (visible == true)
        {
            UI_DoHide_Animation();

            visible = false;

            UIHanlder.get.UI_Hided(this);

            UI_DarkBackground(false);
            UIInfoPanel.get.UI_DoHide();
            // A tile may still be scaled by its own press animation. Its scale is restored and the
            // static reference cleared so no tile stays shrunk the next time.
            if (UISiloItem.animatedObject != null)
            {
                UISiloItem.animatedObject.transform.localScale = Vector3.one;
                UISiloItem.animatedObject = null;
            }
        }
    }

    /// <summary>
    /// Maps SiloMaxSize to a building stage and its animation names. For example, 100 gives stage 1
    /// with no idle animation, 300 gives stage 2, and 500 gives stage 3.
    /// </summary>
    public void DetectBuldingLevel()
    {
        int silo_max_count = InventoryHandler.get.SiloMaxSize;
        if (silo_max_count <= 100)
        {
            siloLevel = 1;
            buildingType.currentGameObjectType.idle = string.Empty;
            buildingType.currentGameObjectType.click = "go_Animation_building_silo_clik";
        }
        else
        {
            if (silo_max_count <= 475)
            {
                siloLevel = 2;
                buildingType.currentGameObjectType.idle = "go_Animation_building_silo_2_sted";
                buildingType.currentGameObjectType.click = "go_Animation_building_silo_2_clik";
            }
            else
            {
                siloLevel = 3;
                buildingType.currentGameObjectType.idle = "go_Animation_building_silo_3_sted";
                buildingType.currentGameObjectType.click = "go_Animation_building_silo_3_clik";
            }
        }

        // Plays the idle animation just chosen. At stage 1 that name is empty.
        buildingType.GI_Animation_Play(buildingType.currentGameObjectType.idle);
    }

    // ----------------------------------------------------------------------------

    #region INCREASE

    public void UI_Increase_Label_Update()
    {
        // Shows the capacity the next upgrade would reach, as given by GetSiloNextCount.
        int increaseSize = InventoryHandler.get.data.GetSiloNextCount();
        size_label.text = "Increase Storage to " + increaseSize;
    }

    #endregion

    #region MAIN

    /// <summary>
    /// Reorders every tile under uiMainPanelItemsParent by UISiloItem.sortId and places them in
    /// rows of four. Without a phone the sixth tile (index 5) lands in column 1, row 1, at x = -545
    /// + 325 = -220 and y = -40 - 250 = -290.
    /// </summary>
    public void UI_Main_Panel_Items_Sort()
    {
        float grid_x = isSmartphone ? 345 : 325;
        float grid_y = isSmartphone ? -330 : -250;
        // Overwrites the start position on each sort, and phones start lower at y = -85.
        uimainPanelItemsStartPosition = new Vector3(-545, -40, 0);
        if (isSmartphone)
        {
            uimainPanelItemsStartPosition.y = -85;
        }
        // Counters restart from zero so the rows left in them afterwards match the sorted layout
        // used for borderMax.
        uiMainPanelTableColumn = 0;
        uiMainPanelTableRow = 0;

        var list = new List<Transform>();
        foreach (Transform uipanel in uiMainPanelItemsParent.transform)
        {
            list.Add(uipanel);
        }
        // Sorts all children by sortId, which expects each child to carry a UISiloItem.
        list.Sort(0, list.Count , new UISiloItemComparer());
        
        foreach (Transform uipanel in list)
        {
            Vector3 position = new Vector3(uimainPanelItemsStartPosition.x + grid_x * uiMainPanelTableColumn,
                                           uimainPanelItemsStartPosition.y + grid_y * uiMainPanelTableRow,
                                           0);
            uiMainPanelTableColumn++;
            // Moves to the next row after column index columnsInRow, so columns run 0 to 3.
            if (uiMainPanelTableColumn > columnsInRow)
            {
                uiMainPanelTableColumn = 0;
                uiMainPanelTableRow++;
            }

            uipanel.localPosition = position;
        }
    }

    #endregion
    public void UI_DoUpdate()
    {

    }
    
    public void UI_DoResizeByScreenSize()
    {
        
    }

    /// <summary>
    /// Constant factor used by the UiRootScale helpers.
    /// </summary>
    private float GetScaleObject()
    {
        return 1f / 768f;
    }

    private Vector2 UiRootOffset
    {
        get
        {
            float offsetX = 5000f;
            float offsetY = 0f;

            return new Vector2(offsetX, offsetY);
        }
    }

    #region ROOT GETTERS
    /// <summary>
    /// Multiplies by GetScaleObject, so 768 becomes 1.
    /// </summary>
    private Vector3 UiRootScale(Vector3 value)
    {
        return value * GetScaleObject();
    }

    private float UiRootScale(float value)
    {
        return value * GetScaleObject();
    }

    private Vector3 UiRootScaleDevite(Vector3 value)
    {
        // Inverse direction, which also depends on the camera zoom. With orthographicSize 375, the
        // divisor is 750 / 375 = 2, so a value of 1 becomes 768 / 2 = 384.
        return value / GetScaleObject() / (750 / CameraHandler.get.mainCamera.orthographicSize);
    }

    private float UiRootScaleDevite(float value)
    {
        return value / GetScaleObject() / (750 / CameraHandler.get.mainCamera.orthographicSize);
    }
    #endregion

    /// <summary>
    /// Points the window at the given silo building before opening it. Every later read of
    /// buildingType.data.ID uses this instance.
    /// </summary>
    public void UI_DoVisible_ByType(BuildingTypeSpecialBuilding buildingTypeSpecialBuilding)
    {
        this.buildingType = buildingTypeSpecialBuilding;

        UI_DoVisible();
    }

    /// <summary>
    /// Turns the panel on and tweens its scale from 1.15 to 1.0 over 0.45 seconds. The tween is
    /// tagged with a random numeric id so DestroyAnimatedById can kill it when it completes.
    /// </summary>
    public void UI_DoVisible_Animation()
    {
        string animationId = UnityEngine.Random.Range(0, 10000).ToString();

        panel.SetActive(true);

        Vector3[] scalePath = new Vector3[] { new Vector3(1.15f, 1.15f, 1.15f), new Vector3(1.0f, 1.0f, 1.0f) };
        Holoville.HOTween.HOTween.To(panel.transform, 0.45f, new Holoville.HOTween.TweenParms().Prop("localScale", new Holoville.HOTween.Plugins.PlugVector3Path(scalePath, Holoville.HOTween.PathType.Linear)).Id(animationId).Ease(Holoville.HOTween.EaseType.EaseInOutCubic).OnComplete(DestroyAnimatedById, animationId));
    }

    /// <summary>
    /// Receives the id passed through OnComplete as the first element of e.parms and kills every
    /// tween carrying that id.
    /// </summary>
    private void DestroyAnimatedById(Holoville.HOTween.TweenEvent e)
    {
        if ((object[])e.parms != null)
        {
            string id = ((object[])e.parms)[0].ToString();
            if (id != null)
            {
                foreach (var t in Holoville.HOTween.HOTween.GetTweensById(id, false))
                {
                    var tween = (Holoville.HOTween.Tweener)t;
                    tween.Kill();
                }
            }
        }
    }

    /// <summary>
    /// Hides without an animation: the scale is zeroed so the next show animation starts from a
    /// known state.
    /// </summary>
    public void UI_DoHide_Animation()
    {
        panel.transform.localScale = Vector3.zero;
        panel.SetActive(false);
    }

    public void UI_Main_Panel_Items_Load()
    {
        // The data arrives already ordered by count and required level. The final grid order still
        // comes from the sortId comparer.
        InventoryData[] datas = InventoryHandler.get.data.GetItemsTypeSiloSortedByCountAndRequireLevel;

        UI_Main_Panel_Items_Create(datas);
    }

    public void UI_Main_Panel_Items_Create(InventoryData[] inventoriesData)
    {
        for (int i = 0; i < inventoriesData.Length; i++)
        {
            UI_Main_Panel_Item_Create(inventoriesData[i]);
        }
    }
    
    public void UI_Main_Panel_Item_Create(InventoryData inventoryData)
    {
        StartCoroutine(UI_Main_Panel_Item_Create_Coroutine(inventoryData));
    }

    /// <summary>
    /// Creates a tile for an inventory entry not seen before, or updates the count label of an
    /// existing one. It then refreshes the collider and UISiloItem settings on either kind.
    /// </summary>
    IEnumerator UI_Main_Panel_Item_Create_Coroutine(InventoryData inventoryData)
    {
        GameObject uiItemObject = null;

        // Entries are matched by dictionary key, so a repeated InventoryData only updates its
        // label and never adds a second tile.
        if (uiMainPanelInventoriesData.ContainsKey(inventoryData))
        {
            uiItemObject = uiMainPanelInventoriesData[inventoryData];

            GOM.FindInChild<UILabel>(uiItemObject, "ui_barn_main_item_count_label").text = inventoryData.Count.ToString();
        }
        else
        {
            // The first placement here uses its own spacing. UI_Main_Panel_Items_Sort then moves
            // every tile to its final slot.
            uiItemObject = GOM.InstantiateObjectLocal(
                                  uiMainPanelItemPrefab,
                                  uiMainPanelItemsParent,
                                  new Vector3(uimainPanelItemsStartPosition.x + 275f * uiMainPanelTableColumn,
                                              uimainPanelItemsStartPosition.y + -250 * uiMainPanelTableRow, 
                                              0),
                                  Vector3.one,
                                  string.Format("ui_item_{0}", inventoryData.ID));

            GOM.FindInChild<UILabel>(uiItemObject, "ui_barn_main_item_count_label").text = inventoryData.Count.ToString();

            UI2DSprite uiItemMainSprite = uiItemObject.transform.GetOrAddComponent<UI2DSprite>();
            // The icon comes from the first InventoryType entry's objectName, fitted into 250
            // units on phones or 140 otherwise.
            uiItemMainSprite.sprite2D = ObjectPoolHandler.get.GetSprite(inventoryData.InventoryType[0].objectName);
            uiItemMainSprite.material = GOM.MaterialBySpriteName(uiItemMainSprite.sprite2D);
            int spriteSize = isSmartphone ? 250 : 140;
            SpriteSize.SetMiddle(uiItemMainSprite, spriteSize);
            uiMainPanelInventoriesData.Add(inventoryData, uiItemObject);

            // Only new tiles advance the slot counters, using the same four-per-row wrap as the
            // sort.
            uiMainPanelTableColumn++;
            if (uiMainPanelTableColumn > columnsInRow)
            {
                uiMainPanelTableColumn = 0;
                uiMainPanelTableRow++;
            }
        }

        // Phones use a 300 by 300 hit box. Other devices use 300 by 200, shifted 50 units to the
        // right.
        BoxCollider bc = uiItemObject.transform.GetOrAddComponent<BoxCollider>();
        int colliderHeight = 300;
        if(!isSmartphone)
        {
            bc.center = new Vector3(50f, 0f);
            colliderHeight = 200;
        }
        bc.size = new Vector3(300f, colliderHeight, 2f);

        UISiloItem barn_item = uiItemObject.transform.GetOrAddComponent<UISiloItem>();
        barn_item.inventory_data = inventoryData;
        barn_item.item_object = uiItemObject;
        // The tile's press animation scales it between 1.0 and 0.8.
        barn_item.size_target = new Vector3(0.8f, 0.8f, 0.8f);
        barn_item.size_source = new Vector3(1.0f, 1.0f, 1.0f);

        yield return null;
    }

    #region INCREASE

    /// <summary>
    /// Rebuilds the upgrade page. The flag is set to true before the tiles run, so any tile that is
    /// short turns it false.
    /// </summary>
    public void UI_Increase_Panel_Items_Load()
    {
        uiIncreasePanelIncreaseSizeCan = true;

        RequireTypeData requiresTypeData = InventoryHandler.get.data.GetRequiredById(buildingType.data.ID);

        UI_Increase_Panel_Items_Create(requiresTypeData);
        // Runs after every requirement coroutine has passed its only yield, so the flag already
        // holds the combined result.
        ToggleCheckButton();
    }

    public void UI_Increase_Panel_Items_Create(RequireTypeData requiresTypeData)
    {
        for (int i = 0; i < requiresTypeData.require.Count; i++)
        {
            UI_Increase_Panel_Item_Create(requiresTypeData.require[i], i);
        }
    }

    public void UI_Increase_Panel_Item_Create(RequireType requireType, int iteration)
    {
        StartCoroutine(UI_Increase_Panel_Item_Create_Coroutine(requireType, iteration));
    }

    /// <summary>
    /// Tints the check button's background and tick white when the upgrade is affordable and gray
    /// otherwise. The button stays clickable either way, and UI_Increase_Button_Check repeats the
    /// test.
    /// </summary>
    public void ToggleCheckButton()
    {
        UI2DSprite uiButtonSprite = uiIncreasePanelCheckButton.transform.FindChild("ui_barn_button_sprite_increase_storage_check_background").GetComponent<UI2DSprite>();
        UI2DSprite uiCheckSprite = uiIncreasePanelCheckButton.transform.FindChild("ui_barn_button_sprite_increase_storage_check_main").GetComponent<UI2DSprite>();

        if (uiIncreasePanelIncreaseSizeCan)
        {
            uiButtonSprite.color = Color.white;
            uiCheckSprite.color = Color.white;
        }
        else
        {
            uiButtonSprite.color = Color.gray;
            uiCheckSprite.color = Color.gray;
        }
    }

    /// <summary>
    /// Creates or refreshes one requirement tile. It shows the amount held against the amount the
    /// current upgrade step needs, and turns on either a tick or a ruby buy button.
    /// </summary>
    IEnumerator UI_Increase_Panel_Item_Create_Coroutine(RequireType requireType, int iteration)
    {
        GameObject uiItemObject = null;

        bool isInventoryEnough = true;

        if (uiIncreasePanelRequiresData.ContainsKey(requireType))
        {
            InventoryData inventoryData = InventoryHandler.get.data.GetInventoryDataByID(requireType.requireId);

            uiItemObject = uiIncreasePanelRequiresData[requireType];

            UILabel labelNeedCount = GOM.FindInChild<UILabel>(uiItemObject, "ui_barn_need_count_label");
            // The amount needed depends on how many upgrades have been done so far, which is
            // GetSiloIncreaseCount, used as an index into countByIncreaseCount.
            int itemNeedCount = requireType.countByIncreaseCount[InventoryHandler.get.data.GetSiloIncreaseCount];
            labelNeedCount.text = "/ " + itemNeedCount.ToString();

            UILabel labelHasCount = uiItemObject.transform.FindChild("ui_barn_has_count_label").GetComponent<UILabel>();
            int itemHasCount = inventoryData.Count;

            // Holding at least the needed amount shows a white count and the tick, and hides the
            // buy button.
            if (itemHasCount >= itemNeedCount)
            {
                labelHasCount.color = Color.white;
                uiItemObject.transform.FindChild("ui_checkup").gameObject.SetActive(true);
                GameObject go = uiItemObject.transform.FindChild("ui_speedup").gameObject;
                go.SetActive(false);
            }
            else
            {
                labelHasCount.color = Color.red;
                uiItemObject.transform.FindChild("ui_checkup").gameObject.SetActive(false);
                isInventoryEnough = false;

                GameObject go = uiItemObject.transform.FindChild("ui_speedup").gameObject;
                go.SetActive(true);
                GameObject go1 = go.transform.FindChild("label_coast").gameObject;

                UILabel label = go1.GetComponent<UILabel>();

                // The price is 8 per missing unit. For example, needing 10 and holding 7 shows 24,
                // the same amount UI_IncreasePanel_Item_IncreaseCount charges.
                label.text = (8 * (itemNeedCount - itemHasCount)) + string.Empty;

                ButtonsHandler bh = go.transform.GetOrAddComponent<ButtonsHandler>();

                // Wires the buy button to call UI_IncreasePanel_Item_IncreaseCount on this object,
                // passing the requirement's list index.
                bh.param[1].nameCallMethod = "UI_IncreasePanel_Item_IncreaseCount";
                bh.param[1].target_object = gameObject;
                bh.param[1].valueCallMethod = iteration;
            }

            labelHasCount.text = itemHasCount.ToString();
        }
        else
        {
            InventoryData mcInventoryData = InventoryHandler.get.data.GetInventoryDataByID(requireType.requireId);

            // Tiles are placed in a single row by index. Index 0 sits at x = -410 and index 2 at x
            // = 140.
            uiItemObject = GOM.InstantiateObjectLocal(
                                                          uiIncreasePanelItemPrefab,
                                                          uiIncreasePanelItemsParent, 
                                                          new Vector3(-410 + 275 * iteration, -50, 0), 
                                                          Vector3.one, 
                                                          string.Format("ui_item_{0}", mcInventoryData.ID)
                                                         );

            UI2DSprite uiItemMainSprite = uiItemObject.transform.GetComponent<UI2DSprite>();
            uiItemMainSprite.sprite2D = ObjectPoolHandler.get.GetSprite(mcInventoryData.InventoryType[0].objectName);
            uiItemMainSprite.material = GOM.MaterialBySpriteName(uiItemMainSprite.sprite2D);
            SpriteSize.SetMiddle(uiItemMainSprite, 140);
            // The depth rises with the index so tiles to the right draw above those to their left.
            uiItemMainSprite.depth = iteration + 2;

            UILabel labelNeedCountMain = GOM.FindInChild<UILabel>(uiItemObject, "ui_barn_need_count_label");
            int itemNeedCountMain = requireType.countByIncreaseCount[InventoryHandler.get.data.GetSiloIncreaseCount];
            labelNeedCountMain.text = "/ " + itemNeedCountMain.ToString();

            UILabel labelHasCountMain = uiItemObject.transform.FindChild("ui_barn_has_count_label").GetComponent<UILabel>();
            int itemHasCountMain = mcInventoryData.Count;

            if (itemHasCountMain >= itemNeedCountMain)
            {
                labelHasCountMain.color = Color.white;
                uiItemObject.transform.FindChild("ui_checkup").gameObject.SetActive(true);
                GameObject go = uiItemObject.transform.FindChild("ui_speedup").gameObject;
                go.SetActive(false);
            }
            else
            {
                labelHasCountMain.color = Color.red;
                uiItemObject.transform.FindChild("ui_checkup").gameObject.SetActive(false);
                isInventoryEnough = false;

                GameObject go = uiItemObject.transform.FindChild("ui_speedup").gameObject;
                go.SetActive(true);
                GameObject go1 = go.transform.FindChild("label_coast").gameObject;

                UILabel label = go1.GetComponent<UILabel>();

                label.text = (8 * (itemNeedCountMain - itemHasCountMain)) + string.Empty;

                ButtonsHandler bh = go.transform.GetOrAddComponent<ButtonsHandler>();
                                    
                bh.param[1].nameCallMethod = "UI_IncreasePanel_Item_IncreaseCount";
                bh.param[1].target_object = gameObject;
                bh.param[1].valueCallMethod = iteration;
            }

            labelHasCountMain.text = itemHasCountMain.ToString();

            uiIncreasePanelRequiresData.Add(requireType, uiItemObject);
        }

        // Each tile can only clear the shared flag, never set it, so one short item blocks the
        // whole upgrade.
        uiIncreasePanelIncreaseSizeCan = uiIncreasePanelIncreaseSizeCan && isInventoryEnough;

        yield return null;
    }

    /// <summary>
    /// When every requirement is met, this takes the needed items from the inventory for each
    /// requirement and starts their fly animations. It then raises the silo maximum, sends the
    /// upgrade command to the server and refreshes the page, gauge, label and building stage.
    /// Otherwise it only shows a popup.
    /// </summary>
    public void UI_Increase_Button_Check()
    {
        if (uiIncreasePanelIncreaseSizeCan == true)
        {
            RequireTypeData requireTypeData = InventoryHandler.get.data.GetRequiredById(buildingType.data.ID);

            for (int i = 0; i < requireTypeData.require.Count; i++)
            {
                RequireType rt = requireTypeData.require[i];
                // The amounts are read before AddSiloMaxCount, so they use the current upgrade
                // step.
                int need_count = rt.countByIncreaseCount[InventoryHandler.get.data.GetSiloIncreaseCount];

                InventoryHandler.get.data.RemoveInventory(InventoryHandler.get.data.GetInventoryDataByID(rt.requireId), need_count);

                StartCoroutine(MoveItems(rt, need_count, i));
            }

            InventoryHandler.get.data.AddSiloMaxCount();
            BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, 10110002, string.Empty, string.Empty, string.Empty, 0, 0);
            BGClientHandler.get.SendCommand(BG_Upgrade_Callback);

            // Cleared before the reload, which sets it to true and then recomputes it against the
            // next step's larger amounts.
            uiIncreasePanelIncreaseSizeCan = false;
            UI_Increase_Panel_Items_Load();
            UI_DoVisible_ProgressBar_Update();
            UI_Increase_Label_Update();

            AudioHandler.get.AudioPlay("ambar_upgrade", "Silo", this.gameObject);
            // Runs after the maximum has grown, so the building can move to a higher stage at
            // once.
            DetectBuldingLevel();

        }
        else
        {
            UIPopupMessage.get.UI_DoVisible("Not enough items!");
        }
    }

    /// <summary>
    /// Staggers the flying icons by index: the first starts at once, the second after 0.25 s, and
    /// the third after 0.5 s. Each flies from 100 units above the building down to it.
    /// </summary>
    IEnumerator MoveItems(RequireType rt, int count, int iteration_number)
    {
        float wait_time = 0f;

        if (iteration_number != 0)
        {
            wait_time = (float)iteration_number / 4f;
        }

        yield return new WaitForSeconds(wait_time);

        UIAnimation.get.MoveItemAndNumberToPointByTime(0.4f,
                                                       100,
                                                       InventoryHandler.get.data.GetInventoryDataByID(rt.requireId).InventoryType[0].objectName,
                                                       CameraHandler.get.WorldUIToMainCamera(buildingType.transform.position + new Vector3(0f, 100f, 0f)),
                                                       CameraHandler.get.WorldUIToMainCamera(buildingType.transform.position),
                                                       Holoville.HOTween.EaseType.Linear,
                                                       count);
    }

    #endregion INCREASE

    #region Commands
    /// <summary>
    /// Switches between the storage page and the upgrade page, updating the button text, the size
    /// label and the check button to match.
    /// </summary>
    public void UI_Pages_Change_Next()
    {
        if (panelPageChange == false)
        {
            pageChangeButtonLabel.text = LanguageHandler.get.data.GetText("back");
            panelPageChange = true;
            ui_size_label.SetActive(true);
        }
        else
        {
            pageChangeButtonLabel.text = LanguageHandler.get.data.GetText("silobarnbuttonincrease");
            panelPageChange = false;
            ui_size_label.SetActive(false);
        }

        uiMainPanelItemsPanel.SetActive(!panelPageChange);
        uiIncreasePanelItemsPanel.SetActive(panelPageChange);

        uiIncreasePanelCheckButton.SetActive(panelPageChange);
    }

    /// <summary>
    /// Buys only the missing units of one requirement with rubies at 8 each, grants the item's buy
    /// experience, tells the server, and refreshes the upgrade page and gauge. Nothing happens when
    /// the requirement is already met.
    /// </summary>
    public void UI_IncreasePanel_Item_IncreaseCount(int pressedItemIteration)
    {
        Log.get.Set("Increase");

        RequireTypeData requireTypeData = InventoryHandler.get.data.GetRequiredById(buildingType.data.ID);
        RequireType rt = requireTypeData.require[pressedItemIteration];

        var has_count = InventoryHandler.get.data.GetInventoryDataByID(rt.requireId).Count;
        var need_count = rt.countByIncreaseCount[InventoryHandler.get.data.GetSiloIncreaseCount];

        if (has_count < need_count)
        {
            var required_items = need_count - has_count;
            var ruby_for_purchace = 8 * required_items;
            // The ruby balance is checked before any inventory or ruby change, so a failed check
            // changes nothing.
            if (ResourceHandler.get.data.RubyCheckPrice(ruby_for_purchace))
            {
                InventoryData mcInventoryData = InventoryHandler.get.data.GetInventoryDataByID(rt.requireId);
                InventoryHandler.get.data.AddInventoryToIncrease(mcInventoryData, required_items);
                if (mcInventoryData.ExperienceData.AddedExperienceForBuy != 0)
                {
                    UILevel.get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, mcInventoryData.ExperienceData.AddedExperienceForBuy, CameraHandler.get.UIToWorld(panel.transform.position), false);
                }

                // Rubies are removed after the items are added, and the server is told last.
                ResourceHandler.get.data.RemoveRuby(ruby_for_purchace);
                
                BGClientHandler.get.BuyInventoryItemByRuby(rt.requireId, required_items, BG_Callback);

                UI_Increase_Panel_Items_Load();
                UI_DoVisible_ProgressBar_Update();
            }
            else
            {
                UIPopupMessage.get.UI_DoVisible("Not enough Ruby!");
            }
        }
    }

    /// <summary>
    /// After a successful ruby purchase, a pending "Purchase" marker in PlayerPrefs triggers a
    /// single first-buy analytics event. The marker is then deleted so the event is not sent again.
    /// </summary>
    void BG_Callback(object responseData)
    {
        BGCommand.BGCommandResponse response = responseData as BGCommand.BGCommandResponse;

        if (response.isDone && PlayerPrefs.HasKey("Purchase"))
        {
            BGUnityAnalytics.Instance.SubmitFirstBuyEvent("CATEGORY_IAB", "EVENT_IAB_FIRST_BUY_AFTER_PURCHASE", "EVENT_UPGRADE_SILO_STRING");
            PlayerPrefs.DeleteKey("Purchase");
        }
    }

    /// <summary>
    /// On a successful upgrade response, sends an analytics event with the upgrade count and the
    /// player's level.
    /// </summary>
    void BG_Upgrade_Callback(object responseData)
    {
        BGCommand.BGCommandResponse response = responseData as BGCommand.BGCommandResponse;

        if (response.isDone == true)
        {
            BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_CONSUME_RUBY", "EVENT_UPGRADE_SILO_STRING", "SiloLevel: " + InventoryHandler.get.data.GetRequiredById("5003").increaseSizeCount, "PARAMETER_LEVEL_STRING", LevelHandler.get.Level.ToString());
        }
    }
    
    /// <summary>
    /// Stores the new target values and starts a coroutine that steps the displayed gauge toward
    /// them.
    /// </summary>
    public void UI_DoVisible_ProgressBar_Update()
    {
        progressBarSize = InventoryHandler.get.SiloSize;
        progressBarMaxSize = InventoryHandler.get.SiloMaxSize;

        StartCoroutine(UI_DoVisible_ProgressBar_Update_Coroutine());
    }

    /// <summary>
    /// Each frame moves the displayed size and maximum toward their targets. The step is 1000, 100,
    /// 10 or 1, depending on whether the gap is over 2000, over 200, over 20 or smaller. For
    /// example, going from 0 to 2500 takes steps of +1000, +1000, +100 and so on.
    /// </summary>
    IEnumerator UI_DoVisible_ProgressBar_Update_Coroutine()
    {
        while (progressBarViewSize != progressBarSize || progressBarViewMaxSize != progressBarMaxSize)
        {
            int difference = progressBarViewSize - progressBarSize;

            if (difference > 2000) progressBarViewSize -= 1000;
            else if (difference > 200) progressBarViewSize -= 100;
            else if (difference > 20) progressBarViewSize -= 10;
            else if (difference > 0) progressBarViewSize -= 1;
            else if (difference < -2000) progressBarViewSize += 1000;
            else if (difference < -200) progressBarViewSize += 100;
            else if (difference < -20) progressBarViewSize += 10;
            else if (difference < 0) progressBarViewSize += 1;

            int difference2 = progressBarViewMaxSize - progressBarMaxSize;

            if (difference2 > 2000) progressBarViewMaxSize -= 1000;
            else if (difference2 > 200) progressBarViewMaxSize -= 100;
            else if (difference2 > 20) progressBarViewMaxSize -= 10;
            else if (difference2 > 0) progressBarViewMaxSize -= 1;
            else if (difference2 < -2000) progressBarViewMaxSize += 1000;
            else if (difference2 < -200) progressBarViewMaxSize += 100;
            else if (difference2 < -20) progressBarViewMaxSize += 10;
            else if (difference2 < 0) progressBarViewMaxSize += 1;

            progressBarCountLabel.text = progressBarViewSize.ToString() + " / " + progressBarViewMaxSize;

            // The arrow angle is 15 minus 0.3 times the fill percent. Empty gives 15, half full
            // gives 0, and full gives -15 degrees.
            float per = -(0.3f * (progressBarViewSize / (progressBarViewMaxSize / 100.0f)));

            progressBarArrow.localRotation = Quaternion.Euler(0, 0, (15.0f + per));
            // Yields one frame per step. Calling this again while a run is still going starts a
            // second coroutine that moves the same fields.
            yield return true;
        }
    }
    #endregion
    
    #region CamMove

    public void UI_Reposition()
    {
        StartCoroutine(UI_RepositionCoroutine());
    }

    /// <summary>
    /// Asks the camera to pan to the world position of the building's cell.
    /// </summary>
    IEnumerator UI_RepositionCoroutine()
    {
        CameraHandler.get.moveToObject = true;
        CameraHandler.get.CameraRepositionToPoint(CellHandler.get.CellVectorToWorldPosition(buildingType.GetCellPosition));

        yield return null;
    }

    #endregion CamMove

    #region Resize
    /// <summary>
    /// Fixed window extents in each direction, which the resize flag does not change.
    /// </summary>
    public float UiSizeUp
    {
        get { return uiSizeUpDefault; }
    }

    private float uiSizeUpDefault = 800;

    public float UiSizeDown
    {
        get { return uiSizeDownDefault; }
    }

    private float uiSizeDownDefault = 650;
    
    public float UiSizeLeft
    {
        get { return uiSizeLeftDefault; }
    }

    private float uiSizeLeftDefault = 1125;

    public float UiSizeRight
    {
        get { return uiSizeRightDefault; }
    }

    private float uiSizeRightDefault = 450;
    #endregion

    #region Drag Panel
    public GameObject ui_panel_dragged;

    public GameObject ui_size_label;

    /// <summary>
    /// Drag state: touchPosition is the last sampled point, and touchDelta is the most recent
    /// movement, which the inertia tween later fades to zero.
    /// </summary>
    public Vector3 touchPos;
    public Vector3 touchPosition;
    public Vector3 touchDelta;
    public Vector3 touchLastPosition;
    public Vector3 uimainPanelItemsStartPosition = new Vector3(-525, -40, 0);
    public string touchAnimationID;

    public bool touchDragEnd;
    public bool outOfBorderTop;
    public bool outOfBorderBottom;
    public bool uiIncreasePanelIncreaseSizeCan = true;

    public float borderMin;
    public float borderMax;

    /// <summary>
    /// Stops any running scroll tween and records the touch start in UI-camera world space, so the
    /// first UI_Move delta is measured from here.
    /// </summary>
    public void UI_Move_Start()
    {
        GOM.KillAnimationsByID(touchAnimationID);
        touchDragEnd = false;
        touchPosition = touchPos = CameraHandler.get.uiCamera.ScreenToWorldPoint(CameraHandler.get.currentTouch.pos);
    }

    /// <summary>
    /// Turns the new screen point into a world-space delta from the previous sample, then applies
    /// it.
    /// </summary>
    public void UI_Move(Vector3 delta)
    {
        touchPos = CameraHandler.get.uiCamera.ScreenToWorldPoint(delta);
        touchLastPosition = touchPos;

        touchDelta = touchLastPosition - touchPosition;
        touchPosition = touchLastPosition;

        UI_Move_Delta();
    }

    /// <summary>
    /// Moves the dragged panel by touchDelta and updates the out-of-border flags. It is called for
    /// each drag sample and also on each update of the inertia tween started in UI_Move_End.
    /// </summary>
    public void UI_Move_Delta()
    {
        if (outOfBorderTop)
        {
            // Beyond either border, movement is cut to 35 percent, so the panel resists being
            // pulled past its limits.
            touchDelta *= 0.35f;
        }
        else if (outOfBorderBottom)
        {
            touchDelta *= 0.35f;
        }

        ui_panel_dragged.transform.position = ui_panel_dragged.transform.position + touchDelta;
        ui_panel_dragged.transform.position = new Vector3(ui_panel_dragged.transform.position.x, ui_panel_dragged.transform.position.y, ui_panel_dragged.transform.position.z);

        float left, right;
        left = 0;
        // Only the vertical offset is kept: x is pinned to 0 and z to 0 in local space.
        right = ui_panel_dragged.transform.localPosition.y;

        ui_panel_dragged.transform.localPosition = new Vector3(left, right, 0);
        borderMin = 250;
        // borderMax grows with the row count. For example, three filled rows leave
        // uiMainPanelTableRow at 3, so the limit is 4 × 250 − 500 = 500 without a phone.
        borderMax = ((uiMainPanelTableRow + 1) * rowWidthDrag) - 500;

        if (ui_panel_dragged.transform.localPosition.y < borderMin)
        {
            outOfBorderTop = true;
            outOfBorderBottom = false;

            // During inertia, touchDragEnd is set, so crossing a border stops the fling and hands
            // over to UI_Move_End, which snaps the panel back.
            if (touchDragEnd)
            {
                GOM.KillAnimationsByID(touchAnimationID);
                UI_Move_End();
            }
        }
        else if (ui_panel_dragged.transform.localPosition.y > borderMax)
        {
            outOfBorderTop = false;
            outOfBorderBottom = true;

            if (touchDragEnd)
            {
                GOM.KillAnimationsByID(touchAnimationID);
                UI_Move_End();
            }
        }
        else
        {
            outOfBorderTop = false;
            outOfBorderBottom = false;
        }
    }

    /// <summary>
    /// Ends a drag. The panel snaps to borderMin when it is above the top limit or holds too few
    /// tiles to scroll, and snaps to borderMax when it is past the bottom. Otherwise a fling
    /// continues.
    /// </summary>
    public void UI_Move_End()
    {
        touchAnimationID = GOM.RandomString();
        touchDragEnd = true;

        // Fewer than 8 tiles on a phone, or 12 otherwise, always snaps the panel back to the top.
        int itemsToScroll = isSmartphone ? 8 : 12;
        bool tooFewItems = uiMainPanelInventoriesData.Count < itemsToScroll;
        
        if (outOfBorderTop || tooFewItems)
        {
            Vector3 position = ui_panel_dragged.transform.localPosition;
            Holoville.HOTween.HOTween.To(ui_panel_dragged.transform, 0.25f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(position.x, this.borderMin, position.z)).Id(touchAnimationID).OnComplete(GOM.DestroyAnimatedById, touchAnimationID));
        }
        else if (outOfBorderBottom)
        {
            Vector3 position = ui_panel_dragged.transform.localPosition;
            Holoville.HOTween.HOTween.To(ui_panel_dragged.transform, 0.25f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(position.x, this.borderMax, position.z)).Id(touchAnimationID).OnComplete(GOM.DestroyAnimatedById, touchAnimationID));
        }
        else
        {
            // Inertia: touchDelta is tweened to zero over a duration in seconds equal to its own
            // vertical size, and UI_Move_Delta runs on each update, so the panel keeps sliding and
            // slows down.
            Holoville.HOTween.HOTween.To(this, Mathf.Abs(this.touchDelta.y), new Holoville.HOTween.TweenParms().Prop("touchDelta", Vector3.zero).Id(touchAnimationID).OnComplete(GOM.DestroyAnimatedById, touchAnimationID).OnUpdate(UI_Move_Delta));
        }
    }

    #endregion
}

/// <summary>
/// Orders silo tiles by the sortId of their UISiloItem, in ascending order.
/// </summary>
public class UISiloItemComparer : IComparer<Transform>
{
    #region IComparer implementation
    public int Compare(Transform x, Transform y)
    {
        // Both transforms must carry a UISiloItem, because the component's result is used
        // directly.
        return x.GetComponent<UISiloItem>().sortId.CompareTo(y.GetComponent<UISiloItem>().sortId);
    }
    #endregion
}
