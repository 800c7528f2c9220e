/*
 * Controls one production building on the cell grid. It handles press, drag and placement, a
 * construction timer that moves through the in-progress, ready and built states, and a queue of
 * products. Inventory_Add takes the required inventory and appends the product to
 * inventoriesInProduction. Inventory_Production starts a timer for a product only while
 * inventoryCurrent is null. On completion the product moves into inventoryInReady with an icon,
 * and the next queued product starts; clicking the built building collects the first ready product
 * into the barn. Server requests go through BGClientHandler with callbacks, and GI_Init must run
 * first because it creates the collections, parent objects, collider and topCell the other methods
 * use.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

using Holoville.HOTween;
using BGCommand;

public class BuildingTypeProductionBuilding : MonoBehaviour, BuildingType, CellObject {
	
	/// <summary>
	/// Shape and Position read and write through data, so the grid shape and saved position live in
	/// the BuildingData record, not on this component.
	/// </summary>
	public List<CellVector> Shape {
		get {return data.BuildingCellShape;}
		set {data.BuildingCellShape = value;}
	}
	public CellVector Position {
		get {return data.BuildingPosition;}
		set {data.BuildingPosition = value;}
	}
	
	public object BuildingTypeObject {get;set;}
	
	public BuildingData data {get;set;}
	public TimeAction buildingTimeAction {get;set;}
	
	/// <summary>
	/// Products waiting or running, the running one included, so its Count is what Inventory_Add
	/// compares with SlotsCount; index 0 is the next one started.
	/// </summary>
	public List<InventoryData> inventoriesInProduction;
	public Dictionary<string, InventoryData> inventoryInProduction {get;set;}
	
	/// <summary>
	/// Finished products keyed by UID; Inventory_Remove collects the first value and removes its
	/// key, and Dictionary.Add throws on a repeated UID.
	/// </summary>
	public Dictionary<string, InventoryData> inventoryInReady {get;set;}
	
	public string inventoryLastState;
	
	/// <summary>
	/// The product whose timer is running; while it is non-null both Inventory_Production methods
	/// return at once, so only one product timer runs at a time.
	/// </summary>
	public InventoryData inventoryCurrent {get;set;}
	
	public GameObject buildingRoot {get;set;}
	public GameObject buildingObject {get;set;}
	
	public GameObject buildingObjectParent;
	public GameObject buildingInventoryObjectsParent;
	
	public GameObject buildingInventoryObject;
	
	public ViewTool buildingObjectViewTool;
	public ViewTool buildingInventoryObjectViewTool;
	
	/// <summary>
	/// Cell at drag start; OnDragEnd moves the building back here when the new spot is blocked.
	/// </summary>
	public CellVector lastPlacedPosition;
	
	/// <summary>
	/// Real time at drag start; OnDrag shows the drag arrow after 0.25 s of holding and enters move
	/// mode after 1 s.
	/// </summary>
	public float PressedTime;
	
	/// <summary>
	/// Set by Building_Place and never cleared here, so it stays true while a placed building is
	/// lifted for a move; OnDragEnd uses it to tell a move from a first purchase.
	/// </summary>
	public bool Placed;
	/// <summary>
	/// True once construction reached ready or built; OnClick uses it to choose between the built
	/// and under-construction branches.
	/// </summary>
	public bool Builded;
	public bool Moving;
	/// <summary>
	/// True while a timer runs, construction or product; OnClick uses it to return to the work
	/// animation and pick the click sound.
	/// </summary>
	public bool Worked;
	
	public bool HasAddInventory;
	
	/// <summary>
	/// Icon objects for ready products, in load order; index 0 is the front icon that
	/// Inventory_Remove collects and the glow sits on.
	/// </summary>
	public List<GameObject> inventoryInReadyObjects;
	
	public GameObjectType currentGameObjectType;
	
	public PolygonCollider2D polygonCollider;
	
	/// <summary>
	/// One glow sprite shared by all icons, created with the first icon and reparented to the front
	/// icon after each collect.
	/// </summary>
	public GameObject inventoryReadyGlowObject;
	
	/// <summary>
	/// OnDrag compares these so the invert menu is repositioned only when the dragged building
	/// enters a new cell.
	/// </summary>
	public CellVector positionLast;
	public CellVector positionCurrent;
	
	public GameObject strokeObject;
	
	/// <summary>
	/// Result of the last Inventory_Remove; OnClick opens the production menu only when the collect
	/// did not happen.
	/// </summary>
	public bool inventoryRemoved = false;

	private bool readyAnimationPlayed;
	/// <summary>
	/// Percent of the product timer still left at speed-up, kept for the analytics event sent in
	/// the server callback.
	/// </summary>
	private int remainedTime;
	private string currentName;
	/// <summary>
	/// Same as remainedTime, for the construction timer.
	/// </summary>
	private int remainedBuildingTime;
	
	/// <summary>
	/// Shape cell chosen in GI_Init; added to the building's cell to aim the camera in
	/// UpdateCameraPosition.
	/// </summary>
	public CellVector topCell;


	public void Initialization (){}
	
	/// <summary>
	/// Zooms in by tweening the camera's orthographicSize to zoomMin over 0.5 s; a new GUID tags
	/// the tween so CameraHandler can identify it, and each tween update recenters the camera on
	/// the building.
	/// </summary>
	public void OnDoubleClick (){
		CameraHandler.get.cameraAnimationMoveID = System.Guid.NewGuid().ToString();
			
		HOTween.To(CameraHandler.get.mainCamera, 0.5f, new TweenParms()
		    .Prop("orthographicSize", CameraHandler.get.zoomMin)
		    .Ease(EaseType.Linear)
		    .Id(CameraHandler.get.cameraAnimationMoveID)
		    .OnUpdate(UpdateCameraPosition)
		);
	}
	
	public void UpdateCameraPosition(){
		// Centers on the world position of the building's current cell plus topCell, passing the
		// production menu panel to the camera handler.
		CameraHandler.get.UpdateCameraPosition(CellHandler.get.CellVectorToWorldPosition(GetCellPosition + topCell), UICMProductionBuilding.get.panel);
	}
	
	/// <summary>
	/// Ignored while the building is being moved; otherwise the reaction depends on Builded and the
	/// state stored in data.TimeAction.
	/// </summary>
	public void OnClick (){
		if(!Moving){
			if(Builded){
				// First click on a ready construction: the done animation calls
				// Building_Construction_Complete when it ends, CheckOnMap's reply adds XP, and
				// readyAnimationPlayed stops repeat clicks from starting this again.
				if(Building_State == TypesData.STATE_READY && !readyAnimationPlayed){
					GI_Animation_Play_And_ReturnMethod(currentGameObjectType.done, Building_Construction_Complete);
					BGClientHandler.get.CheckOnMap(data.UID, Building_Construction_Builded_Complete);
					
					GameObject batuh = new GameObject();
					if(batuh != null){
						GameObject.Destroy(batuh);
					}
					
					// Gather particles are parented to the building at local offset (120, -75) and
					// removed after 2 seconds.
					batuh = GameObject.Instantiate(ObjectPoolHandler.get.GetPrefab("animation_particle_gather_products")) as GameObject;
					batuh.transform.parent = transform;
					batuh.transform.localScale = new Vector3(1,1,1);
					batuh.transform.localPosition = new Vector3(120,-75,0);
					GameObjectHandler.get.DestroyAfterTime(batuh, 2);
					
					AudioHandler.get.AudioPlay("construction_done", "Construction", gameObject);
					
					readyAnimationPlayed = true;
				} else if(Building_State == TypesData.STATE_BUILT){
					bool playNotEmpty = false;
					
					if(inventoryInReady.Count == 0){
						UICMProductionBuilding.get.UI_DoVisible_By_Type(this);
						SetColor_Blink_Start();
							
						playNotEmpty = true;
					} else {
						Inventory_Remove();
						
						if(!inventoryRemoved){
							UICMProductionBuilding.get.UI_DoVisible_By_Type(this);
							SetColor_Blink_Start();
						}
					}
					
					// A producing building plays the click animation and then goes back to its
					// work loop.
					if(Worked){
						GI_Animation_Play_And_ReturnAnimation(currentGameObjectType.click, currentGameObjectType.work);
					} else {
						GI_Animation_Play(currentGameObjectType.click);
					}
					
					// The not-empty sound plays whenever a product was ready, even if the barn was
					// full; the empty case picks the working or empty sound by Worked.
					if(!playNotEmpty){
						AudioHandler.get.AudioPlay("building_production_click_not_empty", data.Name, gameObject);
					} else {
						if(Worked){
							AudioHandler.get.AudioPlay("building_production_working", data.Name, gameObject);
						} else {
							AudioHandler.get.AudioPlay("building_production_click_empty", data.Name, gameObject);
						}
					}
				}
			} else {
				// Under construction: in progress plays click then returns to work with the
				// incomplete sound; ready plays click only. The progress bar opens in every case.
				if(Building_State == TypesData.STATE_IN_PROGRESS){
					GI_Animation_Play_And_ReturnAnimation(currentGameObjectType.click, currentGameObjectType.work);
					AudioHandler.get.AudioPlay("construction_incomplete", "Construction", gameObject);
				} else if(Building_State == TypesData.STATE_READY){
					GI_Animation_Play(currentGameObjectType.click);
				}
				
				UIBuildingProgressBar.get.UI_DoVisible_ByType(buildingTimeAction, this);
			}
		}
	}
	
	/// <summary>
	/// Gray tint while the finger or button is down, white on release.
	/// </summary>
	public void OnPress(bool pressed){
		if(pressed){
			GI_Object_SetColor(Color.gray);
		} else {
			GI_Object_SetColor(Color.white);
		}
	}
	
	/// <summary>
	/// Records when and where the drag began, for the hold thresholds in OnDrag and the fallback
	/// cell in OnDragEnd.
	/// </summary>
	public void OnDragStart (){
		PressedTime = RealTime.time;
		lastPlacedPosition = GetCellPosition;
	}
	
	/// <summary>
	/// Before move mode, holding only shows the arrow and then starts the move. Example:
	/// PressedTime 10.0 shows the arrow from 10.25 and sets Moving at 11.0.
	/// </summary>
	public void OnDrag (Vector2 delta){
		if(!Moving){
			if(PressedTime + 0.25f <= RealTime.time){
				UIBuildingDragArrow.get.UI_DoVisible_DragArrow(PressedTime);
			}
			
			if(PressedTime + 1f <= RealTime.time){
				Moving = true;
				// Lifting the building off the grid first keeps its own cells from blocking
				// CanObjectBePlacedAtPosition while it is dragged.
				Building_Up();
				if(Placed){
					UICMInvertProductionBuilding.get.UI_DoVisible_Invert(this);
					
					if(canInvert()){
						UICMInvertProductionBuilding.get.UI_DoVisible_Animation();
					} else {
						UICMInvertProductionBuilding.get.UI_DoHide_Animation();
					}
				}
				
				UIBuildingDragArrow.get.UI_DoHide();
			
				CameraHandler.get.onDraggedFromObject = true;
				
				// A fixed high depth keeps the dragged building drawn over the others until
				// GI_Object_SetDepth recomputes it on placement.
				buildingObjectViewTool.SetDepth(29000);
				
				SetColor_Blink_Start();
			}
		} else {
			// Blinking is stopped before tinting red so the blink does not overwrite the red; a
			// free spot blinks instead.
			if(!CellHandler.get.CanObjectBePlacedAtPosition(data.BuildingCellShape, GetCellPosition))
			{
				SetColor_Blink_Stop();
				GI_Object_SetColor(Color.red);
			} else {
				SetColor_Blink_Start();
			}
				
			// The value passed in is converted as a screen point to world space and then snapped
			// to a cell, so the building moves cell by cell.
			Building_SnapToGrid(CameraHandler.get.mainCamera.ScreenToWorldPoint(delta));
			
			positionCurrent = GetCellPosition;
			
			// The invert menu follows the building and its invert option is re-checked only for
			// placed buildings and only on a cell change.
			if(positionLast != positionCurrent && Placed){
				UICMInvertProductionBuilding.get.UI_SetPosition();
				
				if(canInvert()){
					UICMInvertProductionBuilding.get.UI_DoVisible_Animation();
				} else {
					UICMInvertProductionBuilding.get.UI_DoHide_Animation();
				}
			}
			
			if(positionLast != positionCurrent){
				positionLast = positionCurrent;
			}
		}
	}
	
	/// <summary>
	/// Acts only in move mode, then always leaves move mode with blinking stopped and a white tint.
	/// </summary>
	public void OnDragEnd (){
		UIBuildingDragArrow.get.UI_DoHide();
		
		if(Moving)
		{
			if(CellHandler.get.CanObjectBePlacedAtPosition(data.BuildingCellShape, GetCellPosition))
			{
				// Existing building: Network_Building_Place runs while Placed is still true, so it
				// sends a reposition request before the grid registration.
				if(Placed){
					Network_Building_Place();
					Building_Place();
					
					GI_Object_SetDepth();
				} else {
					UICMInvertProductionBuilding.get.UI_DoHide_Animation();
					
					// New building: bought if gold covers the price, otherwise the not-enough-gold
					// dialog gets the missing amount, for example price 500 with 320 gold shows
					// 180, and reports back to BuildOrDestroy.
					if(Resource_Remove) {
						Build_It();
					} else {
						int goldRemove = BuildingHandler.get.data.GetBuildingCurrentGoldPrice(data);
						UINotEnough.get.NotEnoughGold(goldRemove - ResourceHandler.get.Gold, BuildOrDestroy);
					}
				}
			} else {
				// Blocked spot: a placed building returns to its drag-start cell and is registered
				// again; an unbought one is destroyed.
				if(Placed){
					UIPopupMessage.get.UI_DoVisible(LanguageHandler.get.data.GetText("notenoughspace"));
					
					Building_SetPosition(lastPlacedPosition);
					Building_Place();
					
					UICMInvertProductionBuilding.get.UI_SetPosition();
				} else {
					GI_Destroy();
				}
			}
			
			Moving = false;
			
			SetColor_Blink_Stop();
			
			GI_Object_SetColor(Color.white);
		}
	}
	
	/// <summary>
	/// Only the building named "Ice Cream Maker" has a shape-dependent check; every other building
	/// can always be inverted.
	/// </summary>
	public bool canInvert(){
		if(data.Name.Equals("Ice Cream Maker")){
			List<CellVector> cellShape = new List<CellVector>();
			
			// Each branch tests the shape the building would get after toggling Invert: both share
			// the four cells from (-1,-1) to (0,0), and the last two cells are those
			// normalizeCells writes for the other orientation.
			if(data.Invert){
				CellVector newCellVector0 = new CellVector(-1,-1);
				CellVector newCellVector2 = new CellVector(-1, 0);
				CellVector newCellVector4 = new CellVector(0,-1);
				CellVector newCellVector6 = new CellVector(0, 0);
				CellVector newCellVector8 = new CellVector(1,-1);
				CellVector newCellVector10 = new CellVector(1, 0);
				cellShape.Add (newCellVector0);
				cellShape.Add (newCellVector2);
				cellShape.Add (newCellVector4);
				cellShape.Add (newCellVector6);
				cellShape.Add (newCellVector8);
				cellShape.Add (newCellVector10);
				
				if(CellHandler.get.CanObjectBePlacedAtPosition(cellShape, GetCellPosition))
				{
					return true;
				} else {
					return false;
				}
			} else {
				CellVector newCellVector0 = new CellVector(-1,-1);
				CellVector newCellVector2 = new CellVector(-1, 0);
				CellVector newCellVector4 = new CellVector(0,-1);
				CellVector newCellVector6 = new CellVector(0, 0);
				CellVector newCellVector8 = new CellVector(0, 1);
				CellVector newCellVector10 = new CellVector(-1, 1);
				cellShape.Add (newCellVector0);
				cellShape.Add (newCellVector2);
				cellShape.Add (newCellVector4);
				cellShape.Add (newCellVector6);
				cellShape.Add (newCellVector8);
				cellShape.Add (newCellVector10);
				
				if(CellHandler.get.CanObjectBePlacedAtPosition(cellShape, GetCellPosition))
				{
					return true;
				} else {
					return false;
				}
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Charges the current gold price, registers the building with BuildingHandler and starts
	/// construction.
	/// </summary>
	public void Build_It(){
		int goldRemove = BuildingHandler.get.data.GetBuildingCurrentGoldPrice(data);
		ResourceHandler.get.data.RemoveGold(goldRemove);
		
		BuildingHandler.get.data.Building_OnMap_Add(this);
				
		Building_Construction();
		// Network_Building_Place runs before Building_Place sets Placed, so a new building sends
		// the first-placement request and gets the achievement callback.
		Network_Building_Place();
		Building_Place();
		GI_Object_SetDepth();
		
		UIStore.get.UI_DoVisible();
		
		AudioHandler.get.AudioPlay("store_buy", gameObject);
		
		// The store reopens after a purchase, but is hidden again during a tutorial step whose UI
		// type is fade or window.
		if(TutorialHandler.get.currentTutorialData != null)
		{
			if(TutorialHandler.get.currentTutorialData.UIType == TypesData.TUTORIAL_UI_FADE || TutorialHandler.get.currentTutorialData.UIType == TypesData.TUTORIAL_UI_WINDOW)
			{
					UIStore.get.UI_DoHide();
			}
		}
	}
	
	/// <summary>
	/// Looks up the product definition for the chosen item and its list of required inventory.
	/// </summary>
	public void Inventory_Add(InventoryData _inventoryItem){
		InventoryData currentInventoryDataBG = InventoryHandler.get.data.GetData(_inventoryItem);
		
		List<InventoryTypeData> requireObject = currentInventoryDataBG.requireObject;

		
		// Running and waiting products share the slots. Example: SlotsCount 2 with two products
		// already queued shows the no-slots popup.
		if(inventoriesInProduction.Count < data.SlotsCount)
		{
		
			// Every requirement is checked before any is removed, so a missing one leaves the
			// inventory unchanged.
			bool allRequireObjectInInvetory = true;

			for (int i = 0; i < requireObject.Count; i++) {
				if(!InventoryHandler.get.data.RemoveInventoryCheck(requireObject[i].ID, requireObject[i].Count))
				{
					allRequireObjectInInvetory = false;
				}
			}
		
			if(allRequireObjectInInvetory)
			{
				for (int i = 0; i < requireObject.Count; i++) {
					InventoryData currentInventoryDataLocal = InventoryHandler.get.inventoryDataManager.GetInventoryDataByID(requireObject[i].ID);
					
					InventoryHandler.get.data.RemoveInventory(currentInventoryDataLocal, requireObject[i].Count);
				}
				
				// Each queued product gets a fresh GUID as UID; the ready dictionary, the timer
				// and the server requests all key on it.
				currentInventoryDataBG.UID = System.Guid.NewGuid().ToString();
				
				inventoriesInProduction.Add(currentInventoryDataBG);
				
				// Starts this product only if nothing else runs; otherwise it waits in the queue
				// until Inventory_Production_Complete reaches it.
				Inventory_Production(currentInventoryDataBG);
				
				GameLogic.get.Update_Building_Inventory_Add(currentInventoryDataBG.ID, currentInventoryDataBG.UID, 1);
				
				BGClientHandler.get.ProductionBuildingProduceProd(currentInventoryDataBG.UID, data.UID, currentInventoryDataBG.ID, Network_Inventory_Add_Complete);
				
				// An open production menu is hidden and shown again to refresh its contents.
				if(UICMProductionBuilding.get.visible){
					UICMProductionBuilding.get.UI_DoHide();
					UICMProductionBuilding.get.UI_DoVisible();
				}
				
				AudioHandler.get.AudioPlay("building_production_working", data.Name, gameObject);
			} else {
				// The not-enough-inventory window gets Inventory_Add and the same item so it can
				// call back into this method.
				UINotEnoughInventory.get.UI_DoVisible_ByData(requireObject, Inventory_Add, _inventoryItem);
			}
		}
		else 
		{
			UIPopupMessage.get.UI_DoVisible(LanguageHandler.get.data.GetText("slotscountnotenough"));
		}
		
		
	}
	
	public void Network_Inventory_Add_Complete(object networkResponseData){
	}

	/// <summary>
	/// Collects the first ready product; data.ID "1002" yields three units instead of one.
	/// </summary>
	public void Inventory_Remove(){
		if(inventoryInReady.Count > 0){
			InventoryData inventoryDataInProcess = inventoryInReady.Values.ToArray()[0];

			int addCount = 1;

			if(data.ID.Equals("1002")){
				addCount = 3;
			}
			
			// AddInventory returning false means the barn refused the items: nothing is removed,
			// inventoryRemoved is false and the barn-full warning shows.
			if(InventoryHandler.get.data.AddInventory(inventoryDataInProcess, addCount)) {
				GameLogic.get.Update_Building_Inventory_Remove(inventoryDataInProcess.ID, inventoryDataInProcess.UID, 1);

				// The ID is queued so the reply to this collect request can report it to
				// achievements.
				collectQueue.Add(inventoryDataInProcess.ID);
				
				BGClientHandler.get.ProductionBuildingCollectProd(inventoryDataInProcess.UID, data.UID, inventoryDataInProcess.ID, Network_Inventory_Remove_Complete);

				
				GameObject go = inventoryInReadyObjects[0];
				
				SpriteRenderer sp = go.GetComponent<SpriteRenderer>();
				
				// Particles are drawn one sorting order below the icon being collected.
				int particleDepth = sp.sortingOrder - 1;
				
				Invectory_Remove_Particle(particleDepth);
				
				UILevel.get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, inventoryDataInProcess.ExperienceData.AddedExperienceForBuy, transform.position);
				
				UIInventoryBar.get.DoVisible_ByType(TypesData.TYPE_INVENTORY_BARN);
				
				// Flies the product icon from the building to the barn icon, showing addCount.
				UIAnimation.get.MoveInventoryItem(inventoryDataInProcess.InventoryType[0].objectName, go.transform.position, UIAnimation.get.mInventoryIconParent.transform.position, UIAnimation.get.mInventoryIconBarnScale, addCount);
				
				GameObject.Destroy(go);
				
				inventoryInReadyObjects.Remove(go);
				
				// Remaining icons are laid out again so the next one moves to the front position.
				RearrangePosition();

				if(inventoryInReadyObjects.Count > 0){
					// When icons remain, the shared glow moves onto the new front icon and is
					// reset to its local origin.
					inventoryReadyGlowObject.transform.parent = inventoryInReadyObjects[0].transform;
				
					SpriteRenderer spl = go.GetComponent<SpriteRenderer>();
					int depthGlow = spl.sortingOrder;

					inventoryReadyGlowObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					inventoryReadyGlowObject.transform.localPosition = Vector3.zero;

					SpriteRenderer glowRenderer = inventoryReadyGlowObject.transform.GetOrAddComponent<SpriteRenderer>();
					glowRenderer.sortingOrder = depthGlow - 3;
				}
				
				inventoryInReady.Remove(inventoryDataInProcess.UID);

				inventoryRemoved = true; 
			} else {
				inventoryRemoved = false;
				UINotEnough.get.BarnFull();
			}
		}
	}
	
	/// <summary>
	/// Replies are matched to collectQueue in order: a success reports the front ID to achievements
	/// and drops it, a failure shows the connection-lost window and leaves the queue as is.
	/// </summary>
	public void Network_Inventory_Remove_Complete(object networkResponseData){
		BGCommandResponse SELDELOR = networkResponseData as BGCommandResponse;
		
		if(SELDELOR.isDone)
		{
			AchievementHandler.get.Inventory(true, collectQueue[0], 1);
			
			collectQueue.RemoveAt(0);
		} else {
			UIConnectionLost.get.UI_DoVisible();
		}
	}
	/// <summary>
	/// Product IDs of collect requests still awaiting a reply, oldest first.
	/// </summary>
	private List<string> collectQueue = new List<string>();
	
	private void Invectory_Remove_Particle(int particleDepth){
	}
	
	/// <summary>
	/// Used when loading from the server: products not in state "READY" join the production queue,
	/// ready ones go straight to the ready dictionary with an icon.
	/// </summary>
	public void Network_Inventory_Add(InventoryData inventoryItem){
		if(!inventoryItem.TimeAction.State.Equals("READY")){
			inventoriesInProduction.Add(inventoryItem);
		} else {
			inventoryInReady.Add(inventoryItem.UID, inventoryItem);
			
			GI_Inventory_ObjectLoad(inventoryItem);
		}
	}
	
	/// <summary>
	/// After loading, the queue is sorted by StartTime so the earliest product resumes first.
	/// </summary>
	public void Network_Inventory_Add_Complete(){
		inventoriesInProduction = inventoriesInProduction.OrderBy(o => o.TimeAction.StartTime).ToList();
		
		if(inventoriesInProduction.Count > 0){
			Inventory_ProductionOnInit(inventoriesInProduction[0]);
		}
	}
	
	/// <summary>
	/// Starts a new product timer from now. Example: 120 s at 12:00:00 gives EndTime 12:02:00.
	/// </summary>
	public void Inventory_Production(InventoryData inventoryItem){
		if(inventoryCurrent != null){
			return;
		}
		
		Worked = true;
		
		inventoryCurrent = inventoryItem;

		
		inventoryItem.TimeAction.StartTime = System.DateTime.Now;
		inventoryItem.TimeAction.EndTime = inventoryItem.TimeAction.StartTime.AddSeconds(inventoryItem.TimeAction.DurationInSeconds);
		
		// The timer is registered under the product UID with complete and update callbacks; the
		// update method is also called once at once.
		TimeAction ta = new TimeAction("BUILD", inventoryItem.TimeAction.DurationInSeconds, inventoryItem.TimeAction.StartTime, string.Empty);
		
		Inventory_Production_Update(ta);
		
		TimeActionHandler.get.TimeAction_Add(inventoryItem.UID, ta, inventoryItem, Inventory_Production_Complete, Inventory_Production_Update);

		
		GI_Animation_Play(currentGameObjectType.work);
	} 
	
	/// <summary>
	/// Resumes a loaded product with its stored StartTime, so time passed while away counts toward
	/// completion.
	/// </summary>
	public void Inventory_ProductionOnInit(InventoryData inventoryItem){
		if(inventoryCurrent != null){
			return;
		}
		
		Worked = true;
		
		inventoryCurrent = inventoryItem;
		
		TimeAction ta = new TimeAction("BUILD", inventoryItem.TimeAction.DurationInSeconds, inventoryItem.TimeAction.StartTime, string.Empty);
		
		Inventory_Production_Update(ta);
		
		TimeActionHandler.get.TimeAction_Add(inventoryItem.UID, ta, inventoryItem, Inventory_Production_Complete, Inventory_Production_Update);
		
		GI_Animation_Play(currentGameObjectType.work);
	} 
	
	public void Inventory_Production_Update(object returnObject){
	}
	
	/// <summary>
	/// Moves inventoryCurrent, not the returned object, from the queue into the ready set with an
	/// icon, then clears it so the next queued product can start.
	/// </summary>
	public void Inventory_Production_Complete(object returnObject){
		InventoryData localInventoryData = returnObject as InventoryData;
		
		inventoriesInProduction.Remove(inventoryCurrent);
		
		inventoryInReady.Add(inventoryCurrent.UID, inventoryCurrent);
		
		GI_Inventory_ObjectLoad(inventoryCurrent);
		inventoryCurrent = null;
		Worked = false;
		
		if(inventoriesInProduction.Count > 0){
			Inventory_Production(inventoriesInProduction[0]);
		}
		
		// With nothing left to produce the click animation is played directly, ending the work
		// loop.
		if(inventoriesInProduction.Count == 0){
			AnimationHandler.get.Play(buildingObject, currentGameObjectType.click);
		}
		
		if(UICMProductionBuilding.get.visible){
			UICMProductionBuilding.get.UI_DoUpdate_Items(this);
		}
	}
	
	/// <summary>
	/// Speeds up the running product: free during the matching tutorial step below level 6,
	/// otherwise paid in rubies, otherwise the ruby store opens.
	/// </summary>
	public void Inventory_SpeedUp(int speedUpCost){
		if(inventoriesInProduction.Count > 0){
			if(inventoryCurrent != null){
				if(TutorialHandler.get.currentTutorialData != null && 
				   TutorialHandler.get.currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_INVENTORY_READY &&
				   TutorialHandler.get.currentTutorialData.TargetID[1].Equals(inventoryCurrent.ID) &&
				   LevelHandler.get.Level < 6){
					BGClientHandler.get.TutorialProductionBuildingProductSpeedUp(inventoryCurrent.UID, data.UID, Network_Inventory_Tut_SpeedUp_Complete);
					
					TimeActionHandler.get.SpeedUp(inventoryCurrent.UID);
					
				} else if(ResourceHandler.get.data.RubyCheckPrice(speedUpCost)){
					
					BGClientHandler.get.ProductionBuildingProductSpeedUp(inventoryCurrent.UID, data.UID, Network_Inventory_SpeedUp_Complete);
					
					ResourceHandler.get.data.RemoveRuby(speedUpCost);
					currentName = inventoryCurrent.Name;
					
					// Read before SpeedUp so it records what was left. Example: 35 percent
					// complete gives 65.
					remainedTime = (int)(100f - TimeActionHandler.get.GetTimeActionByUID(inventoryCurrent.UID).PercentageComplete);
					
					TimeActionHandler.get.SpeedUp(inventoryCurrent.UID);
				} else {
					UIInAppPurchase.get.UI_DoOpenRuby();
				}
			}
		}
	}
	
	/// <summary>
	/// On success sends the ruby-spend event; if a "Purchase" key is present it also sends a
	/// first-buy event and deletes the key so that event goes out once.
	/// </summary>
	public void Network_Inventory_SpeedUp_Complete(object networkResponseData){
		BGCommandResponse SELDELOR = networkResponseData as BGCommandResponse;
		
		if(SELDELOR.isDone)
		{
			BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_CONSUME_RUBY", 
			                                      "EVENT_SPEEDUP_PRODUCT_STRING", 
			                                      GameLogic.get.FloatToPercentRange(remainedTime), 
			                                      "PARAMETER_LEVEL_STRING", 
			                                      LevelHandler.get.Level.ToString());
			
			if(PlayerPrefs.HasKey("Purchase")){
                BGUnityAnalytics.Instance.SubmitFirstBuyEvent("CATEGORY_IAB", 
				                                              "EVENT_IAB_FIRST_BUY_AFTER_PURCHASE",
				                                              "EVENT_SPEEDUP_PRODUCT_STRING",
				                                              "PARAMETER_FIRST_BUY",
				                                              currentName);
                
                PlayerPrefs.DeleteKey("Purchase");
			}
		}
	}
	
	public void Network_Inventory_Tut_SpeedUp_Complete(object networkResponseData){
		
	}
	
	public int GetSlotsCount{
		get { return data.SlotsCount; }
	}
	
	/// <summary>
	/// SlotsCount rises locally before the server request; the reply callback only sends analytics
	/// and does not change the count.
	/// </summary>
	public void Inventory_Add_Slot(){
		data.SlotsCount++;
			
		Network_Inventory_Add_Slot();
	}
	
	public void Network_Inventory_Add_Slot(){
		
		BGClientHandler.get.ProductionBuildingSlotsAdd(data.UID, Network_Inventory_Add_Slot_Complete);
	}
	
	public void Network_Inventory_Add_Slot_Complete(object networkResponseData){
		BGCommandResponse SELDELOR = networkResponseData as BGCommandResponse;
		
		if(SELDELOR.isDone)
		{
			BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_CONSUME_RUBY", 
			                                      "EVENT_INCREMENT_SLOT_STRING", 
			                                      data.Name, 
			                                      "PARAMETER_LEVEL_STRING", 
			                                      LevelHandler.get.Level.ToString());
			
			
			if(PlayerPrefs.HasKey("Purchase")){
                BGUnityAnalytics.Instance.SubmitFirstBuyEvent("CATEGORY_IAB", 
				                                              "EVENT_IAB_FIRST_BUY_AFTER_PURCHASE",
				                                              "EVENT_INCREMENT_SLOT_STRING",
				                                              "PARAMETER_FIRST_BUY",
				                                              data.Name);
                
                PlayerPrefs.DeleteKey("Purchase");
			}
		}
	}
	
	public void Network_Building_Child_Add(BuildingType buildingTypeChild, object childBuildingObject)
	{
	}
	
	public void Network_Building_Child_Remove()
	{
	}

	/// <summary>
	/// The two tutorial buildings with these UIDs speed up for free below level 6; other cases need
	/// rubies or open the ruby store.
	/// </summary>
	public void Building_SpeedUp(int speedUpCost){
		if(data.UID.Equals("Feed Grinder_0") || data.UID.Equals("Bakery_0")){
			if(LevelHandler.get.Level < 6){
				TimeActionHandler.get.SpeedUp(data.UID);
				
				BGClientHandler.get.TutorialBuildingSpeedUp(data.UID, Network_Building_Tut_SpeedUp_Complete);

				return;
			}
		}

		if(ResourceHandler.get.data.RubyCheckPrice(speedUpCost)){
			
			ResourceHandler.get.data.RemoveRuby(speedUpCost);
		
			// Read before SpeedUp, as a percent left: 80 percent done gives 20.
			remainedBuildingTime = (int)(100f - TimeActionHandler.get.GetTimeActionByUID(data.UID).PercentageComplete);
			
			TimeActionHandler.get.SpeedUp(data.UID);
			
			BGClientHandler.get.BuildingSpeedUp(data.UID, Network_Building_SpeedUp_Complete);
		} else {
			UIInAppPurchase.get.UI_DoOpenRuby();
		}
	}
	
	public void Network_Building_SpeedUp_Complete(object networkResponseData){
		BGCommandResponse SELDELOR = networkResponseData as BGCommandResponse;
		
		if(SELDELOR.isDone)
		{
			BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_CONSUME_RUBY", 
			                                      "EVENT_SPEEDUP_BUILDING_STRING", 
			                                      GameLogic.get.FloatToPercentRange(remainedBuildingTime), 
			                                      "PARAMETER_LEVEL_STRING", 
			                                      LevelHandler.get.Level.ToString());

			if(PlayerPrefs.HasKey("Purchase")){
                BGUnityAnalytics.Instance.SubmitFirstBuyEvent("CATEGORY_IAB", 
				                                              "EVENT_IAB_FIRST_BUY_AFTER_PURCHASE",
				                                              "EVENT_SPEEDUP_BUILDING_STRING",
				                                              "PARAMETER_FIRST_BUY",
				                                              data.Name);

                PlayerPrefs.DeleteKey("Purchase");
			}
		}
	}

	public void Network_Building_Tut_SpeedUp_Complete(object networkResponseData){ }
	
	/// <summary>
	/// Removes the building's cells from the grid only if it was placed; Placed itself stays true.
	/// </summary>
	public void Building_Up () {
		if(Placed){
			CellHandler.get.RemoveObject(this);
		}
	}
	
	/// <summary>
	/// Registers the building at the cell derived from its transform, so it must be positioned
	/// before this is called.
	/// </summary>
	public void Building_Place () {
		CellHandler.get.AddObjectAtPosition(this, GetCellPosition);
		Placed = true;
	}
	
	/// <summary>
	/// Placed chooses the request: reposition for an existing building, first placement for a new
	/// one.
	/// </summary>
	public void Network_Building_Place () {
		if(Placed){
			BGClientHandler.get.BuildingRepositionOnMap(data.UID, data.ID, GetCellPosition, Network_Building_Place_Complete);
		} else {
			BGClientHandler.get.BuildingPositionOnMap(data.UID, data.ID, GetCellPosition, Network_Add_Building_Place_Complete);
		}
	}
	
	/// <summary>
	/// A confirmed first placement counts toward building achievements for this building ID; a
	/// failure shows the connection-lost window.
	/// </summary>
	public void Network_Add_Building_Place_Complete(object networkResponseData){
		BGCommandResponse SELDELOR = networkResponseData as BGCommandResponse;
		
		if(SELDELOR.isDone)
		{
			AchievementHandler.get.Buildings(data.ID, 1);
		} else {
			UIConnectionLost.get.UI_DoVisible();
		}
	}
	
	public void Network_Building_Place_Complete(object networkResponseData){
	}
	
	public void Building_Build(){
	}
	
	/// <summary>
	/// Builds the polygon collider on buildingRoot from the stored collision vectors;
	/// Building_Collision_Enabled needs this to have run.
	/// </summary>
	public void Building_SetCollision(){
		polygonCollider = GOM.CreatePolygonCollider(buildingRoot, GOM.SerializableVectorToVector(data.BuildingCollisionVectors));
	}
	
	public void Building_GetCollision(){
	}

	public void Building_Collision_Enabled(bool isEnabled){
		polygonCollider.enabled = isEnabled;
	}
	
	/// <summary>
	/// Converts the target point to a cell and back to that cell's world position for this shape,
	/// written as local position through GOM.ZeroY.
	/// </summary>
	public void Building_SnapToGrid (Vector3 targetPosition)
	{
		CellVector cellPosition = CellHandler.get.WorldPositionToCellVector(targetPosition);
		
		GetBuildingLocalPosition = CellHandler.get.CellVectorToWorldPosition(cellPosition, Shape);
	}
	
	public void Building_ResetPosition () {
		Building_SetPosition(Position);
	}
	
	/// <summary>
	/// Depth depends on position, so it is recomputed after every move.
	/// </summary>
	public void Building_SetPosition (CellVector cellPosition) {
		GetBuildingWorldPosition = CellHandler.get.CellVectorToWorldPosition(cellPosition, Shape);
		
		GI_Object_SetDepth();
	}
	
	public void Network_Building_Construction_Init () {
	}
	
	public void Network_Building_Construction_Init_Complete () {
		Building_Construction();
	}
	
	/// <summary>
	/// A new building (null state) or one under construction starts or resumes its construction
	/// timer; a new one takes its start time from now, a loaded one keeps the stored start.
	/// </summary>
	public void Building_Construction () {
		if(Building_State == TypesData.STATE_IN_PROGRESS || Building_State == null){
			GI_Animation_Play(currentGameObjectType.work);
			
			Worked = true;
			
			if(Building_State == null){
				data.TimeAction.StartTime = System.DateTime.Now;
			}
			
			Building_State = TypesData.STATE_IN_PROGRESS;
			
			TimeAction ta = new TimeAction("BUILD", data.TimeAction.DurationInSeconds, data.TimeAction.StartTime, string.Empty);
			buildingTimeAction = ta;
			
			// Loading replaces buildingObject, so the work animation is played again on the new
			// object.
			GI_Object_Load(data.ConstructionIncompleteType);
			GI_Animation_Play(currentGameObjectType.work);

			// The timer is registered under the building UID and calls Building_Construction_Ready
			// when it ends; a completion notification is scheduled for the same timer.
			TimeActionHandler.get.TimeAction_Add(
					data.UID,
					ta,
					null,
					Building_Construction_Ready,
					Building_Construction_Update,
					TypesData.TIME_ACTION_TYPE_BUILDING
				);
			
			BGNotificationPooler.get.AddMultipleNotification(data.Name, BGNotificationPooler.NotificationEvent.BUILDING_COMPLETED, ta);
		} else if(Building_State == TypesData.STATE_READY){
			Building_Construction_Ready(null);
		} else {
			Builded = true;
		}
	}
	
	public void Building_Construction_Update(object returnObject){
	}
	
	/// <summary>
	/// Timer end: stops the work animation, sets the ready state and shows the
	/// completed-construction object; the player still has to click to finish.
	/// </summary>
	public void Building_Construction_Ready(object returnObject){
		GI_Animation_Stop(currentGameObjectType.work);
		
		Building_State = TypesData.STATE_READY;
		
		GI_Object_Load(data.ConstructionCompleteType);
		
		Builded = true;
		Worked = false;
	}
	
	/// <summary>
	/// Called when the done animation ends: reports completion, sets the built state and loads the
	/// normal building object.
	/// </summary>
	public void Building_Construction_Complete(){
		GameLogic.get.Update_Building_OnMap_ConstructedComplete_Open(data.ID, data.UID);
		
		Building_State = TypesData.STATE_BUILT;
		
		GI_Object_Load(data.BuildingType);
		
		Builded = true;
	}
	
	public void Building_Construction_Builded_Complete(object networkResponseData){
		UILevel.get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, data.ExperienceData.AddedExperienceForBuy, transform.position);
	}

	/// <summary>
	/// Only checks whether gold covers the current price and logs it; nothing is deducted here,
	/// Build_It does that.
	/// </summary>
	public bool Resource_Remove {
		get {
			bool isSuccess = false;
			int goldRemove = BuildingHandler.get.data.GetBuildingCurrentGoldPrice(data);

			Log.get.Set("BuildingGoldPrice -> " + goldRemove);
						
			isSuccess = ResourceHandler.get.data.GoldCheckPrice(goldRemove);
			
			
			return isSuccess;
		}
	}
	
	/// <summary>
	/// Answer of the not-enough-gold dialog: true destroys the unbought building, false goes on
	/// with Build_It.
	/// </summary>
	public void BuildOrDestroy(bool destroy){
		if(destroy){
			GI_Destroy();
		} else {
			Build_It();
		}
	}
	
	/// <summary>
	/// A slot count of zero is replaced by two slots.
	/// </summary>
	public void GI_Init () {
		if(data != null)
		{
			if(data.SlotsCount == 0)
			{
				data.SlotsCount = 2;
			}
		}

		buildingRoot = transform.gameObject;
		
		inventoriesInProduction = new List<InventoryData>();
		inventoryInReadyObjects = new List<GameObject>();
		
		inventoryInReady = new Dictionary<string, InventoryData>();
		
		// Parent objects must exist before GI_Object_Load, which instantiates the building under
		// buildingObjectParent and creates the ViewTool that Building_ResetPosition's depth update
		// needs.
		buildingObjectParent = GOM.CreateObjectLocal(transform.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.buildingObjectParent);
		buildingInventoryObjectsParent = GOM.CreateObjectLocal(transform.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.buildingObjectInventoryParent);
		
		GI_Object_Load(data.BuildingType);
		
		Building_SetCollision();
		Building_ResetPosition();
		
		// Shape must be non-empty. A cell replaces the current pick when either coordinate is
		// larger: for (0,0),(1,0),(0,1), (1,0) replaces (0,0), then (0,1) replaces it, giving
		// (0,1).
		CellVector newTopCell = Shape[0];
		
		foreach (CellVector tempCellVector in Shape) {
			if(tempCellVector.x > newTopCell.x || tempCellVector.y > newTopCell.y)
			{
				newTopCell = tempCellVector;
			}
		}
		
		topCell = newTopCell;
	}
	
	/// <summary>
	/// Swaps the visual: the old object is removed from AnimationHandler and destroyed, and the new
	/// one comes from the pool with the type's offset and scale. currentGameObjectType changes so
	/// later animation names come from the new type.
	/// </summary>
	public void GI_Object_Load (GameObjectType objectType) {
		if(buildingObject != null){
			GI_Animation_Remove();
			
			GameObject.Destroy(buildingObject);
		}
		
		currentGameObjectType = objectType;

		buildingObject = GOM.InstantiatePoolObjectLocal(buildingObjectParent, objectType.Vector, objectType.ScaleVector, objectType.objectName);

		GI_Init_ViewTool();
		
		GI_Object_SetDepth();	
		
		GI_Animation_Init();
	}
	
	public void GI_Init_ViewTool () {
		buildingObjectViewTool = buildingObject.AddComponent<ViewTool>();
	}
	
	/// <summary>
	/// Depth falls as world z rises: were cellDepthMinusValue 20000 and z 350, the building gets
	/// 19650 and its inventory view 19651.
	/// </summary>
	public void GI_Object_SetDepth () {
		int depth = GetDepthByPosition;
		
		buildingObjectViewTool.SetDepth(depth);
		
		if(buildingInventoryObjectViewTool != null){
			buildingInventoryObjectViewTool.SetDepth(depth + 1);
		}
	}
	
	public void GI_Object_SetColor (Color buildingColor) {
		buildingObjectViewTool.SetColor(buildingColor);
		if(buildingInventoryObjectViewTool != null){
			buildingInventoryObjectViewTool.SetColor(buildingColor);
		}
	}
	
	public void SetColor_Blink_Start () {
		buildingObjectViewTool.SetColor_Blink_Start();
		if(buildingInventoryObjectViewTool != null){
			buildingInventoryObjectViewTool.SetColor_Blink_Start();
		}
	}
	
	public void SetColor_Blink_Stop () {
		buildingObjectViewTool.SetColor_Blink_Stop();
		if(buildingInventoryObjectViewTool != null){
			buildingInventoryObjectViewTool.SetColor_Blink_Stop();
		}
	}
	
	public void GI_Destroy () {
		GameObject.Destroy(transform.gameObject);
	}
	
	public void GI_Inventory_UpdateState(InventoryData inventoryItem, string inventoryState){
		if(inventoryState != inventoryLastState){
			inventoryLastState = inventoryState;
		}
	}
	
	
	
	/// <summary>
	/// Same layout as GI_Inventory_ObjectLoad, with 1-based index. Index 1 gives (0,0), scale 0.45,
	/// order 30998; index 2 gives (20,5), order 30996; index 3 has divider 1 and gives (-10,26),
	/// scale 0.405, order 30994.
	/// </summary>
	public void RearrangePosition(){
		for (int i = 0; i < inventoryInReadyObjects.Count; i++) {
			int index = i + 1;

			Vector3 positionVariatonVector;
			
			int divider = (int)(index / 3);
			
			if(index % 3 == 1){
				positionVariatonVector = new Vector3((0 + (10 * divider)),
				                                     (0 + (20 * divider)), 
				                                     0);
			} else if(index % 3 == 2){
				positionVariatonVector = new Vector3((20 + (10 * divider)),
				                                     (5 + (20 * divider)), 
				                                     0);
			} else {
				positionVariatonVector = new Vector3((-20 + (10 * divider)),
				                                     (6 + (20 * divider)), 
				                                     0);
			}
			
			inventoryInReadyObjects[i].transform.localPosition = positionVariatonVector;	
			inventoryInReadyObjects[i].transform.localScale = new Vector3(Mathf.Pow(0.9f, divider) * 0.45f, Mathf.Pow(0.9f, divider) * 0.45f, 1f);
			
			
			SpriteRenderer iconRenderer = inventoryInReadyObjects[i].GetComponent<SpriteRenderer>();
				// Earlier icons get higher sorting orders and draw above later ones.
				iconRenderer.sortingOrder = 31000 - (index * 2);
		}
	}
	
	/// <summary>
	/// Places the new icon at the next slot of the layout in RearrangePosition and names the object
	/// by the product UID.
	/// </summary>
	public void GI_Inventory_ObjectLoad(InventoryData inventoryItem){
		int index = inventoryInReadyObjects.Count + 1;
		
		Vector3 positionVariatonVector;
		
		int divider = (int)(index / 3);
		
		if(index % 3 == 1){
			positionVariatonVector = new Vector3((0 + (10 * divider)),
			                                     (0 + (20 * divider)), 
			                                     0);
		} else if(index % 3 == 2){
			positionVariatonVector = new Vector3((20 + (10 * divider)),
			                                     (5 + (20 * divider)), 
			                                     0);
		} else {
			positionVariatonVector = new Vector3((-20 + (10 * divider)),
			                                     (6 + (20 * divider)), 
			                                     0);
		}

		GameObject inventoryInReadyObject = GOM.CreateObjectLocal(buildingInventoryObjectsParent, positionVariatonVector, new Vector3(Mathf.Pow(0.9f, divider) * 0.45f, Mathf.Pow(0.9f, divider) * 0.45f, 1f), inventoryItem.UID);
		
		SpriteRenderer iconRenderer = inventoryInReadyObject.AddComponent<SpriteRenderer>();
			iconRenderer.sprite = ObjectPoolHandler.get.GetSprite(inventoryItem.InventoryType[0].objectName);
			iconRenderer.sharedMaterial = GOM.MaterialBySpriteName(iconRenderer.sprite, false, false);
			iconRenderer.sortingOrder = 31000 - (index * 2);
		
		inventoryInReadyObjects.Add(inventoryInReadyObject);
		
		// The glow is created only once, for the first icon: its alpha tweens to zero and back
		// every second without end, one sorting order below the icon.
		if(inventoryReadyGlowObject == null){
			inventoryReadyGlowObject = new GameObject();
			inventoryReadyGlowObject.transform.parent = inventoryInReadyObject.transform;
			
			inventoryReadyGlowObject.transform.localScale = new Vector3(1.25f, 1.25f, 1.0f);
			inventoryReadyGlowObject.transform.localPosition = Vector3.zero;
			
			SpriteRenderer glowRenderer = inventoryReadyGlowObject.transform.GetOrAddComponent<SpriteRenderer>();
				
				glowRenderer.sprite = ObjectPoolHandler.get.GetSprite("vfx_icon_item_glow");
				
				Material newMat = (Material)Resources.Load("Sprites/Atlases/atlas_others/atlas_others_mat", typeof(Material));
				glowRenderer.sharedMaterial = newMat;
				
				glowRenderer.sortingOrder = iconRenderer.sortingOrder - 1;
				
				Color origColor = glowRenderer.color;
				origColor.a = 0f;
				
				HOTween.To(glowRenderer, 1f, new TweenParms().Prop("color", origColor).Loops(-1, LoopType.Yoyo));
			inventoryReadyGlowObject.transform.parent = inventoryInReadyObject.transform;
			
			inventoryReadyGlowObject.transform.localScale = new Vector3(1.25f, 1.25f, 1.0f);
			inventoryReadyGlowObject.transform.localPosition = Vector3.zero;
			
			SpriteRenderer inventoryReadyGlowRenderer = inventoryReadyGlowObject.GetComponent<SpriteRenderer>();
				inventoryReadyGlowRenderer.sortingOrder = iconRenderer.sortingOrder - 1;
		}
	}

	/// <summary>
	/// Derived from the transform rather than data.Position, so during a drag it reports the cell
	/// the building is over.
	/// </summary>
	public CellVector GetCellPosition {
		get {
			return CellHandler.get.WorldPositionToCellVector(GetBuildingWorldPosition);
		}
	}
	
	/// <summary>
	/// World position of the current cell snapped for this shape, the basis of the depth value.
	/// </summary>
	public Vector3 GetWorldPosition {
		get {
			return CellHandler.get.CellVectorToWorldPosition(GetCellPosition, Shape);
		}
	}
	
	public Vector3 GetBuildingWorldPosition {
		get {
			return buildingRoot.transform.position;
		}
		set {
			buildingRoot.transform.position = GOM.ZeroY(value);
		}
	}
	
	public Vector3 GetBuildingLocalPosition {
		get {
			return buildingRoot.transform.localPosition;
		}
		set {
			buildingRoot.transform.localPosition = GOM.ZeroY(value);
		}
	}
	
	public int GetDepthByPosition {
		get {
			return CellHandler.get.cellDepthMinusValue - (int)GetWorldPosition.z;
		}
	}
	
	/// <summary>
	/// White when the current cell fits the shape, red otherwise.
	/// </summary>
	public Color GetColorByPosition {
		get {
			return CellHandler.get.CanObjectBePlacedAtPosition(data.BuildingCellShape, GetCellPosition) ? Color.white : Color.red;
		}
	}
	
	/// <summary>
	/// Stored in data.TimeAction.State; null for a building that has not started construction.
	/// </summary>
	public string Building_State {
		get {
			return data.TimeAction.State;
		}
		set {
			data.TimeAction.State = value;
		}
	}
	
	public void Building_Common(){
		Network_Building_Construction_Init_Complete();
	}
	
	private void BG_Callback(object obj)
	{
	}
	
	/// <summary>
	/// Mirrors the building by rotating 180 degrees about Y, toggles the stored flag, rewrites the
	/// shape cells and sends the change with the user login and building UID.
	/// </summary>
	public void GI_Do_Invert(){
		buildingRoot.transform.Rotate(0,180,0);
		data.Invert = !data.Invert;
		normalizeCells();
		normalizeOffset();
		BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, 10010008, data.UID);
		BGClientHandler.get.SendCommand(BG_Callback);
	}
	
	/// <summary>
	/// Applies a stored inversion at load without toggling the flag or sending anything.
	/// </summary>
	public void GI_Check_Invert(){
		if(data.Invert){
			buildingRoot.transform.Rotate(0,180,0);
			normalizeCells();
			normalizeOffset();
		}
	}
	
	/// <summary>
	/// For that one building, rewrites shape cells 4 and 5 for the current orientation; the shape
	/// needs at least six cells. The building is lifted and placed again so the grid holds the new
	/// cells.
	/// </summary>
	public void normalizeCells(){
		if(data.Name.Equals("Ice Cream Maker")){
			if(data.Invert){
				Building_Up();
				CellVector offset4 = data.BuildingCellShape[4];
				CellVector offset5 = data.BuildingCellShape[5];
				
				offset4.x = 0;
				offset4.y = 1;
				
				offset5.x = -1;
				offset5.y = 1;
				data.BuildingCellShape[4] = offset4;
				data.BuildingCellShape[5] = offset5;
				
				Building_Place();
			} else {
				Building_Up();
				CellVector offset4 = data.BuildingCellShape[4];
				CellVector offset5 = data.BuildingCellShape[5];
				
				offset4.x = 1;
				offset4.y = -1;
				
				offset5.x = 1;
				offset5.y = 0;
				data.BuildingCellShape[4] = offset4;
				data.BuildingCellShape[5] = offset5;
				
				Building_Place();
			}
		}
	}
	
	public void normalizeOffset(){
	}
	
	public void GI_Building_Stroke_Visible(){
		GI_Object_SetColor(Color.gray);
	}
	
	public void GI_Building_Stroke_Hide(){
		GI_Object_SetColor(Color.white);
	}
	
	public void GI_Animation_Init () {
		AnimationHandler.get.Add(buildingObject);
	}
	
	public void GI_Animation_Remove () {
		AnimationHandler.get.Remove(buildingObject);
	}
	
	/// <summary>
	/// These helpers ignore a null or empty name, so a type without that animation does nothing.
	/// </summary>
	public void GI_Animation_Play (string animationName) {
		if(string.IsNullOrEmpty(animationName)){
			return;
		}
		
		AnimationHandler.get.Play(buildingObject, animationName);
	}
	
	public void GI_Animation_Play_And_ReturnMethod (string animationName, System.Action returnMethod) {
		if(string.IsNullOrEmpty(animationName)){
			return;
		}
		
		AnimationHandler.get.Play(buildingObject, animationName, returnMethod);
	}
	
	public void GI_Animation_Play_And_ReturnAnimation (string animationName, string returnAnimation) {
		if(string.IsNullOrEmpty(animationName)){
			return;
		}
		
		AnimationHandler.get.Play(buildingObject, animationName, returnAnimation);
	}
	
	public void GI_Animation_Stop (string animationName) {
		if(string.IsNullOrEmpty(animationName)){
			return;
		}
		
		AnimationHandler.get.Stop(buildingObject, animationName);
	}
	
	public void GI_Animation_Stop_LastAnimation () {
		AnimationHandler.get.StopLast(buildingObject);
	}
	
	public void GI_Animation_Play_Idle () {
		AnimationHandler.get.Play(buildingObject, currentGameObjectType.idle);
	}
}
