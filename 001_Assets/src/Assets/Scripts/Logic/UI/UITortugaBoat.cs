/*
 * Runs the turtle-boat order window. It lays out a fixed grid of box slots, fills them from a
 * server response, and lets the player load products, ask friends for help, speed up the wait or
 * send the boat away. Network_UpdateData rebuilds currentTortugaBoat and every slot, then calls
 * UI_DoUpdate, which registers a countdown with TimeActionHandler; that countdown's completion
 * callback (CheckBoat or SendBoatConfirmed) moves the boat to its next state and fetches fresh
 * data. Slot state lives in tortugaBoxes and is shared by selection (selectedItem), loading
 * (sendIndex) and the per-slot renderer UI_DoUpdateItem. UI_DoInit has to create the slots before
 * any response is applied, because the response handler writes straight into tortugaBoxes by
 * index. UIRoadsideShop.isFriend switches the window into visiting mode, where owner actions are
 * hidden and loading a box becomes a help action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using UnityEngine;

public class UITortugaBoat : MonoBehaviour, IUIProvider
{
    [SerializeField]
    public GameObject ui_send_button;
	[SerializeField]
	public GameObject askForHelpButton;
	[SerializeField]
	public GameObject sendPanel;
	
    public bool isFriend;

	//склад
    public bool dockBuilt = false;

    #region Interface
    /// <summary>
    /// Shared access point used by other handlers; it returns the one instance held by
    /// Singleton&lt;UITortugaBoat&gt;.
    /// </summary>
    public static UITortugaBoat @get
    {
        get
        {
            return Singleton<UITortugaBoat>.Instance;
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
    /// Backed by the serialized uiResizableByScreenSize field, so the value set in the inspector is
    /// what UIHanlder sees.
    /// </summary>
    public bool resizable
    {
        get
        {
			return uiResizableByScreenSize;
        }
        set
        {
			this.uiResizableByScreenSize = value;
        }
    }

    #endregion

    /// <summary>
    /// Separate from inited: uiInited only records registration with UIHanlder (UI_OnlyInit), while
    /// inited records that the slot objects were created.
    /// </summary>
    public bool uiInited = false;

    /// <summary>
    /// While false, UI_DoVisible shows the wait window even when the boat state is not in progress.
    /// </summary>
    public bool turtleArrived;

    #region Object ctrl
    public GameObject panel;

    public bool uiResizableByScreenSize;

    public GameObject itemsPanelTable; // для того чтобы выставить в дочерки boxов позицию и прочие трансформы
    public GameObject turtleItemPrefab;

    /// <summary>
    /// Number of slot objects UI_DoInit creates. Network_UpdateData writes server item j into
    /// tortugaBoxes[j], so the server's item list has to fit in this many slots.
    /// </summary>
    public int boxMaxCount = 12; //CONST_MAX_TURTLE_BOX_COUNT
    public List<TortugaBox> tortugaBoxes;
    /// <summary>
    /// Index into tortugaBoxes of the box last chosen in SelectItemCoroutine; Send, AskForHelp and
    /// UpdateAwaiting act on it.
    /// </summary>
    public int selectedItem; // выделенный товар для загрузки
    /// <summary>
    /// Copied from selectedItem when Send starts. SendOrder may run later, from a confirmation
    /// dialog, so it reads this copy rather than the live selection.
    /// </summary>
    public int sendIndex;

    public UILabel selectedBoxExpLabel;
    public UILabel selectedBoxGoldLabel;

    public UILabel timeLeftLabel;
    public UILabel completeExpLabel;

    public UILabel productCountLabel;
    public UILabel helpButtonLabel;

    public UILabel timeLeftWaitLabel;
    public UILabel completeRubyLabel;

    public UI2DSprite selectedProductSprite;
    public UI2DSprite nextProductSprite1;
    public UI2DSprite nextProductSprite2;
    public UI2DSprite nextProductSprite3;

    public GameObject selectedProductsCheckObject;

    public GameObject checkButtonObject;
    public GameObject greyCheckButton;

    public GameObject productPanel;
    public GameObject expPanel;

    public GameObject mainWindow;
    public GameObject waitWindow;

    public GameObject speedUpButton;

    public GameObject glowObject;

    /// <summary>
    /// Loading countdown set up in UI_DoUpdate while the boat is docked. UpdateTimeLabel reads it
    /// on every tick.
    /// </summary>
    private TimeAction boatTimeAction;
    /// <summary>
    /// Four-hour wait countdown set while the boat is away. CheckBoat clears it when it finishes,
    /// so UpdateWaitTimeLabel stops writing.
    /// </summary>
    private TimeAction boatWaitTimeAction;

    #endregion

    // server data
    public TortugaBoat currentTortugaBoat;
    /// <summary>
    /// Distinct product type IDs from the last response, in order of first appearance; the first
    /// three fill the next-order preview sprites.
    /// </summary>
    private List<string> nextOrderProducts;

    /// <summary>
    /// Set by SpeedUpWait. While it is true, Network_UpdateData leaves the turtle animation alone,
    /// and CheckBoat only calls Coming_In if the turtle is already in the COMING_IN state.
    /// </summary>
    public bool speedUp;
	
	/// <summary>
	/// Facebook IDs whose profile request is still in flight, so re-rendering a slot doesn't
	/// request the same helper twice; StartLoadingImage removes an ID once its picture is applied.
	/// </summary>
	private List<string> fbIDs;

    /// <summary>
    /// Acts as a flag: "ok" allows the blink to start and an empty string blocks it.
    /// </summary>
    public string uiAnimationBlinkTargetID; // Таргет анимации блинка кнопки отправки
    /// <summary>
    /// Holds a value only while the blink tween runs; UI_AnimationBlinkSendButton_Start uses it to
    /// avoid stacking a second tween.
    /// </summary>
    public string uiAnimationHTID; // id анимации для кнопки

    /// <summary>
    /// Tick callback passed to TimeActionHandler in UI_DoUpdate; it formats the remaining time of
    /// the loading countdown.
    /// </summary>
    public void UpdateTimeLabel(object returnObject)
    {
        if (boatTimeAction != null)
        {
            timeLeftLabel.text = TimeActionHandler.@get.TimeToString(boatTimeAction.RemainingTime);
        }
    }

    /// <summary>
    /// Tick callback for the wait countdown; it writes nothing once CheckBoat has nulled
    /// boatWaitTimeAction.
    /// </summary>
    public void UpdateWaitTimeLabel(object returnObject)
    {
        if (boatWaitTimeAction != null)
        {
            timeLeftWaitLabel.text = TimeActionHandler.@get.TimeToString(boatWaitTimeAction.RemainingTime);
        }
    }

    /// <summary>
    /// Builds the slot grid once. The inited flag stops a second call from creating duplicate
    /// slots, and the call does nothing while dockBuilt is false.
    /// </summary>
    public void UI_DoInit()
    {
        if (!inited && dockBuilt)
        {
            fbIDs = new List<string>();
            tortugaBoxes = new List<TortugaBox>();
            for (int i = 0; i < boxMaxCount; i++) //Создание коробок и их расставление
            {
                TortugaBox tortugaBox = new TortugaBox();

                GameObject instaBox = Instantiate(turtleItemPrefab) as GameObject; // собсно создаем
                instaBox.transform.parent = itemsPanelTable.transform; // цепляем в itemsPanelTable для того что-бы задать позицию
                instaBox.transform.localScale = itemsPanelTable.transform.localScale; // перенимаем скейл

                // Every slot goes to a cell of a four-column grid based on one step of (210,
                // -300); see CalculateItemInTablePosition.
                instaBox.transform.localPosition = CalculateItemInTablePosition(new Vector3(210f, -300f, 0f), i);

                // The slot's ButtonsHandler calls SelectItem on this object by name, passing the
                // slot index, which is how the private SelectItem is reached from a tap.
                instaBox.GetComponent<ButtonsHandler>().param[1].target_object = this.gameObject;
                instaBox.GetComponent<ButtonsHandler>().param[1].nameCallMethod = "SelectItem";
                instaBox.GetComponent<ButtonsHandler>().param[1].valueCallMethod = i;

                tortugaBox.boxObject = instaBox;
                // Slots stay hidden until Network_UpdateData activates those that hold a server
                // item.
                tortugaBox.boxObject.SetActive(false);

                tortugaBoxes.Add(tortugaBox); // кладем в array коробок
            }
            productPanel.SetActive(false);

            // In visiting mode the owner's data is not fetched here; the friend's boat is loaded
            // through Network_GetFriendData.
            if (!UIRoadsideShop.@get.isFriend)
            {
                Network_GetData();
            }

            // Set before the turtle character is initialised, so anything that character setup
            // calls back into already sees the slots as built.
            inited = true;

            CharacterTurtleBoatHandler.@get.Initialization();
        }
    }

    public void UI_OnlyInit()
    {
        UIHanlder.@get.UI_Add(this);
        uiInited = true;
    }

    /// <summary>
    /// Opens the window. It registers with UIHanlder on first use and picks the wait or the main
    /// window from the boat state.
    /// </summary>
    public void UI_DoVisible()
    {
        if (!uiInited)
        {
            UI_OnlyInit();
        }

        if (!visible)
        {
            // Nothing opens before the first server response has produced currentTortugaBoat.
            if (currentTortugaBoat == null)
                return;

            // The wait window is shown while the boat is away, or while the turtle has not arrived
            // even though the boat is docked.
            if (currentTortugaBoat.state == TypesData.STATE_IN_PROGRESS || !turtleArrived)
            {
                mainWindow.SetActive(false);
                waitWindow.SetActive(true);
            }
            else
            {
                mainWindow.SetActive(true);
                waitWindow.SetActive(false);
            }

            // Visitors cannot send the boat, ask for help or see the experience total, so those
            // controls are switched off.
            if (UIRoadsideShop.@get.isFriend)
            {
                ui_send_button.SetActive(false);
				askForHelpButton.SetActive(false);
				expPanel.SetActive(false);
            }
            else
            {
                ui_send_button.SetActive(true);
				sendPanel.SetActive(true);
				askForHelpButton.SetActive(true);
				expPanel.SetActive(true);
            }

            // The dark backdrop is created first, other windows are closed next, and visible is
            // set before UIHanlder is told the window is shown.
            UI_DarkBackground(true);
            UIHanlder.@get.UI_Close_BesidesThis(this);
            UI_DoVisible_Animation();
            visible = true;
            UIHanlder.@get.UI_DoVisibled(this);
        }
    }

    /// <summary>
    /// Reverses UI_DoVisible. The visible flag makes repeated calls harmless, so the backdrop is
    /// only destroyed once.
    /// </summary>
    public void UI_DoHide()
    {
        if (visible)
        {
            UI_DarkBackground(false);
            UI_DoHide_Animation();
            visible = false;
            UIHanlder.@get.UI_Hided(this);
        }
    }

    public void UI_DoUpdate()
    {
        // dt is the current time moved back by timeStart milliseconds and serves as the
        // countdown's start. For example, timeStart 600000 gives a start ten minutes ago, and
        // CheckBoat zeroes timeStart so the loading countdown starts now.
        DateTime dt = DateTime.Now;
        dt = dt.AddMilliseconds(-currentTortugaBoat.timeStart);

        // The ruby reward stays hidden as "?" until every box is done.
        completeRubyLabel.text = "?";
        if (currentTortugaBoat.state == TypesData.STATE_IN_PROGRESS)
        {
            speedUpButton.SetActive(true);

            // Wait countdown of 4 * 3600, the same span as the "4 h" text SendBoatConfirmed puts
            // on the label. It is keyed by the boat UID, finishes into CheckBoat and ticks into
            // UpdateWaitTimeLabel.
            TimeAction boatWaitTimeAction = new TimeAction("BUILD", 4 * 3600, dt, string.Empty);
            this.boatWaitTimeAction = boatWaitTimeAction;
            TimeActionHandler.@get.TimeAction_Add(currentTortugaBoat.UID,
                boatWaitTimeAction,
                null,
                CheckBoat,
                UpdateWaitTimeLabel,
                TypesData.TIME_ACTION_TYPE_BUILDING);

            // Entries 0 to 2 of nextOrderProducts are read, so this preview depends on the last
            // response holding at least three distinct product types.
            InventoryData data = InventoryHandler.@get.data.GetInventoryDataByID(nextOrderProducts[0]);
            nextProductSprite1.sprite2D = ObjectPoolHandler.@get.GetSprite(data.InventoryType[0].objectName);
            nextProductSprite1.material = GOM.MaterialBySpriteName(nextProductSprite1.sprite2D, false, false);
            SpriteSize.SetMiddle(nextProductSprite1, 250);

            data = InventoryHandler.@get.data.GetInventoryDataByID(nextOrderProducts[1]);
            nextProductSprite2.sprite2D = ObjectPoolHandler.@get.GetSprite(data.InventoryType[0].objectName);
            nextProductSprite2.material = GOM.MaterialBySpriteName(nextProductSprite2.sprite2D, false, false);
            SpriteSize.SetMiddle(nextProductSprite2, 250);

            data = InventoryHandler.@get.data.GetInventoryDataByID(nextOrderProducts[2]);
            nextProductSprite3.sprite2D = ObjectPoolHandler.@get.GetSprite(data.InventoryType[0].objectName);
            nextProductSprite3.material = GOM.MaterialBySpriteName(nextProductSprite3.sprite2D, false, false);
            SpriteSize.SetMiddle(nextProductSprite3, 250);
        }
        // заполнение или отправка
        else
        {
            completeExpLabel.text = currentTortugaBoat.totalExp.ToString();
			
			// itemsToComplete counts boxes not yet done; at zero or below the shipment is full, so
			// the ruby reward is shown and the send button blinks.
			if (currentTortugaBoat.itemsToComplete <= 0)
			{
				completeRubyLabel.text = currentTortugaBoat.ruby.ToString();
				UI_AnimationBlinkSendButton_Add();
                UI_AnimationBlinkSendButton_Start();
			}
			
            if (!UIRoadsideShop.@get.isFriend)
            {
                // The shown limit of 3 matches the helpCount check in AskForHelp and
                // SelectItemCoroutine.
                helpButtonLabel.text = @"Ask for help (" + currentTortugaBoat.helpCount + @"/3)";
            }

            // Loading window of 16 * 3600. Its completion callback is SendBoatConfirmed, so when
            // it runs out the boat leaves whether or not every box was filled.
            TimeAction status = new TimeAction("BUILD", 16 * 3600, dt, string.Empty);
            boatTimeAction = status;

            TimeActionHandler.@get.TimeAction_Add(currentTortugaBoat.UID,
                status,
                null,
                SendBoatConfirmed,
                UpdateTimeLabel,
                TypesData.TIME_ACTION_TYPE_BUILDING);
        }
    }

    public void UI_DoResizeByScreenSize()
    {
    }

    /**
     * Анимация появления панели
     */
    public void UI_DoVisible_Animation()
    {
		// The panel is switched on before tweening because UI_DoHide_Animation leaves it at zero
		// scale.
		panel.SetActive(true);

        // Random ID tags this tween so DestroyAnimatedById can kill exactly it on completion.
        String HTID = UnityEngine.Random.Range(0, 10000).ToString();

        Vector3[] path = new Vector3[]
                             {
                                 new Vector3(1.15f, 1.15f, 1.15f),
                                 new Vector3(0.85f, 0.85f, 0.85f)
                             };

        // Scales along a curve through 1.15 and 0.85 in 0.45 seconds with cubic easing, then
        // passes the ID to DestroyAnimatedById.
        HOTween.To(panel.transform, 0.45f, new TweenParms().Prop("localScale", new PlugVector3Path(path, PathType.Curved))
									   .Id(HTID)
                                       .Ease(EaseType.EaseInOutCubic)
                                       .OnComplete(DestroyAnimatedById, HTID));
    }

    public void UI_DoHide_Animation()
    {
        // Zero scale is the starting point of the next show animation.
        panel.SetActive(false);
        panel.transform.localScale= Vector3.zero;
    }

    /**
     * Показываем или убираем затемнённый фон
     */
    private void UI_DarkBackground(bool doVisible)
    {
		// The backdrop is made a sibling of the panel under the same parent, so hiding can find it
		// there by name and destroy it.
		Transform parent=panel.transform.parent;
        if (doVisible)
        {
            GameObject darkBackgroundPanel = GOM.CreateObjectLocal(parent.gameObject,
                Vector3.zero,
                Vector3.one,
                GameObjectHandler.@get.uiDarkBackgroundPanelName); // создали manager

            darkBackgroundPanel.layer = parent.gameObject.layer;
            UIPanel darkBackgroundUIPanel = darkBackgroundPanel.AddComponent<UIPanel>();
            // One depth below the window draws the backdrop behind it: a panel at depth 10 gives a
            // backdrop at depth 9.
            darkBackgroundUIPanel.depth = panel.GetComponent<UIPanel>().depth - 1; // на 1 level ниже появившейся панели

            // Само фоновое изображение
            GameObject darkBackgroundObject = GOM.CreateObjectLocal(darkBackgroundPanel,
                Vector3.zero,
                Vector3.one,
                GameObjectHandler.@get.uiDarkBackgroundName); // создали объект спрайта
            UI2DSprite darkBackgroundUI2DSprite = darkBackgroundObject.AddComponent<UI2DSprite>();
            darkBackgroundUI2DSprite.gameObject.layer = darkBackgroundUIPanel.gameObject.layer;
            darkBackgroundUI2DSprite.sprite2D = ObjectPoolHandler.@get.GetSprite(GameObjectHandler.@get.uiDarkBackgroundSpriteName);
			darkBackgroundUI2DSprite.color=UIHanlder.@get.uiDarkBackgroundColor;
            // Sized to the UI resolution and then kept at full screen by UIStretch in both
            // directions.
            darkBackgroundUI2DSprite.width = ResolutionManager.WidthForUI;
            darkBackgroundUI2DSprite.height = ResolutionManager.HeightForUI;

            UIStretch darkBackgroundUIStretch = darkBackgroundObject.AddComponent<UIStretch>();
            darkBackgroundUIStretch.style = UIStretch.Style.Both;

            // The collider catches taps outside the window so they don't reach objects behind it.
            BoxCollider darkBackgroundBoxCollider = darkBackgroundObject.AddComponent<BoxCollider>();
            darkBackgroundBoxCollider.size = new Vector3(ResolutionManager.WidthForBoxCollider, ResolutionManager.HeightForBoxCollider, 3);
        }
        else
        {
            // убиваем бекграунд
            GameObject darkBackgroundPanel = parent.FindChild(GameObjectHandler.@get.uiDarkBackgroundPanelName).gameObject; // нашли manager
            if (darkBackgroundPanel != null)
            {
                Destroy(darkBackgroundPanel);
            }
        }

    }

    /// <summary>
    /// Uses the same response handler as the owner's fetch, so a friend's boat fills the same
    /// slots.
    /// </summary>
    public void Network_GetFriendData(string friendID)
    {
        BGClientHandler.@get.GetFriendTurtleBoat(friendID, Network_UpdateData);
    }

    /// <summary>
    /// Получаем информацию о корабле с сервера
    /// </summary>
    public void Network_GetData()
    {
		BGClientHandler.@get.GetTurtleBoat(Network_UpdateData);
	}

    /// <summary>
    /// Заполняет таблицы корабля данными присланными с сервера
    /// </summary>
    /// <param name="networkResponseData"></param>
    public void Network_UpdateData(object networkResponseData)
    {
        // The blink is stopped and its flag cleared first; both are set again in UI_DoUpdate if
        // the new data shows a full shipment.
        UI_AnimationBlinkSendButton_Remove();
        UI_AnimationBlinkSendButton_Stop();
		
        // Every slot is hidden and its helper picture cleared, so slots beyond the new item count
        // stay empty.
        for (int n = 0; n < tortugaBoxes.Count; n++)
        {
            tortugaBoxes[n].boxObject.SetActive(false);

            GameObject parentHelped = GOM.FindChild(tortugaBoxes[n].boxObject, "parent_helped");
            UITexture helpedPic = GOM.FindInChild<UITexture>(parentHelped, "item_user_pic_fb");
            helpedPic.mainTexture = null;
        }

		BGTurtleBoat.BGTurtleBoatResponse data = (networkResponseData as BGTurtleBoat.BGTurtleBoatResponse);
        
        // Fresh lists: fbIDs is reset so helper pictures are requested again, and
        // nextOrderProducts is rebuilt from the items below.
        fbIDs = new List<string>();
        currentTortugaBoat = new TortugaBoat();
		nextOrderProducts = new List<string>();
        #region The easiest way

        currentTortugaBoat.UID = data.id_obj;
        currentTortugaBoat.totalExp = data.expTotal;
        currentTortugaBoat.helpCount = data.helpCount;
        currentTortugaBoat.state = data.state;
        currentTortugaBoat.timeStart = data.timeStart;
        currentTortugaBoat.timeEnd = data.timeEnd;

        // Starts at the item total and loses one for each done box in the loop below. For example,
        // 5 items with 2 done leaves 3.
        currentTortugaBoat.itemsToComplete = data.item.Count;
        currentTortugaBoat.itemsCount = data.item.Count;
        currentTortugaBoat.helpCount = data.helpCount;
        currentTortugaBoat.ruby = data.ruby;
		
		// The turtle is only put in idle or off while it is not moving and no speed-up is under
		// way, so a running animation is not cut off.
		if(currentTortugaBoat.state==TypesData.STATE_BUILT && !speedUp && !CharacterTurtleBoatHandler.@get.turtleBoat.moving)
		{
			CharacterTurtleBoatHandler.@get.turtleBoat.Idle();
		}
		else if(currentTortugaBoat.state==TypesData.STATE_IN_PROGRESS && !speedUp && !CharacterTurtleBoatHandler.@get.turtleBoat.moving)
		{
			CharacterTurtleBoatHandler.@get.turtleBoat.OFF();
		}
        #endregion

		bool showNeedHelpOnShop=false;
        for (int j = 0; j < data.item.Count; j++)
        {
            tortugaBoxes[j].UID = data.item[j].id_sub;
			tortugaBoxes[j].exp = data.item[j].exp;
			tortugaBoxes[j].gold = data.item[j].gold;
            tortugaBoxes[j].count = data.item[j].count;
            tortugaBoxes[j].typeID = data.item[j].id_type;
            // A box counts as filled when its item state is either BUILT or READY.
            tortugaBoxes[j].isDone = (data.item[j].state == TypesData.STATE_BUILT
                                        || data.item[j].state == TypesData.STATE_READY);
            
            // merci marks a help request whose item state is BUILT; UI_DoUpdateItem hides helper
            // details for such boxes and AreThereItemsAwaiting skips them.
            tortugaBoxes[j].merci = data.item[j].needHelp && (data.item[j].state == TypesData.STATE_BUILT);
            tortugaBoxes[j].helperFacebookID = data.item[j].facebookID;
            tortugaBoxes[j].helperFarmName = data.item[j].name;
			tortugaBoxes[j].needHelp=data.item[j].needHelp;

            // In visiting mode the shop glows as soon as one box asks for help and is still open.
            if (!showNeedHelpOnShop && UIRoadsideShop.@get.isFriend && tortugaBoxes[j].needHelp && !tortugaBoxes[j].isDone)
            {
                showNeedHelpOnShop = true;
            }
            if (tortugaBoxes[j].isDone)
            {
                currentTortugaBoat.itemsToComplete--;
            }
            tortugaBoxes[j].boxObject.SetActive(true);
            UI_DoUpdateItem(j);
            // Keeps each product type once, in the order the items came.
            if (!nextOrderProducts.Contains(tortugaBoxes[j].typeID))
            {
                nextOrderProducts.Add(tortugaBoxes[j].typeID);
            }
        }
        if (showNeedHelpOnShop)
        {
            HighlightTurtleDockShop(true);
        }
        else
        {
            HighlightTurtleDockShop(false);
        }
        // Runs after the loop because it reads the final itemsToComplete and nextOrderProducts.
        UI_DoUpdate();

        // Any earlier selection may point at a changed box, so the product panel is closed.
        productPanel.SetActive(false);
	}

    /// <summary>
    /// Расчет позиции товара в таблице
    /// </summary>
    /// <param name="position"></param>
    /// <param name="i"></param>
    /// <returns></returns>
    private Vector3 CalculateItemInTablePosition(Vector3 position, int i)
    {
        // Column is i % 4 and row is i / 4, each scaling the step by one more than its index. For
        // example, i = 5 is column 1 and row 1, giving (420, -600, 0).
        position = new Vector3(position.x * ((i % 4) + 1), position.y * ((i / 4) + 1), 0f);
        return position;
    }

    /// <summary>
    /// Активизация кнопки ордера
    /// </summary>
    /// <param name="i"></param>
    private void SelectItem(int i)
    {
        // StartCoroutine runs the body up to its first yield at once, so the panel is already
        // updated when this returns.
        StartCoroutine(SelectItemCoroutine(i));
    }
    private IEnumerator SelectItemCoroutine(int i)
    {
        selectedItem = i;

        // Done boxes close the panel. Visitors may only open boxes their owner flagged as needing
        // help.
        if (!tortugaBoxes[i].isDone)
        {
			if (!UIRoadsideShop.@get.isFriend || (UIRoadsideShop.@get.isFriend && tortugaBoxes[i].needHelp)) {
				productPanel.SetActive(true);
				
				TortugaBox box = tortugaBoxes[selectedItem];
				
				// прям сейчас берем объект из инвентори
				InventoryData data = InventoryHandler.@get.data.GetInventoryDataByID(box.typeID);

				// установка картинки
				selectedProductSprite.sprite2D = ObjectPoolHandler.@get.GetSprite(data.InventoryType[0].objectName);
				selectedProductSprite.material = GOM.MaterialBySpriteName(selectedProductSprite.sprite2D, false, false);
				selectedProductSprite.MakePixelPerfect();
				
				// Количество exp и gold
				selectedBoxExpLabel.text = box.exp.ToString();
				selectedBoxGoldLabel.text = box.gold.ToString();

				// Shows owned/required, for example 3/5. When stock is short the check mark is
				// hidden and canBuy is false, so Send offers to buy the rest instead.
				productCountLabel.text = data.Count + "/" + box.count;
				if (data.Count < box.count)
				{
					selectedProductsCheckObject.SetActive(false); // кнопка отправки
					box.canBuy = false;
				}
				else
				{
					selectedProductsCheckObject.SetActive(true); 
					box.canBuy = true;
				}
				// The help label turns grey when this box already asked or all 3 requests are
				// used, the same conditions AskForHelp checks.
				if (tortugaBoxes[i].needHelp || currentTortugaBoat.helpCount>=3)
				{
					helpButtonLabel.color = Color.gray;
				} else
				{
					helpButtonLabel.color = Color.white;
				}
			}
            else
            {
				productPanel.SetActive(false);
			}
        }
        else{
            productPanel.SetActive(false);
		}

        yield return null;
    }

    /// <summary>
    /// HOTween completion handler; parms[0] carries the ID given in UI_DoVisible_Animation, and
    /// every tween with that ID is killed.
    /// </summary>
    private void DestroyAnimatedById(TweenEvent e)
    {
        if (e.parms != null)
        {
            string id = e.parms[0] as string;
            if (id != null)
            {
                List<IHOTweenComponent> tweens = HOTween.GetTweensById(id, false);
				foreach (Tweener t in tweens)
				{
					t.Kill();
				}
            }
        }
    }

    /// <summary>
    /// Send button handler. Canbuy comes from the last SelectItem, so the decision reflects the
    /// stock shown in the panel.
    /// </summary>
    public void Send() // это по кнопке
    {
        sendIndex = selectedItem;
        if (tortugaBoxes[selectedItem].canBuy)
        {
            CheckLastCrop();
        }
        else // иначе предлагаем докупить недостающее
        {
            // Builds a one-entry request for the box's product at its full required count; if the
            // purchase dialog succeeds it calls SendOrder.
            List<InventoryTypeData> gimmeThisOrama = new List<InventoryTypeData>();
            InventoryTypeData ala_bah_zhok=new InventoryTypeData();
            ala_bah_zhok.ID=tortugaBoxes[selectedItem].typeID;
            ala_bah_zhok.Count=tortugaBoxes[selectedItem].count;
            gimmeThisOrama.Add(ala_bah_zhok);
            UINotEnoughInventory.@get.UI_DoVisible_ByData(gimmeThisOrama, SendOrder, null);
        }
    }

    /// <summary>
    /// Runs when the wait countdown finishes: the boat is docked again, timeStart is zeroed so
    /// UI_DoUpdate starts a full loading countdown from now, and the owner informs the server.
    /// </summary>
    public void CheckBoat(object returnObject)
    {
        this.speedUpButton.SetActive(false);
        boatWaitTimeAction=null;
        timeLeftWaitLabel.text = "Turtle is ariving";
        currentTortugaBoat.state = TypesData.STATE_BUILT;	
        currentTortugaBoat.timeStart=0;
        UI_DoUpdate();
        // Without a speed-up the turtle always comes in. After a speed-up it is only told to come
        // in if it is already in the COMING_IN state.
        if (!speedUp||CharacterTurtleBoatHandler.@get.turtleBoat.state==CharacterTurtleBoat.TURTLE_STATE.COMING_IN)
			CharacterTurtleBoatHandler.@get.turtleBoat.Coming_In();

		if(!UIRoadsideShop.@get.isFriend)
		{
			BGClientHandler.@get.SetCommand(UserHandler.@get.data.GetLogin, 10170006, string.Empty, string.Empty, string.Empty, 0, 0);
			BGClientHandler.@get.SendCommand(BoatSendCallback);
		}
    }

    /// <summary>
    /// Acts only when the shipment is full or untouched. Full grants the rewards and sends at once;
    /// untouched asks for confirmation; a partly filled boat, for example 2 of 6 boxes open, does
    /// nothing.
    /// </summary>
    public void SendBoat(object returnObject)
    {
        if ((currentTortugaBoat.itemsToComplete <= 0) || currentTortugaBoat.itemsToComplete == currentTortugaBoat.itemsCount)
        {
            if (currentTortugaBoat.itemsToComplete <= 0)
            {
                // Rewards are added on the client: experience flies from the last loaded box and
                // rubies from the ruby label.
                UILevel.@get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, currentTortugaBoat.totalExp, 
                                    tortugaBoxes[sendIndex].boxObject.transform.position, true);
                UIResource.@get.UI_Resource_Add_FromUI(TypesData.TYPE_RESOURCE_RUBY,currentTortugaBoat.ruby,
                                    completeRubyLabel.gameObject.transform.position);
                SendBoatConfirmed(null);
            }
            else
            {
                UIDialogBox.@get.UI_DoVisibleByValue("Cast off?", "You haven't completed the shipment! The Turtle will come back in a few hours.",DialogBoxResult);
            }
        }
    }

    public void DialogBoxResult(bool result)
    {
        if (result)
        {
            SendBoatConfirmed(null);
        }
    }

    /// <summary>
    /// Shared end point for the confirmed send and for the expired loading countdown. It notifies
    /// the server, hides the window, sends the turtle out, marks the boat in progress and clears
    /// the previews, then refetches so the next UI_DoUpdate uses server times.
    /// </summary>
    public void SendBoatConfirmed(object returnObject)
    {
		BGClientHandler.@get.SetCommand(UserHandler.@get.data.GetLogin, 10170002, currentTortugaBoat.UID, string.Empty, string.Empty, 0, 0);
		BGClientHandler.@get.SendCommand(BoatSendCallback);
		UI_DoHide();
		CharacterTurtleBoatHandler.@get.turtleBoat.Coming_Out();
        currentTortugaBoat.state = TypesData.STATE_IN_PROGRESS;
        nextProductSprite1.sprite2D = null;
		nextProductSprite1.material=null;
        nextProductSprite2.sprite2D = null;
        nextProductSprite2.material=null;
        nextProductSprite3.sprite2D = null;
        nextProductSprite3.material=null;
        timeLeftWaitLabel.text = "4 h";

        Network_GetData();
    }

    /// <summary>
    /// Loads the box at sendIndex; it is reached directly, after the last-crop prompt or after a
    /// purchase, and the parameter is not read.
    /// </summary>
    public void SendOrder(InventoryData inventoryData)
    {
        InventoryData data = InventoryHandler.@get.data.GetInventoryDataByID(tortugaBoxes[sendIndex].typeID);
        // Takes the full required count of the product out of the inventory.
        InventoryHandler.@get.data.RemoveInventory(data, tortugaBoxes[sendIndex].count);

		UILevel.@get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, tortugaBoxes[sendIndex].exp, tortugaBoxes[sendIndex].boxObject.transform.position, true);
		UIResource.@get.UI_Resource_Add_FromUI(TypesData.TYPE_RESOURCE_GOLD, tortugaBoxes[sendIndex].gold, tortugaBoxes[sendIndex].boxObject.transform.position);
		
        UIAnimation.@get.MoveItemToObject(tortugaBoxes[sendIndex].typeID,tortugaBoxes[sendIndex].boxObject.transform);

        // The box is marked done locally before the server answers.
        tortugaBoxes[sendIndex].isDone = true;
		
        if (!UIRoadsideShop.@get.isFriend)
        {
            BGClientHandler.@get.SetCommand(UserHandler.@get.data.GetLogin, 10170003, tortugaBoxes[sendIndex].UID, currentTortugaBoat.UID, "", 0, 0);
            BGClientHandler.@get.SendCommand(FillBoxCallback);

            // Owner mode only: the shipment's open count drops, and emptying it starts the
            // send-button blink.
            if (--currentTortugaBoat.itemsToComplete <= 0)
            {
				UI_AnimationBlinkSendButton_Add();
                UI_AnimationBlinkSendButton_Start();
            }
        }
        else
        {
            // The box shows the helper's farm name, or the Facebook first name and ID when logged
            // in.
            tortugaBoxes[sendIndex].helperFarmName = UIFarmName.@get.uiFarmName;
            if (BGFacebook.Instance.isLoggedIn())
            {
                tortugaBoxes[sendIndex].helperFarmName = BGFacebook.Instance.firstName;
                tortugaBoxes[sendIndex].helperFacebookID = BGFacebook.Instance.userFacebookID;
            }
            BGClientHandler.@get.SetCommand(UserHandler.@get.data.GetLogin, 10170005, tortugaBoxes[sendIndex].UID, currentTortugaBoat.UID, UIUserMap.@get.friendId, 0, 0);
            BGClientHandler.@get.SendCommand(HelpBoxCallback);
            // Recomputes the shop glow now that a requested box may be filled.
            CheckHighlight();
        }
        // The slot is re-rendered and then reselected; since the box is now done, the product
        // panel closes.
        UI_DoUpdateItem(sendIndex);
        SelectItem(sendIndex);
		
        if (currentTortugaBoat.itemsToComplete <= 0)
            completeRubyLabel.text = currentTortugaBoat.ruby.ToString();
    }
	
    /// <summary>
    /// Recomputes the glow and the map help marker. The boat only counts in visiting mode with
    /// slots built; otherwise the marker depends on trees alone.
    /// </summary>
    public void CheckHighlight()
    {
        bool highlighttt = false;
        if (UIRoadsideShop.@get.isFriend&&tortugaBoxes!=null && dockBuilt)
        {

            for (int n = 0; n < tortugaBoxes.Count; n++)
            {
                if (!highlighttt && tortugaBoxes[n].needHelp && !tortugaBoxes[n].isDone)
                {
                    highlighttt = true;
                }
            }
            HighlightTurtleDockShop(highlighttt);
        }

        UIUserMap.@get.needHelpObject.SetActive(highlighttt || BuildingHandler.@get.data.CheckTreesNeedHelp());
    }
	
	/// <summary>
	/// Removes 5 rubies locally and asks TimeActionHandler to speed up the action under the boat
	/// UID, which is the wait countdown that finishes into CheckBoat. The window is then hidden and
	/// the server informed.
	/// </summary>
	public void SpeedUpWait()
	{
		speedUp=true;
		ResourceHandler.@get.data.RemoveRuby(5);
		TimeActionHandler.@get.SpeedUp(currentTortugaBoat.UID);
		UI_DoHide();
		BGClientHandler.@get.SetCommand(UserHandler.@get.data.GetLogin, 10170007, currentTortugaBoat.UID, string.Empty, string.Empty, 0, 0);
		BGClientHandler.@get.SendCommand(FillBoxCallback);
	}
	
	/// <summary>
	/// Shared callback for loading, help requests and speed-up; it only logs success.
	/// </summary>
	public void FillBoxCallback(object networkDataResponse)
    {
        BGCommand.BGCommandResponse response = networkDataResponse as BGCommand.BGCommandResponse;
        if (response.isDone)
        {
            Debug.Log("Filled");
        }
    }

    /// <summary>
    /// A failed help command means another visitor filled this box first, so the player is told.
    /// </summary>
    public void HelpBoxCallback(object networkDataResponse)
    {
        BGCommand.BGCommandResponse response = networkDataResponse as BGCommand.BGCommandResponse;
		if (!response.isDone)
		{
			UIPopupMessage.@get.UI_DoVisible("Oops, someone's already helped!");
		}
    }
	
	 public void BoatSendCallback(object networkDataResponse)
    {
        Debug.Log("Sent");
    }

    /// <summary>
    /// If loading this box would use the last of a crop, the player is asked first and SendOrder
    /// runs on confirmation; otherwise it runs at once.
    /// </summary>
    public void CheckLastCrop()
    {
        List<string> idsList = new List<string>();
        bool lastCrop = false;
        if (InventoryHandler.@get.data.IsLastCrop(tortugaBoxes[sendIndex].typeID, tortugaBoxes[sendIndex].count))
        {
            idsList.Add(tortugaBoxes[sendIndex].typeID);
            lastCrop = true;
        }
        if (lastCrop)
        {
            UINotEnough.@get.LastCrop(idsList, SendOrder, null);
        }
        else
        {
            SendOrder(null);
        }
    }

    /// <summary>
    /// Flags the selected box and counts a request, up to three per boat. A box that already asked
    /// is skipped.
    /// </summary>
    public void AskForHelp()
    {
		if (currentTortugaBoat.helpCount <3 && !tortugaBoxes[selectedItem].needHelp ) {
			// искусственно ставим галку на запрос помощи
				tortugaBoxes[selectedItem].needHelp = true;
				// A fresh request clears merci, so the box counts as awaiting help in
				// AreThereItemsAwaiting.
				tortugaBoxes[selectedItem].merci = false;
			
			currentTortugaBoat.helpCount ++;
			
			UI_DoUpdateItem(selectedItem);
			helpButtonLabel.text = @"Ask for help (" + currentTortugaBoat.helpCount + @"/3)";
			
			// Reselecting refreshes the panel so the help label turns grey.
			SelectItem(selectedItem);
				
			BGClientHandler.@get.SetCommand(UserHandler.@get.data.GetLogin, 10170004, tortugaBoxes[selectedItem].UID, currentTortugaBoat.UID, string.Empty, 0, 0);
			BGClientHandler.@get.SendCommand(FillBoxCallback);
		}
    }


	/// <summary>
	/// Заполняет Item в таблице корабля
	/// </summary>
	/// <param name="i">Номер item</param>
	public void UI_DoUpdateItem(int i)
	{
        StartCoroutine(UI_DoUpdateItemCoroutine(i));
	}
    /// <summary>
    /// Renders one slot from its TortugaBox by toggling named child groups: open boxes show product
    /// and count, done boxes show the closed state and the helper, and visitors see a block over
    /// boxes not asking for help.
    /// </summary>
    private IEnumerator UI_DoUpdateItemCoroutine(int i)
    {
		TortugaBox box=tortugaBoxes[i];
		
        InventoryData data = InventoryHandler.@get.data.GetInventoryDataByID(box.typeID);

        GameObject emptyParent = GOM.FindChild(box.boxObject, "parent_empty");
        GameObject closedParent = GOM.FindChild(box.boxObject, "parent_closed");
        GameObject helpedParent = GOM.FindChild(box.boxObject, "parent_helped");
        GameObject help = GOM.FindChild(box.boxObject, "help");
        
        GameObject blockedParent = GOM.FindChild(box.boxObject, "blocked_parent");
        GameObject blockedCloseParent = GOM.FindChild(blockedParent, "closed_parent");

        UI2DSprite productSprite = GOM.FindInChild<UI2DSprite>(emptyParent, "item_product_sprite");
        UILabel productCount = GOM.FindInChild<UILabel>(emptyParent, "item_product_count_label");

        UILabel helpedName = GOM.FindInChild<UILabel>(helpedParent, "item_user_name");

        // The helper area is off by default and only turned on below for done boxes that carry
        // helper data and are not merci.
        helpedParent.SetActive(false);//По дефолту - никого
        if (UIRoadsideShop.@get.isFriend && !box.needHelp)
        {
            blockedParent.SetActive(true);
        }
        else
        {
            blockedParent.SetActive(false);
        }

        if (box.isDone)
        {
            closedParent.SetActive(true);
            emptyParent.SetActive(false);
            if (UIRoadsideShop.@get.isFriend && !box.needHelp)
            {
                blockedCloseParent.SetActive(true);
            }

            //Вывод информации о помощи
            if(!string.IsNullOrEmpty(box.helperFarmName) ||
                !string.IsNullOrEmpty(box.helperFacebookID))
            {
                if (!box.merci)
                {
                    helpedParent.SetActive(true);
                    helpedName.text = box.helperFarmName;

                    // The helper's profile is requested at most once while in flight; the result
                    // returns through GetFacebookDataComplete.
                    if (BGFacebook.Instance.isLoggedIn()&&!fbIDs.Contains(box.helperFacebookID))
                    {
                        fbIDs.Add(box.helperFacebookID);
                        BGFacebook.Instance.GetFacebookUserDataTurtleBox(box.helperFacebookID);
                    }
                }
            }
			
            help.SetActive(false);
        }
        else
        {
			if (UIRoadsideShop.@get.isFriend && !box.needHelp)
			{
				blockedCloseParent.SetActive(false);
			}
            
            closedParent.SetActive(false);
            emptyParent.SetActive(true);

            productCount.text = box.count.ToString();

            // The product picture comes from the first InventoryType entry of the product.
            productSprite.sprite2D = ObjectPoolHandler.@get.GetSprite(data.InventoryType[0].objectName);
            productSprite.material = GOM.MaterialBySpriteName(productSprite.sprite2D, false, false);

            if (box.needHelp)
            {
                help.SetActive(true);
            }
            else
            {
				help.SetActive(false);
            }
		}

        // All rendering happens before this yield; the wait only ends the coroutine after the
        // frame.
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Entry point for the Facebook profile result: it starts the picture download for that helper.
    /// </summary>
    public void GetFacebookDataComplete(string facebookID, string name, string url)
    {
        StartCoroutine(StartLoadingImage(url, facebookID, name));
    }

    private IEnumerator StartLoadingImage(string url, string facebookID, string name)
    {
        // After the download, every slot whose helper has this Facebook ID gets the name and
        // picture, since one helper may have filled several boxes.
        WWW www = new WWW(url);
        yield return www;
        
        for (int i = 0; i < tortugaBoxes.Count; i++)
        {
            if (!string.IsNullOrEmpty(tortugaBoxes[i].helperFacebookID) && tortugaBoxes[i].helperFacebookID.Equals(facebookID))
            {
                GameObject helpedParent = GOM.FindChild(tortugaBoxes[i].boxObject, "parent_helped");
                UITexture uiItemAvatarSprite = GOM.FindInChild<UITexture>(helpedParent, "item_user_pic_fb");
                UILabel uiItemName = GOM.FindInChild<UILabel>(helpedParent, "item_user_name");

                uiItemName.text = name;
                uiItemAvatarSprite.mainTexture = www.texture;
            }
        }
        // Removing the ID lets a later render request this helper again.
        fbIDs.Remove(facebookID);
    }
	
    /// <summary>
    /// Starts only when the flag is set, no blink tween is running and the slots exist, so repeated
    /// calls never stack tweens.
    /// </summary>
    public void UI_AnimationBlinkSendButton_Start()
    {
        if (string.IsNullOrEmpty(uiAnimationBlinkTargetID))
            return;

        if (!string.IsNullOrEmpty(uiAnimationHTID))
            return;

        if (this.tortugaBoxes == null)
            return;

		uiAnimationHTID = GOM.RandomString();

        Vector3[] path = new Vector3[]
                             {
                                 new Vector3(1f, 1f, 1f),
                                 new Vector3(1.15f, 1.15f, 1.15f)
                             };

        // Scales the send button between 1 and 1.15 every 0.5 seconds, looping forever back and
        // forth until UI_AnimationBlinkSendButton_Stop kills it by ID.
        HOTween.To(ui_send_button.transform, 0.5f, new TweenParms()
                    .Prop("localScale", new PlugVector3Path(path, PathType.Curved))
                    .Id(uiAnimationHTID)
                                .Loops(-1, LoopType.YoyoInverse));
    }

    /// <summary>
    /// Kills the tween, clears its ID so a new blink may start, and puts the button back to normal
    /// scale.
    /// </summary>
    public void UI_AnimationBlinkSendButton_Stop()
    {
        if (!string.IsNullOrEmpty(uiAnimationHTID))
        {
            GOM.HTIDKill(uiAnimationHTID);
            uiAnimationHTID = string.Empty;
            ui_send_button.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    public void UI_AnimationBlinkSendButton_Add()
    {
        uiAnimationBlinkTargetID = "ok";
    }

    public void UI_AnimationBlinkSendButton_Remove()
    {
        uiAnimationBlinkTargetID = string.Empty;
    }

	/// <summary>
	/// Refetches the owner's boat every 60 seconds while it is docked for loading, so help from
	/// friends shows up.
	/// </summary>
	private IEnumerator UpdateDataCoroutine()
    {
        while (true)
        {
			yield return new WaitForSeconds(60);

            if (currentTortugaBoat != null && currentTortugaBoat.state == TypesData.STATE_BUILT && !UIRoadsideShop.@get.isFriend)
            {
				Network_GetData();
            }
        }
    }

    /// <summary>
    /// True when some box asked for help, is still open and is not merci; it stops at the first
    /// match.
    /// </summary>
    public bool AreThereItemsAwaiting()
    {
        bool needsHelp = false;
        if (currentTortugaBoat != null && tortugaBoxes != null)
        {
            for (int n = 0; n < tortugaBoxes.Count; n++)
            {
                if (tortugaBoxes[n].needHelp&&!tortugaBoxes[n].isDone&&!tortugaBoxes[n].merci)
                {
                    needsHelp = true;
                    break;
                }
            }
        }
        return needsHelp;
    }

    /// <summary>
    /// Applies help reported by the server. UIDs, farmName and facebookID are parallel lists: if
    /// UIDs is ["a", "b"] and farmName is ["X", "Y"], the box with UID "b" gets helper Y. This only
    /// happens for the owner while loading.
    /// </summary>
    public void UpdateAwaiting(List<string> UIDs, List<string> farmName, List<string> facebookID)
    {

        if (currentTortugaBoat != null && currentTortugaBoat.state == TypesData.STATE_BUILT
            && !UIRoadsideShop.@get.isFriend)
        {
            for (int n = 0; n < tortugaBoxes.Count; n++)
            {
                if (UIDs.Contains(tortugaBoxes[n].UID))
                {
                    int i = UIDs.FindIndex(delegate(string s){
                        return s == tortugaBoxes[n].UID;
                    });

                    // Boxes already done are left alone, so a repeated report does not decrease
                    // itemsToComplete twice.
                    if (!tortugaBoxes[n].isDone)
                    {
                        tortugaBoxes[n].isDone = true;
                        tortugaBoxes[n].helperFarmName = farmName[i];
                        tortugaBoxes[n].helperFacebookID = facebookID[i];
                        UI_DoUpdateItem(n);
                        if (--currentTortugaBoat.itemsToComplete <= 0)
                        {
                            completeRubyLabel.text = currentTortugaBoat.ruby.ToString();
                            UI_AnimationBlinkSendButton_Add();
                            UI_AnimationBlinkSendButton_Start();
                        }
                    }
                }
            }
            // Reselecting refreshes the product panel in case the open box was just filled.
            SelectItem(selectedItem);
        }
    }
	
	/// <summary>
	/// The map help marker also stays on for a pending need-help flag on the map or for trees
	/// needing help.
	/// </summary>
	public void HighlightTurtleDockShop(bool active)
    {
		glowObject.SetActive(active);
        UIUserMap.@get.needHelpObject.SetActive(active||UIUserMap.@get.needHelp || BuildingHandler.@get.data.CheckTreesNeedHelp());
    }
}
