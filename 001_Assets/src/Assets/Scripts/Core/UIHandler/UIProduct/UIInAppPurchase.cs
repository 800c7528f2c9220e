/*
 * Runs the in-app purchase shop window. It fills price labels from the purchase service's
 * localized price table, pops the window in with a scale tween over a generated dark backdrop, and
 * turns a completed product ID into a ruby or gold grant. A slot index maps to a product ID
 * through ProductIDFromID: ids 0–5 are ruby packs and 6–11 are gold packs, and the prices array
 * follows the same order. UI_DoOpenGold and UI_DoOpenRuby choose which of two item groups is
 * active before showing. Showing creates the backdrop and hiding finds it by name and destroys it,
 * so the two calls must come in pairs.
 */
using UnityEngine;
using System.Collections.Generic;

using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class UIInAppPurchase : MonoBehaviour, IUIProvider
{
    // UI
    public UILabel[] prices;

    // Singleton
    public static UIInAppPurchase @get
    {
        get { return Singleton<UIInAppPurchase>.Instance; }
    }

    // Inherited by IUIProvider
    //Инициализация
    public bool inited { get; set; }

    //Переменная видимости
    public bool visible { get; set; }

    //Использовать изменения ресолюшена по признаку юай контролов
    public bool resizable { get { return uiResizableByScreenSize; } set { uiResizableByScreenSize = value; } }

    //Имя юай объекта
    public string name { get { return transform.name; } set { transform.name = value; } }

    //Инициализация
    public void UI_DoInit()
    {
        // Prices are read only on the first call. If localizedPrizes is still null at that point,
        // the labels keep their scene text, and later calls skip this block because inited is
        // already true.
        if (!inited)
        {
            inited = true;

            if (BGInAppPurchase.Instance.localizedPrizes != null)
            {
                for (int i = 0; i < prices.Length; i++)
                {
                    // Label i shows the price of ProductIDFromID(i), so prices[6] gets the first
                    // gold pack's price. Slots whose product has no entry in the table keep their
                    // existing text.
                    if (BGInAppPurchase.Instance.localizedPrizes.ContainsKey(ProductIDFromID(i)))
                    {
                        prices[i].text = BGInAppPurchase.Instance.localizedPrizes[ProductIDFromID(i)];
                    }
                }
            }
        }
    }

    //Показать юай
	public void UI_DoVisible()
    {
        if (!visible)
        {
            // Initializing lazily here lets callers show the window without calling UI_DoInit
            // first.
            if (!inited)
            {
                UI_DoInit();
            }

            VisibleAnimation();

            // Each show adds one backdrop under the panel's parent. The visible guard above stops
            // a second backdrop from being stacked while the window is already shown.
            UI_DarkBackground(true);
            UIHanlder.@get.UI_Close_BesidesThis(this);

            visible = true;

            UIHanlder.@get.UI_DoVisibled(this);
        }
    }

    //Скрыть юай
	public void UI_DoHide()
    {
        if (visible)
        {
            // Hiding is immediate and runs no tween: the scale is set to zero and the panel is
            // deactivated.
            panel.transform.localScale = Vector3.zero;
            panel.gameObject.SetActive(false);

            // Removes the backdrop that UI_DoVisible added. It is looked up by name under the
            // panel's parent, so the panel must still have the same parent it had when shown.
            UI_DarkBackground(false);

            visible = false;

            UIHanlder.@get.UI_Hided(this);
        }
    }

    //Апдейт юай
    public void UI_DoUpdate() { }

    //Подгонка элементов юая под ширину и высоту
    public void UI_DoResizeByScreenSize()
    {

    }

    // sync apply
    private void VisibleAnimation()
    {
        // The panel is activated before the tween starts so that the scale change can be seen.
        panel.SetActive(true);

        // A random numeric string tags the tween so that DestroyAnimatedById can find and kill it
        // when it completes.
        string id = UnityEngine.Random.Range(0, 10000).ToString();

        // The path has two points: an overshoot to 1.15, then a settle at 0.9 on x and y with z at
        // 1. The whole path runs over 0.45 s with an in-out cubic ease.
        Vector3[] arr = new Vector3[2] { new Vector3(1.15f, 1.15f, 1.15f), new Vector3(0.9f, 0.9f, 1f) };
        HOTween.To(panel.transform, 0.45f,
            new TweenParms()
            .Prop("localScale", new PlugVector3Path(arr, PathType.Linear))
            .Id(id)
            .Ease(EaseType.EaseInOutCubic)
            .OnComplete(DestroyAnimatedById, id));
    }

    /// <summary>
    /// Shrinks the panel's scale to zero over 0.25 s, tagged with a random id for the same
    /// completion cleanup as the show tween.
    /// </summary>
    private void HideAnimation()
    {
        string id = UnityEngine.Random.Range(0, 10000).ToString();

        HOTween.To(panel.transform, 0.25f,
            new TweenParms()
            .Prop("localScale", new Vector3(0, 0, 0))
            .Id(id)
            .OnComplete(DestroyAnimatedById, id));
    }

    /// <summary>
    /// Builds or removes a full-screen dimming layer as a sibling of the panel. The new UIPanel
    /// gets a depth one below the shop panel's, so NGUI draws it directly behind the shop; for
    /// example, a shop depth of 10 gives the backdrop depth 9.
    /// </summary>
    private void UI_DarkBackground(bool doVisible)
    {
        Transform parent = panel.transform.parent;
        if (doVisible)
        {
            // The backdrop is created under the panel's parent and given its layer, so the same UI
            // camera renders it.
            var back_panel = GOM.CreateObjectLocal(parent.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.@get.uiDarkBackgroundPanelName);
            back_panel.layer = parent.gameObject.layer;
            var back_pan_UIPanel = back_panel.AddComponent<UIPanel>();
            back_pan_UIPanel.depth = panel.GetComponent<UIPanel>().depth - 1;

            var back_background = GOM.CreateObjectLocal(back_panel, Vector3.zero, Vector3.one, GameObjectHandler.@get.uiDarkBackgroundName);
            var back_background_UI2DSprite = back_background.AddComponent<UI2DSprite>();
            back_background_UI2DSprite.gameObject.layer = back_pan_UIPanel.gameObject.layer;
            back_background_UI2DSprite.sprite2D = ObjectPoolHandler.@get.GetSprite(GameObjectHandler.@get.uiDarkBackgroundSpriteName);
            back_background_UI2DSprite.color = UIHanlder.@get.uiDarkBackgroundColor;
            // UIStretch with Style.Both sizes the sprite to fill both screen dimensions.
            var back_background_UIStretch = back_background.AddComponent<UIStretch>();
            back_background_UIStretch.style = UIStretch.Style.Both;

            // The collider is sized from ResolutionManager's screen values with a depth of 3. It
            // gives NGUI's touch raycasts a target on the backdrop, so taps outside the shop land
            // on it rather than on controls underneath.
            var back_background_BoxCollider = back_background.AddComponent<BoxCollider>();
            back_background_BoxCollider.size = new Vector3(ResolutionManager.WidthForBoxCollider, ResolutionManager.HeightForBoxCollider, 3);
        }
        else
        {
            // The backdrop is found by the same name used when it was created.
            var back_panel = parent.FindChild(GameObjectHandler.@get.uiDarkBackgroundPanelName).gameObject;
            if (back_panel != null)
            {
                Destroy(back_panel);
            }
        }
    }

    // !! Write code ->

    public GameObject panel;
    /// <summary>
    /// Backing store for the IUIProvider resizable property.
    /// </summary>
    public bool uiResizableByScreenSize;
    // ui objects
    public GameObject inAppRuby;
    /// <summary>
    /// Item group shown by UI_DoOpenGold, with inAppRuby as its ruby counterpart. After either open
    /// call, exactly one of the two groups is active.
    /// </summary>
    public GameObject inAppGold;

    public void UI_DoOpenGold()
    {
        // The groups are switched even when the window is already visible, so the shown tab can
        // change without reopening the window.
        inAppRuby.SetActive(false);
        inAppGold.SetActive(true);

        if (!visible)
        {
            UI_DoVisible();
            visible = true;
        }
    }

    public void UI_DoOpenRuby()
    {
        inAppGold.SetActive(false);
        inAppRuby.SetActive(true);

        if (!visible)
        {
            UI_DoVisible();
            visible = true;
        }
    }

    /// <summary>
    /// selectedItem is 1-based: values 1 to 6 map to the same products as ProductIDFromID ids 0 to
    /// 5, from pile to trunk. Any other value does nothing. Each choice starts the purchase and
    /// logs a click event with the current level.
    /// </summary>
    private void BuyRubies(int selectedItem)
    {
        if (selectedItem == 1)
        {
            BGInAppPurchase.Instance.PurchaseProduct("com.cyrevex.sf.ruby.pile");
            BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_IAB", "EVENT_IAB_CLICK_STRING", "com.cyrevex.sf.ruby.pile", "PARAMETER_LEVEL_STRING", LevelHandler.@get.Level.ToString());
        }
        else if (selectedItem == 2)
        {
            BGInAppPurchase.Instance.PurchaseProduct("com.cyrevex.sf.ruby.bag");
            BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_IAB", "EVENT_IAB_CLICK_STRING", "com.cyrevex.sf.ruby.bag", "PARAMETER_LEVEL_STRING", LevelHandler.@get.Level.ToString());
        }
        else if (selectedItem == 3)
        {
            BGInAppPurchase.Instance.PurchaseProduct("com.cyrevex.sf.ruby.sack");
            BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_IAB", "EVENT_IAB_CLICK_STRING", "com.cyrevex.sf.ruby.sack", "PARAMETER_LEVEL_STRING", LevelHandler.@get.Level.ToString());
        }
        else if (selectedItem == 4)
        {
            BGInAppPurchase.Instance.PurchaseProduct("com.cyrevex.sf.ruby.box");
            BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_IAB", "EVENT_IAB_CLICK_STRING", "com.cyrevex.sf.ruby.box", "PARAMETER_LEVEL_STRING", LevelHandler.@get.Level.ToString());
        }
        else if (selectedItem == 5)
        {
            BGInAppPurchase.Instance.PurchaseProduct("com.cyrevex.sf.ruby.chest");
            BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_IAB", "EVENT_IAB_CLICK_STRING", "com.cyrevex.sf.ruby.chest", "PARAMETER_LEVEL_STRING", LevelHandler.@get.Level.ToString());
        }
        else if (selectedItem == 6)
        {
            BGInAppPurchase.Instance.PurchaseProduct("com.cyrevex.sf.ruby.trunk");
            BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_IAB", "EVENT_IAB_CLICK_STRING", "com.cyrevex.sf.ruby.trunk", "PARAMETER_LEVEL_STRING", LevelHandler.@get.Level.ToString());
        }
    }

    /// <summary>
    /// Follows the same pattern for gold: items 1 to 6 match ProductIDFromID ids 6 to 11.
    /// </summary>
    private void BuyGolds(int selectedItem)
    {
        if (selectedItem == 1)
        {
            BGInAppPurchase.Instance.PurchaseProduct("com.cyrevex.sf.coin.pile");
            BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_IAB", "EVENT_IAB_CLICK_STRING", "com.cyrevex.sf.coin.pile", "PARAMETER_LEVEL_STRING", LevelHandler.@get.Level.ToString());
        }
        else if (selectedItem == 2)
        {
            BGInAppPurchase.Instance.PurchaseProduct("com.cyrevex.sf.coin.bag");
            BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_IAB", "EVENT_IAB_CLICK_STRING", "com.cyrevex.sf.coin.bag", "PARAMETER_LEVEL_STRING", LevelHandler.@get.Level.ToString());
        }
        else if (selectedItem == 3)
        {
            BGInAppPurchase.Instance.PurchaseProduct("com.cyrevex.sf.coin.sack");
            BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_IAB", "EVENT_IAB_CLICK_STRING", "com.cyrevex.sf.coin.sack", "PARAMETER_LEVEL_STRING", LevelHandler.@get.Level.ToString());
        }
        else if (selectedItem == 4)
        {
            BGInAppPurchase.Instance.PurchaseProduct("com.cyrevex.sf.coin.box");
            BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_IAB", "EVENT_IAB_CLICK_STRING", "com.cyrevex.sf.coin.box", "PARAMETER_LEVEL_STRING", LevelHandler.@get.Level.ToString());
        }
        else if (selectedItem == 5)
        {
            BGInAppPurchase.Instance.PurchaseProduct("com.cyrevex.sf.coin.chest");
            BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_IAB", "EVENT_IAB_CLICK_STRING", "com.cyrevex.sf.coin.chest", "PARAMETER_LEVEL_STRING", LevelHandler.@get.Level.ToString());
        }
        else if (selectedItem == 6)
        {
            BGInAppPurchase.Instance.PurchaseProduct("com.cyrevex.sf.coin.trunk");
            BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_IAB", "EVENT_IAB_CLICK_STRING", "com.cyrevex.sf.coin.trunk", "PARAMETER_LEVEL_STRING", LevelHandler.@get.Level.ToString());
        }
    }

    /// <summary>
    /// Grants in-game currency for a finished purchase by exact string match on the product ID;
    /// unknown IDs grant nothing. Amounts rise with pack size: for example, the ruby pile adds 50
    /// rubies and the gold trunk adds 123864 gold.
    /// </summary>
    public void PurchaseCompleted(string productID)
    {
        if (productID == "com.cyrevex.sf.ruby.pile")
        {
            ResourceHandler.@get.data.AddRuby(50);
        }
        else if (productID == "com.cyrevex.sf.ruby.bag")
        {
            ResourceHandler.@get.data.AddRuby(130);
        }
        else if (productID == "com.cyrevex.sf.ruby.sack")
        {
            ResourceHandler.@get.data.AddRuby(275);
        }
        else if (productID == "com.cyrevex.sf.ruby.box")
        {
            ResourceHandler.@get.data.AddRuby(570);
        }
        else if (productID == "com.cyrevex.sf.ruby.chest")
        {
            ResourceHandler.@get.data.AddRuby(1500);
        }
        else if (productID == "com.cyrevex.sf.ruby.trunk")
        {
            ResourceHandler.@get.data.AddRuby(4000);
        }
        else if (productID == "com.cyrevex.sf.coin.pile")
        {
            ResourceHandler.@get.data.AddGold(936);
        }
        else if (productID == "com.cyrevex.sf.coin.bag")
        {
            ResourceHandler.@get.data.AddGold(2964);
        }
        else if (productID == "com.cyrevex.sf.coin.sack")
        {
            ResourceHandler.@get.data.AddGold(8424);
        }
        else if (productID == "com.cyrevex.sf.coin.box")
        {
            ResourceHandler.@get.data.AddGold(17160);
        }
        else if (productID == "com.cyrevex.sf.coin.chest")
        {
            ResourceHandler.@get.data.AddGold(36504);
        }
        else if (productID == "com.cyrevex.sf.coin.trunk")
        {
            ResourceHandler.@get.data.AddGold(123864);
        }
    }

    /// <summary>
    /// The order of ids 0–11 is the order in which UI_DoInit fills the prices array. Ids outside
    /// that range return an empty string.
    /// </summary>
    public string ProductIDFromID(int id)
    {
        if (id == 0) return "com.cyrevex.sf.ruby.pile";
        if (id == 1) return "com.cyrevex.sf.ruby.bag";
        if (id == 2) return "com.cyrevex.sf.ruby.sack";
        if (id == 3) return "com.cyrevex.sf.ruby.box";
        if (id == 4) return "com.cyrevex.sf.ruby.chest";
        if (id == 5) return "com.cyrevex.sf.ruby.trunk";
        if (id == 6) return "com.cyrevex.sf.coin.pile";
        if (id == 7) return "com.cyrevex.sf.coin.bag";
        if (id == 8) return "com.cyrevex.sf.coin.sack";
        if (id == 9) return "com.cyrevex.sf.coin.box";
        if (id == 10) return "com.cyrevex.sf.coin.chest";
        if (id == 11) return "com.cyrevex.sf.coin.trunk";
        return string.Empty;
    }

    /// <summary>
    /// Completion callback for the shop tweens. The id passed as the OnComplete parameter comes
    /// back in e.parms[0], and every tween registered under that id is killed, including the one
    /// that just finished.
    /// </summary>
    private void DestroyAnimatedById(TweenEvent e)
    {
        if (e.parms != null)
        {
            string id = e.parms[0].ToString();
            if (id != null)
            {
                List<IHOTweenComponent> tweens = HOTween.GetTweensById(id, false);
                foreach (Tweener tween in tweens)
                {
                    tween.Kill();
                }
            }
        }
    }
    // <- !! Write code
}
