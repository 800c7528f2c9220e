/*
 * Builds and runs the newspaper screen, which shows listed entries (user, product, count and
 * price) as a horizontal row of paper pages that follow a cover page. UI_DoVisible drives the
 * flow. It creates the cover page at once and sends a request, and the reply reaches
 * Network_CreatePapers, which builds one page per chunk of entries and then auto-scrolls to the
 * first one. Pages sit in newspaperData in creation order, and currentPage holds the negative of a
 * page index, so Mathf.Abs(currentPage) indexes that list. Reopening within 120 seconds of the
 * last fetch reuses the built pages, and visitedItems marks entries already opened so they are
 * drawn darker.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using BGMagazine;
using Facebook.MiniJSON;

public class UINewspaper : MonoBehaviour, IUIProvider
{
    /// <summary>
    /// Root of the newspaper view. It is switched on and scaled by VisibleAnimation, and its
    /// UIPanel depth is used to place the dark backdrop behind it.
    /// </summary>
    public GameObject panel;

    public bool inited { get; set; } //doInit !!!
    public bool visible { get; set; } //doVisible !!!
    public bool uiResizableByScreenSize = false;
    public bool resizable { get { return uiResizableByScreenSize; } set { uiResizableByScreenSize = value; } }

    /// <summary>
    /// Passes the interface's name straight through to the transform, so reading or setting it
    /// reads or renames the GameObject itself.
    /// </summary>
    public string name { get { return transform.name; } set { transform.name = value; } }

    public GameObject paperItemsParent;
    /// <summary>
    /// Used for every page, the cover included. The item prefabs below are chosen per entry by
    /// SmartphoneDetector.
    /// </summary>
    public GameObject paperItemPrefab;
    /// <summary>
    /// Used on smartphones, which lay out four entries per page; paperItemOnSalePrefab is used
    /// otherwise, with nine per page.
    /// </summary>
    public GameObject paperItemPrefabForSmartphones;
    public GameObject paperItemOnSalePrefab;
    /// <summary>
    /// One record per built page, in creation order: the cover at index 0, then data pages 1, 2 and
    /// so on. UI_Papers_Move_Animation relies on this order.
    /// </summary>
    public List<NewspaperTypeData> newspaperData;
    /// <summary>
    /// 0 is the cover; later pages are negative (-1, -2, ...), matching the PaperNumber given to
    /// data pages by GetPageItems.
    /// </summary>
    public int currentPage = 0;
    /// <summary>
    /// Counts the cover as well, so with 10 entries at nine per page this becomes 3 (cover plus two
    /// data pages).
    /// </summary>
    public int maxPageCount = 7;
    /// <summary>
    /// Horizontal spacing between pages: page n is placed at x = n * paperWidth.
    /// </summary>
    public float paperWidth = 1750;
    /// <summary>
    /// Fixed slots for the four smartphone entries, looked up by entry index 0 to 3.
    /// </summary>
    private Vector3[] positions = new Vector3[] { new Vector3(-385f, 300f), new Vector3(365, 300), new Vector3(-385, -310), new Vector3(365, -310) };
    private bool tableLine = false;
    /// <summary>
    /// Scratch values written by CalculateItemInTablePosition on each call.
    /// </summary>
    private int tableRow = 0;
    private int tableColumn = 0;

    /// <summary>
    /// Set once the entries of a data page are built. ChangePageLeft and ChangePageRight ignore
    /// presses until then.
    /// </summary>
    public bool networkLoadComplete = false;
    /// <summary>
    /// RealTime.time of the last fetch, where 0 means never fetched. Both VisibleAnimation and
    /// UI_Papers_Create compare it with a 120 second window.
    /// </summary>
    public float networkLoadedLastTime = 0;

    //buttons
    public GameObject uiButtonLeft;
    public GameObject uiButtonRight;
    public GameObject uiButtonClose;
    /// <summary>
    /// UIDs of entries the player has opened. The list is emptied whenever a fresh fetch starts, so
    /// darkening only lasts while pages are reused.
    /// </summary>
    public List<string> visitedItems;

    /// <summary>
    /// Every entry from the latest reply, kept so GetFacebookDataComplete can match profile replies
    /// back to entries.
    /// </summary>
    public List<RoadSideTypeData> newspaperItems;

    //! Get instance
    public static UINewspaper get
    {
        get
        {
            return Singleton<UINewspaper>.Instance;  // returns the Singleton
        }
    }

    #region Init
    public void UI_DoInit()
    {
        // Guarded by inited, so registration and the event hooks below are added only once.
        if (inited != true)
        {
            UIHanlder.get.UI_Add(this);

            visitedItems = new List<string>();

            inited = true; //ui was initialized !!!
            // Every centring, whether from CenterOn or from a drag, calls PaperScale, and the end
            // of the spring motion calls OnCenterFinish. Without these hooks, currentPage and the
            // page scales would not follow the view.
            centering = scrollView.gameObject.GetComponent<UICenterOnChild>();
            centering.onCenter += new UICenterOnChild.OnCenterCallback(PaperScale);
            centering.onFinished += new SpringPanel.OnFinished(OnCenterFinish);
        }
    }

    #region Visibility

    public void UI_DoVisible()
    {
        if (visible != true)
        {
            // Both arrows stay hidden until UI_Button_update runs after the pages are built or
            // reused.
            uiButtonLeft.SetActive(false);
            uiButtonRight.SetActive(false);

            BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_INTERACTION", "EVENT_INTERACTION_NEWS_OPEN_STRING", LevelHandler.get.Level.ToString());

            visible = true;
            //hide others
            UIHanlder.get.UI_Close_BesidesThis(this);

            // Must run before UI_Papers_Move_Animation below, which needs centering; after the
            // first open it does nothing.
            UI_DoInit();

            //enable dark background
            UI_DarkBackground(true);
            //visible animation
            VisibleAnimation();

            // Runs before the move so that, on a fresh fetch, currentPage is already reset to 0.
            // On reuse, currentPage is kept and the view returns to the last page shown.
            UI_Papers_Create();
            UI_Papers_Move_Animation(currentPage);

            // Greys the entries opened since the last fetch.
            UI_Paper_Item_Darken();

            UIHanlder.get.UI_DoVisibled(this);
        }
    }

    public void UI_DoHide()
    {
        Log.get.Set("UINewspaper - DoHide");

        if (visible == true)
        {
            Log.get.Set("TRUE UINewspaper - DoHide");
            //disable dark background
            UI_DarkBackground(false);
            panel.SetActive(false);
            visible = false;

            UIHanlder.get.UI_Hided(this);

            // Closing the newspaper while the running tutorial waits for a tap on the map stops
            // that tutorial.
            if (TutorialHandler.get.currentTutorialData != null
                && TutorialHandler.get.currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_TAP_ONMAP)
            {
                TutorialHandler.get.Tutorial_Stop();
            }
        }
    }
    #endregion
    public void UI_DoUpdate()
    {
    }

    public void UI_DoResizeByScreenSize()
    {
    }
    #endregion
    //Visible Animation
    void VisibleAnimation()
    {
        panel.SetActive(true);

        var endValue = 1.0f;

        //play long animation
        if (networkLoadedLastTime == 0 || networkLoadedLastTime + 120 <= RealTime.time)
        {
            endValue = 1.0f;
        }
        else
        {
            endValue = 0.45f;
        }

        // A random id tags the tween so OnComplete can hand the same id to
        // GOM.DestroyAnimatedById.
        var idScaleUp = Random.Range(0, 10000).ToString();
        Vector3[] panelScalePath = new Vector3[] { new Vector3(1.0f, 1.0f, 1.0f), new Vector3(0.78f, 0.78f, 0.78f) };
        HOTween.To(panel.transform, endValue, new TweenParms().Prop("localScale", new PlugVector3Path(panelScalePath, PathType.Curved))
            .Id(idScaleUp).Ease(EaseType.EaseInOutCubic).OnComplete(GOM.DestroyAnimatedById, new object[] { idScaleUp }));
    }
    #region Dark background
    /// <summary>
    /// Shows a backdrop by building a new panel under the newspaper's parent, and hides it by
    /// finding that panel by the same name and destroying it.
    /// </summary>
    void UI_DarkBackground(bool doVisible)
    {
        var parentObject = panel.transform.parent;

        if (doVisible)
        {
            #region Create dark background panel
            var newObjectDarkBackgroundPanel = GOM.CreateObjectLocal(parentObject.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundPanelName);
            newObjectDarkBackgroundPanel.layer = parentObject.gameObject.layer;
            var newObjectDarkBackgroundUIPanel = newObjectDarkBackgroundPanel.AddComponent<UIPanel>();
            // One depth below the newspaper panel, so the backdrop draws behind the pages.
            newObjectDarkBackgroundUIPanel.depth = panel.GetComponent<UIPanel>().depth - 1;
            #endregion
            #region Create dark background image
            var newObjectDarkBackground = GOM.CreateObjectLocal(newObjectDarkBackgroundPanel, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundName);
            var newObjectDarkBackgroundUI2DSprite = newObjectDarkBackground.AddComponent<UI2DSprite>();
            newObjectDarkBackgroundUI2DSprite.gameObject.layer = newObjectDarkBackgroundUIPanel.gameObject.layer;
            newObjectDarkBackgroundUI2DSprite.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
            newObjectDarkBackgroundUI2DSprite.color = UIHanlder.get.uiDarkBackgroundColor;
            var newObjectDarkBackgroundUIStretch = newObjectDarkBackground.AddComponent<UIStretch>();
            newObjectDarkBackgroundUIStretch.style = UIStretch.Style.Both;
            var newObjectDarkBackgroundBoxCollider = newObjectDarkBackground.AddComponent<BoxCollider>();
            // The collider spans twice the values ResolutionManager reports, so touches that miss
            // the pages land on the backdrop.
            newObjectDarkBackgroundBoxCollider.size = new Vector3(ResolutionManager.WidthForBoxCollider * 2.0f, ResolutionManager.HeightForBoxCollider * 2.0f, 3.0f);
            #endregion
        }
        else
        {
            var darkBackgroundPanel = parentObject.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
            if (darkBackgroundPanel != null)
            {
                Destroy(darkBackgroundPanel);
            }
        }
    }
    #endregion

    //Paper Item Darken
    public void UI_Paper_Item_Darken()
    {
        // Walks every built page, the cover included, and darkens each entry whose UID is in
        // visitedItems.
        foreach (var tempPaperData in this.newspaperData)
        {
            var paperScript = tempPaperData.paperObject.GetComponent<UINewspaperPaper>();
            // GetAllItems collects the children of the page's item holder; the null check skips a
            // page whose list comes back null.
            var childItems = paperScript.GetAllItems();

            if (childItems == null)
                continue;

            foreach (var tempObject in childItems)
            {
                var itemScript = tempObject.GetComponent<UINewspaperItem>();
                if (visitedItems.Contains(itemScript.roadSideTypeData.UID))
                {
                    itemScript.Darken();
                }
            }
        }
    }

    //create all papers
    public void UI_Papers_Create()
    {
        // A fresh fetch happens on the first open or when 120 seconds or more have passed since
        // the last one. For example, with the last fetch at 30 s and the clock now at 140 s, the
        // pages are reused.
        if (networkLoadedLastTime == 0 || networkLoadedLastTime + 120 <= RealTime.time)
        {
            currentPage = 0;
            //setup time of last load of newspaper
            networkLoadedLastTime = RealTime.time;
            // Paging stays locked until a data page's entries are built again.
            networkLoadComplete = false;

            //clear old items
            UI_Paper_Items_Clear();

            newspaperData = new List<NewspaperTypeData>();
            //first paper 
            UI_Paper_Create(0, new NewspaperTypeData());

            // The reply comes back through Network_UpdateData, which builds the data pages.
            Network_GetData();
        }
        else
        {
            // Reuse path: no rebuild, only the arrows are refreshed for the kept currentPage.
            UI_Button_update();
        }
    }

    public void Network_GetData()
    {
        BGClientHandler.get.GetMagazine(UserHandler.get.data.GetLogin, Network_UpdateData);
    }

    public void Network_UpdateData(object networkResponseData)
    {
        // A reply that is not a BGMagazineResponse becomes null here.
        var response = networkResponseData as BGMagazineResponse;
        Network_CreatePapers(response);
    }

    public void Network_CreatePapers(BGMagazineResponse response)
    {
        // The reply holds parallel lists read by the same index i, so each list needs at least
        // typeID.Count elements.
        var tempNewspaperItems = new RoadSideTypeData[response.typeID.Count];
        newspaperItems = new List<RoadSideTypeData>();
        for (var i = 0; i < response.typeID.Count; i++)
        {
            tempNewspaperItems[i] = new RoadSideTypeData();
            tempNewspaperItems[i].ID = response.typeID[i];
            tempNewspaperItems[i].UID = response.id_obj[i];
            tempNewspaperItems[i].Count = response.count[i];
            tempNewspaperItems[i].Price = response.price[i];
            // Every entry is given the sold state, whatever the reply contains.
            tempNewspaperItems[i].State = TypesData.TYPE_RSSHOP_SOLD;
            tempNewspaperItems[i].UserID = response.id_user[i];
            tempNewspaperItems[i].UserName = response.name[i];
            tempNewspaperItems[i].Expirience = response.level[i];
            tempNewspaperItems[i].NeedHelp = response.needHelp[i];
            tempNewspaperItems[i].facebookIDBuyer = response.facebookID[i];
            newspaperItems.Add(tempNewspaperItems[i]);
        }

        // Page count worked through for 10 entries on a tablet: 10 / 9 = 1, plus 1 for the cover
        // makes 2, and the remainder 1 adds a page, giving 3. With 18 entries the result is 2 + 1
        // = 3, with no remainder page.
        var itemsPerPage = SmartphoneDetector.get.IsSmartphone ? 4 : 9;
        this.maxPageCount = response.typeID.Count / itemsPerPage;
        this.maxPageCount++;
        if (response.typeID.Count % itemsPerPage > 0)
        {
            ++this.maxPageCount;
        }

        // Starts at 1 because page 0 is the cover. Each page is appended, so page n lands at index
        // n of newspaperData.
        for (var page = 1; page < this.maxPageCount; page++)
        {
            var tempWeekly = GetPageItems(page, tempNewspaperItems);
            UI_Paper_Create(page, tempWeekly);
        }
        // With zero entries no data page is built, so networkLoadComplete stays false and the
        // auto-scroll's page change is ignored.
        StartCoroutine(UI_AutoScroll());
    }

    IEnumerator UI_AutoScroll()
    {
        // Waits half a second after the pages are built, then moves from the cover to page 1 and
        // refreshes the arrows.
        yield return new WaitForSeconds(0.5f);
        ChangePageRight();
        UI_Button_update();
    }

    public NewspaperTypeData GetPageItems(int paper, RoadSideTypeData[] newspaperItemsData)
    {
        NewspaperTypeData tempNewspaperTypeData = new NewspaperTypeData();
        // Stored negative, so PaperScale can copy it straight into currentPage.
        tempNewspaperTypeData.PaperNumber = -paper;
        tempNewspaperTypeData.PaperOnSales = new List<RoadSideTypeData>();

        RoadSideTypeData[] tempRoadSides = null;
        var itemsPerPage = SmartphoneDetector.get.IsSmartphone ? 4 : 9;
        // On smartphones (four per page), page 2 spans indices 4 to 8.
        var fromIndex = (paper - 1) * itemsPerPage;//1->0,2->9
        var toIndex = paper * itemsPerPage;//1->9,2->18
        tempRoadSides = GOM.RoadSideItemsRange(newspaperItemsData, fromIndex, toIndex);

        for (int x = 0; x < tempRoadSides.Length; x++)
        {
            tempNewspaperTypeData.PaperOnSales.Add(tempRoadSides[x]);
        }

        return tempNewspaperTypeData;
    }

    public void UI_Paper_Create(int paperPageNumber, NewspaperTypeData paperTypeData)
    {
        StartCoroutine(UI_Paper_CreateCoroutine(paperPageNumber, paperTypeData));
    }

    /// <summary>
    /// Instantiates a page, places it in the row, adds a trigger collider and drag-scroll so
    /// dragging a page scrolls the view, then fills it as either the cover or a data page.
    /// </summary>
    IEnumerator UI_Paper_CreateCoroutine(int paperPageNumber, NewspaperTypeData paperTypeData)
    {
        GameObject paperObject = null;
        paperObject = Instantiate(paperItemPrefab) as GameObject;
        paperObject.transform.parent = paperItemsParent.transform;
        // For example, page 2 with the default width sits at x = 3500.
        paperObject.transform.localPosition = new Vector3(paperPageNumber * paperWidth, 0f, 0f);
        paperTypeData.paperObject = paperObject;

        var paperText = paperObject.transform.FindChild("paper_item_content_text").gameObject;
        var paperItemsObjectParent = paperObject.transform.FindChild("paper_item_sell_items_parent").gameObject;
        var paperItemNumberParent = paperObject.transform.FindChild("paper_item_number").gameObject;
        var paperItemNumberFontObject = GOM.FindChild(paperItemNumberParent, "paper_item_number_font");
        var paperItemNumber = paperItemNumberFontObject.GetComponent<UILabel>();

        var uiNewspaperPaper = paperObject.AddComponent<UINewspaperPaper>();
        var bc = paperObject.AddComponent<BoxCollider2D>();
        bc.size = new Vector2(1600, 1350);
        bc.isTrigger = true;
        paperObject.AddComponent<UIDragScrollView>();

        // Shows the page as 1-based, so data page 1 reads "2".
        paperItemNumber.text = (paperPageNumber + 1).ToString();
        if (paperPageNumber == 0)
        {
            // The cover starts at full scale with its intro text and no number. Data pages start
            // at 0.75, lose the text, and get their entries.
            paperObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            paperText.SetActive(true);
            paperItemNumberParent.SetActive(false);
        }
        else
        {
            paperObject.transform.localScale = new Vector3(0.75f, 0.75f, 1.0f);
            Destroy(paperText);
            UI_Paper_Items_Create(paperTypeData, paperItemsObjectParent, uiNewspaperPaper);
        }

        // Added before the yield, so newspaperData keeps the order in which pages were created.
        newspaperData.Add(paperTypeData);

        yield return null;
    }

    //create paper items
    public void UI_Paper_Items_Create(NewspaperTypeData paperData, GameObject itemObjectParent, UINewspaperPaper uiNewspaperPaper)
    {
        StartCoroutine(UI_Paper_Items_CreateCoroutine(paperData, itemObjectParent, uiNewspaperPaper));
    }

    /// <summary>
    /// Builds one entry per PaperOnSales element and fills its labels and sprites. The loop has no
    /// yield, so all entries of a page are built in one pass.
    /// </summary>
    IEnumerator UI_Paper_Items_CreateCoroutine(NewspaperTypeData paperData, GameObject itemObjectParent, UINewspaperPaper uiNewspaperPaper)
    {
        if (paperData != null)
        {
            List<RoadSideTypeData> paperItems = paperData.PaperOnSales;

            for (int i = 0; i < paperItems.Count; i++)
            {
                RoadSideTypeData paperItem = paperItems[i];

                var isSmartphone = SmartphoneDetector.get.IsSmartphone;
                GameObject item;
                if (isSmartphone)
                {
                    item = Instantiate(paperItemPrefabForSmartphones) as GameObject;
                }
                else
                {
                    item = Instantiate(paperItemOnSalePrefab) as GameObject;
                }
                item.transform.parent = itemObjectParent.transform;
                // The index i picks the slot; see CalculatePosition.
                item.transform.localPosition = CalculatePosition(i, isSmartphone);
                item.transform.localScale = Vector3.one;

                var sellItemBackground = GOM.FindInChild<UI2DSprite>(item, "sell_item_sprite_background");
                var sellUserImage = GOM.FindInChild<UI2DSprite>(item, "sell_item_user_avatar");
                var sellUserName = GOM.FindInChild<UILabel>(item, "sell_item_user_name");
                var sellUserXP = GOM.FindInChild<UILabel>(item, "sell_item_price_xp_label");
                var sellItemProduct = GOM.FindInChild<UI2DSprite>(item, "sell_item_product");
                var sellItemProductName = GOM.FindInChild<UILabel>(item, "sell_item_product_name");
                var sellItemProductCount = GOM.FindInChild<UILabel>(item, "sell_item_product_count");
                var sellItemPrice = GOM.FindInChild<UILabel>(item, "sell_item_price_label");
                var userHelp = GOM.FindInChild<UI2DSprite>(item, "sell_item_user_help");

                var inventoryData = InventoryHandler.get.data.GetInventoryDataByID(paperItem.ID);
                // The product sprite is taken from the first InventoryType of the inventory record
                // that matches the entry's ID.
                sellItemProduct.sprite2D = ObjectPoolHandler.get.GetSprite(inventoryData.InventoryType[0].objectName);
                sellItemProduct.material = GOM.MaterialBySpriteName(sellItemProduct.sprite2D, false, false);
                // The product sprite is fitted to 225 px on smartphones and 150 px otherwise.
                int widthOfSprite = isSmartphone ? 225 : 150;
                SpriteSize.SetMiddle(sellItemProduct, widthOfSprite);

                sellItemProductName.text = inventoryData.Name;
                sellItemProductCount.text = paperItem.Count.ToString() + "x";
                sellItemPrice.text = paperItem.Price.ToString();

                sellUserName.text = paperItem.UserName;
                sellUserXP.text = paperItem.Expirience.ToString();
                userHelp.gameObject.SetActive(paperItem.NeedHelp);
               
                var bc = item.AddComponent<BoxCollider2D>();
                bc.size = new Vector2(375, 350);
                bc.isTrigger = true;

                var uiNewspaperItem = item.AddComponent<UINewspaperItem>();
                uiNewspaperItem.roadSideTypeData = paperItem;
                // Press feedback tweens the entry between size_source (1) and size_target (0.8).
                uiNewspaperItem.size = (Vector3) bc.size;
                uiNewspaperItem.size_source = Vector3.one;
                uiNewspaperItem.size_target = new Vector3(0.8f, 0.8f, 1.0f);

                uiNewspaperItem.uiNewspaperPaper = uiNewspaperPaper;
                var dragScroll = uiNewspaperItem.GetOrAddComponent<UIDragScrollView>();

                // Lets GetFacebookDataComplete and UINewspaperItem reach this entry's avatar
                // later.
                paperItem.soldUserParent = item;

                // Profile data is requested only when the entry has a Facebook ID and the player
                // is logged in.
                if (!string.IsNullOrEmpty(paperItem.facebookIDBuyer) && BGFacebook.Instance.isLoggedIn())
                {
                    BGFacebook.Instance.GetFacebookUserDataNewspaper(paperItem.facebookIDBuyer);
                }

                // Entries opened since the last fetch get a grey background; the rest get white.
                if (visitedItems.Contains(uiNewspaperItem.roadSideTypeData.UID))
                {
                    sellItemBackground.color = Color.gray;
                }
                else
                {
                    sellItemBackground.color = Color.white;
                }
            }
        }
        // Set after any call, including one with null paperData.
        networkLoadComplete = true;
        yield return null;
    }

    public void GetFacebookDataComplete(Facebook.Unity.IGraphResult result)
    {
        // Expects a JSON object with "id", "first_name" and "picture" → "data" → "url".
        var dict = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
        var dataPicture = dict["picture"] as Dictionary<string, object>;
        var picture = dataPicture["data"] as Dictionary<string, object>;
        var facebookID = dict["id"].ToString();

        // Every entry with the matching ID is updated, so one profile reply can fill several
        // entries.
        for (var i = 0; i < newspaperItems.Count; i++)
        {
            if (!string.IsNullOrEmpty(newspaperItems[i].facebookIDBuyer)
                && newspaperItems[i].facebookIDBuyer.Equals(facebookID))
            {
                newspaperItems[i].facebookName = dict["first_name"].ToString();
                StartCoroutine(StartLoadingImage(newspaperItems[i].soldUserParent, picture["url"].ToString()));
            }
        }
    }

    /// <summary>
    /// Downloads the image at url and assigns it to the entry's Facebook avatar texture once the
    /// download finishes.
    /// </summary>
    IEnumerator StartLoadingImage(GameObject item, string url)
    {
        UITexture uiItemAvatarSprite = GOM.FindInChild<UITexture>(item, "sell_item_user_avatar_fb");
        WWW www = new WWW(url);

        yield return www;
        uiItemAvatarSprite.mainTexture = www.texture;
    }

    /// <summary>
    /// Tablet example: for i = 4 the grid gives row 1, column 1, so (500, -420) + (-510, 410) =
    /// (-10, -10). For i = 0 the result is (-510, 410).
    /// </summary>
    public Vector3 CalculatePosition(int i, bool isSmartphone = false)
    {
        Vector3 position = isSmartphone ?
                CalculateItemInTablePositionForSmartphone(i) :
                CalculateItemInTablePosition(new Vector3(500, -420, 0), i) + new Vector3(-510, 410);
        return position;
    }

    private Vector3 CalculateItemInTablePositionForSmartphone(int i)
    {
        // Only indices 0 to 3 exist here.
        return positions[i];
    }

    private Vector3 CalculateItemInTablePosition(Vector3 position, int i)
    {
        // Splits i into row = i / 3 and column = i % 3 for 0 to 8. Any other i reuses tableRow and
        // tableColumn from the previous call.
        if (i >= 0 && i <= 2)
        {
            tableRow = 0;
            tableColumn = i;
        }
        else if (i >= 3 && i <= 5)
        {
            tableRow = 1;
            tableColumn = i - 3;
        }
        else if (i >= 6 && i <= 8)
        {
            tableRow = 2;
            tableColumn = i - 6;
        }

        position = new Vector3(position.x * tableColumn, position.y * tableRow, 0.0f);

        return position;
    }

    /// <summary>
    /// On the cover only the right arrow shows. On the last page only the left arrow shows, for
    /// example currentPage -2 with maxPageCount 3, since 2 + 1 = 3. Every other page shows both.
    /// </summary>
    public void UI_Button_update()
    {
        if (currentPage >= 0)
        {
            uiButtonLeft.SetActive(false);
            uiButtonRight.SetActive(true);
        }
        else
        {
            if ((Mathf.Abs(currentPage) + 1) == maxPageCount)
            {
                uiButtonLeft.SetActive(true);
                uiButtonRight.SetActive(false);
            }
            else
            {
                uiButtonLeft.SetActive(true);
                uiButtonRight.SetActive(true);
            }
        }
    }

    public void UI_Buttons_Enabled(bool _enabled)
    {
        // Switches all three buttons together, the close button included.
        uiButtonLeft.SetActive(_enabled);
        uiButtonRight.SetActive(_enabled);
        uiButtonClose.SetActive(_enabled);
    }

    #region buttons
    public void ChangePageLeft()
    {
        // Fetched on demand in case UI_DoInit has not run yet.
        if (centering == null)
            centering = scrollView.gameObject.GetComponent<UICenterOnChild>();

        // The sound plays even when the press is then ignored.
        AudioHandler.get.AudioPlay("ui_newspaper_change_paper", this.gameObject);

        if (!networkLoadComplete)
            return;

        // Left moves toward the cover, raising currentPage toward 0.
        if (currentPage < 0)
        {
            currentPage++;
            UI_Papers_Move_Animation(currentPage);
        }

        UI_Button_update();
    }

    public void ChangePageRight()
    {
        if (centering == null)
            centering = scrollView.gameObject.GetComponent<UICenterOnChild>();

        AudioHandler.get.AudioPlay("ui_newspaper_change_paper", this.gameObject);

        if (!networkLoadComplete)
            return;

        // Stops at the last page: with maxPageCount 3, currentPage can go down to -2 but no
        // further.
        if (currentPage > -maxPageCount + 1)
        {
            currentPage--;
            UI_Papers_Move_Animation(currentPage);
        }

        UI_Button_update();
    }

    public UIScrollView scrollView;
    public UICenterOnChild centering;

    /// <summary>
    /// Runs when the centring spring ends. It springs the panel to the negated position of the
    /// centred page and sets the clip offset to the page's x position.
    /// </summary>
    public void OnCenterFinish()
    {
        GameObject centeredObj = centering.centeredObject;

        // Clamp the panel to the object
        SpringPanel.Begin(scrollView.panel.gameObject, centeredObj.transform.localPosition * -1.0f, 8.0f);
        scrollView.panel.clipOffset = new Vector2(centeredObj.transform.localPosition.x, 0);
    }

    /// <summary>
    /// Handles every centring: the centred page sets currentPage from its PaperNumber and grows to
    /// scale 1, while every other page shrinks to 0.75 over 0.45 seconds.
    /// </summary>
    public void PaperScale(GameObject paperObject)
    {
        string idScale = Random.Range(0, 10000).ToString();
        // Iterates over a copy of the list.
        var array = newspaperData.ToArray();
        foreach (var npapers in array)
        {
            if (npapers.paperObject == paperObject)
            {
                currentPage = npapers.PaperNumber;
            }
            else
            {
                idScale = Random.Range(0, 10000).ToString();
                HOTween.To(npapers.paperObject.transform, 0.45f, new TweenParms().Prop("localScale", new Vector3(0.75f, 0.75f, 0.75f)).Id(idScale).Ease(EaseType.EaseInOutCubic)
                    .OnComplete(GOM.DestroyAnimatedById, new object[] { idScale }));
            }
        }

        idScale = Random.Range(0, 10000).ToString();
        HOTween.To(paperObject.transform, 0.45f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)).Id(idScale).Ease(EaseType.EaseInOutCubic)
            .OnComplete(GOM.DestroyAnimatedById, new object[] { idScale }));

        //change buttons
        UI_Button_update();
    }

    //VIEW moving
    public void UI_Papers_Move_Animation(int pageNumber)
    {
        // Uses Mathf.Abs to turn the negative page number back into a list index. CenterOn then
        // triggers PaperScale through the onCenter hook.
        var paper = newspaperData[Mathf.Abs(pageNumber)].paperObject;

        //animate
        centering.CenterOn(paper.transform);
    }

    //Paper moves with update function instead of Holoville tween
    public void UI_Papers_Move_Animation_Update()
    {
        if (maxPageCount < 2)
        {
            return;
        }

        float internalPaperWidth = Mathf.Abs(paperItemsParent.transform.localPosition.x);

        float paperMovePointerIndex = internalPaperWidth / paperWidth;

        //rescaling of paper during move
        for (int i = 0; i < newspaperData.Count; i++)
        {
            // Example: when the row has moved 1.2 page widths, page 1 gets 1 - 0.2 + 0.35 = 1.15,
            // clamped to 1. Page 2 gets 0.55 and page 0 gets 0.15, both clamped up to 0.75.
            float scaleX = 1.0f - Mathf.Abs(paperMovePointerIndex - i) + 0.35f;
            scaleX = Mathf.Clamp(scaleX, 0.75f, 1f);

            GameObject paper = newspaperData[i].paperObject;
            paper.transform.localScale = new Vector3(scaleX, scaleX, 1.0f);
        }
    }

    #endregion

    private void SelectItem(string userID)
    {
        // Compares with the literal text "null", not a null reference.
        if (userID != "null")
        {
            //close widow
            UI_DoHide();

            //load user map with request to price
            UserHandler.get.Network_LoadUserMap(userID, true);
        }
        else
        {
            UIPopupMessage.get.UI_DoVisible("Cant move to neighbor!");
        }
    }

    /// <summary>
    /// Resets every piece of state for a fresh fetch: visited marks, the page list, the page index,
    /// the row position and the panel scale. It then destroys all pages, and Unity removes them at
    /// the end of the frame.
    /// </summary>
    private void UI_Paper_Items_Clear()
    {
        visitedItems.Clear();
        //destroy childrens
        newspaperData.Clear();
        newspaperData = null;
        currentPage = 0;

        paperItemsParent.transform.localPosition = Vector3.zero;
        panel.transform.localScale = Vector3.zero;
        foreach (Transform paper in paperItemsParent.transform)
        {
            Destroy(paper.gameObject);
        }
    }
}
