/*
 * Builds and runs the context menu for a production building. It shows the items the building can
 * make as draggable icons, five to a page, and the building's production queue as drop slots. It
 * also shows the remaining time and speed-up cost for the current item, and a paid button that
 * adds another slot. UI_DoVisible_By_Type picks the building and opens the menu. Each open runs
 * the same sequence: position the panel and camera, build the item icons and page selectors, fill
 * the drop slots, then start the blink tweens. Paging, speed-ups, slot purchases and item updates
 * all close the menu and reopen it to rebuild, because UI_DoHide destroys every generated icon and
 * selector.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using System.Xml.Serialization;
using System;

public class UICMProductionBuilding : MonoBehaviour, IUIProvider
{
    #region IUIProvider
    #region METHODS
    /// <summary>
    /// Runs once, guarded by inited: it creates the two lookup dictionaries and registers this menu
    /// with UIHanlder. UI_DoVisible calls it first, so the dictionaries exist before Item_Create
    /// writes to them.
    /// </summary>
    public void UI_DoInit()
    {
        if (!inited)
        {
            uiCMDragInventories = new Dictionary<string, GameObject>();
            uiAnimationBlinkInProccessesID = new Dictionary<string, string>();

            UIHanlder.@get.UI_Add(this);
			inited = true;
		}
	}
	/// <summary>
	/// Shows the menu for the current buildingType, or rebuilds it if it is already open. The
	/// rebuild recurses once: after UI_DoHide, visible is false, so the second call takes the first
	/// branch. Items_Create must run before UI_AnimationBlinkCheck, so that uiCMDragInventories
	/// already holds the new icon objects the blink tweens attach to. visible becomes true even
	/// when buildingType is null, but then nothing is built.
	/// </summary>
	public void UI_DoVisible()
	{
        UI_DoInit();
		if (!visible)
		{
            if (buildingType != null)
            {
                // Closes every other registered UI so that only this menu is open.
                UIHanlder.@get.UI_Close_BesidesThis(this);

                uiCMMainItemRemainingTimeLabel.text = string.Empty;
                
                UI_DoVisible_Animation();
                Items_Create();
                Drop_Menu_Items_Visible();

                UI_AnimationBlinkSpeedUpButton_Start();
                UI_AnimationBlinkCheck();

                UIHanlder.@get.UI_DoVisibled(this);
            }

            visible = true;
        }
        else
        {
            UI_DoHide();
            UI_DoVisible();
        }
	}
	/// <summary>
	/// Hides the panel and destroys the generated icons and selectors through UI_DoHide_Animation.
	/// It also stops the building's colour blink on the map. It does nothing if the menu is not
	/// visible.
	/// </summary>
	public void UI_DoHide()
	{
        if (visible)
        {
            UI_DoHide_Animation();

            visible = false;

            UIHanlder.@get.UI_Hided(this);

            buildingType.SetColor_Blink_Stop();
        }
	}
	/// <summary>
	/// Polls every update while the menu is visible. It looks up the timer for the current item by
	/// UID and refreshes the time and cost labels. During the inventory-ready tutorial step for
	/// this exact item, and only below level 6, the shown cost is forced to 0.
	/// </summary>
	public void UI_DoUpdate()
	{
        if (visible)
        {
            if (buildingType != null && buildingType.inventoryCurrent != null)
            {
                TimeAction timeAction = TimeActionHandler.@get.GetTimeActionByUID(buildingType.inventoryCurrent.UID);
                if (timeAction != null)
                {
                    uiCMMainItemRemainingTimeLabel.text = TimeActionHandler.@get.TimeToString(timeAction.RemainingTime);
                    uiCMMainItemSpeedUpCoastLabel.text = TimeActionHandler.@get.SpeedUp_Coast(timeAction).ToString();
                    // TargetID[1] is compared with the current item's ID, so the tutorial data
                    // needs at least two target IDs.
                    if(TutorialHandler.@get.currentTutorialData != null && TutorialHandler.@get.currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_INVENTORY_READY && TutorialHandler.@get.currentTutorialData.TargetID[1].Equals(buildingType.inventoryCurrent.ID) && LevelHandler.@get.Level < 6)
                    {
                        uiCMMainItemSpeedUpCoastLabel.text = "0" + string.Empty;
                    }
                }
            }
        }
	}
    public void UI_DoResizeByScreenSize()
    {
    }
    #endregion
    #region PROPERTY
    /// <summary>
    /// Global access point through the Singleton helper.
    /// </summary>
    public static UICMProductionBuilding get
    {
        get
        {
            return Singleton<UICMProductionBuilding>.Instance;
        }
    }
    public bool inited
    {
        get;
        set;
    }
    public bool visible
    {
        get;
        set;
    }
    /// <summary>
    /// Wraps the serialized uiResizableByScreenSize field, so the inspector value and the interface
    /// property stay the same value.
    /// </summary>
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
    /// <summary>
    /// Reads and writes the transform's name, which is the same as the GameObject's name.
    /// </summary>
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
    #endregion
    #endregion

    #region PROPERTY
    /// <summary>
    /// Root object of the menu. It is switched on and off on show and hide, and it is also the
    /// object the camera frames.
    /// </summary>
    public GameObject panel;
	public bool uiResizableByScreenSize;

    public GameObject uiCMDragParent;
    public GameObject uiCMDropParent;

    public GameObject uiCMInventoriesParent;

    public GameObject uiCMPageLittleChangeButtonObject;
    public GameObject uiCMPageBigChangeButtonObject;

    public UI2DSprite uiCMBackground;
    /// <summary>
    /// Index 0 is the small background and index 1 the large one; UI_SetBackground chooses between
    /// them.
    /// </summary>
    public Sprite[] uiCMBackgroundSprites;

    public GameObject uiCMSelectorPanel;

    public BuildingTypeProductionBuilding buildingType;

    /// <summary>
    /// Page index counted from 1. It is reset to 1 when a different building is shown, and it wraps
    /// back to 1 after maxPages.
    /// </summary>
    public int currentPage;
    /// <summary>
    /// Set by GetPageInventories only when there are more than five items, as the item count
    /// divided by five and rounded up.
    /// </summary>
    public int maxPages;

    /// <summary>
    /// Slot objects in queue order. Drop_Menu_Items_Visible indexes this array up to
    /// uiCMBuildingSlotsCount + 1, so it needs that many entries plus one.
    /// </summary>
    public GameObject[] uiCMDropSlotsObjects;

    public string uiCMDropSlotNamePart = "cm_slot_";
    /// <summary>
    /// Count of drop slots shown, from the building's slot count: one less than it, but never below
    /// 1. The loop also shows index uiCMBuildingSlotsCount itself.
    /// </summary>
    public int uiCMBuildingSlotsCount;
    public int uiCMBuildingSlotAddRubyPrice;
    /// <summary>
    /// Price of the next slot purchase. Drop_Menu_Items_Visible sets it, and UI_AddSlot charges it.
    /// </summary>
    private int slotRubyPrice = 1;

    public GameObject uiCMSelectorItemPrefab;
    /// <summary>
    /// Page selector objects. The list stays empty when there is only one page.
    /// </summary>
    private List<GameObject> selectors;

    public GameObject uiCMMainItemSpeedUpButon;
    public UILabel uiCMMainItemRemainingTimeLabel;
    public UILabel uiCMMainItemSpeedUpCoastLabel;
    public UILabel uiCMBuildingName;
    public UILabel uiCMSecondItemWaitingLabel;

    public GameObject uiCMDragItemPrefab;
	
    public int uiCMHeight = 865;
    public int uiCMWidth = 1153;
	
	/// <summary>
	/// Item ID whose speed-up button should pulse. An empty value turns the pulse off.
	/// </summary>
	public string uiAnimationBlinkTargetID;
	/// <summary>
	/// Tween ID of the running speed-up button pulse. An empty value means no pulse is running.
	/// </summary>
	public string uiAnimationHTID;
	
	/// <summary>
	/// Item IDs whose drag icons should pulse when the menu opens.
	/// </summary>
	public List<string> uiAnimationBlinkTargetsID;
	/// <summary>
	/// Maps an item ID to the tween ID of its running icon pulse, so each item gets at most one
	/// pulse.
	/// </summary>
	public Dictionary<string, string> uiAnimationBlinkInProccessesID;

    /// <summary>
    /// Maps an item ID to the icon object last created for it. New icons overwrite old entries.
    /// </summary>
    public Dictionary<string, GameObject> uiCMDragInventories;
	
	public bool uiOnUpdatedPosition;

    public float uiContextMenuAdditionalSizeXRight;
    public float uiContextMenuAdditionalSizeXLeft;

    public float uiContextMenuAdditionalSizeYUp;
    public float uiContextMenuAdditionalSizeYDown;

    /// <summary>
    /// Base extents of the menu in unscaled UI units. The UiContextMenuSize properties scale them
    /// by the UI root scale.
    /// </summary>
    private float uiContextMenuSizeUpDefault = 750;

    private float uiContextMenuSizeDownDefault = 425;

    private float uiContextMenuSizeLeftDefault = 550;

    private float uiContextMenuSizeRightDefault = 850;

    public GameObject blinkTargetObject;

    #endregion

    #region UI_ANIMATION
    /// <summary>
    /// Starts an endless scale pulse, 1 to 1.15 and back every 0.5 s, on the speed-up button. The
    /// pulse starts only if none is running yet, the current item's ID equals
    /// uiAnimationBlinkTargetID, and its timer exists, is not finished and is not already sped up.
    /// Any failed check returns quietly.
    /// </summary>
    public void UI_AnimationBlinkSpeedUpButton_Start()
	{
		if (string.IsNullOrEmpty(uiAnimationHTID))
		{
            if(buildingType == null)
            {
                return;
            }

            if(buildingType.inventoryCurrent == null)
            {
                return;
            }

            if (buildingType.inventoryCurrent.ID != uiAnimationBlinkTargetID)
            {
                return;
            }

            TimeAction timeAction = TimeActionHandler.@get.GetTimeActionByUID(buildingType.inventoryCurrent.UID);
            if (timeAction == null)
            {
                return;
            }

            if (timeAction.PercentageComplete >= 1 || timeAction.SpeedUp)
            {
                return;
            }

            // The random ID is stored so UI_AnimationBlinkSpeedUpButton_Stop can kill exactly this
            // tween. It also stops later Start calls from stacking pulses.
            uiAnimationHTID = GOM.RandomString();
            Vector3[] path1 = new Vector3[2]
			{ 
				new Vector3(1f, 1f, 1f),
				new Vector3(1.15f, 1.15f, 1.15f)
			};
            HOTween.To(uiCMMainItemSpeedUpButon.transform, 0.5f, new TweenParms().Prop("localScale", new PlugVector3Path(path1, PathType.Curved)).Id(uiAnimationHTID).Loops(-1, LoopType.YoyoInverse));
		}
	}
	/// <summary>
	/// Kills the pulse by its stored ID and clears the ID, so Start can run again.
	/// </summary>
	public void UI_AnimationBlinkSpeedUpButton_Stop()
	{
		GOM.HTIDKill(uiAnimationHTID);
		
		uiAnimationHTID = string.Empty;
	}
	public void UI_AnimationBlinkSpeedUpButton_Add(string targetID)
	{
        uiAnimationBlinkTargetID = targetID;
	}
	public void UI_AnimationBlinkSpeedUpButton_Remove()
	{
        uiAnimationBlinkTargetID = string.Empty;
	}
	/// <summary>
	/// Adds an item to the pulse targets. Duplicates are skipped, so the list holds each ID once.
	/// </summary>
	public void UI_AnimationBlinkAdd(string targetID)
	{
		if (!uiAnimationBlinkTargetsID.Contains(targetID))
		{
			uiAnimationBlinkTargetsID.Add(targetID);
		}
	}
	public void UI_AnimationBlinkRemove(string targetID)
	{
		if (uiAnimationBlinkTargetsID.Contains(targetID))
		{
			uiAnimationBlinkTargetsID.Remove(targetID);
		}
	}
	/// <summary>
	/// Starts an icon pulse for each target ID that has an icon built in uiCMDragInventories.
	/// Targets on other pages have no entry and are skipped.
	/// </summary>
	public void UI_AnimationBlinkCheck()
	{
		for (int i = 0; i < uiAnimationBlinkTargetsID.Count; i++)
		{
            if(uiCMDragInventories.ContainsKey(uiAnimationBlinkTargetsID[i]))
            {
                UI_AnimationBlinkStart(uiAnimationBlinkTargetsID[i], uiCMDragInventories[uiAnimationBlinkTargetsID[i]]);
            }
		}
	}
	/// <summary>
	/// Pulses the icon to scale 1.15 and back every 0.5 s, without end. The tween is keyed by a
	/// fresh GUID stored under the item ID, so a second call for the same item does nothing.
	/// </summary>
	public void UI_AnimationBlinkStart(string itemID, GameObject targetObject)
	{
        string uid = System.Guid.NewGuid().ToString();
        if(!uiAnimationBlinkInProccessesID.ContainsKey(itemID))
        {
            uiAnimationBlinkInProccessesID.Add(itemID, uid);

            Vector3[] path1 = new Vector3[1]
            { 
                new Vector3(1.15f, 1.15f, 1.15f)
            };

            blinkTargetObject = targetObject;
            HOTween.To(targetObject.transform, 0.5f, new TweenParms().Prop("localScale", new PlugVector3Path(path1, PathType.Curved)).Id(uid).Loops(-1, LoopType.Yoyo));
        }
    }
	/// <summary>
	/// Kills every running icon pulse by its stored GUID and clears the map. It acts only when both
	/// the target list and the map are non-empty. Keys and values are copied to arrays first, so
	/// entries can be removed while the loop runs.
	/// </summary>
	public void UI_AnimationBlinkStop()
	{
        if(uiAnimationBlinkTargetsID.Count > 0 && uiAnimationBlinkInProccessesID.Count > 0)
        {
            string[] keys = uiAnimationBlinkInProccessesID.Keys.ToArray();
            string[] uids = uiAnimationBlinkInProccessesID.Values.ToArray();
            for (int i = 0; i < uids.Length; i++)
            {
                string itemID = uids[i];
                if (!string.IsNullOrEmpty(itemID))
                {
                    foreach (Tweener Tween in HOTween.GetTweensById(itemID, false))
                    {
                        Tween.Kill();
                    }
                }
                uiAnimationBlinkInProccessesID.Remove(keys[i]);
            }
        }
    }

    #endregion

    #region UI_METHODS
    /// <summary>
    /// Stops the previous building's map blink before switching to the new one. The page resets to
    /// 1 only when the building changes, so reopening the same building keeps its page.
    /// </summary>
    public void UI_DoVisible_By_Type (BuildingTypeProductionBuilding _buildingType)
    {
        if (buildingType != null)
        {
            buildingType.SetColor_Blink_Stop();
        }

        if (buildingType != _buildingType)
        {
            currentPage = 1;
        }

        buildingType = _buildingType;

        uiCMBuildingName.text = buildingType.data.Name;
        UI_DoVisible();
    }
    /// <summary>
    /// Callback with a TimeAction. It sets the same labels as UI_DoUpdate, but from the timer
    /// passed in rather than a lookup. Any object that is not a TimeAction is ignored.
    /// </summary>
    public void UI_DoUpdate_Value(object returnObject)
    {
        if(visible)
        {
            TimeAction timeAction = returnObject as TimeAction;
            if (buildingType != null && timeAction != null)
            {
                uiCMMainItemRemainingTimeLabel.text = TimeActionHandler.@get.TimeToString(timeAction.RemainingTime);
                uiCMMainItemSpeedUpCoastLabel.text = TimeActionHandler.@get.SpeedUp_Coast(timeAction).ToString();
                if (TutorialHandler.@get.currentTutorialData != null && TutorialHandler.@get.currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_INVENTORY_READY && TutorialHandler.@get.currentTutorialData.TargetID[1].Equals(buildingType.inventoryCurrent.ID))
                {
                    uiCMMainItemSpeedUpCoastLabel.text = "0" + string.Empty;
                }
            }
        }
        
    }
    /// <summary>
    /// Rebuilds the menu only if the update is for the building on show. Updates for other
    /// buildings are ignored.
    /// </summary>
    public void UI_DoUpdate_Items(BuildingTypeProductionBuilding fromUpdateBuildinType)
    {
        if (fromUpdateBuildinType == buildingType)
        {
            UI_DoHide();
            UI_DoVisible();
            uiCMMainItemRemainingTimeLabel.text = string.Empty;
        }
    }

    /// <summary>
    /// Resizes the background by layout. With at most two items on the page and fewer than five in
    /// total it uses 342x286 at (135, -42); otherwise it uses 480x438 at (50, 50).
    /// </summary>
    public void ReboundUI(int inventoryCount, int allInventoriesCount)
    {
        if (inventoryCount <= 2 && allInventoriesCount < 5)
        {
            uiCMBackground.width = 342;
            uiCMBackground.height = 286;

            uiCMBackground.transform.localPosition = new Vector3(135.0f, -42.0f, 00.0f);
        }
        else
        {
            uiCMBackground.width = 480;
            uiCMBackground.height = 438;

            uiCMBackground.transform.localPosition = new Vector3(50.0f, 50.0f, 0.0f);
        }
    }

    /// <summary>
    /// Tells GameLogic about the speed-up and plays the sound. If the current item has a timer, it
    /// then charges the building the timer's current cost and rebuilds the menu.
    /// </summary>
    public void SpeedUp_Inventory()
    {
        if(buildingType != null && buildingType.inventoryCurrent != null)
        {
            GameLogic.@get.Update_Building_OnMap_SpeedUp(buildingType.inventoryCurrent.ID);
            TimeAction timeAction = TimeActionHandler.@get.GetTimeActionByUID(buildingType.inventoryCurrent.UID);
            AudioHandler.@get.AudioPlay("speed_up", gameObject);
            if(timeAction != null)
            {
                buildingType.Inventory_SpeedUp(TimeActionHandler.@get.SpeedUp_Coast(timeAction));
                UI_DoHide();
                UI_DoVisible();
            }
        }
    }
    #endregion

    #region Selectors
    /// <summary>
    /// Creates one selector per page of five items, with the count rounded up, so 12 items make 3
    /// selectors. The selectors are placed 40 left and 20 up from each other. With a single page it
    /// returns before creating any, so the list stays empty.
    /// </summary>
    public void Create_Selectors()
    {
        selectors = new List<GameObject>();

        Vector3 scale = new Vector3(0.3f, 0.3f, 0.3f);
        Vector3 local = new Vector3(0, 0, 0);
        Vector3 plus = new Vector3(-40, 20, 0);

        string[] inventoriesArray = buildingType.data.RequireID.ToArray();
        InventoryData[] inventoriesByPage = InventoryHandler.@get.data.GetInventoriesByIDSortingByLevelTwo(inventoriesArray);

        // Dividing by 5.0f keeps the division in floats, so the remainder is rounded up and not
        // dropped.
        int selectorCount = Mathf.CeilToInt(inventoriesByPage.Length / 5.0f);
        
        if(selectorCount <= 1)
        {
            return;
        }

        for (int i = 0; i < selectorCount; i++)
        {
            GameObject iconObject = GOM.InstantiateObjectLocal(uiCMSelectorItemPrefab, uiCMSelectorPanel, local, scale, "Selector");
            local += plus;
            selectors.Add(iconObject);
        }
        SetActiveSelector();
    }

    /// <summary>
    /// Marks the current page by hiding its selector's dark overlay. It reads index currentPage -
    /// 1, so it needs a selector for that page.
    /// </summary>
    public void SetActiveSelector()
    {
        GameObject curr = selectors[currentPage - 1];
        GameObject dark = curr.transform.Find("ui_context_menu_selector_dark").gameObject;
        dark.SetActive(false);
    }
    /// <summary>
    /// Moves the selector panel to a fixed spot. It also places whichever page button matches the
    /// layout: the small one when two or fewer items are shown, otherwise the big one.
    /// </summary>
    public void SelectorsRelocate(int inventoryCount, int allInventoriesCount)
    {
        uiCMSelectorPanel.transform.localPosition = new Vector3(-315f, 260f, 0f);
        if (inventoryCount <= 2)
        {
            uiCMPageLittleChangeButtonObject.transform.localPosition = new Vector3(27, -231, 0);
        }
        else
        {
            uiCMPageBigChangeButtonObject.transform.localPosition = new Vector3(27, -231, 0);
        }
    }

    #endregion

    #region INVENTORIES
    #region UI_Visibled
    #region UI
    public void UI_DoVisible_Animation()
    {

        panel.SetActive(true);
        UI_SetPosition();
    }

    /// <summary>
    /// Destroys every generated icon and selector, so the next open starts from empty parents. The
    /// drop slots are not destroyed; they are reused.
    /// </summary>
    public void UI_DoHide_Animation()
    {
        panel.SetActive(false);

        foreach (Transform child in uiCMInventoriesParent.transform)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in uiCMSelectorPanel.transform)
        {
            Destroy(child.gameObject);
        }
    }
    /// <summary>
    /// StartCoroutine runs Items_Create_Coroutine up to its only yield straight away, so the icons
    /// and background exist before Create_Selectors runs.
    /// </summary>
    public void Items_Create()
    {
        StartCoroutine(Items_Create_Coroutine());
        Create_Selectors();
    }
    IEnumerator Items_Create_Coroutine()
    {
        InventoryData[] inventoriesByPage = GetPageInventories;
        for (int i = 0; i < inventoriesByPage.Length; i++)
        {
            Item_Create(inventoriesByPage[i], inventoriesByPage.Length, i); 
        }

        UI_SetBackground(inventoriesByPage.Length);

        yield return null;
    }
    /// <summary>
    /// Builds one draggable icon for an item at its slot in the page layout. The icon gets the
    /// item's sprite sized to 140, its count label, a 150x150 collider and a
    /// UICMDADProductionBuilding wired to this building. Count labels are hidden for barn items.
    /// </summary>
    public void Item_Create(InventoryData inventoryData, int inventoriesCount, int inventoryIteration)
    {
        GameObject newObject = GOM.InstantiateObjectLocal(uiCMDragItemPrefab, uiCMInventoriesParent, Vector3.zero, Vector3.one, "ITEM_[" + inventoryData.ID + "]");
        newObject.transform.localPosition = GetInventoryLocalPosition(inventoryIteration, inventoriesCount);

        UI2DSprite uiInventoryArtwork = GOM.FindInChild<UI2DSprite>(newObject, "item_sprite");
        uiInventoryArtwork.sprite2D = ObjectPoolHandler.@get.GetSprite(inventoryData.InventoryType[0].objectName);
        Material mat = GOM.MaterialBySpriteName(uiInventoryArtwork.sprite2D);
        uiInventoryArtwork.material = mat;
        SpriteSize.SetMiddle(uiInventoryArtwork, 140);

        UILabel itemCountLabel = GOM.FindInChild<UILabel>(newObject, "item_count");
        itemCountLabel.text = (inventoryData.Count).ToString();

        UILabel uiCMItemCount = GOM.FindInChild<UILabel>(newObject, "item_count");

        uiCMItemCount.text = (inventoryData.Count).ToString();

        UICMDADProductionBuilding uiElement = newObject.transform.GetOrAddComponent<UICMDADProductionBuilding>();
        uiElement.inventoryData = inventoryData;
        uiElement.UI_DoInit();

        uiElement.buildingType = buildingType;

        uiElement.uiItemCountLabel = itemCountLabel;
        uiElement.uiItemCountObject = itemCountLabel.gameObject;

        uiElement.uiStoreItemArrowObject = newObject.transform.FindChild("item_arrow").gameObject;
        if (inventoryData.Type == TypesData.TYPE_INVENTORY_BARN)
        {
            uiElement.uiItemCountObject.SetActive(false);
        }

        BoxCollider boxCollider = newObject.transform.GetOrAddComponent<BoxCollider>();
        boxCollider.size = new Vector3(150, 150, 1);

        string blinkUID;
        // A pulse still tracked for this item belongs to an icon from an earlier build. It is
        // killed and its entry removed, so UI_AnimationBlinkCheck can start a fresh pulse on the
        // new icon.
        if (uiAnimationBlinkInProccessesID.TryGetValue(inventoryData.ID, out blinkUID))
        {
            GOM.HTIDKill(blinkUID);
            uiAnimationBlinkInProccessesID.Remove(inventoryData.ID);
        }
        uiCMDragInventories[inventoryData.ID] = newObject;
    }

    /// <summary>
    /// Returns the items for the current page. It is a getter with side effects: it sets maxPages,
    /// turns 0 into page 1, and shows or hides the two page buttons. With five or fewer items it
    /// hides both buttons and returns them all. Otherwise it returns a five-item slice, for example
    /// items 10 and 11 of 12 on page 3. A full page shows the big button and a partial page shows
    /// the small one.
    /// </summary>
    public InventoryData[] GetPageInventories
    {
        get
        {
            string[] inventoriesArray = buildingType.data.RequireID.ToArray();
            InventoryData[] inventoriesSorted = InventoryHandler.@get.data.GetInventoriesByIDSortingByLevelTwo(inventoriesArray);
            InventoryData[] inventoriesByPage = null;
            int inventoriesSortedLength = inventoriesSorted.Length;
            if (inventoriesSorted.Length > 5)
            {
                maxPages = Mathf.CeilToInt(inventoriesSorted.Length / 5.0f);
                if (currentPage == 0)
                {
                    currentPage = 1;
                }

                switch (currentPage)
                {
                    case 1:
                        inventoriesByPage = GOM.InventoriesRange(inventoriesSorted, 0, 5);
                        inventoriesSortedLength = inventoriesByPage.Length;
                        break;
                    case 2:
                        inventoriesByPage = inventoriesSorted.Skip(5).Take(5).ToArray();
                        inventoriesSortedLength = inventoriesByPage.Length;
                        break;
                    case 3:
                    default:
                        inventoriesByPage = inventoriesSorted.Skip((currentPage - 1) * 5).Take(5).ToArray();
                        inventoriesSortedLength = inventoriesByPage.Length;
                        break;
                }

            }
            else
            {
                Page_Big_Change_Button_Visible(false);
                Page_Little_Change_Button_Visible(false);
                return inventoriesSorted;
            }

            if (inventoriesByPage.Length >= 5)
            {
                Page_Big_Change_Button_Visible(true);
                Page_Little_Change_Button_Visible(false);
            }
            else
            {
                Page_Big_Change_Button_Visible(false);
                Page_Little_Change_Button_Visible(true);
            }


            return inventoriesByPage;
        }
    }
    /// <summary>
    /// Moves to the next page and wraps after the last, so 1, 2, 3, 1 for three pages. It then
    /// rebuilds the menu.
    /// </summary>
    public void Page_Change_Next()
    {
        currentPage++;
        if (currentPage < 1)
        {
            currentPage = 1;
        }
        else if (currentPage > maxPages)
        {
            currentPage = 1;
        }
        UI_DoHide();
        UI_DoVisible();
    }
    public void Drop_Menu_Items_Visible()
    {
        StartCoroutine(Drop_Menu_Items_Visible_Coroutine());
    }
    /// <summary>
    /// Fills the queue slots. Slots up to uiCMBuildingSlotsCount show the queued item's icon, or an
    /// empty slot icon when nothing is queued there. The slot after them becomes the buy-slot
    /// button when its index is below 7. For example, GetSlotsCount 3 gives a count of 2, so slots
    /// 0 to 2 are shown and slot 3 offers a purchase at 3 * 3 = 9.
    /// </summary>
    IEnumerator Drop_Menu_Items_Visible_Coroutine()
    {
        uiCMBuildingSlotsCount = buildingType.GetSlotsCount;
        if (uiCMBuildingSlotsCount - 1 > 0)
        {
            uiCMBuildingSlotsCount--;
        }
        else
        {
            uiCMBuildingSlotsCount = 1;
        }


        InventoryData[] inventoriesInProduction = buildingType.inventoriesInProduction.ToArray();
        // The speed-up button appears only while something is in production.
        uiCMMainItemSpeedUpButon.SetActive(inventoriesInProduction.Length > 0 ? true : false);

        for (int i = 0; i < uiCMDropSlotsObjects.Length; i++)
        {
            GameObject slotObject = uiCMDropSlotsObjects[i];
            if (i <= uiCMBuildingSlotsCount)
            {
                slotObject.SetActive(true);
                int buildingItemsInProductionCount = inventoriesInProduction.Length;

                if (buildingItemsInProductionCount > 1)
                {
                    uiCMSecondItemWaitingLabel.gameObject.SetActive(true);
                }
                else
                {
                    uiCMSecondItemWaitingLabel.gameObject.SetActive(false);
                }

                if (i < buildingItemsInProductionCount)
                {
                    GameObject cm_slot_item_icon = slotObject.transform.FindChild("cm_slot_item_icon").gameObject;
                    cm_slot_item_icon.gameObject.SetActive(true);
                    UI2DSprite sprite = cm_slot_item_icon.GetComponent<UI2DSprite>();
                    sprite.sprite2D = ObjectPoolHandler.@get.GetSprite(inventoriesInProduction[i].InventoryType[0].objectName);
                    Material mat = GOM.MaterialBySpriteName(sprite.sprite2D);
                    sprite.material = mat;
                    SpriteSize.SetMiddle(sprite, 140);
                    sprite.depth = 300 + i;

                    // Binds the queued item to the slot's handler. Empty slots get null in the
                    // else branch, so a reused slot never keeps an item from an earlier build.
                    UICMItemProductionBuilding ui_cm_item = slotObject.transform.GetOrAddComponent<UICMItemProductionBuilding>();
                    ui_cm_item.inventory_data = inventoriesInProduction[i];
                    ui_cm_item.item_object = slotObject;

                    slotObject.transform.FindChild("cm_slot_icon").gameObject.SetActive(false);

                    slotObject.transform.FindChild("cm_slot_CMAddSlot").gameObject.SetActive(false);
                }
                else
                {
                    slotObject.transform.FindChild("cm_slot_CMAddSlot").gameObject.SetActive(false);
                    slotObject.transform.FindChild("cm_slot_item_icon").gameObject.SetActive(false);
                    slotObject.transform.FindChild("cm_slot_icon").gameObject.SetActive(true);

                    UICMItemProductionBuilding ui_cm_item = slotObject.transform.GetOrAddComponent<UICMItemProductionBuilding>();
                    ui_cm_item.inventory_data = null;
                }

            }
            else
            {
                slotObject.SetActive(false);
            }
        }

        if (uiCMBuildingSlotsCount + 1 < 7)
        {
            GameObject lastSlotForAddSlot = uiCMDropSlotsObjects[uiCMBuildingSlotsCount + 1];
            lastSlotForAddSlot.SetActive(true);
            lastSlotForAddSlot.transform.FindChild("cm_slot_icon").gameObject.SetActive(false);
            lastSlotForAddSlot.transform.FindChild("cm_slot_item_icon").gameObject.SetActive(false);

            GameObject cmAddSlot = lastSlotForAddSlot.transform.FindChild("cm_slot_CMAddSlot").gameObject;

            cmAddSlot.SetActive(true);
            // The price grows with the slot index: 3 per slot, counted from 1.
            slotRubyPrice = (uiCMBuildingSlotsCount + 1) * 3;
            UILabel slotRubyPriceLabel = GOM.FindInChild<UILabel>(cmAddSlot, "cm_slot_CMAddSlot_PriceLabel");
            slotRubyPriceLabel.text = slotRubyPrice.ToString();

            
        }
        yield return null;
    }
    #region UI_OnClicked
    /// <summary>
    /// Previews a dragged item in the next free queue slot, whose index equals the number of items
    /// in production. The icon is drawn and the slot background pulses from opaque white to 30%
    /// alpha, looping each second. It does nothing when the queue is full.
    /// </summary>
    public void UI_Slot_Preview_Add(InventoryData inventoryData)
    {
        int inventoriesInProductionCount = buildingType.inventoriesInProduction.Count;
        if (inventoriesInProductionCount < buildingType.data.SlotsCount)
        {
            GameObject cm_slot_item_icon = uiCMDropSlotsObjects[inventoriesInProductionCount].transform.FindChild("cm_slot_item_icon").gameObject;
            cm_slot_item_icon.SetActive(true);
            UI2DSprite sprite = cm_slot_item_icon.transform.GetComponent<UI2DSprite>();
            sprite.sprite2D = ObjectPoolHandler.@get.GetSprite(inventoryData.InventoryType[0].objectName);
            Material mat = GOM.MaterialBySpriteName(sprite.sprite2D);
            sprite.material = mat;
            SpriteSize.SetMiddle(sprite, 140);
            sprite.depth = 300 + inventoriesInProductionCount;

            GameObject cm_slot_item_background = uiCMDropSlotsObjects[inventoriesInProductionCount].transform.FindChild("cm_slot_item_background").gameObject;
            TweenColor tween = cm_slot_item_background.GetComponent<TweenColor>();
            if (tween == null)
            {
                tween = cm_slot_item_background.AddComponent<TweenColor>();
            }

            tween.enabled = true;

            Color toColor = new Color(1.0f, 1.0f, 1.0f, 0.3f);

            tween.from = Color.white;
            tween.to = toColor;
            tween.style = UITweener.Style.Loop;
            tween.duration = 1.0f;
        }
    }
    /// <summary>
    /// Undoes UI_Slot_Preview_Add on the same slot index: it hides the icon, restores an opaque
    /// white background and disables the pulse.
    /// </summary>
    public void UI_Slot_Preview_Remove()
    {
        int inventoriesInProductionCount = buildingType.inventoriesInProduction.Count;
        if (inventoriesInProductionCount < buildingType.data.SlotsCount)
        {
            GameObject cm_slot_item_icon = uiCMDropSlotsObjects[inventoriesInProductionCount].transform.FindChild("cm_slot_item_icon").gameObject;
            cm_slot_item_icon.SetActive(false);
            GameObject cm_slot_item_background = uiCMDropSlotsObjects[inventoriesInProductionCount].transform.FindChild("cm_slot_item_background").gameObject;
            UI2DSprite cm_slot_item_background_sprite = cm_slot_item_background.GetComponent<UI2DSprite>();
            cm_slot_item_background_sprite.color = Color.white;

            TweenColor tween = cm_slot_item_background.GetComponent<TweenColor>();
            if (tween != null)
            {
                tween.enabled = false;
            }
        }
    }
    /// <summary>
    /// Buys one more slot while the building has fewer than 7. If there are enough rubies it
    /// removes slotRubyPrice, adds the slot and rebuilds. Otherwise it opens the ruby shop.
    /// </summary>
    public void UI_AddSlot()
    {
        if (buildingType != null && buildingType.data.SlotsCount < 7)
        {
            if (ResourceHandler.@get.data.RubyCheckPrice(slotRubyPrice))
            {
                ResourceHandler.@get.data.RemoveRuby(slotRubyPrice);
                buildingType.Inventory_Add_Slot();
                UI_DoHide();
                UI_DoVisible();
            }
            else
            {
                UIInAppPurchase.@get.UI_DoOpenRuby();
            }
        }
    }

    #endregion
    #endregion

    /// <summary>
    /// Picks the background from the page size and total item count, then lays out the selectors
    /// and resizes. The large sprite is used when there are five or more items in total or more
    /// than two on the page; otherwise the small one.
    /// </summary>
    public void UI_SetBackground(int inventoriesCount)
    {
        string[] inventoriesArray = buildingType.data.RequireID.ToArray();
        InventoryData[] inventoriesSorted = InventoryHandler.@get.data.GetInventoriesByIDSortingByLevelTwo(inventoriesArray);
        int inventoriesSortedLength = inventoriesSorted.Length;
        
        if (inventoriesSortedLength >= 5)
        {
            uiCMBackground.sprite2D = uiCMBackgroundSprites[1];
        }
        else if (inventoriesCount <= 2)
        {
            uiCMBackground.sprite2D = uiCMBackgroundSprites[0];
        }
        else
        {
            uiCMBackground.sprite2D = uiCMBackgroundSprites[1];
        }
        SelectorsRelocate(inventoriesCount, inventoriesSortedLength);
        ReboundUI(inventoriesCount, inventoriesSortedLength);
    }

    /// <summary>
    /// Returns the hand-placed local position for an icon, based on its index and the page size.
    /// The index is made 1-based first. Sizes 1 to 4 have their own layouts, and any other size
    /// uses the five-item layout. An index outside the layout returns the zero vector.
    /// </summary>
    private Vector3 GetInventoryLocalPosition(int iteration, int itemsCount)
    {
        Vector3 invenotryLocalPosition = new Vector3();
        iteration++;
        if(itemsCount == 1)
        {
            invenotryLocalPosition = new Vector3(130f, -15f, 0f);
        } else if(itemsCount == 2)
        {
            if(iteration == 1)
            {
                invenotryLocalPosition = new Vector3(78f, -98f, 0f);
            } else if (iteration == 2)
            {
                invenotryLocalPosition = new Vector3(237f, 7f, 0f);
            }
        } else if(itemsCount == 3)
        {
            if (iteration == 1)
            {
                invenotryLocalPosition = new Vector3(78f, -98f, 0f);
            }
            else if (iteration == 2)
            {
                invenotryLocalPosition = new Vector3(237f, 7f, 0f);
            } else if(iteration == 3)
            {
                invenotryLocalPosition = new Vector3(32f, 135f, 0f);
            }
        } else if (itemsCount == 4)
        {
            if (iteration == 1)
            {
                invenotryLocalPosition = new Vector3(78f, -98f, 0f);
            }
            else if (iteration == 2)
            {
                invenotryLocalPosition = new Vector3(237f, 7f, 0f);
            }
            else if (iteration == 3)
            {
                invenotryLocalPosition = new Vector3(-60f, 45f, 0f);
            }
            else if (iteration == 4)
            {
                invenotryLocalPosition = new Vector3(180f, 180f, 0f);
            }
        } else
        {
            //5
            if (iteration == 1)
            {
                invenotryLocalPosition = new Vector3(78f, -98f, 0f);
            }
            else if (iteration == 2)
            {
                invenotryLocalPosition = new Vector3(237f, 7f, 0f);
            }
            else if (iteration == 3)
            {
                invenotryLocalPosition = new Vector3(-105f, 3f, 0f);
            }
            else if (iteration == 4)
            {
                invenotryLocalPosition = new Vector3(32f, 130f, 0f);
            }
            else if (iteration == 5)
            {
                invenotryLocalPosition = new Vector3(216f, 216f, 0f);
            }
        }

        return invenotryLocalPosition;
    }

    public void Page_Big_Change_Button_Visible(bool pageButtonVisible)
    {
        uiCMPageBigChangeButtonObject.SetActive(pageButtonVisible);
    }
    public void Page_Little_Change_Button_Visible(bool pageButtonVisible)
    {
        uiCMPageLittleChangeButtonObject.SetActive(pageButtonVisible);
    }

    public void UI_SetPosition()
    {
        StartCoroutine(UI_Position());
    }
    /// <summary>
    /// Places the panel, drop area and name label at fixed offsets. It then moves the camera to the
    /// building's top cell, plus the building's UI offset from its data, framing the panel.
    /// </summary>
    IEnumerator UI_Position()
    {
        panel.transform.localPosition = new Vector3(-70f, -215f, 0f);
        uiCMDropParent.transform.localPosition = new Vector3(225f, -50f, 0f);

        uiCMBuildingName.transform.localPosition = new Vector3(-305f, -65f, 0f);

        CameraHandler.@get.moveToObject = true;
        CameraHandler.@get.CameraRepositionToPoint(
        CellHandler.@get.CellVectorToWorldPosition(buildingType.GetCellPosition + buildingType.topCell) +
            new Vector3(
                buildingType.data.UiType.x,
                buildingType.data.UiType.y,
                0.0f
            ),
        panel);

        // If the panel sits less than 0.1 above the friends button, the drop area is lifted to 0.2
        // above that button.
        if (panel.transform.position.y - 0.1f < UIFriends.@get.ui_friends_button_open.transform.position.y)
        {
            uiCMDropParent.transform.position = new Vector3(uiCMDropParent.transform.position.x, UIFriends.@get.ui_friends_button_open.transform.position.y + 0.2f, 0.0f);
        }

        yield return null;
    }
    #endregion
    #endregion
    #region UI_CONTEXT_MENU_SHOW
    #region PROPERTY
    /// <summary>
    /// The UI root's world position as a 2D vector, with z dropped.
    /// </summary>
    Vector2 UiRootOffset
    {
        get
        {
            float xOffset = GetUIRootPosition.x;
            float yOffset = GetUIRootPosition.y;
            return new Vector2(xOffset, yOffset);
        }
    }
    public Vector3 GetUIRootPosition
    {
        get
        {
            return GameObjectHandler.@get.uiRoot.transform.position;
        }
    }
    /// <summary>
    /// Uses only the x scale, so the UI root is treated as uniformly scaled.
    /// </summary>
    public float GetUIRootScale
    {
        get
        {
            return GameObjectHandler.@get.uiRoot.transform.localScale.x;
        }
    }
    public Vector3 UiRootScale(Vector3 value)
    {
        return value * GetUIRootScale;
    }
    float UiRootScale(float value)
    {
        return value * GetUIRootScale;
    }
    /// <summary>
    /// Turns scaled units back into raw ones: it divides by the root scale, then by 750 divided by
    /// the camera's orthographic size. An orthographic size of 375 gives a divisor of 2.
    /// </summary>
    Vector3 UiRootScaleDevite(Vector3 value)
    {
        return value / GetUIRootScale / (750 / CameraHandler.@get.mainCamera.orthographicSize);
    }
    float UiRootScaleDevite(float value)
    {
        return value / GetUIRootScale / (750 / CameraHandler.@get.mainCamera.orthographicSize);
    }
    /// <summary>
    /// Menu extent above its anchor: the scaled default plus the scaled extra. With a root scale of
    /// 0.002 and no extra, this is 750 * 0.002 = 1.5.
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
    /// The getter returns the field scaled by the UI root, but the setter stores the raw value. A
    /// value written then read comes back multiplied by the scale. The three properties below
    /// follow the same rule.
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
    #endregion
    #endregion

    #region UI_Resize_By_Scene
    #region UpdatePositionIfScreenSizeChanged
    /// <summary>
    /// Moves the drag and drop parents apart by the same small amount, the UI camera's orthographic
    /// size divided by 10000. For a size of 1 that is 0.0001 either side of the centre.
    /// </summary>
    public void UIDragPanelAndDropPanelPosition()
    {
        float DANDPOffset = CameraHandler.@get.uiCamera.orthographicSize / 10000;
        uiCMDragParent.transform.localPosition = new Vector3(-DANDPOffset, 0f, 0f);
        uiCMDropParent.transform.localPosition = new Vector3(DANDPOffset, 0f, 0f);
    }
    #endregion
    #endregion
}
