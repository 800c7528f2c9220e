/*
 * Shows a paged context menu for a selected building. It collects the inventories the building
 * requires, using the gather type when the building is ready and the silo type otherwise, and
 * splits them into pages of five. For each inventory it places a draggable item at a fixed slot,
 * then picks a background and page buttons to match. Opening goes through UI_DoVisible or
 * UI_DoVisible_ByType, which run UI_DoInit, move the camera to the building, build items and
 * selectors and start pending blink tweens; UI_DoHide deactivates items and destroys selectors.
 * Item objects are kept in contextMenuItems and uiCMDragInventories and reused by inventory ID,
 * and currentPage is shared by paging, item placement and selector highlighting.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class UICMField : MonoBehaviour, IUIProvider {
	
	public static UICMField get{
		get { return Singleton<UICMField>.Instance; }
	}
	
	public bool inited{ get; set; }
	public bool visible{ get; set; }
	/// <summary>
	/// Exposes the serialized uiResizableByScreenSize field through IUIProvider;
	/// UI_DoResizeByScreenSize is empty, so nothing in this class reads the flag.
	/// </summary>
	public bool resizable{ get { return uiResizableByScreenSize; } set { uiResizableByScreenSize = value; } }
	/// <summary>
	/// Forwards to the transform's name, so reading or renaming goes through the GameObject's
	/// transform.
	/// </summary>
	public string name{ get { return transform.name; } set{ this.transform.name = value; } }
	
	/// <summary>
	/// Inventory IDs that should blink, kept free of duplicates by UI_AnimationBlinkAdd and read by
	/// UI_AnimationBlinkCheck each time the menu opens; UI_DoInit does not create this list.
	/// </summary>
	public List<string> uiAnimationBlinkTargetsID;
	/// <summary>
	/// Maps an inventory ID to the HOTween id of its running blink tween, so one item never gets
	/// two tweens and UI_AnimationBlinkStop can kill them by id.
	/// </summary>
	public Dictionary<string, string> uiAnimationBlinkInProccessesID;
	
	/// <summary>
	/// Maps inventory ID to its item GameObject; entries are added once in Item_Create and never
	/// removed here, so items from earlier pages stay in it while inactive.
	/// </summary>
	public Dictionary<string, GameObject> uiCMDragInventories;
	
	public GameObject panel;
	
	public bool uiResizableByScreenSize;
	
	public GameObject uiCMDragParent;
	public GameObject uiCMDropParent;
	public GameObject uiCMInventoriesParent;	
	public GameObject uiCMPageLittleChangeButtonObject;
	public GameObject uiCMPageBigChangeButtonObject;
	
	public UI2DSprite uiCMBackground;
	public GameObject uiCMSelectorPanel;
	
	public Sprite[] uiCMBackgroundSprites;
	
	public int uiCMHeight = 865;
	public int uiCMWidth = 1153;
	
	/// <summary>
	/// Base extents of the menu in UI units; the UiContextMenuSize properties multiply them by the
	/// UI root scale and add the scaled extra sizes.
	/// </summary>
	private float uiContextMenuSizeUpDefault = 550f;
	private float uiContextMenuSizeDownDefault = 150f;
	private float uiContextMenuSizeLeftDefault = 450f;
	private float uiContextMenuSizeRightDefault = 250f;

	public BuildingTypeField buildingType;
	
	public int currentPage;
	public int maxPages;
	
	public GameObject[] uiCMDropSlotsObjects;
	public int uiCMBuildingSlotsCount;
	
	public GameObject uiCMDragItemPrefab;
	public GameObject uiCMSelectorItemPrefab;
	
	private List<GameObject> selectors;
		
	public bool ui_cm_background_visible = false;
	
	/// <summary>
	/// Every item component created so far, active or not; Item_Create searches it by inventory ID
	/// to reuse objects instead of instantiating again.
	/// </summary>
	private List<UICMDADField> contextMenuItems;
	
	/// <summary>
	/// Total number of required inventories before paging, set by GetPageInventories and read by
	/// UI_SetBackground.
	/// </summary>
	private int inventoriesOverall;
	
	public bool uiOnUpdatedPosition = false;
	
	public float uiContextMenuAdditionalSizeXRight;
	public float uiContextMenuAdditionalSizeXLeft;
	public float uiContextMenuAdditionalSizeYUp;
	public float uiContextMenuAdditionalSizeYDown;
	
	/// <summary>
	/// Drops the z coordinate of the UI root position.
	/// </summary>
	private Vector2 UiRootOffset{
		get{
			float x = this.GetUIRootPosition.x;
			float y = this.GetUIRootPosition.y;
			
			return new Vector2(x, y);
		}
	}
	
	public Vector3 GetUIRootPosition{
		get{ return GameObjectHandler.get.uiRoot.transform.position; }
	}
	
	public float GetUIRootScale{
		get{ return GameObjectHandler.get.uiRoot.transform.localScale.x * 1f; }
	}
	
	public Vector3 UiRootScale(Vector3 value){
		return value * this.GetUIRootScale;
	}
	
	private float UiRootScale(float value){
		return value * this.GetUIRootScale;
	}
	
	/// <summary>
	/// Undoes the root scale and then divides by 750 over the main camera's orthographic size; with
	/// root scale 0.5 and orthographic size 375, 100 becomes 100 / 0.5 / 2 = 100.
	/// </summary>
	private Vector3 UiRootScaleDevite(Vector3 value){
		return (value / this.GetUIRootScale) / (750f / CameraHandler.get.mainCamera.orthographicSize);
	}
	
	private float UiRootScaleDevite(float value){
		return (value / this.GetUIRootScale) / (750f / CameraHandler.get.mainCamera.orthographicSize);
	}
	
	/// <summary>
	/// Each side is the scaled default plus the scaled extra size; with root scale 0.002 and an
	/// extra YUp of 100, Up is 550 * 0.002 + 100 * 0.002 = 1.3.
	/// </summary>
	public float UiContextMenuSizeUp{ get { return this.UiRootScale(uiContextMenuSizeUpDefault) + this.UiContextMenuAdditionalSizeYUp; }}
	public float UiContextMenuSizeDown{ get { return this.UiRootScale(uiContextMenuSizeDownDefault) + this.UiContextMenuAdditionalSizeYDown; }}
	public float UiContextMenuSizeLeft{ get { return this.UiRootScale(uiContextMenuSizeLeftDefault) + this.UiContextMenuAdditionalSizeXLeft; }}
	public float UiContextMenuSizeRight{ get { return this.UiRootScale(uiContextMenuSizeRightDefault) + this.UiContextMenuAdditionalSizeXRight; }}
	
	/// <summary>
	/// Setters store the raw value and getters multiply it by the root scale, so the backing fields
	/// stay in unscaled units.
	/// </summary>
	public float UiContextMenuAdditionalSizeXLeft{ get { return this.UiRootScale(uiContextMenuAdditionalSizeXLeft); } set { uiContextMenuAdditionalSizeXLeft = value; }}
	public float UiContextMenuAdditionalSizeXRight{ get { return this.UiRootScale(uiContextMenuAdditionalSizeXRight); } set { uiContextMenuAdditionalSizeXRight = value; }}
	public float UiContextMenuAdditionalSizeYUp{ get { return this.UiRootScale(uiContextMenuAdditionalSizeYUp); } set { uiContextMenuAdditionalSizeYUp = value; }}
	public float UiContextMenuAdditionalSizeYDown{ get { return this.UiRootScale(uiContextMenuAdditionalSizeYDown); } set { uiContextMenuAdditionalSizeYDown = value; }}
	
	/// <summary>
	/// Holds the object from the most recent UI_AnimationBlinkStart call that actually started a
	/// tween.
	/// </summary>
	public GameObject blinkTargetObject;
	
	/// <summary>
	/// Runs its body once: the dictionaries are created and the menu registers with UIHanlder only
	/// on the first call, so later calls keep existing item and blink state.
	/// </summary>
	public void UI_DoInit(){
		if(!this.inited){
			this.uiCMDragInventories = new Dictionary<string, GameObject>();
			this.uiAnimationBlinkInProccessesID = new Dictionary<string, string>();
			
			UIHanlder.get.UI_Add(this);
			this.inited = true;
		
			if(this.contextMenuItems == null){
				this.contextMenuItems = new List<UICMDADField>();	
			}
		}
	}
	
	/// <summary>
	/// When already visible, hides and calls itself again; UI_DoHide clears visible, so the second
	/// call takes the first branch and rebuilds the menu for the current page.
	/// </summary>
	public void UI_DoVisible(){
		this.UI_DoInit();
		
		if(!this.visible){
			// With no building set nothing is built, yet visible still becomes true.
			if(this.buildingType != null){
				this.UI_DoVisible_Background();
				
				UIHanlder.get.UI_Close_BesidesThis(this);
				
				this.UI_DoVisible_Animation();
				// Items must exist before the blink check, because it only blinks IDs already
				// stored in uiCMDragInventories.
				this.Items_Create();
				
				this.UI_AnimationBlinkCheck();
				
				UIHanlder.get.UI_DoVisibled(this);
			}
			
			this.visible = true;
		} else {
			this.UI_DoHide();
			this.UI_DoVisible();
		}
	}
	
	/// <summary>
	/// Hides the building stroke and deactivates the panel; buildingType is dereferenced here, so a
	/// building must be set whenever the menu is visible.
	/// </summary>
	public void UI_DoHide(){
		if(this.visible){
			this.UI_DoVisible_Background();
			
			this.buildingType.GI_Building_Stroke_Hide();
			
			this.UI_DoHide_Animation();
			
			this.visible = false;
			UIHanlder.get.UI_Hided(this);
		}
	}
	
	public void UI_DoUpdate(){}
	
	public void UI_DoResizeByScreenSize(){}
	
	/// <summary>
	/// Opening for a building shows its stroke, builds the menu and activates the background
	/// parent, selector panel and page button parent; if the menu is already open for the same
	/// building nothing happens.
	/// </summary>
	public void UI_DoVisible_ByType(BuildingTypeField _buildingType){
		if(!this.visible){
			
			this.buildingType = _buildingType;
			
			this.UI_DoInit();
			
			if(this.buildingType != null){
				this.buildingType.GI_Building_Stroke_Visible();
				
				UIHanlder.get.UI_Close_BesidesThis(this);
				
				this.UI_DoVisible_Animation();
				this.Items_Create();
				
				this.UI_AnimationBlinkCheck();
				
				this.uiCMBackground.transform.parent.gameObject.SetActive(true);
				this.uiCMSelectorPanel.gameObject.SetActive(true);
				
				
				this.uiCMPageBigChangeButtonObject.transform.parent.gameObject.SetActive(true);
			}
			this.visible = true;
		} else {
			// For a different building, the old stroke is hidden and buildingType is replaced
			// before UI_DoHide, so the hide acts on the new building and the recursive call, now
			// with visible false, opens the menu for it.
			if(this.buildingType != _buildingType){
				this.buildingType.GI_Building_Stroke_Hide();
				
				this.buildingType = _buildingType;
				
				this.UI_DoHide();
				this.UI_DoVisible_ByType(_buildingType);	
			}
		}
	}
	
	public void UI_DoVisible_Animation(){
		panel.SetActive(true);
		this.UI_SetPosition();
	}
	
	/// <summary>
	/// Item objects are only deactivated so Item_Create can reuse them by ID, while selector
	/// objects are destroyed because Create_Selectors builds a fresh set each time.
	/// </summary>
	public void UI_DoHide_Animation(){
		panel.SetActive(false);
		
		foreach(Transform item in uiCMInventoriesParent.transform){
			item.gameObject.SetActive(false);
		}
		
		foreach(Transform item in uiCMSelectorPanel.transform){
			GameObject.Destroy(item.gameObject);
		}
	}
	
	public void UI_DoUpdate_Value(object returnObject) {
		
	}
	
	/// <summary>
	/// StartCoroutine runs the coroutine body up to its first yield at once, so all items and the
	/// background are in place before the selectors are created.
	/// </summary>
	public void Items_Create (){
		StartCoroutine(Items_Create_Coroutine ());
		this.Create_Selectors();
	}
	
	/// <summary>
	/// Reading GetPageInventories also updates the page count, currentPage and page button
	/// visibility as side effects.
	/// </summary>
	private IEnumerator Items_Create_Coroutine(){
		InventoryData[] inventoriesByPage = this.GetPageInventories;
		
		for(int i = 0; i < inventoriesByPage.Length; i++){
			Item_Create(inventoriesByPage[i], inventoriesByPage.Length, i);
		}

		this.UI_SetBackground(inventoriesByPage.Length);

		yield return null;
	}
	
	/// <summary>
	/// Creates one selector per page of five required inventories; with 12 inventories ceil(12 / 5)
	/// = 3 selectors sit at (0,0,0), (-40,20,0) and (-80,40,0) at scale 0.3. With one page or none
	/// it returns after resetting the list, so no selector is shown.
	/// </summary>
	public void Create_Selectors(){
		this.selectors = new List<GameObject>();
		
		Vector3 ss = new Vector3(0.3f, 0.3f, 0.3f);
		Vector3 sp = new Vector3(0f, 0f, 0f);
		Vector3 op = new Vector3(-40f, 20f, 0f);
		
		// Repeats the ID lookup of GetPageInventories so the selector count follows the same
		// inventory set as the paged items.
		string[] requireIDs = this.buildingType.data.RequireID.ToArray ();
		
		InventoryData[] inventoriesRequire = null;
		
		if(this.buildingType.buildingState == TypesData.STATE_READY){
			inventoriesRequire = InventoryHandler.get.data.GetInventoriesByIDSortingByLevelTwoAndType(requireIDs, TypesData.TYPE_INVENTORY_GATHER);
		} else {
			inventoriesRequire = InventoryHandler.get.data.GetInventoriesByIDSortingByLevelTwoAndType(requireIDs, TypesData.TYPE_INVENTORY_SILO);
		}
		
		int selectorsLength = Mathf.CeilToInt((float)inventoriesRequire.Length / 5f);
		
		if(selectorsLength <= 1)
			return;
		
		for(int i = 0; i < selectorsLength; i++){
			GameObject selectorObj = GOM.InstantiateObjectLocal(this.uiCMSelectorItemPrefab, this.uiCMSelectorPanel, sp, ss, "Selector");
			
			sp += op;
			
 			this.selectors.Add(selectorObj);
		}
		
		this.SetActiveSelector();
	}
	
	/// <summary>
	/// Hides the dark child of the selector for the current page; currentPage is 1-based, so page 1
	/// uses index 0.
	/// </summary>
	public void SetActiveSelector(){
		GameObject selector = this.selectors[this.currentPage - 1];
			
		GameObject selector_dark = selector.transform.Find("ui_context_menu_selector_dark").gameObject;
			
		selector_dark.SetActive(false);
	}
	
	public void Item_Create (InventoryData inventoryData, int inventoriesCount, int inventoryIteration){
		
		// Looks for an existing item with the same inventory ID; a match is reactivated and
		// reparented instead of instantiating a new object.
		UICMDADField it = this.contextMenuItems.Find((UICMDADField c) => c.inventoryData.ID == inventoryData.ID);
		
		GameObject go = null;
		
		if(it != null ){
			go = it.gameObject;
			go.SetActive(true);
			go.transform.parent = this.uiCMInventoriesParent.transform;
		} else
			go = GOM.InstantiateObjectLocal(this.uiCMDragItemPrefab, this.uiCMInventoriesParent, Vector3.zero, Vector3.one, "ITEM_[" + inventoryData.ID + "]");
			
		// position
		{
			// The slot depends on this item's index within the page and on how many items the page
			// holds.
			go.transform.localPosition = this.GetInventoryLocalPosition (inventoryIteration, inventoriesCount);
		}
		
		// sprite
		UI2DSprite itemSprite = GOM.FindInChild<UI2DSprite>(go, "item_sprite");
		{
			// The sprite comes from the first entry of InventoryType.
			itemSprite.sprite2D = ObjectPoolHandler.get.GetSprite(inventoryData.InventoryType[0].objectName);
			itemSprite.material = GOM.MaterialBySpriteName(itemSprite.sprite2D, false, false);
			SpriteSize.SetMiddle(itemSprite, 140);
		}
		
		// count
		UILabel itemLabel = GOM.FindInChild<UILabel>(go, "item_count");
		itemLabel.text = inventoryData.Count.ToString();
		
		{
			UICMDADField uiCMItem = null;
					
			if(it == null){
				// Only new objects get a UICMDADField and join contextMenuItems; reused ones keep
				// theirs, which is refreshed below with the current data and building.
				uiCMItem = go.AddComponent<UICMDADField>();
				this.contextMenuItems.Add(uiCMItem);
			}else 
				uiCMItem = it;
			
			uiCMItem.inventoryData = inventoryData;
			uiCMItem.UI_DoInit();
			uiCMItem.buildingType = this.buildingType;
			
			uiCMItem.uiItemCountLabel = itemLabel;
			uiCMItem.uiItemCountObject = itemLabel.gameObject;
				
			uiCMItem.uiStoreItemArrowObject = go.transform.FindChild("item_arrow").gameObject;
			
			// An item is locked when its required level is above the current level, for example
			// RequireLevel 5 at level 4.
			bool itemLock = (inventoryData.RequireLevel > LevelHandler.get.Level ? true : false);
				
			uiCMItem.uiCMItemLock = itemLock;
			
			BoxCollider boxCollider = go.transform.GetOrAddComponent<BoxCollider>();
			// An existing collider is reused and always resized to 150 by 150.
			boxCollider.size = new Vector3(150f, 150f, 1f);
			
			uiCMItem.UI_Collider_Visible(true);
				
			if(itemLock){
				// Locked items get the material returned with the first flag set to true and a
				// message naming the required level; their count is hidden.
				itemSprite.material = GOM.MaterialBySpriteName(itemSprite.sprite2D, true, false);
				
				uiCMItem.uiItemInfoMessageObject = go.transform.FindChild("item_info_panel").gameObject;
					
				UILabel info_message = GOM.FindInChild<UILabel>(uiCMItem.uiItemInfoMessageObject, "info_panel_label_message");
					
				info_message.text = "Available at level " + inventoryData.RequireLevel;
				
				uiCMItem.uiItemCountObject.SetActive(false);
			}else{
				uiCMItem.uiItemCountObject.SetActive(true);
			}
			
			// Gather inventories never show a count, locked or not.
			if(inventoryData.Type == TypesData.TYPE_INVENTORY_GATHER){
				uiCMItem.uiItemCountObject.SetActive(false);
			}
			
			// The first object stored for an ID is kept; reused items are that same object, so the
			// check only prevents the duplicate-key exception from Dictionary.Add.
			if(!this.uiCMDragInventories.ContainsKey(inventoryData.ID)){
				this.uiCMDragInventories.Add(inventoryData.ID, go);
			}
		}
	}
	
	/// <summary>
	/// Returns the inventories for the current page and also stores the total, updates maxPages,
	/// clamps currentPage and sets the page buttons. With five or fewer inventories the whole array
	/// is returned, both page buttons are hidden and maxPages is left unchanged.
	/// </summary>
	public InventoryData[] GetPageInventories{
		get{
			string[] requireIDs = this.buildingType.data.RequireID.ToArray ();
			
			InventoryData[] inventoriesRequire = null;
			
			if(this.buildingType.buildingState == TypesData.STATE_READY){
				inventoriesRequire = InventoryHandler.get.data.GetInventoriesByIDSortingByLevelTwoAndType(requireIDs, TypesData.TYPE_INVENTORY_GATHER);
			} else {
				inventoriesRequire = InventoryHandler.get.data.GetInventoriesByIDSortingByLevelTwoAndType(requireIDs, TypesData.TYPE_INVENTORY_SILO);
			}
			
			InventoryData[] invPage = null;
			{
				int invCount = inventoriesRequire.Length;
				
				inventoriesOverall = invCount;
				
				if(invCount > 5){
					this.maxPages = Mathf.CeilToInt((float)inventoriesRequire.Length / 5f);
					
					Log.get.Set("CMFieldItemsCount -> " + inventoriesRequire.Length + " -> maxPages -> " + this.maxPages);
					
					// Page 0 or a page past the end falls back to page 1, such as after switching
					// to a building with fewer inventories.
					if(this.currentPage == 0 || this.currentPage > this.maxPages)
						this.currentPage = 1;
					
					if(this.currentPage == 1){
						invPage = GOM.InventoriesRange(inventoriesRequire, 0, 5);
						invCount = invPage.Length;
					} else if(this.currentPage == 2){
						// The second bound is capped at the total; with 12 inventories, page 3
						// passes 10 and 12. The last branch applies the same rule for any page
						// from 4 on.
						invPage = GOM.InventoriesRange(inventoriesRequire, 5, invCount > 10 ? 10 : invCount);
						invCount = invPage.Length;
					} else if(this.currentPage == 3){
						invPage = GOM.InventoriesRange(inventoriesRequire, 10, invCount > 15 ? 15 : invCount);
						invCount = invPage.Length;
					} else {
						int pageEnd = this.currentPage * 5;
						invPage = GOM.InventoriesRange(inventoriesRequire, (this.currentPage - 1) * 5, invCount > pageEnd ? pageEnd : invCount);
						invCount = invPage.Length;
					}
					
				} else {
					this.Page_Big_Change_Button_Visible(false);
					this.Page_Little_Change_Button_Visible(false);
					return inventoriesRequire;
				}
			
				// A page with five items or exactly one shows the big page button; two to four
				// items show the little one.
				if(invPage.Length >= 5){
					this.Page_Big_Change_Button_Visible(true);
					this.Page_Little_Change_Button_Visible(false);
				} else
				if(invPage.Length == 1){
					this.Page_Big_Change_Button_Visible(true);
					this.Page_Little_Change_Button_Visible(false);
				} else {
					this.Page_Big_Change_Button_Visible(false);
					this.Page_Little_Change_Button_Visible(true);
				}
			
			}
			
			return invPage;
		}
	}
	
	/// <summary>
	/// Advances and wraps past maxPages back to 1, so page 3 of 3 goes to 1, then rebuilds through
	/// hide and show.
	/// </summary>
	public void Page_Change_Next(){
		this.currentPage++;
		if(this.currentPage < 1)
			this.currentPage = 1;
		else if(this.currentPage > this.maxPages)
			this.currentPage = 1;
		
		this.UI_DoHide();
		this.UI_DoVisible();
	}
	
	public void Page_Big_Change_Button_Visible(bool pageButtonVisible){
		this.uiCMPageBigChangeButtonObject.SetActive(pageButtonVisible);
	}
	
	public void Page_Little_Change_Button_Visible(bool pageButtonVisible){
		this.uiCMPageLittleChangeButtonObject.SetActive(pageButtonVisible);
	}
	
	/// <summary>
	/// Clears earlier background children, then picks a pooled background: a total of five or more,
	/// more than two page items, or one item on a building not ready gives uiCMBackground_3; zero,
	/// two, or one item on a ready building gives uiCMBackground_2.
	/// </summary>
	public void UI_SetBackground(int inventoriesCount){
		foreach(Transform item in this.uiCMBackground.transform){
			GameObject.Destroy(item.gameObject);
		}
		GameObject this_bg = this.uiCMBackground.gameObject;
		
		GameObject backgrond = null;
		
		if(this.inventoriesOverall >= 5){
			backgrond = GOM.InstantiatePoolObjectLocal(this_bg, Vector3.zero, Vector3.one, "uiCMBackground_3");
		} else
		if(inventoriesCount == 1 && this.buildingType.buildingState == TypesData.STATE_READY){
			backgrond = GOM.InstantiatePoolObjectLocal(this_bg, Vector3.zero, Vector3.one, "uiCMBackground_2");
		}		
		else if(inventoriesCount == 0){
			backgrond = GOM.InstantiatePoolObjectLocal(this_bg, Vector3.zero, Vector3.one, "uiCMBackground_2");
		}
		else if(inventoriesCount == 2){
			backgrond = GOM.InstantiatePoolObjectLocal(this_bg, Vector3.zero, Vector3.one, "uiCMBackground_2");
		} 
		else if(inventoriesCount > 2 || (inventoriesCount == 1 && this.buildingType.buildingState != TypesData.STATE_READY)){
			backgrond = GOM.InstantiatePoolObjectLocal(this_bg, Vector3.zero, Vector3.one, "uiCMBackground_3");
		}
	}
	
	/// <summary>
	/// Uses fixed slots per item count with a 1-based index after the increment. One item is placed
	/// by building state, the two-item layout differs between page 1 and later pages, and five or
	/// more use five slots; any index past five stays at the zero vector.
	/// </summary>
	private Vector3 GetInventoryLocalPosition(int iteration, int itemsCount){
		Vector3 position = new Vector3();
		
		iteration++;
		
		if(itemsCount == 1){
			if(this.buildingType.buildingState == TypesData.STATE_READY){
				position = new Vector3(50, 20, 0);
			} else {
				position = new Vector3(65, -95, 0);
			}
		} else
		if(itemsCount <= 2){
			if(this.currentPage != 1){
				if(iteration == 1){
					position = new Vector3(60, -170, 0);
				} else if(iteration == 2){
					position = new Vector3(245, -45, 0);
				}
			}
			else {
				if(iteration == 1){
					position = new Vector3(-20, -55, 0);
				} else if(iteration == 2){
					position = new Vector3(145, 75, 0);
				}
			}
		} else
		if(itemsCount == 3){
			if(iteration == 1){
				position = new Vector3(60, -170, 0);
			} else if(iteration == 2){
				position = new Vector3(245, -45, 0);
			} else if(iteration == 3){
				position = new Vector3(20, 90, 0);
			} 
		} else 
		if(itemsCount == 4){
			if(iteration == 1){
				position = new Vector3(60, -170, 0);
			} else if(iteration == 2){
				position = new Vector3(245, -45, 0);
			} else if(iteration == 3){
				position = new Vector3(-80, 2, 0);
			} else if(iteration == 4){
				position = new Vector3(140, 160, 0);
			} 
		} else 
		{
			if(iteration == 1){
				position = new Vector3(60, -170, 0);
			} else if(iteration == 2){
				position = new Vector3(245, -45, 0);
			} else if(iteration == 3){
				position = new Vector3(-100, -45, 0);
			} else if(iteration == 4){
				position = new Vector3(25, 95, 0);
			} else if(iteration == 5){
				position = new Vector3(190, 180, 0);
			}	
		}
			
		return position;
	}
	
	public void UI_SetPosition(){
		StartCoroutine(UI_Position());
	}
	
	/// <summary>
	/// Resets the panel to the local origin, sets moveToObject, then asks the camera to move to the
	/// world position of the building's cell, passing the panel along.
	/// </summary>
	private IEnumerator UI_Position(){
		panel.transform.localPosition = Vector3.zero;
		
		CameraHandler.get.moveToObject = true;
		CameraHandler.get.CameraRepositionToPoint(CellHandler.get.CellVectorToWorldPosition(
				this.buildingType.GetCellPosition),
				panel);
		
		yield return null;
	}
	
	public void UIDragPanelAndDropPanelPosition(){
		// Places the drag and drop parents symmetrically around the centre; an orthographic size
		// of 5 gives offsets of -0.0005 and 0.0005.
		float menuSize = CameraHandler.get.uiCamera.orthographicSize / 10000;
		
		this.uiCMDragParent.transform.localPosition = new Vector3(-menuSize, 0, 0);
		this.uiCMDropParent.transform.localPosition = new Vector3(menuSize, 0, 0);
	}
	
	public void UI_DoVisible_Background(){
		this.ui_cm_background_visible = true;
		
		this.uiCMBackground.gameObject.SetActive(true);
	} 
	
	/// <summary>
	/// Only acts while the menu is visible.
	/// </summary>
	public void UI_DoHide_Background(){
		if(this.visible){
			this.ui_cm_background_visible = false;
			this.uiCMBackground.gameObject.SetActive(false);
		}
	}
	
	public void UI_AnimationBlinkAdd(string targetID){
		if(!this.uiAnimationBlinkTargetsID.Contains(targetID)){
			this.uiAnimationBlinkTargetsID.Add(targetID);
		}
	}
	
	public void UI_AnimationBlinkRemove(string targetID){
		if(this.uiAnimationBlinkTargetsID.Contains(targetID)){
			this.uiAnimationBlinkTargetsID.Remove(targetID);
		}
	}
	
	/// <summary>
	/// Starts a blink for each listed ID that already has an item object, including items from
	/// other pages that are currently inactive.
	/// </summary>
	public void UI_AnimationBlinkCheck(){
		for(int i = 0; i < this.uiAnimationBlinkTargetsID.Count; i++){
			if(this.uiCMDragInventories.ContainsKey(this.uiAnimationBlinkTargetsID[i])){
				this.UI_AnimationBlinkStart(this.uiAnimationBlinkTargetsID[i], this.uiCMDragInventories[this.uiAnimationBlinkTargetsID[i]]);
			}
		}
	}
	
	public void UI_AnimationBlinkStart (string itemID, GameObject targetObject){
		// A fresh GUID names the tween so it can be found and killed later; if the item already
		// has a running blink, nothing starts.
		string unicID = System.Guid.NewGuid().ToString();
		
		if(!this.uiAnimationBlinkInProccessesID.ContainsKey(itemID)){
			this.uiAnimationBlinkInProccessesID.Add(itemID, unicID);
			
			Vector3[] path = new Vector3[] {
				new Vector3(1.15f, 1.15f, 1.15f)
			};
			
			this.blinkTargetObject = targetObject;
			
			// Scales toward 1.15 over 0.5 seconds along a curved path, looping back and forth with
			// -1 loops, which HOTween treats as endless.
			HOTween.To(targetObject.transform, 0.5f, new TweenParms().
				Prop("localScale", new PlugVector3Path(path, PathType.Curved)).
				Id(unicID).Loops(-1, LoopType.Yoyo));
		}
	}

	/// <summary>
	/// Does nothing unless some blink target is listed. Keys and values are copied to arrays first
	/// because entries are removed in the loop, and index i pairs them since both come from the
	/// same dictionary. Afterwards each stored item returns to scale 1 and each count label to
	/// scale 1.21 at (-80, 50).
	/// </summary>
	public void UI_AnimationBlinkStop (){
		if(this.uiAnimationBlinkTargetsID.Count > 0){
			if(this.uiAnimationBlinkInProccessesID.Count > 0){
				string[] keys = this.uiAnimationBlinkInProccessesID.Keys.ToArray();
				string[] values = this.uiAnimationBlinkInProccessesID.Values.ToArray();
				
				for(int i = 0; i < values.Length; i++){
					string unicID = values[i];
					
					if( !string.IsNullOrEmpty(unicID)){
						foreach(var item in HOTween.GetTweensById(unicID, false)){
							Tweener t = (Tweener)item;
							t.Kill();
						}
					}
		
					this.uiAnimationBlinkInProccessesID.Remove(keys[i]);
				}
			}
			
			foreach(var item in this.uiCMDragInventories){
				item.Value.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			
			for(int i = 0; i < this.contextMenuItems.Count; i++){
				this.contextMenuItems[i].uiItemCountObject.transform.localScale = new Vector3(1.21f, 1.21f, 1.21f);
				this.contextMenuItems[i].uiItemCountObject.transform.localPosition = new Vector3(-80f, 50f, 0f);
			}
		}
	}
}
