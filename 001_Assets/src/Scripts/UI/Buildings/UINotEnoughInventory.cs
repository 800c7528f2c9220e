/*
 * Shows a modal list of the inventory items a caller lacks, prices them in rubies, and on
 * confirmation buys them and hands control back to the caller. UI_DoVisible_ByData computes the
 * shortfall per required type and stores the callback and the total. It then builds one icon per
 * missing item through UI_Inventories_Create. UI_Button_Send charges the rubies, adds the items
 * locally, sends one server purchase per item and calls the callback. Each successful server reply
 * logs analytics for the oldest name in a queue.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using UnityEngine;
using System.Linq;

public class UINotEnoughInventory : MonoBehaviour, IUIProvider
{
    public GameObject panel;
    public bool uiResizableByScreenSize;

    public GameObject notEnoughInventoriesParent;

    public UILabel notEnoughHeaderLabel;
    public UILabel notEnoughMessageLabel;

    public UILabel notEnoughButtonRubiesCount;

    /// <summary>
    /// Item passed back to returnMethod after a purchase; set by UI_DoVisible_ByData.
    /// </summary>
    public InventoryData notEnoughInventory;
    public List<InventoryData> notEnoughInventories;
    public Action<InventoryData> returnMethod;

    /// <summary>
    /// Total ruby price of notEnoughInventories, shown on the buy button and charged by
    /// UI_Button_Send.
    /// </summary>
    public int notEnoughInventoriesRubiesSum;

    private int tempCount;

    /// <summary>
    /// Names of bought items in send order; Network_AddInventory_Complete removes the first one on
    /// each successful reply.
    /// </summary>
    private List<string> inventoriesBought = new List<string>(); 

    public static UINotEnoughInventory get
    {
        get { return Singleton<UINotEnoughInventory>.Instance; }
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
    /// Creates the list the first time only; UI_DoVisible calls this, so the window works without a
    /// separate init call.
    /// </summary>
    public void UI_DoInit()
    {
        if (!inited)
        {
            notEnoughInventories = new List<InventoryData>();
            inited = true;
        }
    }

    /// <summary>
    /// Only on the hidden-to-visible transition, this adds the local overlay, sets CameraHandler's
    /// pressedAbort flag, plays the opening animation and registers with UIHanlder.
    /// </summary>
    public void UI_DoVisible()
    {
        if (!visible)
        {
            UI_DoInit();

            UI_DarkBackground(true);

            CameraHandler.get.pressedAbort = true;

            UI_DoVisible_Animation();

            visible = true;
            UIHanlder.get.UI_DoVisibled(this);
        }
    }

    public void UI_DoHide()
    {
        if (visible)
        {
            UI_DarkBackground(false);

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
    /// Fields are reset on every call, but the shortfall list, icons and price label are rebuilt
    /// only when the window was hidden. Each required type that fails RemoveInventoryCheck gets an
    /// entry with Count = |owned - needed|, so owning 2 of 5 gives 3. Its price is
    /// PurchaseRubyPrice times that count, added to the total.
    /// </summary>
    public void UI_DoVisible_ByData(List<InventoryTypeData> requiredInventoriesTypeData, Action<InventoryData> _returnMethod, InventoryData _notEnoughInventory)
    {
        notEnoughInventories = new List<InventoryData>();
        returnMethod = _returnMethod;
		notEnoughInventory = _notEnoughInventory;

        notEnoughInventoriesRubiesSum = 0;

        if (!visible)
        {
            bool enoughInventory = false;

            UI_DoVisible();

            for (int i = 0; i < requiredInventoriesTypeData.Count; i++)
            {
                var currentInventoryTypeData = requiredInventoriesTypeData[i];
                var currentInvNeedCount = currentInventoryTypeData.Count;
                if (!InventoryHandler.get.data.RemoveInventoryCheck(currentInventoryTypeData.ID, currentInvNeedCount))
                {
                    InventoryData currentInv =
                        InventoryHandler.get.data.GetData(
                            InventoryHandler.get.data.GetInventoryDataByID(currentInventoryTypeData.ID));
                    currentInv.ID = currentInventoryTypeData.ID;
                    currentInv.Count  = Mathf.Abs(InventoryHandler.get.data.GetInventoryCount(currentInventoryTypeData.ID) - currentInvNeedCount);
                    notEnoughInventories.Add(currentInv);

                    int rubies = currentInv.PurchaseRubyPrice*currentInv.Count;
                    notEnoughInventoriesRubiesSum += rubies;
                }
            }

            UI_Inventories_Create();
            notEnoughButtonRubiesCount.text = notEnoughInventoriesRubiesSum.ToString();
        }
    }

    public void UI_DoVisible_Animation()
    {
        UIDarkBackground.get.UI_DoVisible();
        panel.SetActive(true);

        // Random id 0..9999 tags the scale tween so GOM.DestroyAnimatedById can kill it on
        // completion.
        string tweenId = UnityEngine.Random.Range(0, 10000).ToString();
        panel.SetActive(true);

        Vector3[] path =
        {new Vector3(1.15f, 1.15f, 1.15f), new Vector3(1f, 1f, 1f)};
        HOTween.To(panel.transform, 0.45f,
            new TweenParms().Prop("localScale",
                new PlugVector3Path(path, PathType.Curved)).Id(tweenId)
                .Ease(EaseType.EaseInOutCubic)
                .OnComplete(GOM.DestroyAnimatedById, tweenId));
    }

    public void UI_DoHide_Animation()
    {
        UIDarkBackground.get.UI_DoHide();
        panel.transform.localScale = Vector3.zero;
        panel.SetActive(false);
    }

    /// <summary>
    /// Dims the screen behind the panel with a layer one depth below it under the same parent,
    /// using ResolutionManager's box-collider size for the touch blocker; hiding finds the layer by
    /// name and destroys it.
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
            win_dark_panel.depth = panel.GetComponent<UIPanel>().depth - 1;

            GameObject win_dark_sprite = GOM.CreateObjectLocal(win_dark, Vector3.zero, Vector3.one,
                GameObjectHandler.get.uiDarkBackgroundName);

            UI2DSprite UI2Dsprite = win_dark_sprite.AddComponent<UI2DSprite>();
            UI2Dsprite.gameObject.layer = win_dark_panel.gameObject.layer;
            UI2Dsprite.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
            UI2Dsprite.color = UIHanlder.get.uiDarkBackgroundColor;

            UIStretch UIstretch = win_dark_sprite.AddComponent<UIStretch>();
            UIstretch.style = UIStretch.Style.Both;

            BoxCollider collider = win_dark_sprite.AddComponent<BoxCollider>();
            collider.size = new Vector3(ResolutionManager.WidthForBoxCollider, ResolutionManager.HeightForBoxCollider, 3f);
        }
        else
        {
            GameObject win_dark_widget = parent.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;

            if (win_dark_widget != null)
            {
                UnityEngine.Object.Destroy(win_dark_widget);
            }
        }
    }

    #endregion

    /// <summary>
    /// Removes old icons first, then creates one per missing item so positions follow the current
    /// count.
    /// </summary>
    public void UI_Inventories_Create()
    {
        foreach (Transform child in notEnoughInventoriesParent.transform)
        {
            Destroy(child.gameObject);
        }

        for (int i = 0; i < notEnoughInventories.Count; i++)
        {
            UI_Inventory_Create(notEnoughInventories[i], i, notEnoughInventories.Count);
        }
    }

    public void UI_Inventory_Create(InventoryData notEnoughInventoryData, int inventoryNumber, int inventoryCount)
    {
        // Same row layout as UINotEnough: x = -100*count + 100 + 170*index, so two items sit at
        // -100 and 70.
        Vector3 v3 = new Vector3(-100*inventoryCount + 100, -35, 0);
        GameObject notEnoughItem = GOM.InstantiatePoolObjectLocal(notEnoughInventoriesParent,
            new Vector3(v3.x + 170*inventoryNumber, v3.y, 0), Vector3.one,
            "ui_not_enough_item");

        UI2DSprite sprite = GOM.FindInChild<UI2DSprite>(notEnoughItem, "ui_not_enough_item_sprite");
        sprite.sprite2D = ObjectPoolHandler.get.GetSprite(notEnoughInventoryData.InventoryType[0].objectName);
        sprite.material = GOM.MaterialBySpriteName(sprite.sprite2D);
        // Depth rises with the index so later icons draw above earlier ones where they overlap.
        sprite.depth = 10 + inventoryNumber;
        SpriteSize.SetMiddle(sprite, 140);

        UILabel label = GOM.FindInChild<UILabel>(notEnoughItem, "ui_not_enough_item_count_label");
        label.text = notEnoughInventoryData.Count.ToString();
    }

    /// <summary>
    /// Requires a callback. With enough rubies it hides, then adds each item locally, queues its
    /// name and sends its purchase to the server. After that it calls the callback with
    /// notEnoughInventory and only then removes the rubies. Otherwise it opens the ruby shop.
    /// </summary>
    public void UI_Button_Send()
    {
        if (returnMethod != null)
        {
            if (ResourceHandler.get.data.RubyCheckPrice(notEnoughInventoriesRubiesSum))
            {
                UI_DoHide();

                tempCount = notEnoughInventories.Count;

                for (int i = 0; i < notEnoughInventories.Count; i++)
                {
                    InventoryHandler.get.data.AddInventoryWithoutCheck(notEnoughInventories[i],
                                                                       notEnoughInventories[i].Count);

                    inventoriesBought.Add(notEnoughInventories[i].Name);
                    
                    BGClientHandler.get.BuyInventoryItemByRuby(
                            notEnoughInventories[i].ID,
                            notEnoughInventories[i].Count,
                            Network_AddInventory_Complete);
                }

                returnMethod(notEnoughInventory);

                ResourceHandler.get.data.RemoveRuby(notEnoughInventoriesRubiesSum);
            }
            else
            {
                UIInAppPurchase.get.UI_DoOpenRuby();
            }
        }
    }

    /// <summary>
    /// Replies are matched to names by arrival order: each successful reply logs the oldest queued
    /// name and removes it, while an unsuccessful reply leaves the queue unchanged.
    /// </summary>
    public void Network_AddInventory_Complete(object networkResponseData)
    {
        BGCommand.BGCommandResponse response = networkResponseData as BGCommand.BGCommandResponse;
        if (response.isDone && inventoriesBought.Count > 0)
        {
            BGUnityAnalytics.Instance.SubmitEvent(
                "CATEGORY_CONSUME_RUBY", "EVENT_BUY_INVENTORY_STRING",
                inventoriesBought[0],
                "PARAMETER_LEVEL_STRING",
                LevelHandler.get.Level.ToString());

            //Check if is first purchase
            if (PlayerPrefs.HasKey("Purchase"))
            {
                // First-buy event goes out only while the Purchase key exists, and the key is
                // deleted at once, so it is sent at most once per time the key is set.
                BGUnityAnalytics.Instance.SubmitFirstBuyEvent(
                    "CATEGORY_IAB", "EVENT_IAB_FIRST_BUY_AFTER_PURCHASE",
                    "EVENT_BUY_INVENTORY_STRING", "PARAMETER_FIRST_BUY", inventoriesBought[0]);
                PlayerPrefs.DeleteKey("Purchase");
            }

            inventoriesBought.RemoveAt(0);
        }
    }

    public void UI_Button_Close()
    {
        UI_DoHide();
    }
}
