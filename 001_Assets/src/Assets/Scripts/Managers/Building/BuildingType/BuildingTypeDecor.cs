/*
 * Runs one decor object on the cell map. Holding a drag for a second lifts it off the grid and
 * blinks it. Releasing it either moves it, buys it, restores a returned copy, puts it back or
 * destroys it. Placement, mirroring and returns to the store are reported through BGClientHandler.
 * A TimeAction swaps in staged visuals for one inventory item. GI_Init must run after data is
 * assigned, because it loads the visual, creates the ViewTool that every depth and colour call
 * uses, builds the collider and sets the starting position.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using Holoville.HOTween;


/// <summary>
/// Being a CellObject lets CellHandler add and remove the decor as one grid occupant, using Shape
/// and the cell worked out from the transform.
/// </summary>
public class BuildingTypeDecor : MonoBehaviour,
					  			 BuildingType,
					  			 CellObject
{	
	#region Public Variables
	
	//BuildingInventory Variables
	public string				inventoryLastState;
	public GameObject			buildingObjectParent;
	public GameObject			buildingInventoryObjectsParent;
	public GameObject			buildingInventoryObject;
	public ViewTool				buildingObjectViewTool;
	public ViewTool				buildingInventoryObjectViewTool;
	
	//BuildingDrag Variables
	public CellVector			lastPlacedPosition;
	/// <summary>
	/// RealTime at drag start; OnDrag measures its 0.25 s and 1 s hold thresholds from it.
	/// </summary>
	public float				PressedTime;
	/// <summary>
	/// Set by Building_Place. It decides whether Building_Up touches the grid and whether a drop is
	/// a move or a first purchase.
	/// </summary>
	public bool					Placed;
	/// <summary>
	/// Stays false until the drag has been held for 1 s; until then drag input does not move the
	/// object.
	/// </summary>
	public bool					Moving;
	
	
	/// <summary>
	/// Allows one inventory item at a time: both add methods need it false and set it, and
	/// Inventory_Remove clears it.
	/// </summary>
	public bool					HasAddInventory;
	
	public Animator				animator;
	public string				animationLastState;
	
	/// <summary>
	/// Compared in OnDrag so the decor menu is repositioned only when the cell actually changes.
	/// </summary>
	public CellVector			positionLast;
	public CellVector			positionCurrent;
	public PolygonCollider2D	polygonCollider;
	
	#endregion
	
	#region BuildingType From Base
	
	/// <summary>
	/// Both properties read and write straight through data, so setting them changes the shared
	/// BuildingData.
	/// </summary>
	public List<CellVector>		Shape 							{get { return data.BuildingCellShape; } set { data.BuildingCellShape = value; }}
	public CellVector			Position 						{get { return data.BuildingPosition; } set { data.BuildingPosition = value; }}
	
	
	public object				BuildingTypeObject 				{get; set;}
	public BuildingData			data 							{get; set;}
	public TimeAction 			buildingTimeAction 				{get; set;}
	
	public Dictionary<string,	InventoryData>	inventoryInProduction 	{get; set;}
	public Dictionary<string,	InventoryData>	inventoryInReady 		{get; set;}
	public InventoryData		inventoryCurrent 						{get; set;}
	
	public GameObject			buildingRoot						    {get; set;}	
	public GameObject			buildingObject							{get; set;}	
	#endregion
	
	#region Building Variables
	
	/// <summary>
	/// Set by Network_Building_Place when a returned copy is reused. Build_It calls that method
	/// before testing this flag, which is how a restored decor skips price, XP and sound.
	/// </summary>
	private bool restore;
	
	#endregion
	#region Building Common
	
	public void Initialization ()
	{
	}
	
	public void OnDoubleClick ()
	{
		// Each double-click tags its tween with a fresh GUID. The tween zooms to zoomMin over 0.5
		// s and recentres on the decor every frame through UpdateCameraPosition.
		CameraHandler.get.cameraAnimationMoveID = Guid.NewGuid ().ToString ();
		HOTween.To (CameraHandler.get.mainCamera, 0.5f, new TweenParms ()
	           .Prop ("orthographicSize", CameraHandler.get.zoomMin)
	           .Ease (EaseType.Linear)
	           .Id (CameraHandler.get.cameraAnimationMoveID)
	           .OnUpdate (UpdateCameraPosition)
	           );
	}
	
	public void UpdateCameraPosition ()
	{
		CameraHandler.get.UpdateCameraPosition(CellHandler.get.CellVectorToWorldPosition(GetCellPosition), UICMDecor.get.panel);
	}
	
	public void OnClick()
	{
		AudioHandler.get.AudioPlay("building_decor_click", data.Name, this.gameObject);
	}
	
	public void OnPress (bool pressed){	if (pressed) GI_Object_SetColor (Color.gray);	else GI_Object_SetColor (Color.white); }
	
	public void OnDragStart()
	{
		// Starts the hold timer and remembers the cell to fall back to.
		PressedTime = RealTime.time;
		lastPlacedPosition = this.GetCellPosition;
	}

	
	
	/// <summary>
	/// Before Moving, holding only shows the arrow after 0.25 s; after 1 s the decor switches to
	/// moving. For example, pressing at t=10.0 shows the arrow at 10.25 and starts moving at 11.0.
	/// </summary>
	public void OnDrag(Vector2 delta)
	{
		if (Moving == false)
		{
			if ((PressedTime + 0.25f) <= RealTime.time)
			{
					UIBuildingDragArrow.get.UI_DoVisible_DragArrow(PressedTime);
			}
			
			if ((PressedTime + 1f) <= RealTime.time)
			{
					Moving = true;
					
					// Only a placed decor opens its menu while moving; a newly bought one has none
					// yet.
					if(Placed)
						UICMDecor.get.UI_DoVisible_Decor(this);
					
					UIBuildingDragArrow.get.UI_DoHide();
					CameraHandler.get.onDraggedFromObject = true;
					// Depth 29000 draws the lifted decor above the map, and Building_Up frees its
					// cells so the placement check ignores its own footprint.
					buildingObjectViewTool.SetDepth(29000);
					GI_Object_SetDepth(29000);
					Building_Up();
					SetColor_Blink_Start();
			}
			
		}
		else
		{
			// Red means the shape cannot be placed at the current cell; otherwise the decor blinks
			// as valid.
			if(CellHandler.get.CanObjectBePlacedAtPosition(data.BuildingCellShape, GetCellPosition) == false)
			{
				SetColor_Blink_Stop();
				GI_Object_SetColor(Color.red);
			}
			else
			{
				SetColor_Blink_Start();
			}
			
			// delta is passed to ScreenToWorldPoint as a screen position, then snapped to a cell.
			Building_SnapToGrid(CameraHandler.get.mainCamera.ScreenToWorldPoint((Vector3)delta));								
			positionCurrent = GetCellPosition;
			
			if(positionLast != positionCurrent)
			{
				if(Placed)
				{
					UICMDecor.get.UI_SetPosition();			
					positionLast = positionCurrent;
				}
			}
		}
	}
	
	/// <summary>
	/// Does nothing but hide the arrow unless the hold reached Moving.
	/// </summary>
	public void OnDragEnd()
	{
		UIBuildingDragArrow.get.UI_DoHide();
		
		if (Moving == true)
		{
			if(CellHandler.get.CanObjectBePlacedAtPosition(data.BuildingCellShape, GetCellPosition) == true)
			{
				if (Placed == true)
				{
					// Sends the reposition first, while Placed is still true, then re-registers at
					// the new cell and restores normal depth.
					Network_Building_Place();
					Building_Place();
					GI_Object_SetDepth();
				}
				else
				{
					// A new decor is built if both prices are affordable or a returned copy with
					// the same ID can be restored.
					if(Resource_Remove == true || BuildingHandler.get.data.DeletedDecorBuildingCountByID(data.ID) > 0)
					{
						Build_It();
					}
					else
					{
						// The not-enough-gold dialog gets the shortfall, e.g. price 500 with 320
						// gold gives 180, and BuildOrDestroy as its answer.
						int neededGold = BuildingHandler.get.data.GetBuildingCurrentGoldPrice (data);
						
						if (neededGold != 0)
						{
							UINotEnough.get.NotEnoughGold(neededGold - ResourceHandler.get.Gold, BuildOrDestroy);
						}
						else
						{
							// With no gold price, the purchase window for rubies opens and the
							// unplaced decor is discarded.
							UIInAppPurchase.get.UI_DoOpenRuby();
							GI_Destroy();
						}
					}
				}
				
			}
			else 
			{	
				if (Placed == true)
				{
					// A blocked drop puts a placed decor back where the drag began.
					Building_SetPosition(lastPlacedPosition);
					Building_Place();
					UICMDecor.get.UI_SetPosition();
				}
				else
				{	
					// A new decor dropped on a blocked cell is simply removed.
					GI_Destroy();
				}	
			}
			
			Moving = false;
			SetColor_Blink_Stop();
			GI_Object_SetColor(Color.white);

		}
	}
	
	/// <summary>
	/// Network_Building_Place runs while Placed is still false, so it takes the new-or-restore
	/// path; Building_Place afterwards marks it placed.
	/// </summary>
	public void Build_It()
	{
		BuildingHandler.get.data.Building_OnMap_Add (this);
		Network_Building_Place();
		Building_Place();
		GI_Object_SetDepth();
		
		// Prices, XP and the purchase sound apply only to a real purchase, not to a restored copy.
		if(restore == false)
		{
			int neededGold = BuildingHandler.get.data.GetBuildingCurrentGoldPrice (data);
			ResourceHandler.get.data.RemoveGold (neededGold);
			
			int neededRuby = BuildingHandler.get.data.GetBuildingCurrentRubyPrice (data);
			ResourceHandler.get.data.RemoveRuby (neededRuby);
			
			UILevel.get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, data.ExperienceData.AddedExperienceForBuy, this.transform.position, false);
			
			AudioHandler.get.AudioPlay("store_buy", this.gameObject);
		}
		
		// The store reopens after building but is hidden again during fade or window tutorial
		// steps.
		UIStore.get.UI_DoVisible();
		if(TutorialHandler.get.currentTutorialData != null)
		{
			if(TutorialHandler.get.currentTutorialData.UIType == TypesData.TUTORIAL_UI_FADE ||
			   TutorialHandler.get.currentTutorialData.UIType == TypesData.TUTORIAL_UI_WINDOW)
			{
				UIStore.get.UI_DoHide();
			}
		}
	}
	#endregion
	#region Building Inventory

	
	/// <summary>
	/// Takes one inventory item into production, assigning a new UID and starting its timer now.
	/// </summary>
	public void Inventory_Add (InventoryData inventoryItem)
	{
		if (HasAddInventory == false) {	
			{
				List<InventoryTypeData> tmpList = inventoryItem.requireObject;
				bool allResourcesValid = true;
				
				for (int i = 0; i < tmpList.Count; i++) {
					// Every requirement is checked before anything is removed, so any one shortage
					// leaves the inventory untouched.
					if ( InventoryHandler.get.data.RemoveInventoryCheck(tmpList[i].ID, tmpList[i].Count) == false) {
						allResourcesValid = false;
					}
				}
				
				if (allResourcesValid && InventoryHandler.get.data.RemoveInventory(inventoryItem, 1)) {
					inventoryItem.UID = Guid.NewGuid().ToString();
					inventoryItem.TimeAction.StartTime = DateTime.Now;
					inventoryInProduction.Add(inventoryItem.UID, inventoryItem);
					Inventory_Production(inventoryItem);
					HasAddInventory = true;
				}
				
			}
		}
	}
	
	public void Inventory_Remove ()
	{
		if (HasAddInventory == true)
		{	
			// Clears the ready entry and current item only if AddInventory succeeds; otherwise the
			// decor keeps the item.
			if (InventoryHandler.get.data.AddInventory (inventoryCurrent, 2) == true)
			{				
				inventoryInReady.Remove (inventoryCurrent.UID);
				inventoryCurrent = null;
				HasAddInventory = false;
			}
		}
	}
	
	/// <summary>
	/// Same as Inventory_Add but uses the item's existing UID and start time and neither checks nor
	/// removes inventory.
	/// </summary>
	public void Network_Inventory_Add (InventoryData inventoryItem)
	{
		if (HasAddInventory	== false)
		{	
			inventoryInProduction.Add (inventoryItem.UID, inventoryItem);
			Inventory_Production(inventoryItem);
			HasAddInventory = true;
		}
	}
	
	public void Network_Inventory_Add_Complete()
	{
	}
	
	
	
	public void Inventory_Production(InventoryData inventoryItem)
	{
		inventoryCurrent = inventoryItem;
		// The TimeAction is rebuilt from the item's stored duration and start, so elapsed time
		// counts from the original start.
		TimeAction ta		= new TimeAction("BUILD", inventoryItem.TimeAction.DurationInSeconds, inventoryItem.TimeAction.StartTime, string.Empty);
		
		// One immediate update shows the correct stage before the handler's first tick.
		Inventory_Production_Update(ta);
		TimeActionHandler.get.TimeAction_Add(inventoryItem.UID, ta, inventoryItem , Inventory_Production_Complete, Inventory_Production_Update);
	}
	
	/// <summary>
	/// PercentageComplete maps to stages: below 0.3 gives "1", below 0.6 gives "2", below 0.99
	/// gives "3", otherwise "4". For example, 0.45 shows stage "2"; a negative value matches none
	/// and leaves the visual as it is.
	/// </summary>
	public void Inventory_Production_Update(object returnObject)
	{
		TimeAction ta = returnObject as TimeAction;
		
		if (ta.PercentageComplete >= 0f && ta.PercentageComplete < 0.3f ) {
			GI_Inventory_UpdateState(inventoryCurrent, "1");
		} else if (ta.PercentageComplete >= 0.3f && ta.PercentageComplete < 0.6f ) {
			GI_Inventory_UpdateState(inventoryCurrent, "2");
		} else if (ta.PercentageComplete >= 0.6f && ta.PercentageComplete < 0.99f ) {
			GI_Inventory_UpdateState(inventoryCurrent, "3");
		} else if (ta.PercentageComplete >= 0.99f ) {
			GI_Inventory_UpdateState(inventoryCurrent, "4");
		}
	}
	
	public void Inventory_Production_Complete(object returnObject)
	{
	
	}
	
	public void Inventory_SpeedUp(int speedUpCost)
	{
		if 	(inventoryInProduction.Count > 0 && inventoryCurrent != null)
		{
			
		}
	}

	
	#endregion
	#region Building Drag
	
	public void Network_Building_Child_Add (BuildingType buildingTypeChild, object buildingObject)
	{}
	
	public void Network_Building_Child_Remove ()
	{}
	
	
	public void Building_SpeedUp (int speedUpCost)
	{}
	
	/// <summary>
	/// Only a placed decor is removed from the grid, so lifting an unplaced one leaves CellHandler
	/// untouched.
	/// </summary>
	public void Building_Up ()
	{
		if (Placed == true)
			CellHandler.get.RemoveObject (this);
	}
	
	/// <summary>
	/// Registers at the cell from the current transform without checking it; callers test placement
	/// first.
	/// </summary>
	public void Building_Place ()
	{
		CellHandler.get.AddObjectAtPosition (this, this.GetCellPosition);
		Placed = true;
	}
	
	public void Network_Building_Place ()
	{
		if (Placed == true)
		{
			// A placed decor only reports its new cell.
			BGClientHandler.get.BuildingRepositionOnMap(data.UID, data.ID, GetCellPosition, this.Network_Building_Place_Complete);
		}
		else
		{	
			if(BuildingHandler.get.data.DeletedDecorBuildingCountByID(data.ID) > 0)
			{
				// A returned copy is restored with its UID and cell coordinates. One deleted entry
				// is consumed and restore is flagged for Build_It.
				BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, 
											   10010010, 
											   data.UID, 
											   string.Empty, 
											   string.Empty, 
											   GetCellPosition.x, 
											   GetCellPosition.y);				
				BGClientHandler.get.SendCommand(new Action<object>(BG_Callback));	
				BuildingHandler.get.data.DeletedDecorBuildingRemove(data.ID);
				restore = true;
			}
			else
			{
				BGClientHandler.get.BuildingPositionOnMapDecor(data.UID, data.ID, GetCellPosition, Network_Add_Building_Place_Complete);	
			}
		}
	}
	
	/// <summary>
	/// A successful placement adds one to the building achievement for this ID; a failure shows the
	/// connection-lost window.
	/// </summary>
	public void Network_Add_Building_Place_Complete (object networkResponseData)
	{
		BGCommand.BGCommandResponse networkResponse = networkResponseData as BGCommand.BGCommandResponse;
		
		if (networkResponse.isDone == true)
		{
			AchievementHandler.get.Buildings(data.ID, 1);
		}
		else
		{
			UIConnectionLost.get.UI_DoVisible();
		}
	}
	
	public void Network_Building_Place_Complete(object networkResponseData)
	{

	}
	
	#endregion
	#region Building Position
	
	public void Building_Build ()
	{
	}
	
	public void Building_SetCollision()
	{
		// The collider is made from data's serialized vectors; normalizeOffset and
		// Building_Collision_Enabled depend on it existing.
		polygonCollider = GOM.CreatePolygonCollider(buildingRoot, GOM.SerializableVectorToVector(data.BuildingCollisionVectors));
	}
	
	public void Building_GetCollision ()
	{
	}
	
	public void Building_Collision_Enabled (bool isEnabled)
	{
		polygonCollider.enabled = isEnabled;
	}
	
	/// <summary>
	/// World to cell and back aligns the decor to the cell grid, setting the root's local position.
	/// </summary>
	public void Building_SnapToGrid (Vector3 targetPosition)
	{
		CellVector cellPosition = CellHandler.get.WorldPositionToCellVector (targetPosition);
		
		GetBuildingLocalPosition = CellHandler.get.CellVectorToWorldPosition (cellPosition, Shape);
		
		StartCoroutine (Building_SnapToGrid_Coroutine (targetPosition));	
	}
	
	/// <summary>
	/// StartCoroutine runs this body at once up to the yield, so the same snapped position is
	/// applied again in the same call.
	/// </summary>
	private IEnumerator Building_SnapToGrid_Coroutine (Vector3 targetPosition)
	{
		CellVector cellPosition = CellHandler.get.WorldPositionToCellVector (targetPosition);
		
		GetBuildingLocalPosition = CellHandler.get.CellVectorToWorldPosition (cellPosition, Shape);
		
		yield return null;
	}
	
	public void Building_ResetPosition ()
	{
		Building_SetPosition (Position);
	}
	
	/// <summary>
	/// Depth is recomputed because it depends on the new world position.
	/// </summary>
	public void Building_SetPosition (CellVector cellPosition)
	{
		GetBuildingWorldPosition = CellHandler.get.CellVectorToWorldPosition (cellPosition, Shape);
		GI_Object_SetDepth();
	}
	#endregion
	#region Building Decor
	
	/// <summary>
	/// Only checks prices and logs the gold price; it deducts nothing. It is true when both gold
	/// and ruby prices are affordable.
	/// </summary>
	public bool Resource_Remove
		{
			get
			{
				bool tmpReturn = false;
			
				int tmpNeedGold 	= BuildingHandler.get.data.GetBuildingCurrentGoldPrice (data);
				int tmpNeedRuby 	= BuildingHandler.get.data.GetBuildingCurrentRubyPrice (data);
				
				Log.get.Set("BuildingGoldPrice -> " + tmpNeedGold);
				
				tmpReturn =  ResourceHandler.get.data.GoldCheckPrice(tmpNeedGold) && ResourceHandler.get.data.RubyCheckPrice(tmpNeedRuby);
			
				return tmpReturn;
			}
		}
	
	/// <summary>
	/// Answer from the not-enough-gold dialog: true discards the decor, false builds it anyway.
	/// </summary>
	public void BuildOrDestroy(bool destroy){
		if(destroy)
			GI_Destroy();
		else
			Build_It();
	}
	
	#endregion
	#region Building GameObject
	
	public void GI_Init ()
	{
		// Root and building object both start as this GameObject, until GI_Object_Load replaces
		// buildingObject with the loaded visual.
		buildingRoot 				= this.transform.gameObject;
		inventoryInProduction 		= new Dictionary<string, InventoryData> ();
		inventoryInReady 			= new Dictionary<string, InventoryData> ();
		buildingObject 				= this.transform.gameObject;	
		buildingObjectParent 		= GOM.CreateObjectLocal (this.transform.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.buildingObjectParent);
		buildingInventoryObjectsParent 	= GOM.CreateObjectLocal (this.transform.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.buildingObjectInventoryParent);
		GI_Object_Load (data.BuildingType);
		Building_SetCollision();
		Building_ResetPosition();
	}
	
	public void GI_Object_Load (GameObjectType objectType)
	{
		// Old visuals are destroyed before the pooled object is instantiated, so reloading leaves
		// one visual.
		foreach (Transform child in buildingObjectParent.transform)
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
		
		buildingObject 				= GOM.InstantiatePoolObjectWorld (buildingObjectParent, objectType.Vector, Vector3.one, objectType.objectName);
		GI_Init_ViewTool ();
	}
	
	public void GI_Init_ViewTool ()
	{
		buildingObjectViewTool		= buildingObject.AddComponent<ViewTool>();
	}
	
	public void GI_Object_SetDepth ()
	{
		// Depth is cellDepthMinusValue minus world z, e.g. 10000 - 350 = 9650; the inventory
		// visual goes one above.
		int targetDepth = GetDepthByPosition;
		buildingObjectViewTool.SetDepth(targetDepth);
		
		if (buildingInventoryObjectViewTool != null)
			buildingInventoryObjectViewTool.SetDepth (targetDepth + 1);
	}
	
	public void GI_Object_SetDepth (int targetDepth)
	{
		buildingObjectViewTool.SetDepth(targetDepth);
		
		if (buildingInventoryObjectViewTool != null)
			buildingInventoryObjectViewTool.SetDepth (targetDepth + 2);
	}
	
	public void GI_Object_SetColor (Color buildingColor)
	{
		buildingObjectViewTool.SetColor (buildingColor);
		
		if (buildingInventoryObjectViewTool != null)
			buildingInventoryObjectViewTool.SetColor (buildingColor);
	}
	
	public void SetColor_Blink_Start ()
	{
		buildingObjectViewTool.SetColor_Blink_Start ();
		
		if (buildingInventoryObjectViewTool != null)
			buildingInventoryObjectViewTool.SetColor_Blink_Start ();
	}
	
	public void SetColor_Blink_Stop ()
	{
		buildingObjectViewTool.SetColor_Blink_Stop ();
		
		if (buildingInventoryObjectViewTool != null)
			buildingInventoryObjectViewTool.SetColor_Blink_Stop ();
	}
	
	public void GI_Destroy ()
	{
		UnityEngine.Object.Destroy(this.transform.gameObject);
	}
		
	public void GI_Inventory_UpdateState (InventoryData inventoryItem, string inventoryState) {
		if(inventoryState != inventoryLastState) {
			// Uses the first of the item's visual types whose state equals the stage string.
			GameObjectType objectType = inventoryItem.InventoryType.Where(b => b.state == inventoryState).ToArray()[0];
			GI_Inventory_ObjectLoad (objectType);
			inventoryLastState = inventoryState;
		}
	}
	
	public void GI_Inventory_ObjectLoad (GameObjectType objectType)
	{
		foreach (Transform child in buildingInventoryObjectsParent.transform)
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
		
		buildingInventoryObject		= GOM.InstantiatePoolObjectLocal (buildingInventoryObjectsParent, objectType.Vector, Vector3.one, objectType.objectName);
		buildingInventoryObjectViewTool = buildingInventoryObject.AddComponent<ViewTool>();
	}
	
	#endregion
	#region Animation
	
	public void Anim_Play (string animationStateName, bool animationValue)
	{
		// The Animator is looked up on each call, so it follows any reload of buildingObject.
		animator						= buildingObject.GetComponent<Animator>();
		animator.SetBool (animationStateName, animationValue);
		animationLastState = animationStateName;
	}	
	
	#endregion
	#region GetProperty
	
	/// <summary>
	/// Derived from the transform, not data.Position, so during a drag it gives the cell under the
	/// decor.
	/// </summary>
	public CellVector GetCellPosition
	{
		get
		{ return CellHandler.get.WorldPositionToCellVector(GetBuildingWorldPosition); }
	}
	
	public Vector3 GetWorldPosition 
	{
		get
		{ return CellHandler.get.CellVectorToWorldPosition(GetCellPosition, Shape); }
	}
	
	public Vector3 GetBuildingWorldPosition
	{
		get
		{ return buildingRoot.transform.position; }
		// Both setters pass the value through GOM.ZeroY before assigning it.
		set
		{ buildingRoot.transform.position = GOM.ZeroY(value); }
	}
	
	public Vector3 GetBuildingLocalPosition
	{
		get
		{ return buildingRoot.transform.localPosition; }
		set
		{ buildingRoot.transform.localPosition = GOM.ZeroY(value); }
	}
	
	public int GetDepthByPosition 
	{
		get
		{ return CellHandler.get.cellDepthMinusValue - ((int)GetWorldPosition.z); }
	}
	
	public Color GetColorByPosition 
	{
		// Tests data's stored Position, not the cell the decor currently occupies.
		get
		{ return CellHandler.get.CanObjectBePlacedAtPosition(data.BuildingCellShape, Position) ? Color.white : Color.red; }
	}
	
	#endregion
	#region Common Functions
	
	public void Building_Common ()
	{}
	
	private void BG_Callback (object obj) {}
	
	/// <summary>
	/// Mirrors the decor about its local Y axis, toggles the stored flag, adjusts the footprint and
	/// offset, and reports it with the UID and zero coordinates.
	/// </summary>
	public void GI_Do_Invert()
	{
		buildingRoot.transform.Rotate(0, 180, 0, Space.Self);
		
		data.Invert = !data.Invert;
		normalizeCells();
		normalizeOffset();
		
		BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, 
									   10010008, 
									   data.UID, 
									   string.Empty, 
									   string.Empty, 
									   0, 
									   0);
		BGClientHandler.get.SendCommand(BG_Callback);	
	}
	
	/// <summary>
	/// Applies a stored inversion without toggling the flag or notifying the server.
	/// </summary>
	public void GI_Check_Invert()
	{
		if(data.Invert)
		{
			buildingRoot.transform.Rotate(0, 180, 0, Space.Self);
			normalizeCells();
			normalizeOffset();			
		}
	}
	
	public void ReturnToStore()
	{
		// Recording the return makes the next placement of this ID a free restore. Building_Up
		// then frees the cells before the object is destroyed.
		BuildingHandler.get.data.DeletedDecorBuilding_Add(data);
		Building_Up();
		BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, 
									   10010003, 
									   data.UID, 
									   string.Empty, 
									   string.Empty, 
									   0, 
									   0);
		BGClientHandler.get.SendCommand(BG_Callback);	
		UIAnimation.get.MoveDecorItem (data.UiType.sprite_name, GetWorldPosition, UIStore.get.ui_store_button_open.transform.position, null, 1, false);
		GI_Destroy();
	}
	
	public void normalizeCells()
	{
		// For "Wheelbarrow", the second shape cell switches between (1,0) and (0,1) so the
		// footprint turns with the mirror. The decor is lifted first so the old footprint is
		// cleared, then placed again.
		if (data.Name.Equals("Wheelbarrow"))
		{
			if(data.Invert)
			{
				Building_Up();
				CellVector posLast = data.BuildingCellShape[1];
				posLast.x = 0;
				posLast.y = 1;
				data.BuildingCellShape[1] = posLast;
				
				Building_Place();
			}
			else
			{
				Building_Up();
				
				CellVector posLast = data.BuildingCellShape[1];
				posLast.x = 1;
				posLast.y = 0;
				data.BuildingCellShape[1] = posLast;
				
				Building_Place();
			}			
		}
	}
	
	public void normalizeOffset()
	{
		// For the named decor the visual's x becomes ±70 with the mirror, and the collider shifts
		// by -140 when inverted to match.
		if(data.Name.Equals("Barrel") || data.Name.Equals("Golden Barrel"))
		{
			if(data.Invert)
			{
				buildingObject.transform.localPosition = new Vector3(-70, 75, 0);
				polygonCollider.offset = new Vector2(-140, 0);
			}
			else
			{
				buildingObject.transform.localPosition = new Vector3(70, 75, 0);
				polygonCollider.offset = new Vector2(0, 0);
			}
		}
		else if(data.Name.Equals("Bird Feeder"))
		{
			if(data.Invert)
			{
				buildingObject.transform.localPosition = new Vector3(-70, 97, 0);
				polygonCollider.offset = new Vector2(-140, 0);
			}
			else
			{
				buildingObject.transform.localPosition = new Vector3(70, 97, 0);
				polygonCollider.offset = new Vector2(0, 0);
			}
		}
	}
	
	#endregion
	
}
