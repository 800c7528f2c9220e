/*
 * Runs the orders board: a grid of up to ordersTableMaxCount order slots, filled from the order
 * table that BGClientHandler returns. Each response is copied into parallel lists, one entry per
 * order. GetOrderTableType turns an entry into an OrderTableType, and InstanceItem places the
 * matching prefab in the grid. A slot whose timeEnd is positive shows a waiting card with a
 * countdown, and is rebuilt as a live order when the countdown ends or a speed-up succeeds.
 * Selecting a slot fills the detail panel. Sending needs a standing courier and enough inventory,
 * then refetches that one slot. UI_DoInit or Init_NoUI must build ordersTables and ordersObjects
 * first, because every network callback indexes them by slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;

using System;

using System.Linq;

public class UIOrders : MonoBehaviour, IUIProvider 
	{
		//inicializationData
		public int ordersTableMaxCount = 9; 

		//unity objects data
		public GameObject ui_send_button;
		public GameObject speedUpButton;
		public GameObject waitLabel;
		
		/// <summary>
		/// One scene object per slot, found by the names "order_1", "order_2" and so on. It is
		/// shown while its slot holds a live order.
		/// </summary>
		public GameObject[] orderTableCards;
		/// <summary>
		/// Makes Init_Order_Cards bind the cards only once. Init_Order_Cards_After_Damn_Neighbour
		/// ignores this flag.
		/// </summary>
		public bool cardsInited = false;
		
		public bool isFriend = false;
			
		public GameObject panel;
                public bool uiResizableByScreenSize;
		public GameObject orderPanelTable;
		public GameObject orderItemPrefab;
		public GameObject orderItemGoldenPrefab;
		public GameObject orderItemSecondPrefab;
		public GameObject orderPanelSecondTable;
		public UI2DSprite orderPanelOrderBackground;
		public UILabel orderXpCoastSelectedItem;
		public UILabel orderGoldCoastSelectedItem;
		public UILabel orderRemovedTimeLabel;
		public UILabel endPointOrderName;
		public UILabel goldenOrderTimeLabel;
		public UILabel orderDailyCoastSelectedItemLabel;
		public UI2DSprite orderDailyCoastSelectedItemSprite;
		public GameObject orderCoastOnTableParent;
		public GameObject orderRemoveTimeOnTableParent;
		public GameObject orderRemovedItemPrefab;
		/// <summary>
		/// Speed-up price for the selected waiting slot. SelectItemCoroutine sets it,
		/// UI_Button_SpeedUp checks it against the balance, and Network_SpeedUpComplete deducts it
		/// and resets it to 0.
		/// </summary>
		public int ruby = 0;
		
		//data
		public List<OrderTableType> ordersTables;
		public List<OrdersTableTypeData> ordersTableTypesData;
		public GameObject[] ordersObjects;
		/// <summary>
		/// Indexed by the server's customer id. items_who_buys_sprites uses the same index, so both
		/// arrays need an entry for every customer id the server can send.
		/// </summary>
		private string[] itemWhoBuysSpriteNames = {"Hugo's Farm",
			"Leia's House",
			"Brog's Cave",
			"Stein's House",
			"Eva's Studio",
			"Post Office"
		};
		
		/// <summary>
		/// Slots whose shake tween is running. RotateItem skips these, and CompleteRotate takes a
		/// slot out when its tween ends.
		/// </summary>
		public List<int> rotatedItems;
		/// <summary>
		/// Scratch output of CalculateItemInTablePosition, kept in fields between calls.
		/// </summary>
		public int tableRow;
		public int tableColumn;
		/// <summary>
		/// The slot shown in the detail panel. Send, CheckLastCrop, RemoveItem and
		/// Network_SpeedUpComplete all act on it.
		/// </summary>
		public int selectedItem = 0;
		/// <summary>
		/// Slot that Network_NewItem looks up in the response by its server index.
		/// </summary>
		public int newIndex = 0;
		/// <summary>
		/// Captured from selectedItem by SendOrder. Network_UpdateItem uses it to find which slot
		/// to refill, so a later selection change cannot redirect the refill.
		/// </summary>
		public int sendIndex = 0;
		public bool ordersTableInstanced = false;
		
		//network
		List<int> exp;
		List<int> gold;
		List<int> id_customer;
		List<string> id_obj;
		List<bool> isDone;
		List<BGOrderTable.BGOrderTableItem> items;
		List<int> index;
		List<long> timeEnd;
		
		public Sprite[] items_who_buys_sprites;
		
		public bool newItem = false;
		
		//golden
		public string goldenUID;
		public DateTime goldenTimeEnd;
		public string goldenType;	
		public int goldenCount;	
		/// <summary>
		/// The golden time left, in whole seconds. For example, a server timeEnd of 90500 ms gives
		/// 90.
		/// </summary>
		public int goldenTimeToWait;
		
		/// <summary>
		/// The "gold" child of the golden slot's card. SendOrder and RemoveItem hide it and clear
		/// it.
		/// </summary>
		public GameObject goldenCard;

		
		//animation Buttons
		public string uiAnimationBlinkTargetID;
		/// <summary>
		/// Id of the running blink tween. A non-empty value means the blink is running, and Stop
		/// kills the tween by this id.
		/// </summary>
		public string uiAnimationHTID;


		// ui
		public bool inited { get; set; }
		public bool visible { get; set; }
		public bool resizable
        {
            get { return uiResizableByScreenSize; }
            set { uiResizableByScreenSize = value; }
        }

        /// <summary>
        /// Reads and writes the transform's name, which is the name of the GameObject.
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
		
		/// <summary>
		/// Returns the single instance kept by Singleton&lt;UIOrders&gt;.
		/// </summary>
		public static UIOrders get
		{
			get
			{
				return Singleton<UIOrders>.Instance;
			}
		}

		/// <summary>
		/// Runs only once, and only from level 4 up. It registers with UIHanlder, hides the panel,
		/// and creates ordersTableMaxCount empty slots marked removed, so responses arriving later
		/// have entries to overwrite. It then requests the table and binds the cards.
		/// </summary>
		public void UI_DoInit()
		{
			if (!this.inited && LevelHandler.get.Level >= 4)
			{
				UIHanlder.get.UI_Add(this);
				UI_DoHide();
				
				rotatedItems = new List<int>();
				ordersTables = new List<OrderTableType>();
				for (int i = 0; i < ordersTableMaxCount; i++)
				{
					OrderTableType orderTableType = new OrderTableType();
					orderTableType.removed = true;
					ordersTables.Add(orderTableType);
				}
				ordersObjects = new GameObject[ordersTableMaxCount];
				this.inited = true;
				Network_GetData();
				Init_Order_Cards();
				
			}
		}
		
		
		/// <summary>
		/// GameObject.Find returns only active objects, so the order cards must be active the first
		/// time this runs. The cards are deactivated straight after binding, and InstanceItem turns
		/// on the ones that hold live orders.
		/// </summary>
		public void Init_Order_Cards()
		{
			if (!cardsInited)
			{
				orderTableCards = new GameObject[ordersTableMaxCount];
				for (int i = 0; i < orderTableCards.Length; i++)
				{
					orderTableCards[i] = GameObject.Find("order_" + (i+1));
					orderTableCards[i].SetActive(false);
				}
				cardsInited = true;
				
			}
			
		}
		
		
		/// <summary>
		/// Re-binds the cards unconditionally, then shows the live slots again. It points
		/// goldenCard at the slot that is still golden, if any. UI_DoUpdateItems then restores the
		/// check marks, and CheckGoldenCard shows the golden badge.
		/// </summary>
		public void Init_Order_Cards_After_Damn_Neighbour()
		{
			orderTableCards = new GameObject[ordersTableMaxCount];
			for (int i = 0; i < orderTableCards.Length; i++)
			{
				orderTableCards[i] = GameObject.Find("order_" + (i+1));
				orderTableCards[i].SetActive(false);
			}
			
			for (int i = 0; i < this.ordersTables.Count; i++)
			{
				if (!ordersTables[i].removed)
				{
					orderTableCards[i].SetActive(true);
				}
				
				if (goldenUID.Equals(ordersTables[i].UID) && goldenTimeEnd.CompareTo(System.DateTime.Now) > 0)
				{
					
					goldenCard = orderTableCards[i].transform.FindChild("gold").gameObject;
					
				}
			}
			
			UI_DoUpdateItems();
			CheckGoldenCard();
		}
		
		
		
		public void UI_DoVisible()
		{
			// Below level 4 the board is never initialised; the cards are only bound and hidden.
			if (LevelHandler.get.Level < 4)
			{
				Init_Order_Cards();
			}
			else
			{
				// If the courier is standing with gold, opening the board is turned into a call to
				// the courier's state handler, and the panel stays closed.
				if (CharacterOrderCourierHandler.get.currentCharacterOrderCourier != null
					&& CharacterOrderCourierHandler.get.currentCharacterOrderCourier.characterState == TypesData.CHARACTER_COURIER_STATE_STAND_WITH_GOLD)
				{
					CharacterOrderCourierHandler.get.currentCharacterOrderCourier.Character_State_Handle();
				}
				else
				{
					UI_DoInit();
					if (!this.visible)
					{
						// The backdrop goes in first, so it sits behind the panel. UIHanlder then
						// closes every other UI before the panel grows in.
						this.UI_DarkBackground(true);
						UIHanlder.get.UI_Close_BesidesThis(this);
						UI_DoVisible_Animation();
						if (this.inited)
						{
							this.UI_DoUpdateItems();
						}
	
						this.visible = true;
						UIHanlder.get.UI_DoVisibled(this);
					}
					else
					{
						// UI_DoUpdate has an empty body, so opening an already visible board
						// changes nothing here.
						this.UI_DoUpdate();
					}
					
					// This starts the blink only while the courier stands. Even then it runs only
					// if SelectItem has set the blink target for a sellable order.
					if (CharacterOrderCourierHandler.get.currentCharacterOrderCourier != null
						&& CharacterOrderCourierHandler.get.currentCharacterOrderCourier.characterState == TypesData.CHARACTER_COURIER_STATE_STAND)
					{
						UI_AnimationBlinkSendButton_Start();
					}
				}		
			}
			
			
		}
		
		
		/// <summary>
		/// Builds the same empty slots as UI_DoInit, without registering with UIHanlder or hiding
		/// the panel. The cards are bound before the table request here.
		/// </summary>
		public void Init_NoUI()
		{
			
			rotatedItems = new List<int>();
			ordersTables = new List<OrderTableType>();
			for (int i = 0; i < ordersTableMaxCount; i++)
			{
				OrderTableType orderTableType = new OrderTableType();
				orderTableType.removed = true;
				ordersTables.Add(orderTableType);
			}
			ordersObjects = new GameObject[ordersTableMaxCount];
			this.inited = true;
			
			Init_Order_Cards();
			
			Network_GetData();
			UI_DoUpdateItems();
				
				
		}
		
		
		/// <summary>
		/// Acts only while visible. It removes the backdrop and collapses the panel to zero scale.
		/// It also stops the running tutorial step when that step waits for a tap on map target
		/// "5004".
		/// </summary>
		public void UI_DoHide()
		{
			if (this.visible)
			{
				UI_DarkBackground(false);
				string tweenAnimationId = UnityEngine.Random.Range(0, 10000).ToString();
				this.panel.transform.localScale = Vector3.zero;
				this.panel.SetActive(false);
				this.visible = false;
				UIHanlder.get.UI_Hided(this);
	
				if (TutorialHandler.get.currentTutorialData != null && 
					TutorialHandler.get.currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_TAP_ONMAP &&
					TutorialHandler.get.currentTutorialData.TargetID[ 0 ].Equals("5004") )
				{
					TutorialHandler.get.Tutorial_Stop();
				}
				
			}
		}
		public void UI_DoUpdate()
		{
		}
		public void UI_DoResizeByScreenSize()
		{
		}
		
		
		
		/// <summary>
		/// Grows the panel along a curved path through 1.15 to 0.8 scale in 0.45 s. The random id
		/// is handed to OnComplete, so DestroyAnimatedById kills the tweens carrying that id.
		/// </summary>
		public void UI_DoVisible_Animation()
		{
			string tweenAnimationId = UnityEngine.Random.Range(0, 10000).ToString();
			panel.SetActive(true);
			Vector3[] path = {
				new Vector3(1.15f, 1.15f, 1.15f),
				new Vector3(0.8f, 0.8f, 1),
			};
			HOTween.To(panel.transform,
					   0.45f,
					   new TweenParms().Prop("localScale", new PlugVector3Path(path, PathType.Curved))
					   .Id(tweenAnimationId)
					   .Ease(EaseType.EaseInOutCubic)
					   .OnComplete(DestroyAnimatedById,
								   tweenAnimationId)
					   );
		}
		
		public void UI_DoHide_Animation()
		{
			panel.SetActive(false);
			panel.transform.localScale = Vector3.zero;
		}
		
		/// <summary>
		/// Showing creates a sibling panel one depth below this panel. Inside it sits a
		/// screen-sized, stretched, tinted sprite with a BoxCollider sized to the screen. Hiding
		/// looks up that sibling by the same panel name and destroys it.
		/// </summary>
		private void UI_DarkBackground(bool doVisible)
		{
			Transform parentTransform = panel.transform.parent;
			if (doVisible)
			{
				GameObject gameObjectPanelDarkBackground = GOM.CreateObjectLocal(parentTransform.gameObject,
																		   Vector3.zero,
																		   Vector3.one,
																		   GameObjectHandler.get.uiDarkBackgroundPanelName);
				gameObjectPanelDarkBackground.layer = parentTransform.gameObject.layer;
				UIPanel uiPanelDarkBackground = gameObjectPanelDarkBackground.AddComponent<UIPanel>();
				// One depth lower makes the backdrop draw beneath the orders panel.
				uiPanelDarkBackground.depth = panel.GetComponent<UIPanel>().depth - 1;

				GameObject gameObjectSpriteDarkBackground = GOM.CreateObjectLocal(gameObjectPanelDarkBackground,
																			Vector3.zero,
																			Vector3.one,
																			GameObjectHandler.get.uiDarkBackgroundName);
				UI2DSprite ui2DSpriteDarkBackground = gameObjectSpriteDarkBackground.AddComponent<UI2DSprite>();
				ui2DSpriteDarkBackground.gameObject.layer = uiPanelDarkBackground.gameObject.layer;
				ui2DSpriteDarkBackground.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
				ui2DSpriteDarkBackground.color = UIHanlder.get.uiDarkBackgroundColor;
				ui2DSpriteDarkBackground.width = ResolutionManager.WidthForUI;
				ui2DSpriteDarkBackground.height =  ResolutionManager.HeightForUI;

				UIStretch uiStretchDarkBackground = gameObjectSpriteDarkBackground.AddComponent<UIStretch>();
				uiStretchDarkBackground.style = UIStretch.Style.Both;
				BoxCollider boxColliderDarkBackground = gameObjectSpriteDarkBackground.AddComponent<BoxCollider>();
				boxColliderDarkBackground.size = new Vector3(ResolutionManager.WidthForBoxCollider, ResolutionManager.HeightForBoxCollider, 3);				
			}
			else
			{
				GameObject go = parentTransform.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
				if (go != null)
				{
					Destroy(go);
				}
			}
		}
		
		
		
		//network
		public void Network_GetData()
		{
			// The four fetch methods send the same request and differ only in the callback that
			// consumes the response.
			BGClientHandler.get.GetOrderTable(Network_UpdateData);
		}
		
		public void Network_GetDataWithSendIndex()
		{
			BGClientHandler.get.GetOrderTable(Network_UpdateItem);
		}
		
		public void Network_GetDataWithRemovedIndex()
		{
			BGClientHandler.get.GetOrderTable(Network_UpdateRemovedItem);
		}
		
		public void Network_GetDataNewLevel()
		{
			BGClientHandler.get.GetOrderTable(Network_NewItem);
		}
		
		/// <summary>
		/// Finds the record whose server index equals sendIndex and copies it into list position
		/// sendIndex. It then replaces only that slot's prefab and refreshes the check marks.
		/// </summary>
		public void Network_UpdateItem(object networkResponseData)
		{
			BGOrderTable.BGOrderTableResponse network = networkResponseData as BGOrderTable.BGOrderTableResponse;
			int i = network.index.IndexOf(sendIndex);
			this.exp[this.sendIndex] = network.exp[i];
			this.gold[this.sendIndex] = network.gold[i];
			this.id_customer[this.sendIndex] = network.id_customer[i];
			this.id_obj[this.sendIndex] = network.id_obj[i];
			
			this.items[this.sendIndex] = network.item[i];
			this.timeEnd[this.sendIndex] = network.timeEnd[i];
			this.index[this.sendIndex] = network.index[i];
			string UID = network.userID;

			if (this.ordersObjects[this.sendIndex] != null)
			{
				Destroy(this.ordersObjects[this.sendIndex]);
			}
			
			InstanceItem(this.sendIndex, GetOrderTableType(this.sendIndex));
			UI_DoUpdateItems();
		}
		
		/// <summary>
		/// The record with the largest timeEnd is taken as the replacement for the removed order.
		/// Ties keep the first one. If no timeEnd is positive, record 0 is used. Example: timeEnd
		/// [0, 120000, 60000] picks record 1 and writes it into slot network.index[1].
		/// </summary>
		public void Network_UpdateRemovedItem(object networkResponseData)
		{
			BGOrderTable.BGOrderTableResponse network = networkResponseData as BGOrderTable.BGOrderTableResponse;

			long timeEndMax = 0;
			int indexMax = 0;
			for (int j = 0; j < network.timeEnd.Count; j++)
			{
				if (network.timeEnd[j] > timeEndMax)
				{
					timeEndMax = network.timeEnd[j];
					indexMax = j;
				}
			}
			
			
			int i = network.index[indexMax];
			this.exp[i] = network.exp[indexMax];
			this.gold[i] = network.gold[indexMax];
			this.id_customer[i] = network.id_customer[indexMax];
			this.id_obj[i] = network.id_obj[indexMax];
			
			this.items[i] = network.item[indexMax];
			this.timeEnd[i] = network.timeEnd[indexMax];
			this.index[i] = network.index[indexMax];
			string UID = network.userID;
			
			if (this.ordersObjects[i] != null)
			{
				Destroy(this.ordersObjects[i]);
			}
					
			InstanceItem(i, GetOrderTableType(i));
			UI_DoUpdateItems();
		}
		
		/// <summary>
		/// Appends the record whose server index equals newIndex. InstanceItem later reads
		/// timeEnd[newIndex] directly, so the new entry sits at that slot only when the lists held
		/// exactly newIndex entries before.
		/// </summary>
		public void Network_NewItem(object networkResponseData)
		{
			BGOrderTable.BGOrderTableResponse network = networkResponseData as BGOrderTable.BGOrderTableResponse;
			int i = network.index.IndexOf(newIndex);
			exp.Add(network.exp[i]);
			gold.Add(network.gold[i]);
			id_customer.Add(network.id_customer[i]);
			id_obj.Add(network.id_obj[i]);
			items.Add(network.item[i]);
			timeEnd.Add(network.timeEnd[i]);
			index.Add(network.index[i]);
			isDone.Add(network.isDone[i]);
			
			string UID = network.userID;
			
			
			// Only at level 6 exactly does a new order also load the golden data, start the golden
			// timer and rebuild the whole table.
			if (LevelHandler.get.Level == 6)
			{
				goldenUID = network.itemGold.id_obj; 
				goldenTimeEnd = DateTime.Now;
				goldenTimeEnd = goldenTimeEnd.AddMilliseconds(network.itemGold.timeEnd);
				goldenType = network.itemGold.id_type;
				goldenCount = network.itemGold.count;
				goldenTimeToWait = ((int)network.itemGold.timeEnd) / 1000;
			
				StartCoroutine(WaitToUpdateGoldenOrder());
				
				CreateOrdersTable();
			}
			else
			{
				InstanceItem(newIndex, GetOrderTableType(newIndex));	
			}
			
		}
		
		
		
		
		/// <summary>
		/// Full refresh of the lists. Golden data is loaded only from level 6 up. Below that,
		/// goldenUID is cleared, so the golden check in InstanceItem matches only an order whose
		/// id_obj is itself empty.
		/// </summary>
		public void Network_UpdateData(object networkResponseData)
		{
			
			BGOrderTable.BGOrderTableResponse network = networkResponseData as BGOrderTable.BGOrderTableResponse;
			newItem = true;
			exp = new List<int>();
			gold = new List<int>();
			id_customer = new List<int>();
			id_obj = new List<string>();
			items = new List<BGOrderTable.BGOrderTableItem>();
			this.index = new List<int>();
			timeEnd = new List<long>();
			isDone = new List<bool>();
			
			string UID = network.userID;
			
			if (LevelHandler.get.Level >= 6)
			{	
				goldenUID = network.itemGold.id_obj;
				goldenTimeEnd = DateTime.Now;
				goldenTimeEnd = goldenTimeEnd.AddMilliseconds(network.itemGold.timeEnd);
				
				goldenType = network.itemGold.id_type;
				goldenCount = network.itemGold.count;
				goldenTimeToWait = ((int)network.itemGold.timeEnd) / 1000;
				
			}
			else
			{
				goldenUID = string.Empty;
			}

			
			// This local counter hides the index field, which is why the lists below are written
			// through this. It counts the orders that are not done, and each count value is used
			// as the server index to look up.
			int index = 0;
			// Example: three records, none done, with server index [2, 0, 1]. Count 0 finds
			// position 1, count 1 finds position 2, and count 2 finds position 0, so list position
			// k ends up holding server index k.
			for (int i = 0; i < network.exp.Count; i++)
			{
				if (!network.isDone[i])
				{
					int position = network.index.IndexOf(index);

					this.exp.Insert(index, network.exp[position]);
					this.gold.Insert(index, network.gold[position]);
					this.id_customer.Insert(index, network.id_customer[position]);
					this.id_obj.Insert(index, network.id_obj[position]);
					this.items.Insert(index, network.item[position]);
					this.index.Insert(index, network.index[position]);
					this.timeEnd.Insert(index, network.timeEnd[position]);
					this.isDone.Insert(index, network.isDone[position]);
					index++;
				}
			}


			
			CreateOrdersTable();
			// When the golden time elapses, the coroutine calls Network_GetData, and that response
			// comes back here.
			StartCoroutine(WaitToUpdateGoldenOrder());
		
		}		
		
		
		
		/// <summary>
		/// Destroys every placed prefab and resets all slots to empty removed entries. It then
		/// places one item per list entry, treating list position as slot number. The list count
		/// must not exceed ordersTableMaxCount. Slot 0 is selected afterwards.
		/// </summary>
		private void CreateOrdersTable()
		{
			foreach(GameObject order in ordersObjects)
			{
				if(order != null)
				{
					Destroy(order);
				}
			}
			ordersTables = new List<OrderTableType>();
			for (int i = 0; i < ordersTableMaxCount; i++)
			{
				OrderTableType orderTableType = new OrderTableType();
				orderTableType.removed = true;
				ordersTables.Add(orderTableType);
			}
			ordersObjects = new GameObject[ordersTableMaxCount];
			
			for (int i = 0; i < this.exp.Count; i++)
			{
				InstanceItem(i, GetOrderTableType(i));
			}
			
			SelectItem(0);
			this.ordersTableInstanced = true;
			
		}
		
		/// <summary>
		/// A positive timeEnd means the slot is still waiting. It is stored as removed, given a
		/// countdown card, and its board card is hidden. Otherwise a live prefab is built. The
		/// golden prefab is used when the UID matches and goldenTimeEnd is still in the future;
		/// that prefab shows the bonus and doubles the gold and XP labels.
		/// </summary>
		private void InstanceItem(int i, OrderTableType ord)
		{
			if (timeEnd[i] > 0)
			{
				ord.removed = true;
				ordersTables[i] = ord;
				CreateRemoveItem(i);
				if (!UIRoadsideShop.get.isFriend)
				{
					orderTableCards[i].SetActive(false);
				}
				return;
			}
			
			
			GameObject ordObject = null;
			bool golden = false;
			if (goldenUID.Equals(ord.UID) && goldenTimeEnd.CompareTo(System.DateTime.Now) > 0)
			{
				golden = true;
				ordObject = Instantiate(this.orderItemGoldenPrefab);
			
				ordObject.transform.FindChild("order_item_label_gold_reward_count").GetComponent<UILabel>().text = goldenCount + string.Empty;
				
				UI2DSprite sprite = ordObject.transform.FindChild("order_item_sprite_reward").GetComponent<UI2DSprite>();
				if (goldenType.Equals("ruby"))
				{
					sprite.sprite2D = ObjectPoolHandler.get.GetSprite("preview_icon_coin_ruby");
				}
				else
				{
					sprite.sprite2D = ObjectPoolHandler.get.GetSprite(InventoryHandler.get.data.GetInventoryDataByID(goldenType).InventoryType[0].objectName);
				}
				
				sprite.material = GOM.MaterialBySpriteName(sprite.sprite2D);
				SpriteSize.SetMiddle(sprite, 80);
				
				// The card objects are touched only when not viewing a friend's board.
				if(!UIRoadsideShop.get.isFriend){goldenCard = orderTableCards[i].transform.FindChild("gold").gameObject; goldenCard.SetActive(true);}
				
			}
			else
			{
				ordObject = Instantiate(this.orderItemPrefab);
				if(!UIRoadsideShop.get.isFriend){orderTableCards[i].transform.FindChild("gold").gameObject.SetActive(false);}
			}
			
			ordObject.transform.parent = this.orderPanelTable.transform;
			ordObject.transform.localScale = this.orderPanelTable.transform.localScale;
			// Slots are 350 apart horizontally and 375 apart vertically. Example: slot 4 is row 1,
			// column 1, which places it at (350, -375).
			ordObject.transform.localPosition = CalculateItemInTablePosition(new Vector3(350, -375, 0), i);
						
			// The button's second param entry is set to call SelectItem with this slot number.
			ordObject.GetComponent<ButtonsHandler>().param[1].target_object = gameObject;
			ordObject.GetComponent<ButtonsHandler>().param[1].nameCallMethod = "SelectItem";	// Pass to select method
			ordObject.GetComponent<ButtonsHandler>().param[1].valueCallMethod = i;	// Pass param
			
			// Example: itemCoastGold 40 on the golden order shows "80". The stored order keeps the
			// undoubled 40.
			ordObject.transform.FindChild("order_item_label_gold").GetComponent<UILabel>().text = string.Empty + ord.itemCoastGold * (golden ? 2 : 1);  
			ordObject.transform.FindChild("order_item_label_xp").GetComponent<UILabel>().text = string.Empty + ord.itemAddXp * (golden ? 2 : 1);
			
			if(!UIRoadsideShop.get.isFriend){orderTableCards[i].SetActive(true);}

			
			if (ord.checkSell)
			{
				ordObject.transform.FindChild("order_item_sprite_check").gameObject.SetActive(true);
				if(!UIRoadsideShop.get.isFriend){orderTableCards[i].transform.FindChild("check_sprite").gameObject.SetActive(true);}
			}
			
			// removed false marks the slot as live. SelectItemCoroutine, Send and
			// UI_DoUpdateItemsCoroutine show or act on the order only when this is false.
			ord.removed = false;
			ord.isGolden = golden;

			ordersTables[i] = ord;
			ord = null;
			ordersObjects[i] = ordObject;
		}
		
		private void GenerateItems()
		{
		}
		
		
		
		
		/// <summary>
		/// Maps a slot to a 3x3 grid and scales the step vector by column and row. Example: j = 7
		/// with step (230, -200) gives row 2, column 1, which is (230, -400).
		/// </summary>
		private Vector3 CalculateItemInTablePosition(Vector3 position, int i)
		{
			if (i >= 0 && i <= 2)
			{
				tableRow = 0;
				tableColumn = i;
			}
			else
			if (i >= 3 && i <= 5)
			{
				tableRow = 1;
				tableColumn = i - 3;
			}
			else
			if (i >= 6 && i <= 8)
			{
				tableRow = 2;
				tableColumn = i - 6;
			}
			position = new Vector3(position.x * tableColumn, position.y * tableRow, 0);
			return position;
		}
		
		
		/// <summary>
		/// A coroutine runs up to its first yield inside StartCoroutine, so all of the panel work
		/// below finishes before this call returns.
		/// </summary>
		private void SelectItem(int i)
		{
			StartCoroutine(SelectItemCoroutine(i));
		}
		
		/// <summary>
		/// A live slot rebuilds the needed-items table. A waiting slot shows the countdown and the
		/// speed-up price instead.
		/// </summary>
		private IEnumerator SelectItemCoroutine(int i)
		{
			this.selectedItem = i;
			if (!ordersTables[i].removed)
			{
				speedUpButton.SetActive(false);
				waitLabel.SetActive(false);
				orderCoastOnTableParent.SetActive(true);
				orderRemoveTimeOnTableParent.SetActive(false);
				
				foreach (Transform trs in orderPanelSecondTable.transform)
				{
					Destroy (trs.gameObject);
				}
				orderPanelOrderBackground.sprite2D = ordersTables[selectedItem].itemWhoBuySprite;
				OrderTableType ord = ordersTables[selectedItem];
				
				for (int j = 0; j <= ord.itemId.Count - 1; j++)
				{
					GameObject orderItem = Instantiate(this.orderItemSecondPrefab);
					orderItem.transform.parent = this.orderPanelSecondTable.transform;
					orderItem.transform.localScale = this.orderPanelSecondTable.transform.localScale;
					orderItem.transform.localPosition = CalculateItemInTablePosition(new Vector3(230, -200, 0), j);
					
					UI2DSprite sprite = orderItem.transform.FindChild("order_second_item_sprite_need").GetComponent<UI2DSprite>();
					sprite.sprite2D = ObjectPoolHandler.get.GetSprite(InventoryHandler.get.data.GetInventoryDataByID(ord.itemId[j]).InventoryType[0].objectName);
					sprite.material = GOM.MaterialBySpriteName(sprite.sprite2D);
					sprite.MakePixelPerfect();
					// Each needed-item sprite is scaled so its longer side is 150. Example: a
					// 300x200 sprite becomes 150x100.
					int middleSize = 150;
					if (sprite.width > sprite.height)
					{
						float sizeX = ((float)sprite.height / (float)sprite.width) * (float)middleSize;
						sprite.height = (int)sizeX;
						sprite.width = middleSize;
					}
					else
					{
						float sizeX = ((float)sprite.width / (float)sprite.height) * (float)middleSize;
						sprite.width = (int)sizeX;
						sprite.height = middleSize;
					}
					
					orderItem.transform.FindChild("order_second_item_label_has_count").GetComponent<UILabel>().text = InventoryHandler.get.data.GetInventoryDataByID(ord.itemId[j]).Count.ToString();
					orderItem.transform.FindChild("order_second_item_label_need_count").GetComponent<UILabel>().text = "/" + ord.itemNeedCount[j].ToString();  
					
					Color color = new Color();
					// An owned count at or above the need colours the count olive and shows a
					// check. Anything less colours it red.
					if (InventoryHandler.get.data.GetInventoryDataByID(ord.itemId[j]).Count >= ord.itemNeedCount[j])
					{
						color = new Color((float)191.0f/255.0f, (float)192.0f/255.0f, (float)112.0f/255.0f);
						orderItem.transform.FindChild("order_second_item_sprite_check").gameObject.SetActive(true);
					}
					else
					{
						color = Color.red;
					}
						
					orderItem.transform.FindChild("order_second_item_label_has_count").GetComponent<UILabel>().color = color;
					string _id = ord.itemId[j];
					InventoryData _itd = InventoryHandler.get.data.GetInventoryDataByID(_id);
					UIOrdersSecondItem ui_oreders_item = orderItem.transform.GetOrAddComponent<UIOrdersSecondItem>();
					ui_oreders_item.inventory_data = _itd;
					ui_oreders_item.item_object = orderItem;
				}
				this.orderXpCoastSelectedItem.text = ord.itemAddXp.ToString();
				this.orderGoldCoastSelectedItem.text = ord.itemCoastGold.ToString();

				this.endPointOrderName.text = ord.itemWhoBuys;
				
				//label color dailyOrder
				if (ord.isGolden)
				{
					// The golden order overrides the customer name. It shows the extra reward and
					// doubles the XP and gold shown.
					endPointOrderName.text = "Daily Golden Order";
					Color endPointColor = new Color((float)248.0f/255.0f, (float)220.0f/255.0f, (float)52.0f/255.0f);
					endPointOrderName.color = endPointColor;	
					
					orderXpCoastSelectedItem.color = new Color(1, 1, 1);
					orderGoldCoastSelectedItem.color = new Color(1, 1, 1);
					
					orderDailyCoastSelectedItemLabel.text = goldenCount.ToString();
					if (goldenType.Equals("ruby"))
					{
						orderDailyCoastSelectedItemSprite.sprite2D = ObjectPoolHandler.get.GetSprite("preview_icon_coin_ruby");
					}
					else
					{
						orderDailyCoastSelectedItemSprite.sprite2D = ObjectPoolHandler.get.GetSprite(InventoryHandler.get.data.GetInventoryDataByID(goldenType).InventoryType[0].objectName);
					}
					orderDailyCoastSelectedItemSprite.material = GOM.MaterialBySpriteName(orderDailyCoastSelectedItemSprite.sprite2D);
					SpriteSize.SetMiddle(orderDailyCoastSelectedItemSprite, 100);
					orderDailyCoastSelectedItemSprite.gameObject.SetActive(true);
					orderDailyCoastSelectedItemLabel.gameObject.SetActive(true);
					
					this.orderXpCoastSelectedItem.text = (ord.itemAddXp * 2).ToString();
					this.orderGoldCoastSelectedItem.text = (ord.itemCoastGold * 2).ToString();
					
				}
				else
				{
					endPointOrderName.color = new Color(1, 1, 1);
					orderDailyCoastSelectedItemSprite.gameObject.SetActive(false);
					orderDailyCoastSelectedItemLabel.gameObject.SetActive(false);
					orderXpCoastSelectedItem.color = new Color((float)228.0f/255.0f, (float)229.0f/255.0f, (float)174.0f/255.0f);
					orderGoldCoastSelectedItem.color = new Color((float)228.0f/255.0f, (float)229.0f/255.0f, (float)174.0f/255.0f);
				}
				
				// For a sellable order the blink target is set and any old blink is stopped. The
				// blink restarts only while the courier is standing.
				if (ord.checkSell)
				{
					UI_AnimationBlinkSendButton_Stop();
					UI_AnimationBlinkSendButton_Add();
					if (CharacterOrderCourierHandler.get.currentCharacterOrderCourier != null 
						&& CharacterOrderCourierHandler.get.currentCharacterOrderCourier.characterState == TypesData.CHARACTER_COURIER_STATE_STAND)
					{
						UI_AnimationBlinkSendButton_Start();
					}
					
				}
				else if (!ord.checkSell)
				{
					UI_AnimationBlinkSendButton_Stop();
				}
			}
			else
			{
				orderCoastOnTableParent.SetActive(false);
				orderRemoveTimeOnTableParent.SetActive(true);
				waitLabel.SetActive(true);
				
				speedUpButton.SetActive(true);
				// The speed-up button is pointed at this slot, and UI_Button_SpeedUp receives that
				// slot number.
				speedUpButton.GetComponent<ButtonsHandler>().param[1].valueCallMethod = i;	// Pass order card number
				UILabel speedUpCost = GOM.FindInChild<UILabel>(speedUpButton, "ui_progress_bar_object_speed_up_ruby_label");
				// The price uses the timeEnd stored when the slot was built, in minutes, not the
				// time left on the countdown.
				int span = (int)this.ordersTables[i].timeEnd / 60000;
				
				// ruby = floor(minutes^0.37594), with a minimum of 1. Example: 120 minutes gives
				// about 6.05, so 6. 10 minutes gives about 2.38, so 2. 0 minutes gives 0, which is
				// raised to 1.
				this.ruby = (int)Math.Pow(span, 0.37593984962406013);
				if (this.ruby < 1) {
					this.ruby = 1;
				}
				
				speedUpCost.text = string.Empty + this.ruby;
				
				foreach (Transform trs in orderPanelSecondTable.transform)
				{
					Destroy (trs.gameObject);
				}
				
				UI_AnimationBlinkSendButton_Stop();
			}
			yield return null;
		}
		
		
		
		/// <summary>
		/// Shakes a slot's prefab for 1.5 s: it bobs 10 units down and up and swings 45 degrees
		/// each way. rotatedItems keeps a second shake from starting on the same slot until the
		/// position tween completes.
		/// </summary>
		private void RotateItem(int i)
		{
			if (!rotatedItems.Contains(i))
			{
				rotatedItems.Add(i);
				Transform tr = ordersObjects[i].transform;
				
				Vector3[] path1 = {
					tr.localPosition + new Vector3(0, -10, 0),
					tr.localPosition + new Vector3(0, 0, 0),
					tr.localPosition + new Vector3(0, 10, 0),
					tr.localPosition + new Vector3(0, 0, 0),
				};
				
				
				Vector3[] path = {
					new Vector3(0f, 0f, -45),
					new Vector3(0f, 0f, 0f),
					new Vector3(0f, 0f, 45),
					new Vector3(0f, 0f, 0f),
				};
				
				HOTween.To(tr,
						   1.5f,
						   new TweenParms().Prop("localPosition", new PlugVector3Path(path1, PathType.Curved)).OnComplete(CompleteRotate, i)
						   );
				HOTween.To(tr,
						   1.5f,
						   new TweenParms().Prop("localEulerAngles", new PlugVector3Path(path, PathType.Curved))
						   );
			}
		}
		
		/// <summary>
		/// The slot number arrives as the first OnComplete parameter.
		/// </summary>
		private void CompleteRotate(TweenEvent e)
		{
			if (e.parms != null && ((object[])e.parms).Length > 0)
			{
				int i = (int)((object[])e.parms)[0];
				rotatedItems.Remove(i);
			}
		}
		
		
		
		/// <summary>
		/// The first OnComplete parameter is the tween id. Every tween carrying that id is killed.
		/// </summary>
		private void DestroyAnimatedById(TweenEvent e)
		{
			if (e.parms != null)
			{
				string tweenByIdString = ((object[])e.parms)[0].ToString();
				if (tweenByIdString != null)
				{
					foreach (Tweener animTweener in HOTween.GetTweensById(tweenByIdString, false))
					{
						animTweener.Kill();
					}
				}
			}
		}
		
		
		/// <summary>
		/// Sending needs a courier in the standing state and a live selected slot. A slot that
		/// canBuy goes through the last-crop check. Otherwise the missing items are collected and
		/// the not-enough dialog is shown, with SendOrder as the callback that continues.
		/// </summary>
		public void Send()
		{
			if (CharacterOrderCourierHandler.get.currentCharacterOrderCourier != null)
			{
				if (CharacterOrderCourierHandler.get.currentCharacterOrderCourier.characterState == TypesData.CHARACTER_COURIER_STATE_STAND)
				{
					if (!ordersTables[selectedItem].removed)
					{	
						if(ordersTables[selectedItem].canBuy)
						{
							CheckLastCrop();
						}
						else
						{	
							List<InventoryTypeData> inventoryNotEnoughTypeData = new List<InventoryTypeData>();
							
							for (int i = 0; i < ordersTables[selectedItem].itemId.Count; i++)
							{
							
								if (!InventoryHandler.get.data.RemoveInventoryCheck(ordersTables[selectedItem].itemId[i],
																					(ordersTables[selectedItem].itemNeedCount[i])))
								{
									InventoryTypeData inventoryTypeData = new InventoryTypeData();
									inventoryTypeData.ID = ordersTables[selectedItem].itemId[i];
									// Count here is the full amount the order needs, not the
									// shortfall.
									inventoryTypeData.Count = ordersTables[selectedItem].itemNeedCount[i];
									inventoryNotEnoughTypeData.Add(inventoryTypeData);									
								}
							}
							UINotEnoughInventory.get.UI_DoVisible_ByData(inventoryNotEnoughTypeData, SendOrder, null);
							
						}
					}
					else
					{
						UIPopupMessage.get.UI_DoVisible("Item removed!");
					}
				}
				else
				{
					UIPopupMessage.get.UI_DoVisible("Wait till your dinosaur come back");
				}
			}
			else
			{
				UIPopupMessage.get.UI_DoVisible("Wait till your dinosaur come back");
			}
			
		}
		
		
		/// <summary>
		/// Locks the target slot into sendIndex before the request, so Network_UpdateItem refills
		/// that slot. The courier receives the order, and the blink target is cleared so the button
		/// stops blinking.
		/// </summary>
		public void SendOrder(InventoryData inventoryData)
		{
			sendIndex = selectedItem;
			if (ordersTables[sendIndex].isGolden)
			{
				goldenCard.SetActive(false);
				goldenCard = null;
			}
			CharacterOrderCourierHandler.get.currentCharacterOrderCourier.DoYes(ordersTables[sendIndex]);
			Network_GetDataWithSendIndex();
			
			if(TutorialHandler.get.currentTutorialData != null &&
				TutorialHandler.get.currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_SEND_ORDER)
			{
				TutorialHandler.get.Tutorial_Stop();
			}
			
			UI_AnimationBlinkSendButton_Remove();
			UI_AnimationBlinkSendButton_Stop();
			
			UI_DoUpdateItems();
		}
		
		
		/// <summary>
		/// Collects every required item that IsLastCrop reports for the needed amount. If there are
		/// any, UINotEnough asks for confirmation and continues with SendOrder. Otherwise the order
		/// is sent at once.
		/// </summary>
		public void CheckLastCrop()
		{
			List<string> cropIDs = new List<string>();
			bool lastCrop = false;
			for (int i = 0; i < ordersTables[selectedItem].itemId.Count; i++)
			{
							
				if (InventoryHandler.get.data.IsLastCrop(ordersTables[selectedItem].itemId[i],
																	(ordersTables[selectedItem].itemNeedCount[i])))
				{
					cropIDs.Add(ordersTables[selectedItem].itemId[i]);
					lastCrop = true;
				}
			}
			
			if (lastCrop)
			{
				UINotEnough.get.LastCrop(cropIDs, SendOrder, null);
			}
			else
			{
				SendOrder(null);
			}
		}
		
		
		//Remove Item
		private void RemoveItem()
		{
			int selected = selectedItem;
			if (!ordersTables[selected].removed)
			{
				if (ordersTables[selected].isGolden)
				{
					goldenCard.SetActive(false);
					goldenCard = null;
				}
				ordersTables[selected].removed = true;
				
				HOTween.To(ordersObjects[selected].transform,
				0.5f,
				new TweenParms().Prop("localPosition", new Vector3(ordersObjects[selected].transform.localPosition.x, -1000, 0)).Ease(EaseType.EaseInSine).OnComplete(ReplaceOrderItem, selected));
			}
		}
		
		private void ReplaceOrderItem(TweenEvent e)
		{
			// -1000 stands for "no slot in the tween parameters". When it stays, nothing is
			// destroyed or sent.
			int itemIndexToChange = -1000;
			if (e.parms != null && ((object[])e.parms)[0] != null)
			{
				itemIndexToChange = (int)((object[])e.parms)[0];
			}
			
			if (itemIndexToChange != -1000)
			{
				if (ordersObjects[itemIndexToChange] != null)
				{
					Destroy(ordersObjects[itemIndexToChange]);
				}
				if(!UIRoadsideShop.get.isFriend){orderTableCards[itemIndexToChange].SetActive(false);}
			
				// Tells the server to remove the order by its id_obj, then fetches the table so
				// Network_UpdateRemovedItem can fill the slot.
				BGClientHandler.get.OrderTableRemove(id_obj[itemIndexToChange], Network_RemoveComplete);
				Network_GetDataWithRemovedIndex();
			}
			
			
		}
		
		public void Network_DoneComplete(object networkResponseData)
		{
			
			BGCommand.BGCommandResponse network = networkResponseData as BGCommand.BGCommandResponse;
			
			// On success the completed order is logged and counts toward the sent-orders
			// achievement. On failure the connection-lost UI is shown.
			if (network.isDone)
			{	
				BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_INTERACTION",  "EVENT_INTERACTION_ORDER_DONE_STRING", LevelHandler.get.Level.ToString());
				OrdersUpdateSent();
			}
			else
			{
				UIConnectionLost.get.UI_DoVisible();
			}
		}
		
		public void Network_RemoveComplete(object networkResponseData)
		{
			
			BGCommand.BGCommandResponse network = networkResponseData as BGCommand.BGCommandResponse;
			
			// Only a successful removal is logged. A failure shows nothing.
			if (network.isDone)
			{	
				BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_INTERACTION",  "EVENT_INTERACTION_ORDER_REMOVE_STRING", LevelHandler.get.Level.ToString());
			}
		}
		
		public void Network_SpeedUpComplete(object networkResponseData)
		{
			BGCommand.BGCommandResponse network = networkResponseData as BGCommand.BGCommandResponse;
			if ( network.isDone )
			{
				// The elapsed share for analytics comes from a TimeAction of timeEnd seconds. It
				// starts at now, minus as many minutes as the player's level, plus those seconds.
				int seconds = ( int ) this.ordersTables[this.selectedItem].timeEnd / 1000;
				DateTime startTime = DateTime.Now;
				startTime = startTime.AddMinutes(-LevelHandler.get.Level);
				startTime =  startTime.AddSeconds(seconds);
				TimeAction timeActionSpeedUp = new TimeAction("BUILD", seconds, startTime, string.Empty);
				int percentSpeedUpOrder = (int) (100.0f - timeActionSpeedUp.PercentageComplete);

				BGUnityAnalytics.Instance.SubmitEvent( "CATEGORY_CONSUME_RUBY", "EVENT_SPEEDUP_ORDER_STRING" , GameLogic.get.FloatToPercentRange(percentSpeedUpOrder), "PARAMETER_LEVEL_STRING", LevelHandler.get.Level.ToString() );

				// The "Purchase" key turns the first speed-up after a purchase into a first-buy
				// event, and the key is deleted so this fires once.
				if ( PlayerPrefs.HasKey( "Purchase" ) )
				{
					BGUnityAnalytics.Instance.SubmitFirstBuyEvent( "CATEGORY_IAB", "EVENT_IAB_FIRST_BUY_AFTER_PURCHASE", "EVENT_SPEEDUP_ORDER_STRING" );
					PlayerPrefs.DeleteKey( "Purchase" );
				}

				// The price is deducted only after the server confirms. The slot is then rebuilt
				// at once as a live order.
				ResourceHandler.get.data.RemoveRuby( this.ruby );
				this.ruby = 0;
				CreateRemovedItem(this.selectedItem);
			}
		}
		
		
		
		
		/// <summary>
		/// Places the waiting card 350 apart across and down and wires it to SelectItem for this
		/// slot. It stores the card in ordersObjects so later rebuilds destroy it, and starts the
		/// countdown.
		/// </summary>
		private void CreateRemoveItem(int i)
		{	
			GameObject ordObject = Instantiate(orderRemovedItemPrefab);
					
			ordObject.transform.parent = this.orderPanelTable.transform;
			ordObject.transform.localScale = this.orderPanelTable.transform.localScale;
			ordObject.transform.localPosition = CalculateItemInTablePosition(new Vector3(350, -350, 0), i);
						
			ordObject.GetComponent<ButtonsHandler>().param[1].target_object = gameObject;
			ordObject.GetComponent<ButtonsHandler>().param[1].nameCallMethod = "SelectItem";	// Pass to select method
			ordObject.GetComponent<ButtonsHandler>().param[1].valueCallMethod = i;	// Pass param
			
			ordersObjects[i] = ordObject;
		
			StartCoroutine(CoroutineWaitCreate(i));
			if (selectedItem == i)
			{
				SelectItem(i);
			}
			
		}
		
		/// <summary>
		/// The countdown length is timeEnd converted from milliseconds to seconds. It polls every
		/// 0.25 s and updates the label only while this slot is selected. When the TimeAction
		/// reports completion, the slot is rebuilt live.
		/// </summary>
		private IEnumerator CoroutineWaitCreate(int i)
		{
			int span = (int)(ordersTables[i].timeEnd / 1000L);
			
			TimeAction activity = new TimeAction("BUILD", span, DateTime.Now, string.Empty);
			
			while (activity.PercentageComplete < 1.0f)
			{
				
				if (selectedItem == i)
				{
					orderRemovedTimeLabel.text = TimeActionHandler.get.TimeToString(activity.RemainingTime);
				}
				
				yield return new WaitForSeconds(0.25f);	
			}
			
			CreateRemovedItem(i);
		}
		
		/// <summary>
		/// Below level 6 this ends at once. Otherwise it waits goldenTimeToWait seconds, polling
		/// every 0.25 s, and then requests a full refresh, which starts this timer again.
		/// </summary>
		private IEnumerator WaitToUpdateGoldenOrder()
		{
			if (LevelHandler.get.Level < 6)
			{
				yield return null;
			}
			else
			{
				TimeAction activity = new TimeAction("BUILD", goldenTimeToWait, DateTime.Now, string.Empty);
				while (activity.PercentageComplete < 1.0f)
				{
					yield return new WaitForSeconds(0.25f);
				}
				Network_GetData();
			}
		}
		
		
		
		
		/// <summary>
		/// Setting timeEnd to 0 makes InstanceItem take the live branch for this slot.
		/// </summary>
		private void CreateRemovedItem(int i)
		{
			if (ordersObjects[i] != null)
			{
				Destroy(ordersObjects[i]);
			}
			timeEnd[i] = 0;
			InstanceItem(i, GetOrderTableType(i));
			
			if (selectedItem == i)
			{
				SelectItem(i);
			}
		}
		
		
		/// <summary>
		/// The slot number is turned into a list position through index.IndexOf, so the slot must
		/// be present in index. itemNumber receives that list position.
		/// </summary>
		private OrderTableType GetOrderTableType(int i)
		{
			int itemsCountGen = 0;
			i = index.IndexOf(i);
			OrderTableType ord = new OrderTableType();
			ord.itemId = new List<string>();
			ord.itemNeedCount = new List<int>();
			ord.itemState = true;
			ord.itemNumber = i;
			// checkSell and canBuy start true and become false when any required item is short.
			// Entries with an empty type id are skipped.
			ord.checkSell = true;
			ord.canBuy = true;
			ord.UID = id_obj[i];
			ord.itemWhoBuys = itemWhoBuysSpriteNames[id_customer[i]];
			ord.itemWhoBuySprite = items_who_buys_sprites[id_customer[i]];			
			ord.itemAddXp = exp[i];
			ord.itemCoastGold = gold[i];
			ord.removed = false;
			ord.isDone = isDone[i];
			ord.timeEnd = timeEnd[i];
			
			for (int j = 0; j < items[i].id_type.Count; j++)
			{
				if (!string.IsNullOrEmpty(items[i].id_type[j]))
				{
					InventoryData idd = InventoryHandler.get.data.GetInventoryDataByID(items[i].id_type[j]);
					
					ord.itemId.Add(idd.ID);
					ord.itemNeedCount.Add(items[i].count[j]);
					itemsCountGen++;
					
					if (idd.Count < items[i].count[j])
					{
						ord.checkSell = false;
						ord.canBuy = false;
					}
				}
			}
			ord.itemsCountGen = itemsCountGen;
			
			return ord;
		}
		
		
		
		public void UI_DoUpdateItems()
		{
			// Like SelectItem, the coroutine does all of its work inside this call, up to its
			// first yield.
			StartCoroutine(UI_DoUpdateItemsCoroutine());
		}
		
		private IEnumerator UI_DoUpdateItemsCoroutine()
		{
			
			// Skipped on a friend's board and before initialisation. Each live slot's sell flags
			// are recomputed from the current inventory, its check marks are set, and the selected
			// slot is reselected.
			if (!UIRoadsideShop.get.isFriend && inited)
			{
				for (int i = 0; i < ordersTables.Count; i++)
				{
					if (!ordersTables[i].removed)
					{
						OrderTableType ord =  ordersTables[i];
						
						ord.itemState = true;
						bool checkSell = true;
						ord.checkSell = true;
						ord.canBuy = true;
						for (int j = 0; j < ord.itemNeedCount.Count; j++)
						{
							if(InventoryHandler.get.data.GetInventoryDataByID(ord.itemId[j]).Count < ord.itemNeedCount[j])
							{
								
								ord.checkSell = false;
								ord.canBuy = false;
							}
							
						}
						
						if (ord.checkSell)
						{
							ordersObjects[i].transform.FindChild("order_item_sprite_check").gameObject.SetActive(true);
							orderTableCards[i].transform.FindChild("check_sprite").gameObject.SetActive(true);
						}
						else
						{
							ordersObjects[i].transform.FindChild("order_item_sprite_check").gameObject.SetActive(false);
							orderTableCards[i].transform.FindChild("check_sprite").gameObject.SetActive(false);
						}

						ord.removed = false;

						ordersTables[i] = ord;
						ord = null;
					}
				}
				
				SelectItem(this.selectedItem);
				yield return null;
			}
			
		}
		
    
		//speed up
		public void UI_Button_SpeedUp( int i )
		{
			// Sends the speed-up command only if the current price is affordable. It uses the
			// slot's UID, and Network_SpeedUpComplete handles the reply.
			if (ResourceHandler.get.data.RubyCheckPrice(this.ruby))
			{
				BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, 10120004, this.ordersTables[i].UID, string.Empty, string.Empty, 0, 0);
				BGClientHandler.get.SendCommand(Network_SpeedUpComplete);
			}
		}
		
		
		private void OrdersUpdateAdd()
		{
		}
		
		private void OrdersUpdateRemove()
		{
		}
		
		
		private void OrdersUpdateSent()
		{
			// Each sent order counts as one step of the sent-orders achievement.
			AchievementHandler.get.Orders(AchievementHandler.get.achievActionTypeOrdersSent, 1);
		
		}
		
		
		
		
		
		
		//Character courier Events
		public void CharacterOrderCourierMoveToComplete()
		{
		}
		
		
		
		
		public void CharacterOrderCourierMoveOut()
		{
			
		}
		
		public void Network_OrderTableCollect_Complete(object responseNetworkData)
		{
			
		}
		
		public void UI_AnimationBlinkSendButton_Start()
		{
			// The blink starts only when a target is set, no blink is already running, and the
			// tables exist.
			if (string.IsNullOrEmpty(uiAnimationBlinkTargetID))
			{
				return;
			}
			
			if (!string.IsNullOrEmpty(uiAnimationHTID))
			{
			
				 return;
			}
			
			if (this.ordersTables == null)
			{
				return;
			}
			
			// The random id is stored so Stop can kill this endless tween. The tween grows the
			// send button from 1 to 1.15 over 0.5 s and back.
			uiAnimationHTID = GOM.RandomString();
			Vector3[] path = {
				new Vector3(1.0f, 1f, 1f),
				new Vector3(1.15f, 1.15f, 1.15f),
			};
			HOTween.To(ui_send_button.transform,
				   0.5f,
				   new TweenParms().Prop("localScale", new PlugVector3Path(path, PathType.Curved))
				   .Id(uiAnimationHTID)
				   .Loops(-1, LoopType.YoyoInverse)
				   ); 
			
		}
		
		public void UI_AnimationBlinkSendButton_Stop()
		{
			if (!string.IsNullOrEmpty(uiAnimationHTID))
			{
			
				// After the tween is killed the scale is reset to 1, because the tween can stop
				// between its two scales.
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
		
		public void CheckGoldenCard()
		{
			if (goldenCard != null)
			{
				goldenCard.SetActive(true);
			}
		}
		
		/// <summary>
		/// Looks at orders that cannot be sold yet. For each short item, every time action
		/// producing that item counts as one unit. Example: need 5, have 3 and two producing
		/// actions qualifies. The longest-remaining qualifying action is kept within each order,
		/// and the shortest across orders is kept in timeAction.
		/// </summary>
		public void NotificationOrders()
		{
			OrderTableType orderTableType = null;
			TimeAction timeAction = null;
			
			Dictionary<string, TimeActionData> timeActionsCache = TimeActionHandler.get.timeActionsCache;
			foreach (OrderTableType forderTableType in this.ordersTables)
			{
				if (!forderTableType.checkSell)
				{
					if (forderTableType.itemId == null) continue;
					
					TimeActionData timeActionData = null;
					for (int i = 0; i < forderTableType.itemId.Count; i++)
					{
						string itemId = forderTableType.itemId[i];
						int count = forderTableType.itemNeedCount[i];
						
						int currentCount = InventoryHandler.get.inventoryDataManager.InventoriesTypeData[itemId].Count;
						if(currentCount >= count)
							continue;
						
						int countInBuildings = timeActionsCache.Values.Where(ta => ta.inventoryData != null && ta.inventoryData.ID == itemId).ToArray().Length;
						
						if(countInBuildings + currentCount >= count)
						{
							TimeActionData currentItemTimeActionData = timeActionsCache.Values.Where(ta => ta.inventoryData != null && ta.inventoryData.ID == itemId).OrderByDescending(ta => ta.timeAction.RemainingTime.TotalSeconds).First();
							if(timeActionData == null || currentItemTimeActionData.timeAction.RemainingTime.TotalSeconds > timeActionData.timeAction.RemainingTime.TotalSeconds)
							{
								orderTableType = forderTableType;
								timeActionData = currentItemTimeActionData;
							}
						}
					}
					
					if(timeActionData == null) continue;
					
					if(timeAction == null || timeActionData.timeAction.RemainingTime.TotalSeconds < timeAction.RemainingTime.TotalSeconds)
					{
						timeAction = timeActionData.timeAction;
					}
				}
				
				// The post sits inside the loop, so it runs for every order visited after the
				// first match, each time with the best timeAction found so far.
				if(orderTableType != null && timeAction != null)
				{
					BGNotificationPooler.get.AddNotification(BGNotificationPooler.NotificationEvent.ORDERS_COMPLETED, timeAction);
				}
			}
		}
}
