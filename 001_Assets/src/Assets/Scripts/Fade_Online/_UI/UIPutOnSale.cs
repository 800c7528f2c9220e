/*
 * Lets the player pick a barn or silo item, a count and a price, and submits the listing to
 * UIRoadsideShop.UI_Window_Item_Add. UI_DoVisible dims the screen, disables the roadside shop's
 * buttons and starts a coroutine that scales the panel in, builds a two-column grid of item
 * buttons and sets up the advert option. Each grid button calls SelectItem by name, which seeds
 * selectedCount and selectedPrice; the plus and minus handlers then keep the count within
 * 1..selectedMaxCount and the price within 1..(int)(per-unit value × 3.6) × count. The four
 * hold-to-repeat coroutines share pressed, pressedTime and toAdd. PutOnSaleButton checks the
 * selection and may ask UINotEnough to confirm selling a last crop before listing, and UI_DoHide
 * then resets every selection field and label.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Holoville.HOTween;
using BansheeGz.BGSpline.Curve;
using Holoville.HOTween.Core; 
using Holoville.HOTween.Plugins.Core;
using Holoville.HOTween.Plugins;

public class UIPutOnSale : MonoBehaviour, IUIProvider
{
    /// <summary>
    /// Set after the first showing; only that first UI_DoVisible calls UI_Tab_Select(1), so later
    /// showings keep whichever tab type was last chosen.
    /// </summary>
    private bool openedBefore;
    #region public vars
    public GameObject putOnSaleItemPrefab;
    public GameObject panel;
    public bool uiResizableByScreenSize;
    public GameObject itemsParent;
    #endregion
    #region private vars
    /// <summary>
    /// Step size for the hold-to-repeat coroutines: each Start* method zeroes it, and each 0.1 s
    /// tick adds the held time rounded to whole seconds, so steps grow the longer a button is held.
    /// </summary>
    private int toAdd;
    /// <summary>
    /// Passed unchanged as the first argument to UIRoadsideShop.UI_Window_Item_Add; no code in this
    /// class assigns it.
    /// </summary>
    public int selectedRSSItem;
    public string selectedId;
    /// <summary>
    /// Quantity being listed; SelectItem and the count handlers keep it between 1 and
    /// selectedMaxCount.
    /// </summary>
    public int selectedCount;
    /// <summary>
    /// Per-unit value read from the item's first Resource entry. A zero counts as 1 when the total
    /// is recomputed from the count, and the value also sets the price cap (int)(value × 3.6) ×
    /// count.
    /// </summary>
    public int selectedPriceForOne;
    /// <summary>
    /// Total asking price for the whole quantity, not per unit; recomputing it from the count
    /// replaces any price the player set with the price buttons.
    /// </summary>
    public int selectedPrice;
    /// <summary>
    /// The item's owned Count capped at 10, so at most ten units can be listed at once.
    /// </summary>
    public int selectedMaxCount;
    /// <summary>
    /// Chooses the inventory list that UI_DoCreateItemsCoroutine builds: barn data for
    /// TYPE_INVENTORY_BARN, silo data for anything else. UI_Tab_Select rewrites it, so the first
    /// showing switches to silo despite this default.
    /// </summary>
    public string type = TypesData.TYPE_INVENTORY_BARN;

    public UILabel itemSeletcName;
    public UILabel itemSeletcCount;
    public UILabel itemSelectPrice;
    public UI2DSprite itemSelectSprite;
    public UILabel headerLabel;
    public UI2DSprite advertiseButtonCheckSprite;
    public bool canAdvertise;
    /// <summary>
    /// Advert flag sent with the listing; set from the free-advert availability check and toggled
    /// by AdvertiseSet.
    /// </summary>
    public bool itemAdvertise;
    public UILabel advertiseLabel;
    public UILabel advertiseTimeLabel;
    public GameObject advertiseButton;
    public UI2DSprite putOnSaleButtonSprite;

    public UI2DSprite pricePlusButtonSprite;
    public UI2DSprite priceMinusButtonSprite;
    public UI2DSprite itemPlusButtonSprite;
    public UI2DSprite itemMinusButtonSprite;
    /// <summary>
    /// Shared by all four hold coroutines: any Stop* method clears it, which ends whichever hold
    /// loop is running at its next 0.1 s wake.
    /// </summary>
    private bool pressed;
    private System.DateTime pressedTime;
    #endregion
    #region funcs

    /// <summary>
    /// Lets Advertise_Time_Counter tick the advert box by itself only once per showing when the
    /// timer completes; UI_DoHide clears it.
    /// </summary>
    private bool firstSet;

    public static UIPutOnSale get
    {
        get
        {
            return Singleton<UIPutOnSale>.Instance;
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

    /// <summary>
    /// Grays every count, price and put-on-sale button on the first call only; inited is never
    /// cleared in this class, so later calls do nothing.
    /// </summary>
    public void UI_DoInit()
    {
        if (!inited)
        {
            inited = true;
            itemMinusButtonSprite.color = Color.gray;
            itemPlusButtonSprite.color = Color.gray;

            priceMinusButtonSprite.color = Color.gray;
            pricePlusButtonSprite.color = Color.gray;

            putOnSaleButtonSprite.color = Color.gray;
        }
    }

    /// <summary>
    /// The visible guard makes repeated calls no-ops until UI_DoHide runs; the dark background,
    /// disabled shop buttons and UIHanlder registration made here are undone there.
    /// </summary>
    public void UI_DoVisible()
    {
        if (!visible)
        {
            visible = true;
            UI_DoInit();
            UI_DarkBackground(true);

            UIRoadsideShop.get.UI_Buttons_Enabled(false);
            // StartCoroutine runs UI_DoVisibleCoroutine at once up to its only yield, so the grid
            // is built and UI_Advertise_DoVisible has run before the lines below set the check
            // mark and itemAdvertise again.
            StartCoroutine(UI_DoVisibleCoroutine());

            UIHanlder.get.UI_DoVisibled(this);

            // The free advert counts as available when the shop has no advertiseTime or its
            // remaining time formats as "Complete"; UI_Advertise_DoVisible, Advertise_Time_Counter
            // and AdvertiseSet use the same test.
            var isCount = UIRoadsideShop.get.advertiseTime == null || TimeActionHandler.get.TimeToString(UIRoadsideShop.get.advertiseTime.RemainingTime) == "Complete";
            itemSelectSprite.gameObject.SetActive(isCount);
            itemAdvertise = isCount;
            advertiseButtonCheckSprite.gameObject.SetActive(itemAdvertise);
            if (!openedBefore)
            {
                // On the first showing the grid just built is cleared and rebuilt as the silo
                // list; Destroy takes effect at the end of the frame, so both sets exist briefly.
                UI_Tab_Select(1);
            }
            openedBefore = true;
        }
    }

    /// <summary>
    /// Undoes UI_DoVisible and clears the selection so the next showing starts with nothing chosen;
    /// setting visible to false also ends Advertise_Time_Counter at its next one-second wake.
    /// </summary>
    public void UI_DoHide()
    {
        if (visible)
        {
            UI_DarkBackground(false);
            UIRoadsideShop.get.UI_Buttons_Enabled(true);
            panel.SetActive(false);
            panel.transform.localScale = Vector3.zero;
            ClearItems();
            itemMinusButtonSprite.color = Color.gray;
            itemPlusButtonSprite.color = Color.gray;

            priceMinusButtonSprite.color = Color.gray;
            pricePlusButtonSprite.color = Color.gray;

            putOnSaleButtonSprite.color = Color.gray;

            selectedId = string.Empty;
            selectedCount = 0;
            selectedPrice = 0;
            selectedMaxCount = 0;
            itemSeletcName.text = string.Empty;
            itemSeletcCount.text = "0x";
            itemSelectPrice.text = "0";
            itemSelectSprite.sprite2D = null;
            itemSelectSprite.material = null;
            visible = false;
            firstSet = false;

            UIDarkBackground.get.UI_DoVisible();
            UIHanlder.get.UI_Hided(this);
        }
    }

    public void UI_DoUpdate()
    {
    }

    public void UI_DoResizeByScreenSize()
    {
    }

    private IEnumerator UI_DoVisibleCoroutine()
    {
        UIDarkBackground.get.UI_DoVisible_ByDepth(240);

        ClearItems();

        VisibleAnimation();

        UI_DoCreateItems();
        UI_Advertise_DoVisible();

        yield return null;
    }

    private void VisibleAnimation()
    {
        panel.SetActive(true);

        // The random id, a number string from 0 to 9999, lets DestroyAnimatedById find and kill
        // this tween when it completes.
        string id = Random.Range(0, 10000).ToString();
        // Scales along a linear path through 1.15 to 1 over 0.45 s with cubic easing, so the panel
        // passes 1.15 before settling at 1.
        HOTween.To(panel.transform, 0.45f, new TweenParms().Prop("localScale", new PlugVector3Path(new Vector3[]{
            new Vector3 (1.15f, 1.15f, 1.15f),
            new Vector3 (1f, 1f, 1f),
        }, PathType.Linear))
                   .Id(id)
                   .Ease(EaseType.EaseInOutCubic)
                   .OnComplete(DestroyAnimatedById, id));
    }

    /// <summary>
    /// Adds (true) or removes (false) a child of the panel's parent holding a stretched dimming
    /// sprite on a UIPanel one depth below this panel, with a BoxCollider sized from
    /// ResolutionManager; removal looks it up by the same uiDarkBackgroundPanelName.
    /// </summary>
    private void UI_DarkBackground(bool doVisible)
    {
        var tr = panel.transform.parent;
        if (doVisible)
        {
            var obj = GOM.CreateObjectLocal(tr.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundPanelName);
            obj.layer = tr.gameObject.layer;

            var up = obj.AddComponent<UIPanel>();
            up.depth = panel.GetComponent<UIPanel>().depth - 1;

            var go = GOM.CreateObjectLocal(obj, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundName);

            var us = go.AddComponent<UI2DSprite>();
            us.gameObject.layer = up.gameObject.layer;
            us.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);

            us.color = UIHanlder.get.uiDarkBackgroundColor;

            var uis = go.AddComponent<UIStretch>();
            uis.style = UIStretch.Style.Both;

            var bc = go.AddComponent<BoxCollider>();
            bc.size = new Vector3(ResolutionManager.WidthForBoxCollider, ResolutionManager.HeightForBoxCollider, 6);
        }
        else
        {
            var obj = tr.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
            if (obj != null)
            {
                Destroy(obj);
            }
        }
    }

    /// <summary>
    /// Kills every tween registered under the id passed as the callback argument; unlike the
    /// UIPopupMessage version, it destroys no GameObject.
    /// </summary>
    private void DestroyAnimatedById(TweenEvent e)
    {
        if (e.parms != null)
        {
            string id = (string)e.parms[0];
            if (id != null)
            {
                List<IHOTweenComponent> l = HOTween.GetTweensById(id, false);
                if (l != null)
                {
                    foreach (var tween in l)
                    {
                        Tweener t = tween as Tweener;

                        t.Kill();
                    }
                }
            }
        }
    }

    private void UI_DoCreateItems()
    {
        StartCoroutine(UI_DoCreateItemsCoroutine());
    }

    /// <summary>
    /// Has no yield before the end, so the whole grid is built in the same frame that
    /// StartCoroutine is called.
    /// </summary>
    private IEnumerator UI_DoCreateItemsCoroutine()
    {
        var columnCount = 0;
        var columnRow = 0;
        InventoryData[] items;
        if (type == TypesData.TYPE_INVENTORY_BARN)
        {
            items = InventoryHandler.get.data.GetItemsTypeBarnSortedByCountAndRequireLevel;
        }
        else
        {
            items = InventoryHandler.get.data.GetItemsTypeSiloSortedByCountAndRequireLevel;
        }


        for (int i = 0; i < items.Length; i++)
        {
            var data = items[i];
            // Items with no stock are skipped and take no grid slot, but depths still use the list
            // index i, so depths can have gaps.
            if (data.Count > 0)
            {
                var objectItem = Instantiate(putOnSaleItemPrefab) as GameObject;
                objectItem.transform.parent = itemsParent.transform;
                objectItem.transform.localScale = Vector3.one;

                var startPos = new Vector3(-310, 300, 0);
                // Two columns 275 apart and rows 250 apart from (-310, 300): the first four
                // stocked items go to (-310, 300), (-35, 300), (-310, 50) and (-35, 50).
                objectItem.transform.localPosition = new Vector3(startPos.x + 275 * columnCount, startPos.y + (-250) * columnRow, 0);

                var sprite = objectItem.transform.GetOrAddComponent<UI2DSprite>();
                sprite.sprite2D = ObjectPoolHandler.get.GetSprite(data.InventoryType[0].objectName);
                sprite.material = GOM.MaterialBySpriteName(sprite.sprite2D);
                SpriteSize.SetMiddle(sprite, 140);
                // The icon at i + 101 stays above this item's own background at i + 99.
                sprite.depth = i + 101;

                var sprite_back = GOM.FindInChild<UI2DSprite>(objectItem, "ui_barn_main_item_background");
                sprite_back.depth = i + 99;

                GOM.FindInChild<UILabel>(objectItem, "ui_barn_main_item_count_label").text = data.Count.ToString();

                columnCount++;
                if (columnCount > 1)
                {
                    columnCount = 0;
                    columnRow++;
                }

                var bc = objectItem.AddComponent<BoxCollider>();
                bc.size = new Vector3(170, 200, 8);
                bc.isTrigger = true;

                var bh = objectItem.AddComponent<ButtonsHandler>();

                bh.param = new Param[2];
                bh.param[0] = new Param();
                bh.param[1] = new Param();

                var pr1 = bh.param[0];
                // First action: scale_ping_pong between 1 and 0.6 over 0.5 s.
                pr1.buttonsEvent = ButtonsItem.ButtonEvents.scale_ping_pong;
                pr1.source_object = objectItem;
                pr1.value = 0;
                pr1.time = 0.5f;
                pr1.source = Vector3.one;
                pr1.target = new Vector3(0.6f, 0.6f, 1);
                pr1.nameCallMethod = string.Empty;
                pr1.valueCallMethod = i;

                var pr2 = bh.param[1];
                // Second action calls SelectItem by method name on this window's GameObject with
                // the item ID string; this is how the private SelectItem is reached.
                pr2.buttonsEvent = ButtonsItem.ButtonEvents.call_method;
                pr2.target_object = transform.gameObject;
                pr2.nameCallMethod = "SelectItem";
                pr2.valueCallMethodString = data.ID;
                pr2.gameObjectNameCallMethod = ".";
            }
        }

        yield return null;
    }

    /// <summary>
    /// Seeds the selection for one item. With Count 7 and Resource value 5: selectedCount =
    /// Clamp(3, 1, 10) = 3, selectedMaxCount = 7 and selectedPrice = 15. With Count 30 both the
    /// count and the max become 10, and with Count 1 both are 1 and the count buttons stay gray.
    /// </summary>
    private void SelectItem(string inventoryId)
    {
        var inv = InventoryHandler.get.data.GetInventoryDataByID(inventoryId);
        selectedId = inventoryId;
        selectedMaxCount = inv.Count;
        selectedCount = Mathf.Clamp(selectedMaxCount / 2, 1, 10);
        selectedMaxCount = Mathf.Clamp(selectedMaxCount, 1, 10);

        selectedPriceForOne = inv.Resource[0].Value;
        selectedPrice = (selectedPriceForOne == 0 ? 1 : selectedPriceForOne) * selectedCount;

        itemSelectPrice.text = selectedPrice.ToString();
        itemSeletcName.text = inv.Name;

        // SelectItemPutOnSale turns every button white, so the graying below has to come after it
        // to mark the count limits.
        SelectItemPutOnSale();

        if (selectedMaxCount == 1)
        {
            itemMinusButtonSprite.color = Color.gray;
            itemPlusButtonSprite.color = Color.gray;
        }

        if (selectedCount == 1)
        {
            itemMinusButtonSprite.color = Color.gray;
        }
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so the old items stay as children of
    /// itemsParent until then.
    /// </summary>
    private void ClearItems()
    {
        foreach (Transform t in itemsParent.transform)
        {
            Destroy(t.gameObject);
        }
    }

    /// <summary>
    /// Tab 1 selects silo and tab 2 selects barn. Each swaps the two tab containers' widget depths
    /// between 59/60 and 70/71 and tints the first widget of the lower-depth container light gray.
    /// Any other value changes nothing but still rebuilds the grid. Both containers are found by
    /// name with GameObject.Find, which only sees active objects.
    /// </summary>
    private void UI_Tab_Select(int i)
    {
        var main_container1 = GameObject.Find("container_tab_1");
        UIWidget first_unselect1 = main_container1.transform.GetChild(0).GetComponent<UIWidget>();
        UIWidget first_select1 = main_container1.transform.GetChild(1).GetComponent<UIWidget>();

        var main_container2 = GameObject.Find("container_tab_2");
        UIWidget first_unselect2 = main_container2.transform.GetChild(0).GetComponent<UIWidget>();
        UIWidget first_select2 = main_container2.transform.GetChild(1).GetComponent<UIWidget>();

        if (i == 1)
        {
            type = TypesData.TYPE_INVENTORY_SILO;
            headerLabel.text = "Silo";
            first_unselect1.depth = 59;
            first_select1.depth = 60;

            first_unselect2.depth = 70;
            first_select2.depth = 71;
            first_unselect2.color = Color.white;
            first_unselect1.color = new Color32(225, 225, 225, 255);
        }
        else if (i == 2)
        {
            type = TypesData.TYPE_INVENTORY_BARN;
            headerLabel.text = "Barn";
            first_unselect1.depth = 70;
            first_select1.depth = 71;

            first_unselect2.depth = 59;
            first_select2.depth = 60;
            first_unselect1.color = Color.white;
            first_unselect2.color = new Color32(225, 225, 225, 255);
        }
        ClearItems();
        UI_DoCreateItems();
    }

    /// <summary>
    /// Hold start for the count plus button: one step right away, then IncreaseItem repeats until
    /// StopItemIncrease clears pressed.
    /// </summary>
    private void StartItemIncrease()
    {
        pressed = true;
        pressedTime = System.DateTime.Now;
        toAdd = 0;

        ItemButtonPlus();

        StartCoroutine(IncreaseItem());
    }

    private void StopItemIncrease()
    {
        pressed = false;
    }

    /// <summary>
    /// Single step up, limited by 10 and by selectedMaxCount; the total price is recomputed from
    /// the per-unit value, so a price set by hand is replaced.
    /// </summary>
    private void ItemButtonPlus()
    {
        if (selectedCount < 10 && selectedCount < selectedMaxCount)
        {
            selectedCount++;
            itemSeletcCount.text = selectedCount.ToString()+"x";
            selectedPrice = (selectedPriceForOne == 0 ? 1 : selectedPriceForOne) * selectedCount;
            itemSelectPrice.text = selectedPrice.ToString();

            if (selectedCount == selectedMaxCount)
            {
                itemPlusButtonSprite.color = Color.gray;
            }
            itemMinusButtonSprite.color = Color.white;
            CheckPriceSprites();
        }
    }

    /// <summary>
    /// Every 0.1 s adds toAdd, which grows by the held time rounded to whole seconds. Ticks within
    /// the first half second add nothing; after that toAdd grows by 1 per tick, so steps go 1, 2,
    /// 3, and from 1.5 s it grows by 2 per tick. The count therefore speeds up and is clamped to
    /// selectedMaxCount.
    /// </summary>
    private IEnumerator IncreaseItem()
    {

        while (pressed)
        {
            var secs = Mathf.RoundToInt((float)(System.DateTime.Now - pressedTime).TotalSeconds);

            toAdd += secs;

            if (selectedCount < 10 && selectedCount < selectedMaxCount)
            {
                selectedCount = Mathf.Clamp(selectedCount + 1 * toAdd, 1, selectedMaxCount);
                itemSeletcCount.text = selectedCount.ToString() + "x";
                selectedPrice = (selectedPriceForOne == 0 ? 1 : selectedPriceForOne) * selectedCount;
                itemSelectPrice.text = selectedPrice.ToString();

                if (selectedCount == selectedMaxCount)
                {
                    itemPlusButtonSprite.color = Color.gray;
                }
            }

            yield return new WaitForSeconds(0.1f);
        }

    }

    private void StartItemDecrease()
    {
        pressed = true;
        pressedTime = System.DateTime.Now;
        toAdd = 0;

        ItemButtonMinus();

        StartCoroutine(DecreaseItem());
    }

    /// <summary>
    /// Mirror of IncreaseItem: subtracts the growing toAdd on each 0.1 s tick and clamps the count
    /// at 1.
    /// </summary>
    private IEnumerator DecreaseItem()
    {

        while (pressed)
        {
            var secs = Mathf.RoundToInt((float)(System.DateTime.Now - pressedTime).TotalSeconds);

            toAdd += secs;

            if (selectedCount > 1)
            {
                selectedCount = Mathf.Clamp(selectedCount - 1 * toAdd, 1, selectedMaxCount);
                itemSeletcCount.text = selectedCount.ToString() + "x";
                selectedPrice = (selectedPriceForOne == 0 ? 1 : selectedPriceForOne) * selectedCount;
                itemSelectPrice.text = selectedPrice.ToString();

                if (selectedCount == 1)
                {
                    itemMinusButtonSprite.color = Color.gray;
                }
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    private void StopItemDecrease()
    {
        pressed = false;
    }

    /// <summary>
    /// Single step down, to no less than 1, recomputing the total price from the count as
    /// ItemButtonPlus does.
    /// </summary>
    private void ItemButtonMinus()
    {
        if (selectedCount > 1)
        {
            selectedCount--;
            itemSeletcCount.text = selectedCount.ToString()+"x";
            selectedPrice = (selectedPriceForOne == 0 ? 1 : selectedPriceForOne) * selectedCount;
            itemSelectPrice.text = selectedPrice.ToString();

            if (selectedCount == 1)
            {
                itemMinusButtonSprite.color = Color.gray;
            }
            itemPlusButtonSprite.color = Color.white;
            CheckPriceSprites();
        }
    }

    /// <summary>
    /// Only turns price buttons white when there is room to move; graying is left to the price
    /// handlers. Cap example: a per-unit value of 5 and a count of 3 give (int)(5 × 3.6) × 3 = 18 ×
    /// 3 = 54.
    /// </summary>
    private void CheckPriceSprites()
    {
        if (selectedPrice < (int)(selectedPriceForOne * 3.6f) * selectedCount)
        {
            pricePlusButtonSprite.color = Color.white;
        }

        if (selectedPrice > 1)
        {
            priceMinusButtonSprite.color = Color.white;
        }
    }

    /// <summary>
    /// One step up to the cap. With a per-unit value of 0 the cap is 0 while the price is at least
    /// 1, so this does nothing.
    /// </summary>
    private void PriceButtonPlus()
    {
        if (selectedPrice < (int)(selectedPriceForOne * 3.6f) * selectedCount)
        {
            selectedPrice++;
            itemSelectPrice.text = selectedPrice.ToString();

            if (selectedPrice == (int)(selectedPriceForOne * 3.6f) * selectedCount)
            {
                pricePlusButtonSprite.color = Color.gray;
            }
            priceMinusButtonSprite.color = Color.white;
        }
    }

    private void StartIncrease()
    {
        pressed = true;
        pressedTime = System.DateTime.Now;
        toAdd = 0;

        PriceButtonPlus();

        StartCoroutine(IncreasePrice());
    }

    private void StopIncrease()
    {
        pressed = false;
    }

    /// <summary>
    /// Same accelerating step as IncreaseItem, clamped to 1..cap. It only runs while the price lies
    /// between 1 and the cap, so with a per-unit value of 0 neither held price button changes
    /// anything.
    /// </summary>
    private IEnumerator IncreasePrice()
    {

        while (pressed)
        {
            var secs = Mathf.RoundToInt((float)(System.DateTime.Now - pressedTime).TotalSeconds);

            toAdd += secs;

            if (selectedPrice <= (int)(selectedPriceForOne * 3.6f) * selectedCount && selectedPrice > 0)
            {
                selectedPrice = Mathf.Clamp(selectedPrice + 1 * toAdd, 1, (int)(selectedPriceForOne * 3.6f) * selectedCount);
                itemSelectPrice.text = selectedPrice.ToString();

                if (selectedPrice == (int)(selectedPriceForOne * 3.6f) * selectedCount)
                {
                    pricePlusButtonSprite.color = Color.gray;
                }
            }

            yield return new WaitForSeconds(0.1f);
        }

    }

    /// <summary>
    /// One step down with a floor of 1; unlike DecreasePrice it does not check the cap.
    /// </summary>
    private void PriceButtonMinus()
    {
        if (selectedPrice > 1 && selectedPrice > 0)
        {
            selectedPrice--;
            itemSelectPrice.text = selectedPrice.ToString();

            if (selectedPrice == 1)
            {
                priceMinusButtonSprite.color = Color.gray;
            }
            pricePlusButtonSprite.color = Color.white;
        }
    }

    private void StartDecrease()
    {
        pressed = true;
        pressedTime = System.DateTime.Now;
        toAdd = 0;

        PriceButtonMinus();

        StartCoroutine(DecreasePrice());
    }

    private void StopDecrease()
    {
        pressed = false;
    }

    /// <summary>
    /// Mirror of IncreasePrice, stepping down to 1 under the same 1..cap guard.
    /// </summary>
    private IEnumerator DecreasePrice()
    {
        while (pressed)
        {
            var secs = Mathf.RoundToInt((float)(System.DateTime.Now - pressedTime).TotalSeconds);

            toAdd += secs;

            if (selectedPrice <= (int)(selectedPriceForOne * 3.6f) * selectedCount && selectedPrice > 0)
            {
                selectedPrice = Mathf.Clamp(selectedPrice - 1 * toAdd, 1, (int)(selectedPriceForOne * 3.6f) * selectedCount);
                itemSelectPrice.text = selectedPrice.ToString();

                if (selectedPrice == 1)
                {
                    priceMinusButtonSprite.color = Color.gray;
                }
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Acts only when an item is selected; a price or count of zero or less shows the same "Add
    /// item count" popup, otherwise CheckLastCrop decides whether confirmation is needed.
    /// </summary>
    private void PutOnSaleButton()
    {
        if (!string.IsNullOrEmpty(selectedId))
        {
            if (selectedPrice > 0)
            {
                if (selectedCount > 0)
                {
                    CheckLastCrop();
                }
                else
                {
                    UIPopupMessage.get.UI_DoVisible("Add item count");
                }
            }
            else
            {
                UIPopupMessage.get.UI_DoVisible("Add item count");
            }
        }
    }

    /// <summary>
    /// Callback given to UINotEnough.LastCrop; its argument is ignored and the listing is built
    /// from the current selection fields.
    /// </summary>
    public void PutOnSale(InventoryData inv)
    {
        UIRoadsideShop.get.UI_Window_Item_Add(selectedRSSItem, selectedId, selectedCount, selectedPrice, itemAdvertise);
        UI_DoHide();
    }

    /// <summary>
    /// When InventoryHandler reports that selling selectedCount of selectedId is the last crop, the
    /// one-element list and PutOnSale go to UINotEnough.LastCrop for confirmation; otherwise the
    /// item is listed and the window closes at once.
    /// </summary>
    public void CheckLastCrop()
    {
        var selectedItemCrops = new List<string>();
        bool lastCrop = false;
        if (InventoryHandler.get.data.IsLastCrop(selectedId, selectedCount))
        {
            selectedItemCrops.Add(selectedId);
            lastCrop = true;
        }
        if (lastCrop)
        {
            UINotEnough.get.LastCrop(selectedItemCrops, PutOnSale);
        }
        else
        {
            UIRoadsideShop.get.UI_Window_Item_Add(selectedRSSItem, selectedId, selectedCount, selectedPrice, itemAdvertise);
            UI_DoHide();
        }
    }

    /// <summary>
    /// Shows the chosen item's icon at size 170 and refreshes the count and price labels from the
    /// current fields; it turns every button white, so callers gray out the limits afterwards.
    /// </summary>
    private void SelectItemPutOnSale()
    {
        if (!string.IsNullOrEmpty(selectedId))
        {
            InventoryData inv = InventoryHandler.get.data.GetInventoryDataByID(selectedId);
            itemSelectSprite.sprite2D = ObjectPoolHandler.get.GetSprite(inv.InventoryType[0].objectName);
            itemSelectSprite.material = GOM.MaterialBySpriteName(itemSelectSprite.sprite2D);
            SpriteSize.SetMiddle(itemSelectSprite, 170);
            itemSelectSprite.gameObject.SetActive(true);
            selectedPriceForOne = inv.Resource[0].Value;
            itemSeletcCount.text = selectedCount.ToString()+"x";
            itemSelectPrice.text = selectedPrice.ToString();

            itemMinusButtonSprite.color = Color.white;
            itemPlusButtonSprite.color = Color.white;

            priceMinusButtonSprite.color = Color.white;
            pricePlusButtonSprite.color = Color.white;

            putOnSaleButtonSprite.color = Color.white;
        }

    }

    /// <summary>
    /// With the free advert available, the box is ticked and itemAdvertise starts true; otherwise
    /// the label reads "Free ad in" and Advertise_Time_Counter fills in the remaining time.
    /// </summary>
    public void UI_Advertise_DoVisible()
    {
        if (UIRoadsideShop.get.advertiseTime == null || TimeActionHandler.get.TimeToString(UIRoadsideShop.get.advertiseTime.RemainingTime) == "Complete")
        {
            advertiseLabel.text = "Advertise 3H";
            advertiseTimeLabel.text = string.Empty;
            advertiseButtonCheckSprite.gameObject.SetActive(true);
            itemAdvertise = true;
        }
        else
        {
            advertiseLabel.text = "Free ad in";
            StartCoroutine(Advertise_Time_Counter());
            advertiseButtonCheckSprite.gameObject.SetActive(false);
            itemAdvertise = false;
        }
    }

    /// <summary>
    /// Once a second while visible, shows the remaining advert time. When the timer completes it
    /// restores the "Advertise 3H" label and, once per showing through firstSet, ticks the box and
    /// sets itemAdvertise.
    /// </summary>
    private IEnumerator Advertise_Time_Counter()
    {
        while (visible)
        {
            if (UIRoadsideShop.get.advertiseTime != null && TimeActionHandler.get.TimeToString(UIRoadsideShop.get.advertiseTime.RemainingTime) != "Complete")
            {
                advertiseTimeLabel.text = TimeActionHandler.get.TimeToString(UIRoadsideShop.get.advertiseTime.RemainingTime);
            }
            else
            {
                advertiseLabel.text = "Advertise 3H";
                advertiseTimeLabel.text = string.Empty;
                if (!firstSet)
                {
                    firstSet = true;
                    advertiseButtonCheckSprite.gameObject.SetActive(true);
                    itemAdvertise = true;
                }
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Toggles the advert box only while the free advert is available; while the timer runs, it
    /// opens UINotEnough.UI_PurchaseTime instead.
    /// </summary>
    public void AdvertiseSet()
    {
        if (UIRoadsideShop.get.advertiseTime == null || TimeActionHandler.get.TimeToString(UIRoadsideShop.get.advertiseTime.RemainingTime) == "Complete")
        {
            itemAdvertise = !itemAdvertise;
            advertiseButtonCheckSprite.gameObject.SetActive(itemAdvertise);
        }
        else
        {
            UINotEnough.get.UI_PurchaseTime();
        }
    }
    #endregion
}
