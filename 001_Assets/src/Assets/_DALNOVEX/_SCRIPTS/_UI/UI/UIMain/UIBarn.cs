/*
 * Runs the barn storage window: showing it dims the screen behind the panel, builds or refreshes
 * one tile per stored item and one tile per upgrade requirement, animates a capacity gauge and
 * moves the camera to the building. Two dictionaries keep tiles keyed by their data, so reopening
 * the window updates counts instead of creating new tiles. The upgrade button spends the required
 * items, raises capacity, sends a server command and reloads the requirement tiles; missing items
 * can be bought with rubies at 8 per unit. Drag methods scroll the item grid vertically, with
 * damped borders and a HOTween glide. UI_DoInit must run before the load methods, because it
 * creates the dictionaries and the size label reference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;
using Holoville.HOTween;
using System;

public class UIBarn : MonoBehaviour, IUIProvider {

	/// <summary>
	/// Other classes reach this window through UIBarn.get, which resolves the shared instance from
	/// Singleton&lt;UIBarn&gt;.
	/// </summary>
	public static UIBarn get{ get { return Singleton<UIBarn>.Instance; } }

	public GameObject ui_size_label;

	#region /*--IUI--*/

	/// <summary>
	/// Set once by UI_DoInit, so registration, dictionary creation and prefab selection run only on
	/// the first call.
	/// </summary>
	public bool inited{ get; set; }
	/// <summary>
	/// UI_DoVisible and UI_DoHide each return early when this flag already matches, so repeated
	/// calls do nothing.
	/// </summary>
	public bool visible{ get; set; }

	/// <summary>
	/// Read in UI_DoInit; selects the prefab, grid steps, sprite and collider sizes, drag row
	/// height and the scroll threshold.
	/// </summary>
	private bool isSmartphone;

	/// <summary>
	/// Fetched from ui_size_label in UI_DoInit; UI_Increase_Label_Update reads it, so init has to
	/// come first.
	/// </summary>
	private UILabel size_label;

	public GameObject panel;

	public bool uiResizableByScreenSize;
	public bool resizable { 

		get { return uiResizableByScreenSize; }
		set { uiResizableByScreenSize = value; }
	}
	
	/// <summary>
	/// Reads and writes the transform's name directly.
	/// </summary>
	public string name {

        get {return transform.name; } 
        set {transform.name = value; }
    }

	#endregion

	public UILabel pageChangeButtonLabel;

	public BuildingTypeSpecialBuilding buildingType;


	public Transform progressBarArrow;
	public UILabel  progressBarCountLabel;
	/// <summary>
	/// progressBarSize and progressBarMaxSize are the targets; the two View fields below hold what
	/// the gauge currently shows and are stepped toward the targets each frame.
	/// </summary>
	public int    	progressBarSize;
	public int    	progressBarMaxSize;
    
    public int    	progressBarViewSize;
	public int    	progressBarViewMaxSize;

	/// <summary>
	/// False shows the items page, true shows the increase-storage page; UI_Pages_Change_Next flips
	/// it.
	/// </summary>
	public bool		panelPageChange;

	/// <summary>
	/// Filled by UI_Main_Panel_Item_Create_Coroutine and not cleared in this class, so tiles
	/// survive hiding and later openings only update their counts.
	/// </summary>
	public Dictionary<InventoryData, GameObject> uiMainPanelInventoriesData;
		public GameObject uiMainPanelItemsPanel;
		public GameObject uiMainPanelItemsParent;
		public GameObject uiMainPanelItemPrefab;

		public GameObject uiMainPanelItemPrefabSmartphone;

		/// <summary>
		/// Wrapping happens when the column exceeds this value, so each row holds four tiles
		/// (columns 0 to 3).
		/// </summary>
		private int columnsInRow = 3;

		/// <summary>
		/// Row height used for the bottom drag border; UI_DoInit raises it to 340 on smartphones.
		/// </summary>
		private int rowWidthDrag = 250;

		/// <summary>
		/// Grid cursor shared by tile creation and UI_Main_Panel_Items_Sort; after sorting, the row
		/// value feeds the drag border in UI_Move_Delta.
		/// </summary>
		public int 	uiMainPanelTableColumn;
		public int 	uiMainPanelTableRow;

		/// <summary>
		/// Replaced at the start of every UI_Main_Panel_Items_Sort.
		/// </summary>
		public Vector3 uimainPanelItemsStartPosition = new Vector3(-525f, -60f, 0f);

	public Dictionary<RequireType, GameObject> uiIncreasePanelRequiresData;
		public GameObject uiIncreasePanelItemsPanel;
		public GameObject uiIncreasePanelItemsParent;
		public GameObject uiIncreasePanelItemPrefab;
		public GameObject uiIncreasePanelCheckButton;
		/// <summary>
		/// Each requirement coroutine ANDs its own result into this flag after
		/// UI_Increase_Panel_Items_Load resets it to true; ToggleCheckButton and
		/// UI_Increase_Button_Check read the result.
		/// </summary>
		public bool	uiIncreasePanelIncreaseSizeCan = true;

	//--Drag
	public GameObject ui_panel_dragged;

	public Vector3 touchPos;
	public Vector3 touchPosition;
	/// <summary>
	/// Difference between the last two touch points in world space; the inertia tween in
	/// UI_Move_End drives it toward zero.
	/// </summary>
	public Vector3 touchDelta;
	public Vector3 touchLastPosition;
	/// <summary>
	/// Id for the snap and inertia tweens; regenerated in UI_Move_End and used to kill them on the
	/// next touch.
	/// </summary>
	public string touchAnimationID;
	public bool touchDragEnd;

	/// <summary>
	/// Set by UI_Move_Delta after comparing the panel's local y with borderMin and borderMax; while
	/// either is true, movement is damped.
	/// </summary>
	public bool outOfBorderTop;
	public bool outOfBorderBottom;

	public float borderMin;
	public float borderMax;

    private Vector2 UiRootOffset
    {
        get
        {
            float x = 5000f;
            float y = 0f;

            return new Vector2(x , y);
        }
    }

    /// <summary>
    /// Multiplies by a fixed factor; the float overload below uses the same factor.
    /// </summary>
    private Vector3 UiRootScale(Vector3 value)
    {
        float scale = 0.001302083f;
        return value * scale;
    }

    private float UiRootScale(float value)
    {
        float scale = 0.001302083f;

        return value * scale;
    }

    //Use it for scaling back to normal
    private Vector3 UiRootScaleDevite(Vector3 value)
    {
        float scale = 0.001302083f;

        return value / scale / (750f / CameraHandler.get.mainCamera.orthographicSize);
    }

    //Use it for scaling back to normal
    private float UiRootScaleDevite(float value)
    {
        float scale = 0.001302083f;

        return value / scale / (750f / CameraHandler.get.mainCamera.orthographicSize);
    }

    /// <summary>
    /// Each default is a base size doubled; the getters below return them unchanged.
    /// </summary>
    private float uiSizeUpDefault   = 400f * 2f;
    private float uiSizeDownDefault = 325f * 2f;
    private float uiSizeLeftDefault = 562.50f * 2f;
    private float uiSizeRightDefault= 225f * 2f;

    public float UiSizeUp

    {
        get
        {
            return uiSizeUpDefault;
        }
    }

    public float UiSizeDown
    {
        get
        {
            return uiSizeDownDefault;
        }
    }

    public float UiSizeLeft
    {
        get
        {
            return uiSizeLeftDefault;
        }
    }

    public float UiSizeRight
    {
        get
        {
            return uiSizeRightDefault;
        }
    }

	/// <summary>
	/// Updated by DetectBuldingLevel from the current maximum capacity.
	/// </summary>
	private int barnLevel = 1;
	
	#region IUI_METHODS

	public void UI_DoInit() {
		if (!inited)
		{
			// Registration with UIHanlder happens only here, inside the once-only block.
			UIHanlder.get.UI_Add (this);
			
			uiMainPanelInventoriesData =  new Dictionary<InventoryData, GameObject>();

			uiIncreasePanelRequiresData =  new Dictionary<RequireType, GameObject>();

			inited = true;
			
			// Walks increaseXpCount from index 2 and calls SetRequiredIncreaseCount once for each
			// step needed to reach an entry no smaller than BarnMaxSize. For example, entries at 2
			// and 3 below the maximum and entry 4 at or above it give two calls; if entry 2
			// already reaches it, there are none. The array therefore needs such an entry past
			// index 2.
			RequireTypeData requireData = InventoryHandler.get.data.GetRequiredById(buildingType.data.ID);
			
			int iteration = 2;
			
			int oldRequiredForIncrease = requireData.increaseXpCount[iteration];
			
			while(oldRequiredForIncrease < InventoryHandler.get.BarnMaxSize)
			{
				oldRequiredForIncrease = requireData.increaseXpCount[++iteration];
				
				InventoryHandler.get.data.SetRequiredIncreaseCount("5002");
			}


			isSmartphone = SmartphoneDetector.get.IsSmartphone;
			
			
			// The prefab swap happens before any tile exists, so every tile created later uses the
			// smartphone prefab.
			if (isSmartphone)
			{
				uiMainPanelItemPrefab = uiMainPanelItemPrefabSmartphone;
				rowWidthDrag = 340;
			}
			
			

			size_label = ui_size_label.GetComponent<UILabel>();
		}
	}
	
	/// <summary>
	/// True creates a sibling panel one depth below the window, holding a full-screen tinted sprite
	/// stretched on both axes with a box collider over the area behind the window. False looks that
	/// panel up by name under the same parent and destroys it.
	/// </summary>
	private void UI_DarkBackground(bool doVisible)
	{
		if (doVisible)
		{
			Transform parent = panel.transform.parent;
			
			GameObject dark_background_panel = GOM.CreateObjectLocal(parent.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundPanelName);
			dark_background_panel.layer = parent.gameObject.layer;
			
			UIPanel uiPanel = dark_background_panel.AddComponent<UIPanel>();	
			// One less than the window's depth, so the dark layer draws behind the window.
			uiPanel.depth = this.panel.GetComponent<UIPanel>().depth - 1;

			GameObject dark_background = GOM.CreateObjectLocal(dark_background_panel, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundName);
			
			UI2DSprite dark_background_sprite = dark_background.AddComponent<UI2DSprite>();
			dark_background_sprite.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
			dark_background_sprite.gameObject.layer = uiPanel.gameObject.layer;
			dark_background_sprite.color = UIHanlder.get.uiDarkBackgroundColor;
			dark_background_sprite.width = ResolutionManager.WidthForUI;
			dark_background_sprite.height = ResolutionManager.HeightForUI;


			uiPanel.sortingOrder = 0;

			dark_background_sprite.autoResizeBoxCollider = true;
			
			UIStretch stretch = dark_background.AddComponent<UIStretch>();
			stretch.style = UIStretch.Style.Both;
			
			BoxCollider box_collider = dark_background.AddComponent<BoxCollider>();
			box_collider.size  = new Vector3(ResolutionManager.WidthForUI,ResolutionManager.HeightForUI,3f);
		}
		else
		{
			Transform parent = panel.transform.parent;
			
			GameObject background_panel = parent.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
			
			if(background_panel!=null)
			{
				Destroy(background_panel);
			}
		}
	}

	/// <summary>
	/// Order matters: init supplies the dictionaries and size_label to the loaders, and sorting
	/// comes last. Unity runs a started coroutine up to its first yield at once, so the tile
	/// coroutines have already parented their tiles by the time the sort collects children.
	/// </summary>
	public void UI_DoVisible()
	{
		if (!visible)
		{
			UI_DarkBackground(true);

			UI_DoInit();
			
			UIHanlder.get.UI_Close_BesidesThis(this);
			
			UI_DoVisible_Animation();
			
			UI_Main_Panel_Items_Load();
			
			UI_Increase_Label_Update();
			
			UI_Increase_Panel_Items_Load();
			
			UI_DoVisible_ProgressBar_Update();
			
			UI_Reposition();

			UI_Main_Panel_Items_Sort();
			
			visible = true;
			
			UIHanlder.get.UI_DoVisibled(this);
		}
	}
	
	/// <summary>
	/// Shows the capacity the next upgrade would give, as reported by GetBarnNextCount.
	/// </summary>
	public void UI_Increase_Label_Update()
	{
		int nextSize = InventoryHandler.get.data.GetBarnNextCount();
		
		size_label.text = "Increase Storage to " + nextSize.ToString();
	}
	
	/// <summary>
	/// Lays out all item tiles in comparer order, four per row, 325 apart horizontally and 250 down
	/// per row (345 and 330 on smartphones). Tablet trace: tiles 0 to 3 land at x -545, -220, 105
	/// and 430 with y -75; the fourth pushes the column to 4, which wraps to column 0, row 1, so
	/// tile 4 sits at (-545, -325).
	/// </summary>
	public void UI_Main_Panel_Items_Sort()
	{
		float positionXStep = isSmartphone ? 345f : 325f;
		float positionYStep = isSmartphone ? -330f : -250f;
		uimainPanelItemsStartPosition = new Vector3(-545f, -75f, 0f);
		if (isSmartphone) 
		{
			uimainPanelItemsStartPosition.y = -115f;
		}

		uiMainPanelTableColumn = 0;
		uiMainPanelTableRow = 0;
				
		List<Transform> itemsChild = new List<Transform>();
		// Copies the children into a list so they can be sorted with UIBarnItemComparer.
		foreach(Transform prefabItem in uiMainPanelItemsParent.transform)
		{
			itemsChild.Add(prefabItem);
		}
		
		itemsChild.Sort(0, itemsChild.Count, new UIBarnItemComparer());
		
		foreach(Transform prefabItem in itemsChild)
		{
			Vector3 itemFrameloObalPosition = new Vector3(uimainPanelItemsStartPosition.x + positionXStep * uiMainPanelTableColumn, 
			                                              uimainPanelItemsStartPosition.y + positionYStep * uiMainPanelTableRow , 
			                                              0f);
			
			uiMainPanelTableColumn++;
			
			if (uiMainPanelTableColumn > columnsInRow)
			{
				uiMainPanelTableColumn = 0;
				uiMainPanelTableRow++;
			}

			prefabItem.localPosition = itemFrameloObalPosition;
		}
	}

	/// <summary>
	/// Hides the panel, removes the dark background, tells UIHanlder and closes the info panel.
	/// </summary>
	public void UI_DoHide()
	{
		if (visible)
		{
			UI_DoHide_Animation();
			 
			visible = false;
			
			UI_DarkBackground(false);
			
			UIHanlder.get.UI_Hided(this);
			
			UIInfoPanel.get.UI_DoHide();
			
			// UIBarnItem.animatedObject is static, so a tile left scaled down is restored to full
			// size and released here.
			if (UIBarnItem.animatedObject != null)
			{
				UIBarnItem.animatedObject.transform.localScale = Vector3.one;
				UIBarnItem.animatedObject = null;
			}
		}
	}
	
	public void UI_DoUpdate()
	{
		
	}

	public void UI_DoResizeByScreenSize()
	{

	}

	#endregion

	/// <summary>
	/// Sets the building before showing, because the requirement lookup and the camera move read
	/// buildingType; if the window is already visible, only the field changes.
	/// </summary>
	public void UI_DoVisible_ByType(BuildingTypeSpecialBuilding buildingTypeSpecialBuilding)
	{
		buildingType = buildingTypeSpecialBuilding;

		UI_DoVisible();
	}
	/// <summary>
	/// Scales the panel from 1.15 back to 1 along a curved path over 0.45 seconds. A random id from
	/// 0 to 9999 tags the tween and is passed to DestroyAnimatedById on completion.
	/// </summary>
	public void UI_DoVisible_Animation()
	{
		string GUID = UnityEngine.Random.Range(0,10000).ToString();
		
		panel.SetActive(true);
		
		Vector3[] path = new Vector3[2];
		path[0] = new Vector3(1.15f, 1.15f, 1.15f);
		path[1] = new Vector3(1f, 1f, 1f);
		
		HOTween.To(panel.transform, 
		               0.45f, 
		               new TweenParms().Prop("localScale", new PlugVector3Path(path, PathType.Curved)).
		                                Id(GUID).
		                                Ease(EaseType.EaseInOutCubic).
		                                OnComplete(DestroyAnimatedById, GUID));
	}
	
	/// <summary>
	/// Takes the first completion parameter as a tween id and kills every tween registered under
	/// it.
	/// </summary>
	private void DestroyAnimatedById(TweenEvent e)
	{
		if (e.parms!=null)
		{
			string guid = e.parms[0].ToString();
			
			if(guid!= null)
			{
				List<IHOTweenComponent> tweeners =  HOTween.GetTweensById(guid, false);
				
				foreach (Tweener manager_tween in tweeners) 
				{
					manager_tween.Kill();
				}
			}
		}
	}
	
	/// <summary>
	/// Zero scale plus deactivation; the show animation restores the scale from its path.
	/// </summary>
	public void UI_DoHide_Animation()
	{		
		panel.transform.localScale = Vector3.zero;
		panel.SetActive(false);
	}
	
	public void UI_Main_Panel_Items_Load()
	{
		InventoryData[] inventoriesData = InventoryHandler.get.data.GetItemsTypeBarnSortedByCountAndRequireLevel;
		
		UI_Main_Panel_Items_Create(inventoriesData);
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
	/// If the entry already has a tile, only its count label changes. Otherwise it creates a tile
	/// at the grid cursor with a 275 step (the later sort repositions it), takes the sprite from
	/// the first inventory type, sizes it to 250 or 140, registers it and advances the cursor. Both
	/// paths then reset the collider and UIBarnItem data.
	/// </summary>
	private IEnumerator UI_Main_Panel_Item_Create_Coroutine(InventoryData inventoryData)
	{
		GameObject uiItemObject = null;
		
		if (uiMainPanelInventoriesData.ContainsKey(inventoryData))
		{
			uiItemObject = uiMainPanelInventoriesData[inventoryData];
			
			UILabel uiItemCountLabel = GOM.FindInChild<UILabel>(uiItemObject, "ui_barn_main_item_count_label");
			
			uiItemCountLabel.text = inventoryData.Count.ToString();
		}
		else 
		{
			Vector3 itemFrameloObalPosition = new Vector3(uimainPanelItemsStartPosition.x + 275f * uiMainPanelTableColumn, 
			                                              uimainPanelItemsStartPosition.y + -250 * uiMainPanelTableRow, 
			                                              0f);
			
			uiItemObject = GOM.InstantiateObjectLocal(uiMainPanelItemPrefab, 
			                                          uiMainPanelItemsParent, 
			                                          itemFrameloObalPosition, 
			                                          Vector3.one,  
			                                          "ui_item_" + inventoryData.ID);
			UILabel uiItemCountLabel = GOM.FindInChild<UILabel>(uiItemObject, "ui_barn_main_item_count_label");
			
			uiItemCountLabel.text = inventoryData.Count.ToString();
			
			UI2DSprite uiItemMainSprite = uiItemObject.transform.GetOrAddComponent<UI2DSprite>();
			
			uiItemMainSprite.sprite2D = ObjectPoolHandler.get.GetSprite(inventoryData.InventoryType[0].objectName);
			uiItemMainSprite.material = GOM.MaterialBySpriteName(uiItemMainSprite.sprite2D, false ,false);

			int spriteSize = isSmartphone ? 250 : 140;
			SpriteSize.SetMiddle(uiItemMainSprite, spriteSize);
			
			uiMainPanelInventoriesData.Add(inventoryData, uiItemObject);
			
			uiMainPanelTableColumn++;
			
			if (uiMainPanelTableColumn > columnsInRow)
			{
				uiMainPanelTableColumn = 0;
				uiMainPanelTableRow++;
			}
		}
		
		// Smartphones get a centred 300 by 300 collider; otherwise it is 300 by 200, shifted 50 to
		// the right.
		BoxCollider bc = uiItemObject.transform.GetOrAddComponent<BoxCollider>();
		int colliderHeight = 300;
		if (!isSmartphone) 
		{
			bc.center = new Vector3(50f,0f,0f);
			colliderHeight = 200;
		}
		bc.size = new Vector3(300f, colliderHeight,2f);
		
		UIBarnItem barn_item = uiItemObject.transform.GetOrAddComponent<UIBarnItem>();
		barn_item.inventory_data = inventoryData;
		barn_item.item_object = uiItemObject;
		// Target and source scales are handed to the UIBarnItem component.
		barn_item.size_target = new Vector3(0.8f, 0.8f, 0.8f);
		barn_item.size_source = Vector3.one;
		
		yield return null;
	}
	
	/// <summary>
	/// The flag must be true before the coroutines start, since each can only turn it false; the
	/// coroutines run to their yield during the call, so the button colour reflects every
	/// requirement.
	/// </summary>
	public void UI_Increase_Panel_Items_Load()
	{
		uiIncreasePanelIncreaseSizeCan = true;

		RequireTypeData requireTypeData = InventoryHandler.get.data.GetRequiredById(buildingType.data.ID);
		
		UI_Increase_Panel_Items_Create(requireTypeData);
		
		ToggleCheckButton();
	}
	
	/// <summary>
	/// The loop index sets the tile's x position and the value passed back by its speed-up button.
	/// </summary>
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
	/// White marks means the upgrade can be paid for, grey means at least one requirement is short.
	/// </summary>
	public void ToggleCheckButton()
	{
		UI2DSprite check_back = uiIncreasePanelCheckButton.transform.FindChild("ui_barn_button_sprite_increase_storage_check_background").GetComponent<UI2DSprite>();
		UI2DSprite check_main = uiIncreasePanelCheckButton.transform.FindChild("ui_barn_button_sprite_increase_storage_check_main").GetComponent<UI2DSprite>();

		if (uiIncreasePanelIncreaseSizeCan)
		{
			check_back.color = Color.white;
			check_main.color = Color.white;
		}
		else
		{
			check_back.color = Color.gray;
			check_main.color = Color.gray;
		}
	}

	/// <summary>
	/// Need count is countByIncreaseCount at the current GetBarnIncreaseCount; have count is the
	/// stored amount. With enough, the have label is white, the check mark shows and the speed-up
	/// button hides. Otherwise the label is red and the speed-up button shows a price of 8 per
	/// missing unit, so need 10 and have 7 gives 24. New tiles sit at x = -410 + 275 * index, with
	/// sprite depth index + 2.
	/// </summary>
	private IEnumerator UI_Increase_Panel_Item_Create_Coroutine(RequireType requireType, int iteration)
	{
		GameObject uiItemObject = null;

		bool	isInventoryEnough = true;

		if (uiIncreasePanelRequiresData.ContainsKey(requireType))
		{
			InventoryData inventoryData = InventoryHandler.get.data.GetInventoryDataByID(requireType.requireId);
			
			uiItemObject = uiIncreasePanelRequiresData[requireType];

			UILabel labelNeedCount = GOM.FindInChild<UILabel>(uiItemObject, "ui_barn_need_count_label");
			
			int itemNeedCount = requireType.countByIncreaseCount[InventoryHandler.get.data.GetBarnIncreaseCount];

			labelNeedCount.text = "/ " + itemNeedCount.ToString();
			
			UILabel labelHasCount = uiItemObject.transform.FindChild("ui_barn_has_count_label").GetComponent<UILabel>();
			
			int itemHasCount = inventoryData.Count;
			
			if (itemHasCount >= itemNeedCount)
			{
				labelHasCount.color = Color.white;
				
				uiItemObject.transform.FindChild("ui_checkup").gameObject.SetActive(true);
				
				GameObject uiItemSpeedUpButton = uiItemObject.transform.FindChild("ui_speedup").gameObject;
								
				uiItemSpeedUpButton.SetActive(false);
			}
			else
			{
				labelHasCount.color = Color.red;
				
				uiItemObject.transform.FindChild("ui_checkup").gameObject.SetActive(false);

				isInventoryEnough = false;
				
				GameObject uiItemSpeedUpButton = uiItemObject.transform.FindChild("ui_speedup").gameObject;
				
				uiItemSpeedUpButton.SetActive(true);
				
				GameObject uiItemSpeedUpButtonLabel = uiItemSpeedUpButton.transform.FindChild("label_coast").gameObject;
				
				UILabel label = uiItemSpeedUpButtonLabel.GetComponent<UILabel>();
				label.text = (8 * (itemNeedCount - itemHasCount)) + string.Empty ;
				
				ButtonsHandler bh = uiItemSpeedUpButton.transform.GetOrAddComponent<ButtonsHandler>();
				
				// Points the button at UI_IncreasePanel_Item_IncreaseCount on this object, passing
				// the requirement index.
				bh.param[1].nameCallMethod = "UI_IncreasePanel_Item_IncreaseCount";
				bh.param[1].target_object = gameObject;
				bh.param[1].valueCallMethod = iteration;

			}
					
			labelHasCount.text = itemHasCount.ToString();
		}
		else
		{
			InventoryData inventoryData = InventoryHandler.get.data.GetInventoryDataByID(requireType.requireId);
			
			uiItemObject = GOM.InstantiateObjectLocal(uiIncreasePanelItemPrefab, 
			                                          uiIncreasePanelItemsParent, 
			                                          new Vector3(-410f + 275f * iteration, -50f, 0f), 
			                                          Vector3.one, 
			                                          "ui_item_" + inventoryData.ID);

			UI2DSprite uiItemMainSprite = uiItemObject.transform.GetComponent<UI2DSprite>();
			
			uiItemMainSprite.sprite2D = ObjectPoolHandler.get.GetSprite(inventoryData.InventoryType[0].objectName);
			uiItemMainSprite.material = GOM.MaterialBySpriteName(uiItemMainSprite.sprite2D, false ,false);
			
			SpriteSize.SetMiddle(uiItemMainSprite, 140);
			
			uiItemMainSprite.depth = iteration + 2;

			UILabel labelNeedCount = GOM.FindInChild<UILabel>(uiItemObject, "ui_barn_need_count_label");
			
			int itemNeedCount = requireType.countByIncreaseCount[InventoryHandler.get.data.GetBarnIncreaseCount];
			
			labelNeedCount.text = "/ " + itemNeedCount.ToString();
			
			UILabel labelHasCount = uiItemObject.transform.FindChild("ui_barn_has_count_label").GetComponent<UILabel>();
			
			int itemHasCount = inventoryData.Count;

			if (itemHasCount >= itemNeedCount)
			{
				labelHasCount.color = Color.white;
				
				uiItemObject.transform.FindChild("ui_checkup").gameObject.SetActive(true);
				
				GameObject uiItemSpeedUpButton = uiItemObject.transform.FindChild("ui_speedup").gameObject;
								
				uiItemSpeedUpButton.SetActive(false);
			}
			else
			{
				labelHasCount.color = Color.red;
				
				uiItemObject.transform.FindChild("ui_checkup").gameObject.SetActive(false);

				isInventoryEnough = false;
				
				GameObject uiItemSpeedUpButton = uiItemObject.transform.FindChild("ui_speedup").gameObject;
				
				uiItemSpeedUpButton.SetActive(true);
				
				GameObject uiItemSpeedUpButtonLabel = uiItemSpeedUpButton.transform.FindChild("label_coast").gameObject;
				
				UILabel label = uiItemSpeedUpButtonLabel.GetComponent<UILabel>();
				label.text = (8 * (itemNeedCount - itemHasCount)) + string.Empty ;
				
				ButtonsHandler bh = uiItemSpeedUpButton.transform.GetOrAddComponent<ButtonsHandler>();
				
				bh.param[1].nameCallMethod = "UI_IncreasePanel_Item_IncreaseCount";
				bh.param[1].target_object = gameObject;
				bh.param[1].valueCallMethod = iteration;

			}
			
			labelHasCount.text = itemHasCount.ToString();
			
			uiIncreasePanelRequiresData.Add(requireType, uiItemObject);
		}

		// Keeps the flag false once any requirement has been short during this load.
		uiIncreasePanelIncreaseSizeCan = uiIncreasePanelIncreaseSizeCan && isInventoryEnough;

		yield return null;
	}
	
	/// <summary>
	/// Removes each required amount, staggers the fly-in animations, raises capacity, sends the
	/// upgrade command and then refreshes the tiles, gauge, label, sound and building look. Need
	/// counts are read before AddBarnMaxCount runs. When the flag is false, only the popup appears.
	/// </summary>
	public void UI_Increase_Button_Check()
	{
		if (uiIncreasePanelIncreaseSizeCan)
		{
			RequireTypeData requireTypeData = InventoryHandler.get.data.GetRequiredById(buildingType.data.ID);
			
			for (int i = 0; i < requireTypeData.require.Count; i++)
			{
				RequireType requireType = requireTypeData.require[i];
				
				int itemNeedCount = requireType.countByIncreaseCount[InventoryHandler.get.data.GetBarnIncreaseCount];
				
				if(InventoryHandler.get.data.RemoveInventory(InventoryHandler.get.data.GetInventoryDataByID(requireType.requireId), 
				                                          itemNeedCount))
				{
				}
				
				StartCoroutine(MoveItems(requireType, itemNeedCount, i));
			}
			
			InventoryHandler.get.data.AddBarnMaxCount();
			
			// Queues a numeric command with the player's login; BG_Upgrade_Callback gets the
			// response.
			BGClientHandler.get.SetCommand(
			    UserHandler.get.data.GetLogin,
			    10110001,
			    string.Empty,
			    string.Empty,
			    string.Empty,
			    0,
			    0);

			BGClientHandler.get.SendCommand(BG_Upgrade_Callback);
			
			uiIncreasePanelIncreaseSizeCan = false;
			
			// Reloading resets the flag and recomputes it against the requirements read after the
			// upgrade.
			UI_Increase_Panel_Items_Load();
			
			UI_DoVisible_ProgressBar_Update();
			
			UI_Increase_Label_Update();
			
			AudioHandler.get.AudioPlay("ambar_upgrade", "Silo", gameObject);
			DetectBuldingLevel();
		}
		else
		{
			UIPopupMessage.get.UI_DoVisible("Not enough items!");
		}
	}
	
	/// <summary>
	/// Index 0 starts at once, later items wait index / 4 seconds (index 2 waits 0.5), then each
	/// icon and count moves from 100 units above the building to the building in 0.4 seconds.
	/// </summary>
	private IEnumerator MoveItems(RequireType rt, int count, int iteration_number)
	{
		float wait_time = 0f;

		if (iteration_number != 0)
		{
			wait_time = iteration_number/4f;
		}

		yield return new WaitForSeconds(wait_time);

		UIAnimation.get.MoveItemAndNumberToPointByTime(0.4f,
		                                               100,
		                                               InventoryHandler.get.data.GetInventoryDataByID(rt.requireId).InventoryType[0].objectName,
		                                               CameraHandler.get.WorldUIToMainCamera(buildingType.transform.position + new Vector3(0,100,0)),
		                                               CameraHandler.get.WorldUIToMainCamera(buildingType.transform.position),
			                                           EaseType.Linear,
		                                               count);
	}
	
	/// <summary>
	/// Flips between the items page and the increase page; the button text comes from language keys
	/// and the size label shows only on the increase page.
	/// </summary>
	public void UI_Pages_Change_Next()
	{
		if (!panelPageChange)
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
	/// Buys only the shortfall: need 5 and have 2 gives 3 units for 24 rubies. When the player can
	/// afford it, the items and any purchase XP are added, rubies are removed, the purchase goes to
	/// the server and the tiles and gauge refresh. When the player already has enough, nothing
	/// happens.
	/// </summary>
	public void UI_IncreasePanel_Item_IncreaseCount(int pressedItemIteration)
	{
		RequireType requireType = InventoryHandler.get.data.GetRequiredById(buildingType.data.ID).require[pressedItemIteration];
		
		int itemHasCount = InventoryHandler.get.data.GetInventoryDataByID(requireType.requireId).Count;
		
		int itemNeedCount = requireType.countByIncreaseCount[InventoryHandler.get.data.GetBarnIncreaseCount];
			
		if (itemHasCount  < itemNeedCount)
		{
			int countForRuby =  itemNeedCount - itemHasCount;
			
			int __8RubyPerOne = 8 * countForRuby;
			
			if (ResourceHandler.get.data.RubyCheckPrice(__8RubyPerOne))
			{
				InventoryData inventoryData = InventoryHandler.get.data.GetInventoryDataByID(requireType.requireId);
				
				InventoryHandler.get.data.AddInventoryToIncrease(inventoryData, countForRuby);
				
				if (inventoryData.ExperienceData.AddedExperienceForBuy != 0)
				{
					UILevel.get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, 
					                            inventoryData.ExperienceData.AddedExperienceForBuy,
					                            CameraHandler.get.UIToWorld(panel.transform.position),
					                            false);
				}
				
				ResourceHandler.get.data.RemoveRuby(__8RubyPerOne);

				BGClientHandler.get.BuyInventoryItemByRuby(requireType.requireId, countForRuby, BG_Callback);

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
	/// On success, a stored "Purchase" key triggers one first-buy analytics event and is then
	/// deleted, so later successes send nothing until it is set again.
	/// </summary>
	private void BG_Callback(object responseData)
	{
		BGCommand.BGCommandResponse _localResponse = responseData as BGCommand.BGCommandResponse;
		
		if (_localResponse.isDone )
		{
			if (PlayerPrefs.HasKey("Purchase"))
			{
				BGUnityAnalytics.Instance.SubmitFirstBuyEvent(
				    "CATEGORY_IAB",
				    "EVENT_IAB_FIRST_BUY_AFTER_PURCHASE",
				    "EVENT_UPGRADE_BARN_STRING");
				
				PlayerPrefs.DeleteKey("Purchase");
			}
		}
	}

	/// <summary>
	/// On success, reports the barn upgrade with the requirement's increaseSizeCount and the
	/// player's level.
	/// </summary>
	private void BG_Upgrade_Callback(object responseData)
	{
		BGCommand.BGCommandResponse _localResponse = responseData as BGCommand.BGCommandResponse;
		
		if (_localResponse.isDone )
		{
			BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_CONSUME_RUBY",
			                                      "EVENT_UPGRADE_BARN_STRING",
			                                      "BarnLevel: " + InventoryHandler.get.data.GetRequiredById("5002").increaseSizeCount,
			                                      "PARAMETER_LEVEL_STRING", 
			                                      LevelHandler.get.Level.ToString());
		}
	}
	
	/// <summary>
	/// Stores the new targets from InventoryHandler and starts the coroutine that moves the
	/// displayed values toward them.
	/// </summary>
	public void UI_DoVisible_ProgressBar_Update()
	{
		progressBarSize = InventoryHandler.get.BarnSize;
		
		progressBarMaxSize = InventoryHandler.get.BarnMaxSize;
		
		StartCoroutine(UI_DoVisible_ProgressBar_Update_Coroutine());
	}
	
	/// <summary>
	/// Each frame, a displayed value moves toward its target by 1000, 100, 10 or 1 when the gap
	/// exceeds 2000, 200, 20 or 0. From 0 to 250 it takes one step of 100, thirteen of 10 up to
	/// 230, then twenty of 1, so 34 frames.
	/// </summary>
	private IEnumerator UI_DoVisible_ProgressBar_Update_Coroutine()
	{	
		while (progressBarViewSize != progressBarSize ||
		       progressBarViewMaxSize != progressBarMaxSize)
		{
			int difference = progressBarViewSize - progressBarSize ;
			
			if (difference > 2000)
			{
				progressBarViewSize -= 1000;
			}
			else if (difference > 200)
			{
				progressBarViewSize -= 100;
			}
			else if (difference > 20)
			{
				progressBarViewSize -= 10;
			}
			else if (difference > 0)
			{
				progressBarViewSize -= 1;
			}
			else if (difference < -2000)
			{
				progressBarViewSize += 1000;
			}
			else if (difference < -200)
			{
				progressBarViewSize += 100;
			}
			else if (difference < -20)
			{
				progressBarViewSize += 10;
			}
			else if (difference < 0)
			{
				progressBarViewSize += 1;
			}
			
			int difference2 = progressBarViewMaxSize - progressBarMaxSize ;
			
			if (difference2 > 2000)
			{
				progressBarViewMaxSize -= 1000;
			}
			else if (difference2 > 200)
			{
				progressBarViewMaxSize -= 100;
			}
			else if (difference2 > 20)
			{
				progressBarViewMaxSize -= 10;
			}
			else if (difference2 > 0)
			{
				progressBarViewMaxSize -= 1;
			}
			else if (difference2 < -2000)
			{
				progressBarViewMaxSize += 1000;
			}
			else if (difference2 < -200)
			{
				progressBarViewMaxSize += 100;
			}
			else if (difference2 < -20)
			{
				progressBarViewMaxSize += 10;
			}
			else if (difference2 < 0)
			{
				progressBarViewMaxSize += 1;
			}
			
			progressBarCountLabel.text = progressBarViewSize.ToString() + " / " + progressBarViewMaxSize;

			// The arrow turns by 0.3 degrees per percent filled from a 15 degree start: empty is
			// 15, half is 0, full is -15.
			float per = -(0.3f * (progressBarViewSize/(progressBarViewMaxSize/100f)));

			progressBarArrow.localRotation = Quaternion.Euler(0f, 0f, 15f + per);

			// Yielding a plain value makes Unity resume the loop on the next frame.
			yield return true;
		}
	}
	
	public void UI_Reposition()
	{
		StartCoroutine(UI_RepositionCoroutine());
	}
	
	/// <summary>
	/// Flags the camera for object movement, then moves it to the world position of the building's
	/// cell.
	/// </summary>
	private IEnumerator UI_RepositionCoroutine()
	{	
		CameraHandler.get.moveToObject = true;
		
		CameraHandler.get.CameraRepositionToPoint(CellHandler.get.CellVectorToWorldPosition(buildingType.GetCellPosition));

		yield return null;
	}
	
	
	private float GetScaleObject()
	{
		return 0.001302083f;
	}
	
	#region DRAG METHODS

	/// <summary>
	/// Kills any running snap or glide tween so the finger takes over, and records the starting
	/// touch point in UI world space.
	/// </summary>
	public void UI_Move_Start()
	{
		GOM.KillAnimationsByID(touchAnimationID);
		
		touchDragEnd = false;
		
		touchPosition = touchPos = CameraHandler.get.uiCamera.ScreenToWorldPoint(CameraHandler.get.currentTouch.pos);
	}
	
	/// <summary>
	/// Converts the incoming screen point to world space and stores the movement since the previous
	/// point as touchDelta.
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
	/// Moves the panel by touchDelta (35% of it beyond a border), pins local x and z to 0, then
	/// checks y against borderMin 250 and borderMax (rows + 1) * rowWidthDrag - 500. On a tablet,
	/// row 3 gives a bottom border of 500. During the glide after release, crossing a border stops
	/// the glide and snaps back.
	/// </summary>
	public void UI_Move_Delta()
	{	
		if (outOfBorderTop)
		{
			touchDelta *= 0.35f;
		}
		else if (outOfBorderBottom)
		{
			touchDelta *= 0.35f;
		}

		ui_panel_dragged.transform.position += touchDelta;
		
		ui_panel_dragged.transform.position = new Vector3(ui_panel_dragged.transform.position.x,
		                                                  ui_panel_dragged.transform.position.y,
		                                                  ui_panel_dragged.transform.position.z);

		float x;
		float y;

		x = 0f;
		y = ui_panel_dragged.transform.localPosition.y;

		ui_panel_dragged.transform.localPosition = new Vector3(x,y,0f);


		borderMin = 250f;
		borderMax = (uiMainPanelTableRow + 1) *rowWidthDrag - 500;
			
		if (ui_panel_dragged.transform.localPosition.y < borderMin)
		{
			outOfBorderTop = true;
			outOfBorderBottom = false;
			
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
	/// With fewer tiles than one screen holds (8 or 12) or above the top border, it tweens back to
	/// borderMin; below the bottom border it tweens to borderMax. Otherwise touchDelta eases to
	/// zero over |touchDelta.y| seconds while UI_Move_Delta keeps applying it, so a last delta of
	/// 0.5 glides for half a second.
	/// </summary>
	public void UI_Move_End()
	{
		touchAnimationID = GOM.RandomString();
		
		touchDragEnd = true;

		int quantityToShow = isSmartphone ? 8 : 12;

		bool enoughItemsAddedToScroll = uiMainPanelInventoriesData.Count < quantityToShow;

		if (outOfBorderTop || enoughItemsAddedToScroll)
		{
			Vector3 position = ui_panel_dragged.transform.localPosition;

			Vector3 newPosition = new Vector3(position.x, borderMin, position.z);

			HOTween.To(ui_panel_dragged.transform, 
			           0.25f, 
			           new TweenParms().
			           Prop("localPosition", newPosition)
			               .Id(touchAnimationID)
			               .OnComplete(GOM.DestroyAnimatedById, touchAnimationID));
		}
		else if (outOfBorderBottom)
		{
			Vector3 position = ui_panel_dragged.transform.localPosition;
			
			Vector3 newPosition = new Vector3(position.x, borderMax, position.z);
			
			HOTween.To(ui_panel_dragged.transform, 
			           0.25f, 
			           new TweenParms().
			           Prop("localPosition", newPosition).
			           Id(touchAnimationID).
			           OnComplete(GOM.DestroyAnimatedById, touchAnimationID));
		}
		else
		{
			HOTween.To(this, Mathf.Abs(touchDelta.y), 
			           new TweenParms().
			           Prop("touchDelta", Vector3.zero).
			           Id(touchAnimationID).
			           OnComplete(GOM.DestroyAnimatedById, touchAnimationID).
			           OnUpdate(UI_Move_Delta));
		}
	}
	#endregion


	/// <summary>
	/// Maximum capacity up to 100 is level 1 with no idle animation, up to 475 is level 2, and
	/// anything larger is level 3; a capacity of 300 selects level 2. The chosen idle animation
	/// plays right away.
	/// </summary>
	public void DetectBuldingLevel()
	{
		int barnSize = InventoryHandler.get.BarnMaxSize;

		if (barnSize <= 100)
		{
			barnLevel = 1;
			
			buildingType.currentGameObjectType.idle = string.Empty;
			buildingType.currentGameObjectType.click = "go_Animation_building_barn_clik";
		}
		else if (barnSize <= 475)
		{
			barnLevel = 2;

			buildingType.currentGameObjectType.idle = "go_Animation_building_barn_2_idle";
			buildingType.currentGameObjectType.click = "go_Animation_building_barn_2_clik";
		}
		else
		{
			barnLevel = 3;

			buildingType.currentGameObjectType.idle = "go_Animation_building_barn_3_idle";
			buildingType.currentGameObjectType.click = "go_Animation_building_barn_3_clik";
		}

		buildingType.GI_Animation_Play(buildingType.currentGameObjectType.idle);
	}
}
