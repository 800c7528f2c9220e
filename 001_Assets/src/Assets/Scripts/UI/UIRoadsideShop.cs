/*
 * Runs the roadside shop window, either for the player's own shop or for a friend's shop, chosen
 * by isFriend. Opening the window requests the market state (or uses cached friendData), and
 * Network_UpdateData turns each slot into a RoadSideTypeData entry in itemsData, which
 * UI_Window_Items_Create lays out as one prefab per entry. Taps come back as an itemsData index
 * through UI_Item_Select, which buys, lists, edits, collects or adds a slot and sends server
 * commands. Replies are matched back to their slot through the uids dictionary. itemsData and
 * itemObjects share indexes, so a change is either rebuilt with UI_DoUpdateItems or applied in
 * place to the matching object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class UIRoadsideShop : MonoBehaviour, IUIProvider {
	public GameObject roadsideShopGlowObject;
	public GameObject panel;
	public bool uiResizableByScreenSize;
	public GameObject itemsParent;
	public List<GameObject> itemObjects;
	public GameObject popUpWindow;
	/// <summary>
	/// Set from the response's marketSize; Network_UpdateData builds exactly this many sale slots
	/// before any trailing tiles.
	/// </summary>
	public int roadSideShopSlotCount;
	/// <summary>
	/// One entry per tile, in display order; an entry's index is also its index in itemObjects and
	/// the value passed to UI_Item_Select.
	/// </summary>
	public List<RoadSideTypeData> itemsData;
	public UIRoadsideShopPanel uiRoadsideShopPanel;
	public bool edit_sale_visible;
	public GameObject edit_sale_parent;
	public UILabel edit_sale_header_label;
	public UI2DSprite edit_sale_item_sprite;
	public UILabel edit_sale_item_count;
	public UILabel edit_sale_items_price;
	public UILabel edit_sale_advertise;
	public UILabel edit_sale_time;
	public UI2DSprite edit_sale_check_sprite;
	public UILabel edit_sale_speed_up_ruby_price_label;
	public UILabel edit_sale_button_put_on_sale_label;
	public UILabel edit_sale_delete_ruby_price_label;
	/// <summary>
	/// The listing currently open in the edit-sale panel; UI_EditSale_PutOnSale writes its
	/// Advertise flag.
	/// </summary>
	public RoadSideTypeData editSaleCurrentRoadSideTypeData;
	public GameObject edit_sale_button_ad;
	public GameObject edit_sale_button_put_on_sale;
	public GameObject edit_sale_button_delete;
	public UILabel headerLabel;
	public GameObject edit_sale_ruby_cost_go;
	public string friendsName;
	/// <summary>
	/// Countdown until a free advert is allowed; null means a free advert is available now.
	/// </summary>
	public TimeAction advertiseTime;
	public GameObject uiButtonClose;
	/// <summary>
	/// Selects friend mode: buying from friendData instead of managing the player's own listings.
	/// </summary>
	public bool isFriend;
	/// <summary>
	/// Cached friend market response from Network_UpdateFriendData; UI_DoVisible and
	/// AvailableToSale read it, so it must be set before they run in friend mode.
	/// </summary>
	public BGMarket.BGMarketResponse friendData;
	/// <summary>
	/// Holds the largest timeEnd seen in the player's own listings, which UI_ProcessTime turns into
	/// the advert countdown.
	/// </summary>
	public long nextTimeEnd;
	/// <summary>
	/// Maps a listing UID to its itemsData index while a server command for it is pending; reply
	/// handlers use the response data as the key. Dictionary.Add rejects a key that is already
	/// present.
	/// </summary>
	public Dictionary<string, int> uids;
	/// <summary>
	/// Maps a collected listing UID to the gold it paid, read by CollectRoadSideShopItemComplete
	/// for the achievement.
	/// </summary>
	public Dictionary<string, int> achGold;
	/// <summary>
	/// The four touch vectors track the drag of itemsParent between UI_Move_Start and UI_Move.
	/// </summary>
	public Vector3 touchPos = Vector3.zero;
	public Vector3 touchPosition = Vector3.zero;
	public Vector3 touchDelta = Vector3.zero;
	public Vector3 touchLastPosition = Vector3.zero;
	/// <summary>
	/// Whether the listing in the edit-sale panel should be advertised when confirmed; mirrored by
	/// edit_sale_check_sprite.
	/// </summary>
	private bool advertiseBool;
	/// <summary>
	/// Percent of the advert wait still remaining when a speed-up was bought, reported to analytics
	/// after the reply.
	/// </summary>
	private int remainedTime;
	/// <summary>
	/// Parallel to itemWhoBuysNames: one random index from 0 to 5 picks both the avatar sprite and
	/// the name for a bot buyer.
	/// </summary>
	private string[] itemWhoBuysSpriteNames = new string[] {"character_hugo", "character_leia", "character_tobi", "ui_friends_menu_inventor_button", "character_eva", "character_ali" };
	private string[] itemWhoBuysNames = new string[] {"Hugo", "Leia", "Tobi", "Stein" , "Eva", "Ali" };
	
	//============================================================================================================
	// Singleton
	//============================================================================================================
	
	#region Singleton
	public static UIRoadsideShop get
	{
		get {return Singleton<UIRoadsideShop>.Instance;}
	}
	#endregion
	
	
	
	//============================================================================================================
	// Interface Implementation
	//============================================================================================================
	
	#region Interface Implementation
	   public bool inited
	   {get;set;}
	
	   /// <summary>
	   /// Together with inited, read by UI_DoVisible and UI_DoHide so that repeated calls do
	   /// nothing.
	   /// </summary>
	   public bool visible
	   {get;set;}
	   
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
	   /// Exposes the GameObject name through the transform to satisfy IUIProvider.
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
	   /// Registers with UIHanlder only once. The uids and achGold dictionaries are created here,
	   /// so purchase and collect bookkeeping needs this to have run; UI_DoVisible calls it first.
	   /// </summary>
	   public void UI_DoInit ()
	   {
		 if(!inited) 
		 {
			 UIHanlder.get.UI_Add(this);
			 inited = true;
			 uids = new Dictionary<string, int> ();
			 achGold = new Dictionary<string, int> ();
		 }
	   }
	
	   /// <summary>
	   /// Order matters: other windows are closed, the dark backdrop is added, old tiles are
	   /// cleared and the open animation starts before data arrives. The tiles themselves are built
	   /// later, in Network_UpdateData. In friend mode the cached friendData is used directly
	   /// instead of a request.
	   /// </summary>
	   public void UI_DoVisible ()
	   {
		 if(!visible)
		 {
			 UIHanlder.get.UI_Close_BesidesThis(this);
			 UI_DoInit();
			 UI_DarkBackground(true);
         	 get.UI_Buttons_Enabled(true);
			 UI_Window_Items_Clear();
			 UI_DoVisible_Animation();
			 if(isFriend)
			 {
			  // Example: friendsName "Ann" gives "Ann's Shop"; an empty name falls back to
			  // "Roadside Shop".
			  headerLabel.text = (string.IsNullOrEmpty(friendsName)) ? "Roadside Shop" : friendsName + "'s Shop";
			  Network_UpdateData(friendData);
			 }
			 else
			 {
				// The Facebook first name is used only when logged in and non-empty; otherwise the
				// header is "My Shop".
				headerLabel.text = (BGFacebook.Instance.isLoggedIn() && !string.IsNullOrEmpty(BGFacebook.Instance.firstName)) ? BGFacebook.Instance.firstName + "'s Shop" : "My Shop";
				Network_GetData();
			 }
			 visible = true;
			 UIHanlder.get.UI_DoVisibled(this);
			 if(!isFriend)
			 { 
				// Opening the player's own shop clears the glow that signalled sold items.
				HighlightRoadsideShop(false);
			 }
		 }
	   }
	
	   /// <summary>
	   /// Tears down in reverse of UI_DoVisible: closes the edit panel, removes the backdrop, hides
	   /// the panel and destroys the tiles before telling UIHanlder.
	   /// </summary>
	   public void UI_DoHide ()
	   {
		 if(visible)
		 {
			 UI_EditSale_DoHide();
			 UI_DarkBackground(false);
			 UI_DoHide_Animation();
			 UI_Window_Items_Clear();
			 visible = false;
			 UIHanlder.get.UI_Hided(this);
			 // Closing the shop ends a running tutorial step that was waiting either for a tap on
			 // the shop or for a tap on the map.
			 if(TutorialHandler.get.currentTutorialData != null && TutorialHandler.get.currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_TAP_ROADSIDESHOP)
			 {
				 TutorialHandler.get.Tutorial_Stop();
			 }
			 else if(TutorialHandler.get.currentTutorialData != null && TutorialHandler.get.currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_TAP_ONMAP)
			 {
				 TutorialHandler.get.Tutorial_Stop();
			 }
			// A friend's shop keeps glowing after closing while it still has unsold items; the
			// player's own shop always loses the glow here.
			if(!isFriend)
			{ 
				HighlightRoadsideShop(false);
			}
			else
			{
				if(AvailableToSale() == 0)
				{
					HighlightRoadsideShop(false);
				}
			}
		 }
	   }
	
	#endregion
	
	   public void UpdateData()
	   {
			
	   }
	
	   /// <summary>
	   /// Polls the market every 60 seconds and only updates the glow. The condition is checked
	   /// before each request, so switching to friend mode ends the loop after the current wait.
	   /// </summary>
	   public IEnumerator UpdateDataCoroutine()
	   {
		while(!isFriend)
		{
			BGClientHandler.get.GetMarket (Network_UpdatingData);
			yield return new WaitForSeconds(60f);
		}
	   }
	
	   /// <summary>
	   /// True from level 7 upward, regardless of actual listings.
	   /// </summary>
	   public bool AreThereItemsAwaiting()
	   {
		if(LevelHandler.get.Level >= 7)
		   return true;
		else
			return false;
	   }
	   
	   /// <summary>
	   /// In own-shop mode, glows when the passed UID list is non-empty.
	   /// </summary>
	   public void UpdateAwaiting(List<string> UIDs)
	   {
		if(!get.isFriend)
			HighlightRoadsideShop(UIDs != null && UIDs.Count > 0);
	   }

	    /// <summary>
	    /// Sets the glow if any listing in the response is sold; for example, sold [false, true,
	    /// false] gives true.
	    /// </summary>
	    public void Network_UpdatingData(object networkResponseData)
		{
		  BGMarket.BGMarketResponse data = networkResponseData as BGMarket.BGMarketResponse; 
			
		  bool flag = false;
		  for(int i = 0; i < data.id_obj.Count; ++ i)
		  {
		    if(i < data.id_obj.Count)
		    {
			   flag = flag || data.sold[i];
		    }					
		  }
		  
		  HighlightRoadsideShop (flag);
		}

	   	/// <summary>
	   	/// The glow scales between 1 and 0.75 in a yoyo loop that never ends. It runs under a fixed
	   	/// tween id so the false branch can kill it by that id.
	   	/// </summary>
	   	public void HighlightRoadsideShop(bool active)
		{
			roadsideShopGlowObject.SetActive (active);
			
			if (active) 
			{
				Vector3[] updForth = new Vector3[] { new Vector3 (1f, 1f, 1f), new Vector3 (0.75f, 0.75f, 0.75f) };
				
				HOTween.To (roadsideShopGlowObject.transform, 1f,
				           new TweenParms ().Prop ("localScale", new PlugVector3Path (updForth, PathType.Curved)).Id ("r101020304")
				           .Ease (EaseType.EaseInOutCubic).Loops (-1, LoopType.Yoyo));
			} 
			else
			{
				HOTween.Kill("r101020304");
			}
		}
	   

	   public void UI_DoUpdate ()
	   {
	   }
	   
	   public void UI_DoResizeByScreenSize ()
	   {
	   }


	#region UI_Back
	   /// <summary>
	   /// The backdrop gets its own panel one depth below the window panel so it draws behind it.
	   /// Its stretched sprite and screen-sized box collider cover the screen behind the window.
	   /// Hiding finds it again by its name under the same parent and destroys it.
	   /// </summary>
	   private void UI_DarkBackground(bool doVisible)
	   {
	     Transform transformParent = this.panel.transform.parent;			
		
		 if(doVisible)
		 {
		   GameObject darkBackgroundPanelObject = GOM.CreateObjectLocal(transformParent.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundPanelName);
		   darkBackgroundPanelObject.layer = transformParent.gameObject.layer;
		
		   UIPanel darkBackgroundPanel = darkBackgroundPanelObject.AddComponent<UIPanel>();
		   // Depth minus one places the backdrop directly under this window's panel.
		   darkBackgroundPanel.depth = this.panel.GetComponent<UIPanel>().depth - 1;
		
		   GameObject darkBackgroundObject = GOM.CreateObjectLocal(darkBackgroundPanelObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundName);
		   UI2DSprite darkBackground = darkBackgroundObject.AddComponent<UI2DSprite>();
		   darkBackground.gameObject.layer = darkBackgroundPanel.gameObject.layer;
		   darkBackground.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
		   darkBackground.color = UIHanlder.get.uiDarkBackgroundColor;

		   UIStretch darkBackgroundStretch = darkBackgroundObject.AddComponent<UIStretch>();
		   darkBackgroundStretch.style = UIStretch.Style.Both;

		   BoxCollider darkBackgroundBoxCollider = darkBackgroundObject.AddComponent<BoxCollider>();
		   // The collider is sized from ResolutionManager so it spans the screen, which takes taps
		   // that would otherwise reach the scene behind.
		   darkBackgroundBoxCollider.size = new Vector3(ResolutionManager.WidthForBoxCollider, ResolutionManager.HeightForBoxCollider, 3f);		 
		 }
		 else
		 {
		   GameObject darkBackroundObject = transformParent.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
	       if(darkBackroundObject != null) {UnityEngine.Object.Destroy(darkBackroundObject);}
		 }
	   }
	#endregion
		
	#region Temp
	private void Temp()
		   {
		   	   int debug_2;
		   	   RoadSideTypeData debug_3,debug_4;
		   }
		#endregion
	


		
	#region Network
	/// <summary>
	/// The reply goes to Network_UpdateData, which builds itemsData and the tiles.
	/// </summary>
	public void Network_GetData()
	{
		BGClientHandler.get.GetMarket(Network_UpdateData);
	}

	/// <summary>
	/// Loads the shop of the friend whose map is open in UIUserMap; the reply only caches data and
	/// does not build tiles.
	/// </summary>
	public void Network_GetFriendData()
	{
		BGClientHandler.get.GetMarketFriend (UIUserMap.get.friendId, Network_UpdateFriendData);
	}

	/// <summary>
	/// Caches the friend response for a later UI_DoVisible. It glows if anything is unsold, and
	/// opens the window straight away when the visit came from the newspaper.
	/// </summary>
	public void Network_UpdateFriendData(object networkResponseData)
	{
		BGMarket.BGMarketResponse marketResponse = networkResponseData as BGMarket.BGMarketResponse;

		this.friendData 					= marketResponse;

		int itemsToSell = get.AvailableToSale ();

		if (itemsToSell != 0) 
		{
			HighlightRoadsideShop(true);
		}

		if (UserHandler.get.fromNewspaper)
		{
			get.UI_DoVisible();
		}
	}
	
	/// <summary>
	/// Counts unsold entries in friendData; for example, sold [true, false, false] gives 2.
	/// friendData must already be set.
	/// </summary>
	public int AvailableToSale()
	{
		List<RoadSideTypeData> itemsData 	= new List<RoadSideTypeData>();
		int itemsToSell = 0;
		for (int i = 0; i < friendData.id_obj.Count; ++i)
		{
			if (friendData.sold[i] == false) {
				itemsToSell++;
			}
		}
		return itemsToSell;
	}

	/// <summary>
	/// Builds marketSize slots. A slot with a matching response listing becomes TO_SELL, SOLD or
	/// SOLD_OUT; a slot beyond the listings becomes AVAILABLE. Example: marketSize 4 with 2
	/// listings gives 2 filled and 2 AVAILABLE entries, and the player's own shop then gets two
	/// more tiles, for 6 in all.
	/// </summary>
	public void Network_UpdateData(object networkResponseData)
	{
		BGMarket.BGMarketResponse marketResponse = networkResponseData as BGMarket.BGMarketResponse;

		this.roadSideShopSlotCount 			= marketResponse.marketSize;
		this.itemsData 						= new List<RoadSideTypeData>();

		for (int i = 0; i <  roadSideShopSlotCount; ++i)
		{
			if(i < marketResponse.id_obj.Count)
			{
				RoadSideTypeData 	data = new RoadSideTypeData();

				// ID and Type are both taken from id_type; ID is the key later used for
				// GetInventoryDataByID.
				data.ID					= marketResponse.id_type[i];
				data.Type				= marketResponse.id_type[i];
				data.Count				= marketResponse.count[i];
				data.Price				= marketResponse.price[i];
				data.UserID				= marketResponse.userID;
				data.UID				= marketResponse.id_obj[i];
				data.FriendID			= marketResponse.frienID;

				// End times and advert flags apply only to the player's own listings; friend
				// entries get false and 0.
				if(!isFriend)
				{
					data.TimeEnd	= marketResponse.timeEnd[i];
					data.Advertise	= marketResponse.isAd[i];
				}
				else
				{
					data.Advertise	= false;
					data.TimeEnd	= 0;
				}

				// Buyer details are read only in own-shop mode, where sold tiles show who bought
				// the item.
				if(!isFriend)
				{
					data.IDBuyer	= marketResponse.id_buyer[i];
					data.buyerFarmName = marketResponse.farmName[i];
					data.facebookIDBuyer = marketResponse.facebookID[i];
				}

				// A sold listing is SOLD_OUT when viewing a friend, and SOLD when it is the
				// player's own, which UI_Item_Select later collects for gold.
				if(marketResponse.sold[i] && isFriend)
				{
					data.State			= TypesData.TYPE_RSSHOP_SOLD_OUT;
				}
				else if(marketResponse.sold[i] && !isFriend)
				{
					data.State			= TypesData.TYPE_RSSHOP_SOLD;
				}
				else if(!marketResponse.sold[i])
				{
					data.State			= TypesData.TYPE_RSSHOP_TO_SELL;
				}

				itemsData.Add(data);
				
				// Keeps the latest end time across listings, so the advert countdown follows the
				// latest one.
				if(!isFriend && marketResponse.timeEnd[i] > this.nextTimeEnd)
					this.nextTimeEnd = marketResponse.timeEnd[i];
			}
			else
			{
				RoadSideTypeData data = new RoadSideTypeData();
				data.State				= TypesData.TYPE_RSSHOP_AVAILABLE;
				itemsData.Add(data);
			}
		}

		// The trailing tiles are added in this order: the friends-lock tile second to last, then
		// the buy-slot tile last. UI_Item_Select relies on these positions.
		if(!isFriend)
		{
			RoadSideTypeData data = new RoadSideTypeData();
			data.State				= TypesData.TYPE_RSSHOP_ADD_ITEM_BY_ADD_FRINEDS;
			itemsData.Add(data);
		}

		if(!isFriend)
		{
			RoadSideTypeData data = new RoadSideTypeData();
			data.State				= TypesData.TYPE_RSSHOP_ADD_ITEM;
			itemsData.Add(data);
		}

		UI_Window_Items_Create();
		
		// Runs after the tiles are created so that advertiseTime reflects this response.
		UI_ProcessTime(this.nextTimeEnd);
	}
	
	/// <summary>
	/// A time of 0 leaves advertiseTime unchanged. Otherwise the end time is moved back by 2 hours
	/// 55 minutes; for example, 15:00 becomes 12:05. If those ticks equal the ADV_TIME_END saved by
	/// UI_PurchaseTime_Completed, that wait was already bought off and advertiseTime is cleared, so
	/// a free advert is offered.
	/// </summary>
	public void UI_ProcessTime(long time)
	{
		if(time == 0)
			return;
		
		DateTime tEnd = TimeConverter.LongToDateTime(time);
		tEnd = tEnd.AddHours(-2);
		tEnd = tEnd.AddMinutes(-55);
		// The TimeAction starts now and its EndTime is then overwritten with the adjusted end.
		advertiseTime = new TimeAction(string.Empty, 300, DateTime.Now, string.Empty);
		advertiseTime.EndTime = tEnd;
		
		string tEndTicks = advertiseTime.EndTime.Ticks.ToString();
		string savedTime = PlayerPrefs.GetString("ADV_TIME_END", "0");
		
		if(tEndTicks == savedTime)
		{
			advertiseTime = null;
		}
	}

	#endregion

	#region UI_Animation
	/// <summary>
	/// Scales the panel from 1.15 to 1 over 0.45 seconds. The tween gets a random id that is passed
	/// to GOM.DestroyAnimatedById when it completes.
	/// </summary>
	private void UI_DoVisible_Animation()
	{
		panel.SetActive(true);
		string hash = UnityEngine.Random.Range(0, 10000).ToString();

		Vector3[] updForth = new Vector3[] { new Vector3(1.15f, 1.15f, 1.15f), new Vector3(1f, 1f, 1f) };
		HOTween.To (panel.transform, 0.45f, new TweenParms().Prop("localScale", new PlugVector3Path(updForth, PathType.Curved)).Id(hash).Ease(EaseType.EaseInOutCubic).OnComplete(new TweenDelegate.TweenCallbackWParms(GOM.DestroyAnimatedById), hash));
	}
	
	/// <summary>
	/// Hides at once with no tween and leaves scale zero; the next open animation scales back to 1.
	/// </summary>
	public void UI_DoHide_Animation()
	{
		panel.SetActive(false);
		panel.transform.localScale = Vector3.zero;
	}
	#endregion
	
	#region UI_ItemWindow
	/// <summary>
	/// On phones every tile is in one row, at x = -500 + 375·i and y -140. Otherwise the first
	/// halfSlots tiles go at y 0 and the rest at y -280, with x restarting through startSecond.
	/// Example: 7 entries gives 7/2 = 3 by integer division, so indexes 0–2 sit on top at -500,
	/// -225, 50 and indexes 3–6 sit below at -500, -225, 50, 325.
	/// </summary>
	private void UI_Window_Items_Create()
	{
		bool isSmartphone	= SmartphoneDetector.get.IsSmartphone;

		itemObjects				= new List<GameObject>();

		int startSecond			= 0;
		int halfSlots			= (int) Mathf.RoundToInt(itemsData.Count / 2);
		
		for(int i = 0; i < itemsData.Count; ++ i)
		{
			if(isSmartphone)
			{
				UI_Window_Item_Create(itemsData[i], i, new Vector3(-500 + (375 * i), -140f, 0), this.itemsParent);	
			}
			else
			{
				if(i < halfSlots)
					UI_Window_Item_Create(itemsData[i], i, new Vector3(-500 + (275 * i), 00f, 0), this.itemsParent);	
				else
				{
					UI_Window_Item_Create(itemsData[i], i, new Vector3(-500 + (275 * startSecond), -280f, 0), this.itemsParent);
					startSecond++;
				}
			}

			
		}
	}
		
	/// <summary>
	/// StartCoroutine runs the body up to its only yield, which is at the end, so each tile is
	/// added to itemObjects before the next call and the indexes stay in line with itemsData.
	/// </summary>
	private void UI_Window_Item_Create(RoadSideTypeData roadSideTypeData, int i, Vector3 itemPos, GameObject parentObject)
	{
		StartCoroutine(UI_Window_Item_CreateCoroutine(roadSideTypeData, i, itemPos, parentObject));
	}
	
	/// <summary>
	/// Needs advertiseTime to be non-null. Example: PercentageComplete 40 stores remainedTime 60
	/// for the analytics event.
	/// </summary>
	public void UI_PurchaseTime()
	{
		UINotEnough.get.UI_DoHide();
		if(ResourceHandler.get.data.RubyCheckPrice(1))
		{
			remainedTime	= (int)(100 - advertiseTime.PercentageComplete);
			
			BGClientHandler.get.SpeedUpAdvertisingTime(UI_PurchaseTime_Completed);
		}
		else
		{
			UIPopupMessage.get.UI_DoVisible("Not enough ruby!");
		}
	}
	
	/// <summary>
	/// Spends the ruby and saves the countdown's end ticks under ADV_TIME_END, so that
	/// UI_ProcessTime recognises this same end on later loads. The edit panel is then switched to
	/// the free-advert state with the checkbox on.
	/// </summary>
	public void UI_PurchaseTime_Completed(object networkResponseData)
	{
		BGCommand.BGCommandResponse commandResponse = networkResponseData as BGCommand.BGCommandResponse;
		if(commandResponse.isDone)
		{
			BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_CONSUME_RUBY", "EVENT_SPEEDUP_ADVERTISING_STRING", GameLogic.get.FloatToPercentRange(remainedTime), "PARAMETER_LEVEL_STRING", LevelHandler.get.Level.ToString());
			
			// The "Purchase" key marks a pending first purchase; the first-buy event is sent once
			// and the key is removed.
			if (PlayerPrefs.HasKey ("Purchase")) 
			{
				BGUnityAnalytics.Instance.SubmitFirstBuyEvent("CATEGORY_IAB", "EVENT_IAB_FIRST_BUY_AFTER_PURCHASE", "EVENT_SPEEDUP_ADVERTISING_STRING");
				PlayerPrefs.DeleteKey ("Purchase");
			}
		}
		
		ResourceHandler.get.data.RemoveRuby(1);
		
		PlayerPrefs.SetString("ADV_TIME_END", advertiseTime.EndTime.Ticks.ToString());
		
		advertiseTime				= null;
		
		edit_sale_advertise.text 	= "Advertise 3H";
		edit_sale_time.text			= string.Empty;
		
		edit_sale_ruby_cost_go.SetActive(false);
		
		advertiseBool				= true;
		edit_sale_check_sprite.gameObject.SetActive(true);		
	}
	
	/// <summary>
	/// Instantiates the phone or regular tile prefab under itemsParent, looks up each child part by
	/// name, and turns on only the parts for the entry's State. It adds a trigger collider and a
	/// UIRoadsideShopItem that carries the entry and its index.
	/// </summary>
	private IEnumerator UI_Window_Item_CreateCoroutine(RoadSideTypeData roadSideTypeData, int i, Vector3 itemPos, GameObject parentObject)
	{
		bool isSmartphone	= SmartphoneDetector.get.IsSmartphone;
		GameObject item;

		if(isSmartphone)
		{
			item			= (GameObject) UnityEngine.Object.Instantiate(ObjectPoolHandler.get.GetPrefab("rss_item_smartphone"));
		}
		else
		{
			item			= (GameObject) UnityEngine.Object.Instantiate(ObjectPoolHandler.get.GetPrefab("rss_item"));
		}
		
		item.transform.parent	= this.itemsParent.transform;
		item.transform.localScale	= Vector3.one;
		item.transform.localPosition = itemPos;
		
		GameObject itemAddSlotParent		= GOM.FindChild(item, "item_add_slot");
		GameObject itemSoldUserParent		= GOM.FindChild(item, "item_sold_user");
		GameObject itemLockParent			= GOM.FindChild(item, "item_lock");
		GameObject itemSaleParent			= GOM.FindChild(item, "item_sale");
		GameObject itemSoldParent			= GOM.FindChild(item, "item_sold");
		GameObject itemUnlockAt				= GOM.FindChild(item, "item_unlock_at");
		GameObject itemContainerLeftGray	= GOM.FindChild(item, "body_container_left_gray");
		GameObject itemContainerRightGray	= GOM.FindChild(item, "body_container_right_gray");
		
		UI2DSprite itemContainerLeft		= GOM.FindInChild<UI2DSprite>(item, "body_left_container");
		UI2DSprite itemContainerRight		= GOM.FindInChild<UI2DSprite>(item, "body_right_container");
		
		// Both body containers are shown for every state; the gray versions are added only for the
		// add-slot and friends-lock tiles.
		itemContainerLeft.gameObject.SetActive(true);
		itemContainerRight.gameObject.SetActive(true);
		
		UI2DSprite itemSprite				= GOM.FindInChild<UI2DSprite>(itemSaleParent, "item_sale_prod_sprite");
		UI2DSprite itemSpriteSold			= GOM.FindInChild<UI2DSprite>(itemSoldParent, "item_sale_prod_sprite");
		UILabel itemCount					= GOM.FindInChild<UILabel>(itemSaleParent, "item_sale_label_count");
		UILabel itemPrice					= GOM.FindInChild<UILabel>(itemSaleParent, "item_sale_label_price");
		
		GameObject itemSpritePrice			= GOM.FindChild(itemSaleParent, "item_sale_sprite_price");
		GameObject itemSpriteGold			= GOM.FindChild(itemSaleParent, "item_sale_sprite_gold");

		if (roadSideTypeData.State == TypesData.TYPE_RSSHOP_AVAILABLE)
		{
			UILabel itemSale			= GOM.FindInChild<UILabel>(item, "item_label_sale");
			// The "sale" label on an empty slot appears only in the player's own shop, where the
			// slot can be tapped to list an item.
			if(!isFriend)
				itemSale.gameObject.SetActive(true);
		}
		else if (roadSideTypeData.State == TypesData.TYPE_RSSHOP_TO_SELL)
		{
			// The sold-view sprite gets the same sprite as the sale view but is built with
			// different material flags, so it is ready if the tile is later bought in place.
			InventoryData inventoryData	= InventoryHandler.get.data.GetInventoryDataByID(roadSideTypeData.ID);
			
			itemSpritePrice.SetActive(true);
			itemSprite.gameObject.SetActive(true);
			itemCount.gameObject.SetActive(true);
			itemPrice.gameObject.SetActive(true);
			
			itemSprite.sprite2D 			= ObjectPoolHandler.get.GetSprite(inventoryData.InventoryType[0].objectName);
			itemSprite.material				= GOM.MaterialBySpriteName(itemSprite.sprite2D, false, false);
			itemSpriteSold.sprite2D 		= itemSprite.sprite2D;
			itemSpriteSold.material			= GOM.MaterialBySpriteName(itemSpriteSold.sprite2D, true, true);
			
			SpriteSize.SetMiddle(itemSprite, 175);
			SpriteSize.SetMiddle(itemSpriteSold, 175);
			
			itemCount.text 	 				= roadSideTypeData.Count + "x";
			itemPrice.text 	 				= roadSideTypeData.Price.ToString();

			itemSaleParent.SetActive(true);
				
			// Items above the player's level show an unlock label instead of the price; for
			// example, RequireLevel 12 at level 9 shows "Unlocks at 12" with the price hidden.
			if (inventoryData.RequireLevel > LevelHandler.get.Level)
			{
				itemUnlockAt.SetActive(true);
				UILabel itemUnlockLevelLabel 	= GOM.FindInChild<UILabel>(itemUnlockAt, "item_unlock_at_label");
				itemUnlockLevelLabel.text   	= "Unlocks at " + inventoryData.RequireLevel.ToString();
				itemSpritePrice.SetActive(false);
				itemPrice.gameObject.SetActive(false);
				itemSpriteGold.SetActive(false);
			}
		}
		else if (roadSideTypeData.State == TypesData.TYPE_RSSHOP_SOLD_OUT)
		{
			InventoryData inventoryData	= InventoryHandler.get.data.GetInventoryDataByID(roadSideTypeData.ID);
			
			itemSpritePrice.SetActive(false);
			itemPrice.gameObject.SetActive(false);
			itemSpriteGold.SetActive(false);
			
			itemCount.text 	 						= roadSideTypeData.Count  + "x";
			itemSpriteSold.sprite2D 				= ObjectPoolHandler.get.GetSprite(inventoryData.InventoryType[0].objectName);
			itemSpriteSold.material					= GOM.MaterialBySpriteName(itemSpriteSold.sprite2D, true, true);
			
			itemSoldParent.SetActive(true);
			
			SpriteSize.SetMiddle(itemSpriteSold, 175);
			itemSpriteSold.gameObject.transform.localScale = Vector3.one;
		}
		else if (roadSideTypeData.State == TypesData.TYPE_RSSHOP_SOLD)
		{
			UILabel itemSoldPrice					= GOM.FindInChild<UILabel>(itemSoldUserParent, "item_sold_user_price_label");
			UILabel itemSoldName					= GOM.FindInChild<UILabel>(itemSoldUserParent, "item_sold_user_name_label");
			UI2DSprite itemAvatar					= GOM.FindInChild<UI2DSprite>(itemSoldUserParent, "item_sold_user_sprite");
			
			itemSoldPrice.text						= "" + roadSideTypeData.Price;
			
			// Bot buyers get one of the six avatars at random. The index is stored in PlayerPrefs
			// under the listing UID, so the same sale shows the same buyer every time it is
			// reopened; collecting deletes that key.
			if(roadSideTypeData.IDBuyer.Equals("CL1:I01:Stein"))
			{
				int index;
				if(PlayerPrefs.HasKey(roadSideTypeData.UID))
				{
					index								= PlayerPrefs.GetInt(roadSideTypeData.UID);
				}
				else
				{
					index							= UnityEngine.Random.Range(0, 6);
					PlayerPrefs.SetInt(roadSideTypeData.UID, index);
				}
				
				itemAvatar.sprite2D					= ObjectPoolHandler.get.GetSprite(itemWhoBuysSpriteNames[index]);
				itemAvatar.material					= GOM.MaterialBySpriteName(itemAvatar.sprite2D, false, false);
				itemSoldName.text					= itemWhoBuysNames[index];
			}
			else if(roadSideTypeData.facebookIDBuyer.Equals(string.Empty) || !BGFacebook.Instance.isLoggedIn())
			{
				itemSoldName.text					= roadSideTypeData.buyerFarmName;
			}
			else
			{
				// For a Facebook buyer the placeholder avatar is hidden and the tile's buyer part
				// is stored on the entry, so GetFacebookDataComplete can fill in the name and
				// picture when the request returns.
				itemAvatar.gameObject.SetActive(false);
				roadSideTypeData.soldUserParent		= itemSoldUserParent;
				BGFacebook.Instance.GetFacebookUserData(roadSideTypeData.facebookIDBuyer);
			}
			
			InventoryData inventoryData				= InventoryHandler.get.data.GetInventoryDataByID(roadSideTypeData.ID);
			
			itemSpriteSold.sprite2D 				= ObjectPoolHandler.get.GetSprite(inventoryData.InventoryType[0].objectName);
			itemSpriteSold.material					= GOM.MaterialBySpriteName(itemSpriteSold.sprite2D, true, true);
			
			SpriteSize.SetMiddle(itemSpriteSold, 175);
			itemSpriteSold.gameObject.transform.localScale = Vector3.one;
			
			itemSoldUserParent.SetActive(true);
		}
		else if (roadSideTypeData.State == TypesData.TYPE_RSSHOP_ADD_ITEM)
		{
			itemAddSlotParent.SetActive(true);
			itemContainerLeftGray.SetActive(true);
			itemContainerRightGray.SetActive(true);
		}
		else if (roadSideTypeData.State == TypesData.TYPE_RSSHOP_ADD_ITEM_BY_ADD_FRINEDS)
		{
			itemLockParent.SetActive(true);
			itemContainerLeftGray.SetActive(true);
			itemContainerRightGray.SetActive(true);
		}
		
		BoxCollider bc 					= item.AddComponent<BoxCollider>();
		// The collider is a trigger sized to the tile: 350×375 offset by -10 on phones, 250×260
		// centred otherwise.
		Vector3 colliderSize			= (isSmartphone) ? new Vector3(350, 375, 6) : new Vector3(250, 260, 6);
		Vector3 colliderPosition		= (isSmartphone) ? new Vector3(-10, 0, 0) : Vector3.zero;

		bc.size 						= colliderSize;
		bc.isTrigger 					= true;
		bc.center						= colliderPosition;
		
		UIRoadsideShopItem 	uiRoadsideshopItem = item.AddComponent<UIRoadsideShopItem>();
		uiRoadsideshopItem.roadSideTypeData 	= roadSideTypeData;
		uiRoadsideshopItem.size					= bc.size;
		uiRoadsideshopItem.size_source			= Vector3.one;
		uiRoadsideshopItem.size_target			= new Vector3(0.8f, 0.8f, 1.0f);
		// number holds the itemsData index of this tile.
		uiRoadsideshopItem.number				= i;
		
		itemObjects.Add(item);
		
		// Advertised listings show the advert badge inside the sale view.
		if(roadSideTypeData.Advertise)
		{
			HighlightNeeded(item);
		}
		
		yield return null;	
	}
	
	/// <summary>
	/// Expects the Graph reply JSON to contain id, first_name and picture.data.url. Every entry
	/// sold to that Facebook id is updated, so one reply fills each tile bought by the same user.
	/// soldUserParent must have been set when that tile was built.
	/// </summary>
	public void GetFacebookDataComplete(Facebook.Unity.IGraphResult result)
	{
		Dictionary<string, object> dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as Dictionary<string, object>;
		Dictionary<string, object> pictureDict = dict["picture"] as Dictionary<string, object>;
		Dictionary<string, object> dataDict = pictureDict["data"] as Dictionary<string, object>;
		string id = dict["id"].ToString();
		
		for(int i = 0; i < itemsData.Count; ++i)
		{
			if(!string.IsNullOrEmpty(itemsData[i].facebookIDBuyer) && itemsData[i].facebookIDBuyer.Equals(id))
			{
				UILabel itemSoldName					= GOM.FindInChild<UILabel>(itemsData[i].soldUserParent, "item_sold_user_name_label");
				itemSoldName.text						= dict["first_name"].ToString();
				StartCoroutine(StartLoadingImage(itemsData[i].soldUserParent, dataDict["url"].ToString()));
			}
		}
	}
	
	/// <summary>
	/// The texture is assigned only after the download finishes, so the avatar stays blank until
	/// then.
	/// </summary>
	private IEnumerator StartLoadingImage(GameObject item, string url)
	{
		UITexture uiItemAvatarSprite			= GOM.FindInChild<UITexture>(item, "item_sold_user_sprite_fb");
		
		WWW www 							= new WWW(url);
		yield return www;
		
		uiItemAvatarSprite.mainTexture 		= www.texture;
		
	}
	
	/// <summary>
	/// In friend mode only TO_SELL tiles react. The item is added to storage at once, but gold is
	/// taken only in BuyRoadSideShopItemComplete when the server confirms; if it refuses, the item
	/// is removed again. In own mode the tap's effect depends on the tile's State.
	/// </summary>
	public void UI_Item_Select(int i)
	{
		if(isFriend && itemsData[i].State == TypesData.TYPE_RSSHOP_TO_SELL)
		{
			InventoryData inventoryData	= InventoryHandler.get.inventoryDataManager.GetInventoryDataByID(itemsData[i].ID);
			
			// Items above the player's level cannot be bought; there is no message for that case.
			if(inventoryData.RequireLevel <= LevelHandler.get.Level)
			{
				if(ResourceHandler.get.data.GoldCheckPrice(itemsData[i].Price))
				{
					// AddInventory returning false means storage is full, reported below by
					// storage type.
					if(InventoryHandler.get.inventoryDataManager.AddInventory(inventoryData, itemsData[i].Count))
					{
						// Bot-owned listings send command 10060006 with the listing's UserID;
						// other listings send 10060002 with the friend id. Both record the UID in
						// uids so the reply finds this slot.
						if(itemsData[i].FriendID.Equals("CL1:I01:Stein"))
						{
							uids.Add(itemsData[i].UID, i);
							BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, 10060006, itemsData[i].UID, itemsData[i].UserID, string.Empty, 0, 0);
							BGClientHandler.get.SendCommand(BuyRoadSideShopItemComplete);
						}
						else
						{
							uids.Add(itemsData[i].UID, i);
							BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, 10060002, itemsData[i].UID, friendData.frienID, string.Empty, 0, 0);
							BGClientHandler.get.SendCommand(BuyRoadSideShopItemComplete);
						}
						
						// The tile is switched to the sold view in place rather than rebuilt,
						// keeping itemObjects[i] in line with itemsData[i].
						GameObject itemSoldParent			= GOM.FindChild(itemObjects[i], "item_sold");
						GameObject itemParent				= GOM.FindChild(itemObjects[i], "item_sale");
						itemSoldParent.SetActive(true);
						
						itemsData[i].State = TypesData.TYPE_RSSHOP_SOLD_OUT;
						
						UI2DSprite itemSoldSprite  			= GOM.FindInChild<UI2DSprite>(itemSoldParent, "item_sale_prod_sprite");
						UI2DSprite itemSprite				= GOM.FindInChild<UI2DSprite>(itemParent, "item_sale_prod_sprite");
						UILabel itemCount					= GOM.FindInChild<UILabel>(itemParent, "item_sale_label_count");
						UILabel itemPrice					= GOM.FindInChild<UILabel>(itemParent, "item_sale_label_price");
						
						GameObject itemSpritePrice			= GOM.FindChild(itemParent, "item_sale_sprite_price");
						GameObject itemSpriteGold			= GOM.FindChild(itemParent, "item_sale_sprite_gold");

						itemSpritePrice.SetActive(false);
						itemPrice.gameObject.SetActive(false);
						itemSpriteGold.SetActive(false);
						itemSprite.gameObject.SetActive(false);
						
						itemSoldParent.SetActive(true);
						
						// Marking friendData as sold lowers AvailableToSale, which decides whether
						// the glow stays on after closing.
						friendData.sold[i] = true;
						AudioHandler.get.AudioPlay("store_buy", this.gameObject);
					}
					else
					{
						if(inventoryData.Type == TypesData.TYPE_INVENTORY_SILO)
						{
							UIPopupMessage.get.UI_DoVisible("Silo is full!");
						}
						else
						{
							UIPopupMessage.get.UI_DoVisible("Barn is full!");
						}
					}
				}
				else
				{
					UIPopupMessage.get.UI_DoVisible("Not enough gold!");
				}
			}
		}
		else if(!isFriend)
		{
			if(itemsData[i].State == TypesData.TYPE_RSSHOP_AVAILABLE)
			{
				UIPutOnSale.get.selectedRSSItem = i;
				UIPutOnSale.get.UI_DoVisible();
			}
			else if(itemsData[i].State == TypesData.TYPE_RSSHOP_ADD_ITEM)
			{
				// A new slot costs 14 ruby. Without enough ruby, the ruby shop opens.
				int rubyPrice	= 14;
				
				if(ResourceHandler.get.data.RubyCheckPrice(rubyPrice))
				{
					ResourceHandler.get.data.RemoveRuby(rubyPrice);
					
					// Takes the two trailing tiles, the friends-lock tile at Count-2 and the
					// buy-slot tile at Count-1, as Network_UpdateData built them. A new AVAILABLE
					// entry goes at Count-2, the friends-lock tile moves to Count-1, and the
					// buy-slot tile is appended. Net effect: one more empty slot before the same
					// two trailing tiles.
					RoadSideTypeData addItemData = itemsData[itemsData.Count - 2];
					RoadSideTypeData addFriendsData = itemsData[itemsData.Count - 1];
					
					RoadSideTypeData newAvailableData = new RoadSideTypeData();
					newAvailableData.State = TypesData.TYPE_RSSHOP_AVAILABLE;
					
					itemsData[itemsData.Count - 2] = newAvailableData;
					itemsData[itemsData.Count - 1] = addItemData;
					
					itemsData.Add(addFriendsData);
					
					// The tiles are rebuilt only when the server replies, through AddSlotComplete.
					BGClientHandler.get.RoadsideShopAddSlotsCount(AddSlotComplete);
				}
				else
				{
					UIInAppPurchase.get.UI_DoOpenRuby();
				}
			}
			else if(itemsData[i].State == TypesData.TYPE_RSSHOP_TO_SELL)
			{
				UI_EditSale_DoVisible(i);
			}
			else if(itemsData[i].State == TypesData.TYPE_RSSHOP_ADD_ITEM_BY_ADD_FRINEDS)
			{
				 UIPopupMessage.get.UI_DoVisible("Not enough friends!");
			}
			else if(itemsData[i].State == TypesData.TYPE_RSSHOP_SOLD)
			{
				// Collecting a sale frees the slot for reuse at once. The buyer view is hidden and
				// the sale label shown in place, the stored bot avatar index is cleared, and the
				// price is kept in achGold for the reply. The gold animation starts from the
				// tile's position.
				itemsData[i].State 			   = TypesData.TYPE_RSSHOP_AVAILABLE;
				
				UILabel removeHightlightLabel  = GOM.FindInChild<UILabel>(itemObjects[i], "item_label_sale");
				removeHightlightLabel.gameObject.SetActive(true);
				
				GameObject deleteSoldUser	   = GOM.FindChild(itemObjects[i], "item_sold_user");
				if(PlayerPrefs.HasKey(itemsData[i].UID))
				{
					PlayerPrefs.DeleteKey(itemsData[i].UID);
				}
				deleteSoldUser.SetActive(false);
				
				achGold.Add(itemsData[i].UID, itemsData[i].Price);
				
				uids.Add(itemsData[i].UID, i);
				BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, 10060003, itemsData[i].UID, itemsData[i].UserID, string.Empty, 0, 0);
				BGClientHandler.get.SendCommand(CollectRoadSideShopItemComplete);
				
				UIResource.get.UI_Resource_Add_FromUI(TypesData.TYPE_RESOURCE_GOLD, itemsData[i].Price, itemObjects[i].transform.position);
			}
		}
	}
	
	/// <summary>
	/// Rebuilds from itemsData, which UI_Item_Select already changed before sending the request.
	/// </summary>
	private void AddSlotComplete(object obj)
	{
		UI_DoUpdateItems();
	}

	/// <summary>
	/// SetCommand receives count before price, the reverse of this method's parameter order.
	/// </summary>
	public void AddRoadsideShopItem(string id_obj, string isAd, string id_type, int price, int count)
	{
		int marketCreate		= 10060001;
		BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, marketCreate, id_obj, isAd, id_type, count, price);
		BGClientHandler.get.SendCommand(AddRoadSideShopItemComplete);
	}
	
	private void AddRoadSideShopItemComplete(object responseData)
	{
		BGCommand.BGCommandResponse commandResponse = responseData as BGCommand.BGCommandResponse;
		if(commandResponse.isDone)
		{
			BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_INTERACTION", "EVENT_INTERACTION_RSS_CREATE_STRING", LevelHandler.get.Level.ToString());
		}
	}
	
	private void DeleteRoadSideShopItemComplete(object responseData)
	{
		BGCommand.BGCommandResponse commandResponse = responseData as BGCommand.BGCommandResponse;
	}
	
	/// <summary>
	/// Looks up the slot by the UID echoed in the response data. On success, gold is removed now,
	/// the matching storage bar is shown and the item icon flies to it. On failure, the item added
	/// in UI_Item_Select is removed again and the player is told. Both paths drop the UID from
	/// uids.
	/// </summary>
	private void BuyRoadSideShopItemComplete(object responseData)
	{
		BGCommand.BGCommandResponse commandResponse = responseData as BGCommand.BGCommandResponse;

		int index 			= uids[commandResponse.data];
		if(commandResponse.isDone)
		{
			if(itemsData[index].FriendID.Equals("CL1:I01:Stein"))
			{
				BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_INTERACTION", "EVENT_INTERACTION_RSS_BUY_BOT_STRING", LevelHandler.get.Level.ToString());
			}
			else
			{
				if(UserHandler.get.fromNewspaper)
					BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_INTERACTION", "EVENT_INTERACTION_NEWS_BOUGHT_STRING", LevelHandler.get.Level.ToString());
			}
			
			InventoryData inventoryData	= InventoryHandler.get.inventoryDataManager.GetInventoryDataByID(itemsData[index].ID);
			
			GameObject itemSoldParent	= GOM.FindChild(itemObjects[index], "item_sold");
			
			ResourceHandler.get.data.RemoveGold(itemsData[index].Price);
			
			// Storage is chosen by comparing inventoryData.Type with the literal "TYPE_SILO";
			// anything else is treated as the barn.
			if(inventoryData.Type == "TYPE_SILO")
			{
				UIInventoryBar.get.DoVisible_ByType(TypesData.TYPE_INVENTORY_SILO);

				UIAnimation.get.MoveInventoryItem(inventoryData.InventoryType[0].objectName, itemSoldParent.transform.position,  UIAnimation.get.mInventoryIconParent.transform.position, UIAnimation.get.mInventoryIconSiloScale, itemsData[index].Count, true);
			}
			else
			{
				UIInventoryBar.get.DoVisible_ByType(TypesData.TYPE_INVENTORY_BARN);
				UIAnimation.get.MoveInventoryItem(inventoryData.InventoryType[0].objectName, itemSoldParent.transform.position,  UIAnimation.get.mInventoryIconParent.transform.position, UIAnimation.get.mInventoryIconBarnScale, itemsData[index].Count, true);
			}
			uids.Remove(commandResponse.data);
		}
		else
		{
			InventoryData inventoryData	= InventoryHandler.get.inventoryDataManager.GetInventoryDataByID(itemsData[index].ID);
			InventoryHandler.get.data.RemoveInventory(inventoryData, itemsData[index].Count);
			UIPopupMessage.get.UI_DoVisible("Someone has already bought it!");
			uids.Remove(commandResponse.data);
		}
	}
	
	
	/// <summary>
	/// Picks the bot or player analytics event from the buyer id of the slot stored in uids, then
	/// reports the gold stored in achGold for this UID to the achievements.
	/// </summary>
	private void CollectRoadSideShopItemComplete(object responseData)
	{
		BGCommand.BGCommandResponse commandResponse = responseData as BGCommand.BGCommandResponse;
		if(commandResponse.isDone)
		{
			if(itemsData[uids[commandResponse.data]].IDBuyer.Equals("CL1:I01:Stein"))
			{
				BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_INTERACTION", "EVENT_INTERACTION_RSS_SOLD_BOT_STRING", LevelHandler.get.Level.ToString());
			}
			else
			{
				BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_INTERACTION", "EVENT_INTERACTION_RSS_SOLD_STRING", LevelHandler.get.Level.ToString());
			}
			
			
			AchievementHandler.get.RoadSideShop(achGold[commandResponse.data]);
		}
		else
		{
			UIConnectionLost.get.UI_DoVisible();
		}
	}
	
	/// <summary>
	/// Reply to RoadsideShopAddItem from UI_Window_Item_Add; a failed reply shows the
	/// connection-lost window.
	/// </summary>
	private void PutOnSaleRoadSideShopItemComplete(object responseData)
	{
		BGCommand.BGCommandResponse commandResponse = responseData as BGCommand.BGCommandResponse;
		if(commandResponse.isDone)
		{
			BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_INTERACTION", "EVENT_INTERACTION_RSS_CREATE_STRING", LevelHandler.get.Level.ToString());
		
			AchievementHandler.get.Newspaper();
		}
		else
		{
			UIConnectionLost.get.UI_DoVisible();
		}
	}

	private void UI_DoUpdateData()
	{

	}
	
	/// <summary>
	/// Destroys the current tiles and recreates all of them from itemsData.
	/// </summary>
	private void UI_DoUpdateItems()
	{
		UI_Window_Items_Clear();
		UI_Window_Items_Create();
	}
	
	/// <summary>
	/// GameObject.Destroy takes effect at the end of the frame, so old tiles still exist alongside
	/// new ones until then.
	/// </summary>
	private void UI_Window_Items_Clear()
	{
		if(itemsParent	== null) { return; }
		foreach(Transform child in itemsParent.transform) {GameObject.Destroy(child.gameObject);}
	}

	/// <summary>
	/// Lists an item in slot i. The inventory record gets a fresh Guid that also becomes the
	/// listing UID, and the count is taken from storage before the server request is sent. An index
	/// outside itemsData is not written, but the tiles are still rebuilt and the request still
	/// sent.
	/// </summary>
	public void UI_Window_Item_Add(int i, string id, int count, int price, bool advertised)
	{
		RoadSideTypeData newRoadSideTypeData 	= new RoadSideTypeData();
		InventoryData inventoryData				= InventoryHandler.get.data.GetInventoryDataByID(id);
		inventoryData.UID						= Guid.NewGuid().ToString();
		
		newRoadSideTypeData.ID					= id;
		newRoadSideTypeData.Count				= count;
		newRoadSideTypeData.Price				= price;
		newRoadSideTypeData.State	 			= TypesData.TYPE_RSSHOP_TO_SELL;
		newRoadSideTypeData.Advertise			= advertised;
		newRoadSideTypeData.UID					= inventoryData.UID;
		
		InventoryHandler.get.inventoryDataManager.RemoveInventory(inventoryData, count);
		
		string ad					= (advertised) ? "true" : "false";
		
		BGClientHandler.get.RoadsideShopAddItem(inventoryData.UID, ad, id, count, price, PutOnSaleRoadSideShopItemComplete);
		
		if(i < itemsData.Count)
			itemsData[i] 	 					= newRoadSideTypeData;
		
		UI_DoUpdateItems();
		
		if(advertised)
		{
			Advertise_Start();
		}
	}
	
	/// <summary>
	/// Records the world position of the current touch as the drag origin, so the first UI_Move
	/// delta is measured from here.
	/// </summary>
	public void UI_Move_Start()
	{
		touchPosition = touchPos = CameraHandler.get.uiCamera.ScreenToWorldPoint(CameraHandler.get.currentTouch.pos);
	}
	
	/// <summary>
	/// Treats its argument as a screen position and converts it to world space. It moves
	/// itemsParent by the change since the previous call, zeroes y and z, and clamps local x to
	/// ±275 times half the entry count. Example: 7 entries gives 7/2 = 3, so x stays within
	/// -825..825.
	/// </summary>
	public void UI_Move(Vector3 delta)
	{
		touchPos = CameraHandler.get.uiCamera.ScreenToWorldPoint(delta);
		
		touchLastPosition = touchPos;
		touchDelta = touchLastPosition - touchPosition;
		touchPosition = touchLastPosition;
		
		itemsParent.transform.position += touchDelta;
		
		itemsParent.transform.position = new Vector3(itemsParent.transform.position.x, 0, 0);
		
		int halfItems	= (int) Mathf.RoundToInt(itemsData.Count / 2);
		float maxPosX  = 275 * halfItems;
		
		float x = Mathf.Clamp(itemsParent.transform.localPosition.x, -maxPosX, maxPosX);
		
		itemsParent.transform.localPosition = new Vector3(x, 0, 0);
	}
	
	public void UI_Move_End()
	{
		
	}
	
	#region EditSale
	/// <summary>
	/// Fills the edit panel from the chosen listing and stores it for PutOnSale. The slot index
	/// goes into the delete button's callback parameter. An already advertised listing hides the
	/// advert and confirm controls; otherwise UI_EditSale_ChangeText sets up the advert option.
	/// </summary>
	public void UI_EditSale_DoVisible(int item_number)
	{
		edit_sale_visible 				= true;
		edit_sale_parent.SetActive(edit_sale_visible);
		
		RoadSideTypeData item 			= itemsData[item_number];
		editSaleCurrentRoadSideTypeData	= item;
		
		edit_sale_item_sprite.sprite2D	= ObjectPoolHandler.get.GetSprite(InventoryHandler.get.data.GetInventoryDataByID(item.ID).InventoryType[0].objectName);
		edit_sale_item_sprite.material	= GOM.MaterialBySpriteName(edit_sale_item_sprite.sprite2D, false, false);
		SpriteSize.SetMiddle(edit_sale_item_sprite, 175);
		
		edit_sale_item_count.text 		= item.Count + "x";
		edit_sale_items_price.text 		= item.Price.ToString();

		// Starts unchecked; UI_EditSale_ChangeText or the countdown turns it on once a free advert
		// is available.
		advertiseBool					= false;

		bool active						= (!item.Advertise);
		edit_sale_button_ad.SetActive(active);
		edit_sale_button_put_on_sale.SetActive(active);
		
		edit_sale_time.gameObject.SetActive(active);
		edit_sale_advertise.gameObject.SetActive(active);
		edit_sale_button_delete.GetComponent<ButtonsHandler>().param[1].valueCallMethod = item_number;

		edit_sale_check_sprite.gameObject.SetActive(false);
		
		if(!item.Advertise)
		{
			UI_EditSale_ChangeText();
		}
	}
	
	/// <summary>
	/// Without a countdown, a free advert is offered and pre-checked. While a countdown runs, the
	/// ruby cost is shown and Advertise_Time_Counter updates the remaining time every second.
	/// </summary>
	public void UI_EditSale_ChangeText()
	{
		if(advertiseTime == null)
		{
			edit_sale_advertise.text = "Advertise 3H";
			edit_sale_time.text		= string.Empty;
			
			advertiseBool 			= true;
			edit_sale_check_sprite.gameObject.SetActive(true);
			
			edit_sale_ruby_cost_go.SetActive(false);
			
			advertiseTime = null;
		}
		else
		{
			edit_sale_ruby_cost_go.SetActive(true);
			
			edit_sale_advertise.text = "Free ad in";
			
			StartCoroutine(Advertise_Time_Counter());
		}
	}

	/// <summary>
	/// Clearing edit_sale_visible also ends Advertise_Time_Counter at its next check.
	/// </summary>
	public void UI_EditSale_DoHide()
	{
		edit_sale_visible 				= false;
		edit_sale_parent.SetActive(edit_sale_visible);
	}
	
	/// <summary>
	/// Once the wait is over or absent, the advert checkbox toggles freely. During the wait, the
	/// tap opens the purchase prompt and leaves the advert off.
	/// </summary>
	public void UI_EditSale_Advertise_SpeedUp()
	{
		if(editSaleCurrentRoadSideTypeData == null)
			return;
		
		if(advertiseTime == null || TimeActionHandler.get.TimeToString(advertiseTime.RemainingTime) == "Complete")
		{
			advertiseBool = !advertiseBool;
			edit_sale_check_sprite.gameObject.SetActive(advertiseBool);
		}
		else
		{
			UINotEnough.get.UI_PurchaseTime();
			advertiseBool = false;
		}
	}
	
	/// <summary>
	/// Used while building a tile; the overload below finds the tile by listing UID instead.
	/// </summary>
	private void HighlightNeeded(GameObject item)
	{		
		GameObject itemSaleToSell				= GOM.FindChild(item, "item_sale");
		GameObject itemSaleAdvertised			= GOM.FindChild(itemSaleToSell, "item_sale_advertise");
		
		if(itemSaleAdvertised != null)
			 itemSaleAdvertised.SetActive (true);
	}
	
	/// <summary>
	/// Stops at the first tile with a matching UID that has an advert badge.
	/// </summary>
	private void HighlightNeeded(RoadSideTypeData typeData)
	{
		foreach(GameObject item in itemObjects)
		{
		  UIRoadsideShopItem itemScript = item.GetComponent<UIRoadsideShopItem>();
		  
		  if(itemScript.roadSideTypeData.UID == typeData.UID)
		  {
			GameObject itemSaleToSell				= GOM.FindChild(item, "item_sale");
			GameObject itemSaleAdvertised			= GOM.FindChild(itemSaleToSell, "item_sale_advertise");
			
			if(itemSaleAdvertised != null)
			{
				itemSaleAdvertised.SetActive (true);
				return;
			}
		  }
		}
	}
	
	/// <summary>
	/// Advertising during a running countdown costs 1 ruby; otherwise it is free. Either way the
	/// listing is flagged, the tiles are rebuilt and the countdown restarts. Unchecked, the listing
	/// stays unadvertised. The panel closes in every case.
	/// </summary>
	public void UI_EditSale_PutOnSale()
	{
		if(advertiseBool)
		{
			if(advertiseTime != null && advertiseTime.RemainingTime != new TimeSpan(0))
			{
				if(ResourceHandler.get.data.RubyCheckPrice(1))
				{
					BGClientHandler.get.RoadsideShopAdvertise(this.editSaleCurrentRoadSideTypeData.UID, null);
					this.editSaleCurrentRoadSideTypeData.Advertise = true;
					UI_DoUpdateItems();
					
					ResourceHandler.get.data.RemoveRuby(1);
					
					Advertise_Start();
				}
				else
				{
					this.editSaleCurrentRoadSideTypeData.Advertise = false;
					UIPopupMessage.get.UI_DoVisible("Not enough ruby!");
				}
			}
			else
			{
				BGClientHandler.get.RoadsideShopAdvertise(this.editSaleCurrentRoadSideTypeData.UID, null);
				this.editSaleCurrentRoadSideTypeData.Advertise = true;
				UI_DoUpdateItems();
				Advertise_Start();
			}
		}
		else
		{
			this.editSaleCurrentRoadSideTypeData.Advertise = false;
		}
		
		UI_EditSale_DoHide();
	}
	
	/// <summary>
	/// Removing a listing costs 1 ruby. The slot goes back to AVAILABLE with no advert and the
	/// tiles are rebuilt. The panel closes whether or not the ruby was available.
	/// </summary>
	public void UI_EditSale_Delete(int i)
	{
		if(ResourceHandler.get.data.RubyCheckPrice(1))
		{
			BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, 10060004, itemsData[i].UID, itemsData[i].UserID, string.Empty, 0, 0);
			BGClientHandler.get.SendCommand(DeleteRoadSideShopItemComplete);		

			ResourceHandler.get.data.RemoveRuby(1);
			
			itemsData[i].State 				= TypesData.TYPE_RSSHOP_AVAILABLE;
			itemsData[i].Advertise			= false;
			UI_DoUpdateItems();
			
			AudioHandler.get.AudioPlay("store_buy", this.gameObject);
		}
		else
		{
			
		}
		
		UI_EditSale_DoHide();
	}

	/// <summary>
	/// Restarts the countdown from now, which blocks a free advert until it completes.
	/// </summary>
	public void Advertise_Start()
	{
		advertiseTime = new TimeAction(string.Empty, 300, DateTime.Now, string.Empty);
	}
	
	/// <summary>
	/// Ticks once a second while the edit panel is open and a countdown exists. When TimeToString
	/// reports "Complete", the countdown is cleared and the free advert is offered, which ends the
	/// loop on the next check.
	/// </summary>
	IEnumerator Advertise_Time_Counter()
	{
		while(edit_sale_visible && advertiseTime != null)
		{
			if(advertiseTime == null || TimeActionHandler.get.TimeToString(advertiseTime.RemainingTime) == "Complete")
			{
				edit_sale_advertise.text = "Advertise 3H";
				edit_sale_time.text		= string.Empty;
				
				advertiseBool 			= true;
				edit_sale_check_sprite.gameObject.SetActive(true);
				
				advertiseTime			= null;
				
				edit_sale_ruby_cost_go.SetActive(false);
			}
			else
			{
				edit_sale_time.text		= TimeActionHandler.get.TimeToString(advertiseTime.RemainingTime);
				edit_sale_advertise.text = "Free ad in";
			}
			yield return new WaitForSeconds(1f);
		}
	}
	#endregion
	
	/// <summary>
	/// Only the close button is toggled.
	/// </summary>
	public void UI_Buttons_Enabled(bool _enabled)
	{
		uiButtonClose.SetActive(_enabled);
	}
	
	public void Item_Sold_OnBuilding_DoVisible()
	{
		// Finds the placed building by its name and calls Inventory_Production_Complete on its
		// special-building component with an empty argument.
		BuildingType building 			= BuildingHandler.get.data.Building_OnMap_Get_By_Name("Roadside Shop");
		BuildingTypeSpecialBuilding s 	= building.buildingObject.GetComponent<BuildingTypeSpecialBuilding>();
		s.Inventory_Production_Complete("");
	}
	
	public void Item_Sold_OnBuilding_DoHide()
	{
		// Performs the same lookup and call as Item_Sold_OnBuilding_DoVisible.
		BuildingType building 			= BuildingHandler.get.data.Building_OnMap_Get_By_Name("Roadside Shop");
		BuildingTypeSpecialBuilding s 	= building.buildingObject.GetComponent<BuildingTypeSpecialBuilding>();
		s.Inventory_Production_Complete("");
	}
	#endregion
}
