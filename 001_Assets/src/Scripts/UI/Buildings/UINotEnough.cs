/*
 * Shows a modal window for economy shortfalls: a full silo or barn, missing ingredients for a
 * building or an order, a final crop, missing gold, or a purchase-time notice. Each public entry
 * point calls UI_DoVisible. That call hides every sub-window and, if the panel was hidden, adds a
 * dark overlay, animates the panel in and registers it with UIHanlder; the entry point then
 * enables its own sub-window. Entry points store what their buttons later need in public fields:
 * ids, counts, summed ruby cost and callbacks. The button handlers then spend rubies, grant items
 * or gold and invoke the stored callbacks. UI_DoHide removes the overlay, clears the gold callback
 * and destroys the item widgets spawned for the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using UnityEngine;

public class UINotEnough : MonoBehaviour, IUIProvider
{
    public GameObject panel;
    public bool uiResizableByScreenSize;

    public Transform windowRoot;
    public Transform windowPanel;

    /// <summary>
    /// Building that receives the product in ButtonToStartAction; set by NotEnoughResource.
    /// </summary>
    public BuildingType buildingType;

    #region Siloes

    public GameObject siloFullWindow;

    #endregion

    #region Barns

    public GameObject barnFullWindow;

    #endregion

    #region Building

    public GameObject notEnoughWindow;
    public GameObject notEnoughOrderWindow;

    #region Last Crop

    public GameObject lastCropWindow;
    public GameObject closeButtonObject;

    #endregion

    #region Building

    public GameObject notEnoughItemPrefab;

    public GameObject notEnoughItemsParent;
    public UILabel notEnoughRubyCoastLabel;
    /// <summary>
    /// Filled by NotEnoughResource: the product to start, the missing ids with their counts at the
    /// same indexes, and the summed ruby price that ButtonToStartAction charges.
    /// </summary>
    public string notEnoughProductId;
    public string[] notEnoughIds;
    public int[] notEnoughIdsCount;
    public int notEnoughSumRubyCoast;

    /// <summary>
    /// Parent for the icons LastCrop spawns; UI_DataClean empties it on hide.
    /// </summary>
    public GameObject lastCropItemParent;

    //Order

    public GameObject notEnoughOrderItemsParent;
    public UILabel notEnoughOrderRubyCoastLabel;
    /// <summary>
    /// Order counterparts filled by NotEnoughOrderResource and consumed by
    /// ButtonToStartActionOrder; the selected item index is handed back to UIOrders before the
    /// order is sent.
    /// </summary>
    public string notEnoughOrderProductId;
    public string[] notEnoughOrderIds;
    public int[] notEnoughOrderIdsCount;
    public int notEnoughOrderSumRubyCoast;
    public int notEnoughOrderSelectedItem;

    #endregion

    #region Gold coin

//Недостаточно монет. Можно купить монет за рубины
    public GameObject notEnoughCoinWindow;
    public UILabel notEnoughWindowHeaderLabel;
    public UILabel notEnoughWindowMessage;
    public UI2DSprite notEnoughCoinSprite;
    public UILabel notEnoughCoinCountLabel;
    public UI2DSprite notEnoughCoinButtonNeedSprite;
    public UILabel notEnoughCoinButtonNeedCountLabel;

    #endregion

    public GameObject purchaseTimeWindow;

    #endregion

    #region Gold

    public int notEnoughCoinGoldCostRuby;
    /// <summary>
    /// Ruby price of the current gold shortfall, computed by NotEnoughGold; notEnoughCoinGold is
    /// the gold granted when that price is paid.
    /// </summary>
    public int notEnoughCoinRubyCostGold;
    public int notEnoughCoinGold;
    /// <summary>
    /// Called with false after gold is bought and with true when the window is closed; UI_DoHide
    /// sets it to null, so within this class it fires at most once per showing.
    /// </summary>
    public Action<bool> returnMethod;
    /// <summary>
    /// Callback for the last-crop confirmation, called by UI_Button_Check with productionInventory;
    /// UI_DoHide does not clear either field.
    /// </summary>
    public Action<InventoryData> returnMethodInv;
    public InventoryData productionInventory;

    #endregion

    /// <summary>
    /// Shared instance obtained from Singleton&lt;UINotEnough&gt;.
    /// </summary>
    public static UINotEnough get
    {
        get { return Singleton<UINotEnough>.Instance; }
    }

    #region IUIProvider realization

    public bool inited { set; get; }
    public bool visible { set; get; }

    public bool resizable
    {
        get { return uiResizableByScreenSize; }
        set { uiResizableByScreenSize = value; }
    }

    public string name
    {
        get { return transform.name; }
        set { transform.name = value; }
    }

    /// <summary>
    /// Registers with UIHanlder only once; later calls do nothing because inited stays true.
    /// </summary>
    public void UI_DoInit()
    {
        if (!inited)
        {
            UIHanlder.get.UI_Add(this);
            inited = true;
        }
    }

    /// <summary>
    /// Every sub-window is switched off first, even when the panel is already visible, so callers
    /// must activate their own sub-window after this call, as the entry points do.
    /// </summary>
    public void UI_DoVisible()
    {
        siloFullWindow.SetActive(false);
        barnFullWindow.SetActive(false);
        notEnoughWindow.SetActive(false);
        notEnoughCoinWindow.SetActive(false);
        notEnoughOrderWindow.SetActive(false);
        lastCropWindow.SetActive(false);
        purchaseTimeWindow.SetActive(false);

        // Overlay, opening animation and registration happen only on the hidden-to-visible
        // transition, so repeated calls add no second overlay.
        if (!visible)
        {
            UI_DarkBackground(true);
            panel.SetActive(true);

            // Scale path of the opening pop: overshoot to 1.15 then settle at 1, over 0.45 s on a
            // curved path.
            var pathW = new[]
            {new Vector3(1.15f, 1.15f, 1.15f), new Vector3(1f, 1f, 1f)};
            // Random id in 0..9999 names the tween so DestroyAnimatedById can kill tweens with
            // that id once it completes.
            var tweenIdW = UnityEngine.Random.Range(0, 10000).ToString();

            HOTween.To(panel.transform, 0.45f,
                new TweenParms().Prop("localScale", new PlugVector3Path(pathW, PathType.Curved)).Id(tweenIdW)
                    .Ease(EaseType.EaseInOutCubic)
                    .OnComplete(DestroyAnimatedById, tweenIdW));

            visible = true;
            UIHanlder.get.UI_DoVisibled(this);
        }
    }

    public void UI_DoHide()
    {
        if (visible)
        {
            // Puts the close button back at (514, 314), undoing the position LastCrop gives it.
            Vector3 lcbPositionVector = closeButtonObject.transform.localPosition;
            closeButtonObject.transform.localPosition = new Vector3(514, 314, lcbPositionVector.z);
            UI_DarkBackground(false);
            panel.SetActive(false);
            // Zero scale leaves the panel collapsed until the next opening tween scales it again.
            panel.transform.localScale = new Vector3(0f, 0f, 0f);
            siloFullWindow.SetActive(false);
            barnFullWindow.SetActive(false);
            notEnoughWindow.SetActive(false);
            notEnoughCoinWindow.SetActive(false);
            notEnoughOrderWindow.SetActive(false);
            lastCropWindow.SetActive(false);
            purchaseTimeWindow.SetActive(false);
            // Because the gold callback is nulled here, handlers must call it before hiding, as
            // UI_Button_NotEnoughGold and UI_Button_Close do.
            returnMethod = null;
            UI_DataClean();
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
    /// Builds or removes a full-screen dimming layer placed beside the panel under the same parent;
    /// on hide it is found again by its configured name.
    /// </summary>
    private void UI_DarkBackground(bool doVisible)
    {
        Transform parent = panel.transform.parent;

        if (doVisible)
        {
            GameObject win_dark = GOM.CreateObjectLocal(parent.gameObject, Vector3.zero, Vector3.one,
                GameObjectHandler.get.uiDarkBackgroundPanelName);
            win_dark.layer = parent.gameObject.layer;

            UIPanel win_dark_panel = win_dark.AddComponent<UIPanel>();
            // One depth below the window's panel, so the overlay draws behind the window but over
            // whatever lies beneath.
            win_dark_panel.depth = panel.GetComponent<UIPanel>().depth - 1;

            GameObject win_dark_sprite = GOM.CreateObjectLocal(win_dark, Vector3.zero, Vector3.one,
                GameObjectHandler.get.uiDarkBackgroundName);

            UI2DSprite UI2Dsprite = win_dark_sprite.AddComponent<UI2DSprite>();
            UI2Dsprite.gameObject.layer = win_dark_panel.gameObject.layer;
            UI2Dsprite.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
            UI2Dsprite.color = UIHanlder.get.uiDarkBackgroundColor;
            UI2Dsprite.width = ResolutionManager.WidthForUI;
            UI2Dsprite.height = ResolutionManager.HeightForUI;
            UI2Dsprite.autoResizeBoxCollider = true;

            UIStretch UIstretch = win_dark_sprite.AddComponent<UIStretch>();
            UIstretch.style = UIStretch.Style.Both;

            // Screen-sized collider lets the overlay take touches that would otherwise reach
            // content behind the window.
            BoxCollider collider = win_dark_sprite.AddComponent<BoxCollider>();
            collider.size = new Vector3(ResolutionManager.WidthForUI, ResolutionManager.HeightForUI, 3f);
        }
        else
        {
            // Looks the overlay up by the same name used when it was created.
            GameObject win_dark_widget = parent.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;

            if (win_dark_widget != null)
            {
                UnityEngine.Object.Destroy(win_dark_widget);
            }
        }
    }

    #endregion

    public void SiloFull()
    {
        UI_DoVisible();

        siloFullWindow.SetActive(true);
    }

    public void BarnFull()
    {
        UI_DoVisible();

        barnFullWindow.SetActive(true);
    }

    /// <summary>
    /// Lists the given crop ids as large icons and stores the callback and inventory for
    /// UI_Button_Check. Also moves the close button to (140, -250) for this layout. Icons are added
    /// before UI_DoVisible, which toggles windows but leaves item widgets in place.
    /// </summary>
    public void LastCrop(List<string> lastCrops, Action<InventoryData> _returnMethod, InventoryData inventoryData = null)
    {
        Vector3 lcbPositionVector = closeButtonObject.transform.localPosition;
        closeButtonObject.transform.localPosition = new Vector3(140, -250, lcbPositionVector.z);

        returnMethodInv = _returnMethod;
        productionInventory = inventoryData;

        for (int i = 0; i < lastCrops.Count; i++)
        {
            InventoryData inventory = InventoryHandler.get.data.GetInventoryDataByID(lastCrops[i]);

            GameObject notEnoughItem = Instantiate(notEnoughItemPrefab);
            notEnoughItem.transform.parent = lastCropItemParent.transform;
            notEnoughItem.transform.localScale = lastCropItemParent.transform.localScale;

            // Row layout: start x is -100*count + 100 and each item steps 170 to the right; for 3
            // items x is -200, -30 and 140, and a single item sits at 0.
            Vector3 v3 = new Vector3(-100 * lastCrops.Count + 100, -35, 0);
            notEnoughItem.transform.localPosition = new Vector3(v3.x + 170*i, v3.y, 0);
            var sprite = notEnoughItem.transform.FindChild("ui_not_enough_item_sprite").GetComponent<UI2DSprite>();
            sprite.sprite2D = ObjectPoolHandler.get.GetSprite(inventory.InventoryType[0].objectName);
            sprite.material = GOM.MaterialBySpriteName(sprite.sprite2D);
            sprite.MakePixelPerfect();
            // Fits the icon into a 200-unit box keeping its aspect: a 300x150 sprite becomes
            // 200x100, while a square or taller sprite takes the else branch and gets height 200.
            int size =200;
            if (sprite.width > sprite.height)
            {
                float ratio = (float) sprite.height/(float) sprite.width;
                float newHeight = ratio*size;
                sprite.height = (int) newHeight;
                sprite.width = size;
            }
            else
            {
                float ratio = (float) sprite.width/(float) sprite.height;
                float newWidth = ratio*size;
                sprite.width = (int) newWidth;
                sprite.height = size;
            }
        }

        UI_DoVisible();
        lastCropWindow.SetActive(true);
    }

    /// <summary>
    /// Hands the stored inventory to the last-crop callback, then hides.
    /// </summary>
    public void UI_Button_Check()
    {
        returnMethodInv(productionInventory);
        UI_DoHide();
    }

    /// <summary>
    /// Shows the missing ingredients for a building product and prices them in rubies. Dictionary
    /// keys and values are copied into parallel arrays, so index i links an id to its missing
    /// count. These arrays and the sum are kept for ButtonToStartAction.
    /// </summary>
    public void NotEnoughResource(BuildingType _buildingType, string _productId, Dictionary<string, int> _data)
    {
        buildingType = _buildingType;
        notEnoughProductId = _productId;

        string[] idArray = _data.Keys.ToArray();
        int[] idCountArray = _data.Values.ToArray();

        int rubySumCoast = 0;

        // Called before enabling notEnoughWindow because UI_DoVisible switches all sub-windows
        // off.
        UI_DoVisible();
        notEnoughWindow.SetActive(true);

        for (int i = 0; i < idArray.Length; i++)
        {
            InventoryData inventory = InventoryHandler.get.data.GetInventoryDataByID(idArray[i]);

            GameObject notEnoughItem = Instantiate(notEnoughItemPrefab);
            notEnoughItem.transform.parent = notEnoughItemsParent.transform;
            notEnoughItem.transform.localScale = notEnoughItemsParent.transform.localScale;

            Vector3 v3 = new Vector3(-100 * idArray.Length + 100, -35, 0);
            notEnoughItem.transform.localPosition = new Vector3(v3.x + 170 * i, v3.y, 0);

            var sprite = notEnoughItem.transform.FindChild("ui_not_enough_item_sprite").GetComponent<UI2DSprite>();
            sprite.sprite2D = ObjectPoolHandler.get.GetSprite(inventory.InventoryType[0].objectName);
            sprite.material = GOM.MaterialBySpriteName(sprite.sprite2D);
            sprite.MakePixelPerfect();
            // Same aspect fit as LastCrop but into 140 units: a 300x150 sprite becomes 140x70.
            int size = 140;
            if (sprite.width > sprite.height)
            {
                float ratio = (float) sprite.height/(float) sprite.width;
                float newHeight = ratio*size;
                sprite.height = (int) newHeight;
                sprite.width = size;
            }
            else
            {
                float ratio = (float) sprite.width/(float) sprite.height;
                float newWidth = ratio*size;
                sprite.width = (int) newWidth;
                sprite.height = size;
            }
            UILabel label = notEnoughItem.transform.FindChild("ui_not_enough_item_count_label").GetComponent<UILabel>();
            label.text = idCountArray[i].ToString();

            // Ruby cost is the item's ExperienceData.AddedExperienceForBuy times its missing
            // count, summed over items; 3 of an item valued 2 plus 1 of an item valued 5 gives 11.
            rubySumCoast += inventory.ExperienceData.AddedExperienceForBuy*idCountArray[i];
        }

        notEnoughRubyCoastLabel.text = rubySumCoast.ToString();
        notEnoughSumRubyCoast = rubySumCoast;
        notEnoughIds = idArray;
        notEnoughIdsCount = idCountArray;
    }

    /// <summary>
    /// Order version of NotEnoughResource, with the same layout and pricing. Results go to the
    /// notEnoughOrder fields, and selectedItem is kept so ButtonToStartActionOrder can send that
    /// order.
    /// </summary>
    public void NotEnoughOrderResource(Dictionary<string, int> _data, int selectedItem)
    {
        string[] idArray = _data.Keys.ToArray();
        int[] idCountArray = _data.Values.ToArray();

        int rubySumCoast = 0;

        UI_DoVisible();
        notEnoughOrderWindow.SetActive(true);

        for (int i = 0; i < idArray.Length; i++)
        {
            InventoryData inventory = InventoryHandler.get.data.GetInventoryDataByID(idArray[i]);

            GameObject notEnoughItem = Instantiate(notEnoughItemPrefab);
            notEnoughItem.transform.parent = notEnoughOrderItemsParent.transform;
            notEnoughItem.transform.localScale = notEnoughOrderItemsParent.transform.localScale;

            Vector3 v3 = new Vector3(-100 * idArray.Length + 100, -35, 0);
            notEnoughItem.transform.localPosition = new Vector3(v3.x + 170 * i, v3.y, 0);

            var sprite = notEnoughItem.transform.FindChild("ui_not_enough_item_sprite").GetComponent<UI2DSprite>();
            sprite.sprite2D = ObjectPoolHandler.get.GetSprite(inventory.InventoryType[0].objectName);
            sprite.material = GOM.MaterialBySpriteName(sprite.sprite2D);
            sprite.MakePixelPerfect();
            int size = 140;
            if (sprite.width > sprite.height)
            {
                float ratio = (float)sprite.height / (float)sprite.width;
                float newHeight = ratio * size;
                sprite.height = (int)newHeight;
                sprite.width = size;
            }
            else
            {
                float ratio = (float)sprite.width / (float)sprite.height;
                float newWidth = ratio * size;
                sprite.width = (int)newWidth;
                sprite.height = size;
            }


            UILabel label = notEnoughItem.transform.FindChild("ui_not_enough_item_count_label").GetComponent<UILabel>();
            label.text = idCountArray[i].ToString();

            rubySumCoast += inventory.ExperienceData.AddedExperienceForBuy*idCountArray[i];
        }

        notEnoughOrderRubyCoastLabel.text = rubySumCoast.ToString();
        notEnoughOrderSumRubyCoast = rubySumCoast;
        notEnoughOrderIds = idArray;
        notEnoughOrderIdsCount = idCountArray;
        notEnoughOrderSelectedItem = selectedItem;
    }

    /// <summary>
    /// Sends the player to the ruby purchase screen of UIInAppPurchase.
    /// </summary>
    public void NotEnoughRuby(int notEnoughRubyAmount)
    {
        UIInAppPurchase.get.UI_DoOpenRuby();
    }

    public void UI_Button_NotEnoughRuby()
    {
    }

    /// <summary>
    /// Prices a gold shortfall in rubies as (int)(gold / (12 + sqrt(2 * level))), at least 1. At
    /// level 8 the divisor is 12 + 4 = 16, so 100 gold costs 6 rubies. Any amount below the divisor
    /// truncates to 0 and is raised to 1.
    /// </summary>
    public void NotEnoughGold(int notEnoughGoldAmount, Action<bool> _returnMethod)
    {
        returnMethod = _returnMethod;

        notEnoughCoinGold = notEnoughGoldAmount;
        int rubyNeeded = 0;

        var totalNeededGold = (float) notEnoughGoldAmount;
        var k1 = 12;
        var k2 = 2;
        var level = LevelHandler.get.Level;

        notEnoughCoinRubyCostGold = (int) (totalNeededGold/(k1 + Mathf.Sqrt(k2*level)));

        if (notEnoughCoinRubyCostGold == 0)
        {
            notEnoughCoinRubyCostGold = 1;
        }

        UI_DoVisible();
        notEnoughCoinWindow.SetActive(true);

        notEnoughCoinSprite.sprite2D = ObjectPoolHandler.get.GetSprite("ui_coin_icon_gold");
        notEnoughCoinSprite.material = GOM.MaterialBySpriteName(notEnoughCoinSprite.sprite2D);
        notEnoughCoinCountLabel.text = notEnoughGoldAmount.ToString();
        notEnoughCoinButtonNeedSprite.sprite2D = ObjectPoolHandler.get.GetSprite("preview_icon_coin_ruby");
        notEnoughCoinButtonNeedSprite.material = GOM.MaterialBySpriteName(notEnoughCoinButtonNeedSprite.sprite2D);
        notEnoughCoinButtonNeedCountLabel.text = notEnoughCoinRubyCostGold.ToString();

        rubyNeeded = notEnoughCoinRubyCostGold;
    }

    /// <summary>
    /// Acts only while a gold callback is set. With enough rubies it charges the price, grants
    /// notEnoughCoinGold, reports the purchase to the server, and calls the callback with false
    /// before hiding. Otherwise it opens the ruby shop and leaves this window up.
    /// </summary>
    public void UI_Button_NotEnoughGold()
    {
        if (returnMethod != null)
        {
            if (ResourceHandler.get.data.RubyCheckPrice(notEnoughCoinRubyCostGold))
            {
                ResourceHandler.get.data.RemoveRuby(notEnoughCoinRubyCostGold);
                ResourceHandler.get.data.AddGold(notEnoughCoinGold);

                // Server command carrying the player's login and the gold amount; BG_Callback
                // handles the reply.
                BGClientHandler.get.SetCommand(
                    UserHandler.get.data.GetLogin, 10050002,
                    String.Empty, String.Empty, String.Empty, notEnoughCoinGold, 0
                    );
                BGClientHandler.get.SendCommand(BG_Callback);

                returnMethod(false);
                UI_DoHide();
            }
            else
            {
                UIInAppPurchase.get.UI_DoOpenRuby();
            }
        }
    }

    /// <summary>
    /// Server reply for the gold purchase; on success it logs a ruby-for-gold analytics event with
    /// the player level.
    /// </summary>
    private void BG_Callback(object networkResponseData)
    {
        BGCommand.BGCommandResponse response = networkResponseData as BGCommand.BGCommandResponse;

        if (response.isDone)
        {
            BGUnityAnalytics.Instance.SubmitEvent(
                "CATEGORY_CONSUME_RUBY", "EVENT_BUY_GOLD_STRING",
                "Gold: " + notEnoughCoinGold,
                "PARAMETER_LEVEL_STRING",
                LevelHandler.get.Level.ToString());

            //Check if is first purchase
            if (PlayerPrefs.HasKey("Purchase"))
            {
                // Reported only while the Purchase key exists in PlayerPrefs, and the key is
                // deleted right after, so later purchases skip this event until the key is set
                // again.
                BGUnityAnalytics.Instance.SubmitFirstBuyEvent(
                    "CATEGORY_IAB", "EVENT_IAB_FIRST_BUY_AFTER_PURCHASE",
                    "EVENT_BUY_GOLD_STRING");
                PlayerPrefs.DeleteKey("Purchase");
            }
        }
    }

    /// <summary>
    /// Closing counts as declining, so a waiting gold caller receives true.
    /// </summary>
    public void UI_Button_Close()
    {
        if (returnMethod != null) returnMethod(true);

        UI_DoHide();
    }

    /// <summary>
    /// Hides this window, then opens the silo screen for the silo building and advances it to its
    /// next page; ButtonUpgradeBarn does the same for the barn.
    /// </summary>
    private void ButtonUpgradeSilo()
    {
        UI_DoHide();

        UISilo.get.UI_DoVisible_ByType(BuildingHandler.get.SiloBuilding);
        UISilo.get.UI_Pages_Change_Next();
    }

    private void ButtonUpgradeBarn()
    {
        UI_DoHide();

        UIBarn.get.UI_DoVisible_ByType(BuildingHandler.get.BarnBuilding);
        UIBarn.get.UI_Pages_Change_Next();
    }

    /// <summary>
    /// Buys the missing ingredients for the stored product and needs the product id and building
    /// set by NotEnoughResource. Hiding first destroys only the item widgets, while the id and
    /// count arrays survive. The grant, the ruby charge and Inventory_Add of the product therefore
    /// still see them. Without enough rubies a localized message is shown and the window stays
    /// open.
    /// </summary>
    private void ButtonToStartAction()
    {
        if (!string.IsNullOrEmpty(notEnoughProductId))
        {
            if (buildingType != null)
            {
                if (ResourceHandler.get.data.RubyCheckPrice(notEnoughSumRubyCoast))
                {
                    UI_DoHide();

                    InventoryHandler.get.data.AddInventories(notEnoughIds, notEnoughIdsCount);
                    ResourceHandler.get.data.RemoveRuby(notEnoughSumRubyCoast);

                    buildingType.Inventory_Add(
                        InventoryHandler.get.data.GetInventoryDataByID(notEnoughProductId));
                }
                else
                {
                    UIPopupMessage.get.UI_DoVisible(LanguageHandler.get.data.GetText("notenoughruby"));
                }
            }
        }
    }

    /// <summary>
    /// Same purchase for orders; afterwards it refreshes the order items, restores the selected
    /// order in UIOrders and sends it.
    /// </summary>
    private void ButtonToStartActionOrder()
    {
        if (ResourceHandler.get.data.RubyCheckPrice(notEnoughOrderSumRubyCoast))
        {
            UI_DoHide();

            InventoryHandler.get.data.AddInventories(notEnoughOrderIds, notEnoughOrderIdsCount);
            ResourceHandler.get.data.RemoveRuby(notEnoughOrderSumRubyCoast);

            UIOrders.get.UI_DoUpdateItems();
            UIOrders.get.selectedItem = notEnoughOrderSelectedItem;
            UIOrders.get.Send();
        }
        else
        {
            UIPopupMessage.get.UI_DoVisible(LanguageHandler.get.data.GetText("notenoughruby"));
        }
    }

    /// <summary>
    /// Destroys every widget under the three item parents, so the next list is built into empty
    /// rows.
    /// </summary>
    private void UI_DataClean()
    {
        foreach (Transform child in notEnoughItemsParent.transform)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in notEnoughOrderItemsParent.transform)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in lastCropItemParent.transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void UI_PurchaseTime()
    {
        UI_DoVisible();

        purchaseTimeWindow.SetActive(true);
    }

    #region Overrided Methods

    /// <summary>
    /// Calls a method by name on the object; with DontRequireReceiver a missing receiver raises no
    /// error.
    /// </summary>
    private void CallMethod(GameObject game_object, string method_name, object param)
    {
        game_object.SendMessage(method_name, param, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// OnComplete handler: parms[0] is the tween id passed in UI_DoVisible, and every tween with
    /// that id is killed.
    /// </summary>
    private void DestroyAnimatedById(TweenEvent e)
    {
        if (e.parms != null)
        {
            var id = e.parms[0].ToString();
            if (id != null)
            {
                foreach (Tweener item in HOTween.GetTweensById(id, false))
                {
                    item.Kill();
                }
            }
        }
    }

    #endregion
}
