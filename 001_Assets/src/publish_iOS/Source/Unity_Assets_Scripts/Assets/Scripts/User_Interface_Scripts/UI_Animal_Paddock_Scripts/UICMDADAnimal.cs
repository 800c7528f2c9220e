/*
 * Drives one draggable item in the animal paddock context menu. UI_DoInit stores the item's
 * starting transform. The UI drag callbacks then move the item with the pointer, apply it to a
 * hovered animal of the same building ID, and put it back afterward. OnDragStart records whether
 * stock is empty and disables the item's box collider and the colliders of animals that cannot
 * take this action. OnDrag plays press tweens until its movement check sets onDragStart; after
 * that, each event follows the pointer and feeds or gathers the hovered animal. OnDragEnd
 * recomputes the lock, returns the item, re-enables every animal collider and hides the paddock
 * menu.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class UICMDADAnimal : MonoBehaviour
{
	/// <summary>
	/// The item this control represents. Its ID is used to read the live count from
	/// InventoryHandler, and its Type picks between adding (barn) and removing (gather).
	/// </summary>
	public InventoryData inventoryData;
	/// <summary>
	/// Only hovered animals whose data.ID equals this building's ID are affected. It also supplies
	/// the paddock children for the lock check and the ID for the collider queries.
	/// </summary>
	public BuildingTypeAnimal buildingType;

	/// <summary>
	/// World position captured in UI_DoInit; OnDragEnd writes it back so the item returns to its
	/// slot after every drag.
	/// </summary>
	public Vector3 ui_item_source_position;
	public Vector3 ui_item_source_local_position;
	public Vector3 ui_item_source_local_scale;

	/// <summary>
	/// When true, OnDragStart and OnDrag return at once. UI_Item_State_Check recomputes it at every
	/// drag end.
	/// </summary>
	public bool ui_item_lock;
	/// <summary>
	/// Lets the arrow show and hide methods change the arrow only on a real state change, so
	/// repeated calls do nothing.
	/// </summary>
	bool ui_arrow_object_animation_pressed = false;

	public UI2DSprite ui_item_sprite;
	public UILabel ui_item_count_label;
	public GameObject ui_arrow_object;
	public GameObject ui_item_count_object;
	public GameObject ui_item_info_panel_object;

	/// <summary>
	/// False until the movement check in OnDrag passes. It switches OnDrag from press animation to
	/// pointer following, and OnDragEnd clears it.
	/// </summary>
	public bool onDragStart;
		
	public Vector3 touchPosition;
	public Vector3 touchDelta;
	public Vector3 touchLastPosition;
	/// <summary>
	/// Compared against each component of touchDelta, the change between two successive drag
	/// values.
	/// </summary>
	public float touchDragStartValue = 2.0f;
	// wordt gebruikt om te kijken of animal inventory niet kan door een tehorte aan landbouw producten 

	bool notEnough; 

	///////////Animal Paddock Context Menu functions ///////	

	public void UI_DoInit ()
	{
		// bewaard world position
		this.ui_item_source_position = transform.position;
		this.ui_item_source_local_position = transform.localPosition;
		this.ui_item_source_local_scale = transform.localScale;
		// Also caches the info panel object, looking it up by child name if it was not assigned.
		this.Do_VisibleInfoPanelBarn (false);
	}

	/// <summary>
	/// Reads the count from the central inventory by ID rather than from inventoryData.Count, so
	/// the label reflects changes made by Inventory_Add and Inventory_Remove.
	/// </summary>
	public void UI_DoUpdate ()
	{
		this.ui_item_count_label.text = InventoryHandler.get.data.GetInventoryDataByID (inventoryData.ID).Count.ToString ();
	}

	//UIButton
	public void OnClick ()
	{
	}

	//UIButton
	public void OnPress (bool pressed)
	{
	}

	//UIDragDropItem
	public void OnDragStart ()
	{
		// A locked item gets no collider changes, menu hiding or badge animation.
		if (ui_item_lock) {
			return;
		}

		// kijken of inventory niet op is
		if (InventoryHandler.get.data.GetInventoryDataByID(inventoryData.ID).Count == 0) {
			// Captured once per drag and copied onto inventoryData.AnimalNotEnough each time the
			// item is applied in OnDrag.
			notEnough = true;
		} else {
			notEnough = false;
		}

		// The item's own collider stays off for the whole drag; OnDragEnd turns it back on.
		UI_Collider_Visible (false);
		CameraHandler.get.onDraggedFromObject = true;
		CameraHandler.get.isDraggedFromObject = true;
		Do_VisibleItemCountAndReposition (true);
		// als de vorige context menu nog open is wegdoen
		UIInventoryProgressBar.get.UI_DoHide ();
		// Leaves only the animals that can take this item's action clickable while dragging.
		DisableColliders ();
	}

	//UIDragDropItem
	public void OnDrag (Vector2 delta)
	{
		if (ui_item_lock) {
			return;
		}

		// drag start
		if (onDragStart) {
			// Each drag event moves the item to the UI camera's world point for the given screen
			// value.
			GetWorldPosition = CameraHandler.get.uiCamera.ScreenToWorldPoint (delta);
			if (CameraHandler.get.hoveredObject != null && CameraHandler.get.hoveredObject.GetComponent<BuildingTypeAnimal>() != null) {
				// Only an animal of this menu's building ID receives the item.
				if (buildingType.data.ID == CameraHandler.get.hoveredObject.GetComponent<BuildingTypeAnimal>().data.ID) {
					// Barn items are added to the animal. This runs on every drag event while the
					// matching animal is hovered, not once per drop.
					if (inventoryData.Type == TypesData.TYPE_INVENTORY_BARN) {
						inventoryData.AnimalNotEnough = notEnough;
						CameraHandler.get.hoveredObject.GetComponent<BuildingTypeAnimal>().Inventory_Add (this.inventoryData);
						UI_DoUpdate ();
					} else if (inventoryData.Type == TypesData.TYPE_INVENTORY_GATHER) {
						// Gather items take the finished inventory back from the animal.
						CameraHandler.get.hoveredObject.GetComponent<BuildingTypeAnimal>().Inventory_Remove ();
						UI_DoUpdate ();
					}
					// Once the animal reports a change, the sibling items and the drag window are
					// hidden, leaving only this dragged item visible.
					if (CameraHandler.get.hoveredObject.GetComponent<BuildingTypeAnimal>().InventoryAffected) {
						HideContextMenu ();	
					}			
				}
			}
		// no drag start
		} else {
			// Before dragging starts, each event replays the lift and grow tweens and updates
			// touchDelta from the previous drag value.
			Do_Animation_RepositionUp ();
			Do_Animation_SizeIncrease ();
			touchLastPosition = delta;
			touchDelta = touchLastPosition - touchPosition;
			touchPosition = touchLastPosition;
			// When this check passes, the item switches to follow mode: the arrow is hidden and
			// the lift and grow tweens are reversed.
			if (touchDelta.x > touchDragStartValue || touchDelta.y > touchDragStartValue || touchDelta.x < touchDragStartValue || touchDelta.y < touchDragStartValue) {
				onDragStart = true;
				UI_DoAnimation_ArrowHide ();
				Do_Animation_RepositionDown ();
				Do_Animation_SizeDecrease ();
			}
		}
	}

	//UIDragDropItem
	public void OnDragEnd ()
	{
		//state check
		this.UI_Item_State_Check ();
		// Undoes OnDragStart: own collider back on and the count badge retracted.
		this.UI_Collider_Visible (true);
		this.Do_VisibleItemCountAndReposition (false);
		GetWorldPosition = this.ui_item_source_position; 
		// The arrow was hidden only when dragging began, so it is reshown only then; otherwise the
		// press tweens are reversed.
		if (onDragStart) {
			this.UI_DoAnimation_ArrowVisible ();
			onDragStart = false;
		} else {
			Do_Animation_RepositionDown ();
			Do_Animation_SizeDecrease ();
		}
		// Turns every animal collider on, whatever state DisableColliders left it in.
		EnableColliders ();

		// hide paddock UI
		UICMAnimalPaddock.get.UI_DoHide ();
		
	}
		
	public Vector3 GetWorldPosition {
		get { return transform.position; }
		set { transform.position = value; }
	}

	public Vector3 GetLocalPosition {
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}
		
	/// <summary>
	/// Shows the drag arrow.
	/// </summary>
	public void UI_DoAnimation_ArrowVisible ()
	{
		if (!ui_arrow_object_animation_pressed) {
			this.ui_arrow_object.SetActive (true);
			this.ui_arrow_object_animation_pressed = true;
		}
	}

	/// <summary>
	/// Hides the drag arrow.
	/// </summary>
	public void UI_DoAnimation_ArrowHide ()
	{

		if (ui_arrow_object_animation_pressed) {
			this.ui_arrow_object.SetActive (false);
			this.ui_arrow_object_animation_pressed = false;
		}
	}

	/// <summary>
	/// UIs the collider visible
	/// </summary>
	/// <param name="colliderVisible">If set to <c>true</c> collider visible.</param>
	public void UI_Collider_Visible (bool colliderVisible)
	{
		this.transform.GetComponent<BoxCollider>().enabled = colliderVisible;
	}

	/// <summary>
	/// True moves the count badge along a curved four-point path to (-20, 125) and scales it to 1.4
	/// in 0.1 s. False runs a near-reverse path that ends at (-80, 50) rather than the start point
	/// (-85, 90) and scales back to 1.
	/// </summary>
	public void Do_VisibleItemCountAndReposition (bool value)
	{

		if (value) {
			Vector3[] path = new Vector3[] {
				new Vector3(-85, 90, 0),
				new Vector3(-65, 110, 0),
				new Vector3(-50, 115, 0),
				new Vector3(-20, 125, 0)
			};

			HOTween.To (this.ui_item_count_object.transform, 0.1f, new TweenParms ()
			            .Prop ("localPosition", new PlugVector3Path (path, PathType.Curved))
			            .Ease (EaseType.Linear))
				.autoKillOnComplete = true;

			HOTween.To (this.ui_item_count_object.transform, 0.1f, new TweenParms ()
			            .Prop ("localScale", new Vector3 (1.4f, 1.4f, 1)) //It's like parameters holder
			            .Ease (EaseType.Linear))
				.autoKillOnComplete = true;

		} else {

			Vector3[] path = new Vector3[] {
				new Vector3(-20, 125, 0),
				new Vector3(-50, 115, 0),
				new Vector3(-65, 110, 0),
				new Vector3(-80, 50, 0)
 			};

			HOTween.To (this.ui_item_count_object.transform, 0.1f, new TweenParms ()
			            .Prop ("localPosition", new PlugVector3Path (path, PathType.Curved))
			            .Ease (EaseType.Linear))
				.autoKillOnComplete = true;

			HOTween.To (this.ui_item_count_object.transform, 0.1f, new TweenParms ()
			            .Prop ("localScale", new Vector3 (1, 1, 1)) //It's like parameters holder
			            .Ease (EaseType.Linear))
				.autoKillOnComplete = true;

		}
	}


	public void HideContextMenu ()
	{
		this.SetActiveContextItems (false);
		this.SetActiveBackgroundPanel (false);
	}

	public void SetActiveBackgroundPanel (bool active)
	{
		// The item's grandparent must have a child named ui_context_menu_drag_window; Transform
		// lookup returns null otherwise and SetActive would throw.
		Transform _parent = this.transform.parent.parent;
		Transform _switch = _parent.FindChild ("ui_context_menu_drag_window");
		_switch.gameObject.SetActive (active);
	}

	public void SetActiveContextItems (bool active)
	{
		Transform _parent = this.transform.parent;
		// Every sibling except this item is switched, so the dragged item itself stays active.
		foreach (Transform child in _parent) {
			if (child.gameObject != this.gameObject) {
				child.gameObject.SetActive (active);
			}
		}
	}

	public void Do_Animation_RepositionUp ()
	{
		Vector3[] path = new Vector3[] {
			new Vector3(0, 30, 0),
			new Vector3(0, 20, 0)
		};
		
		// The sprite bobs to y 30 and settles at y 20 over 0.1 s; Do_Animation_RepositionDown
		// returns it to the origin.
		HOTween.To (ui_item_sprite.transform, 0.1f, new TweenParms ()
		            .Prop ("localPosition", new PlugVector3Path (path, PathType.Curved))
		            .Ease (EaseType.Linear))
			.autoKillOnComplete = true;
			
	}

	public void Do_Animation_RepositionDown ()
	{
		HOTween.To (ui_item_sprite.transform, 0.1f, new TweenParms ()
		            .Prop ("localPosition", new Vector3(0, 0, 0)) //It's like parameters holder
		            .Ease (EaseType.Linear))
			.autoKillOnComplete = true;
	}

	public void Do_Animation_SizeIncrease ()
	{
		Vector3[] path = new Vector3[] {
			new Vector3(1.5f, 1.5f, 1),
			new Vector3(1.25f, 1.25f, 1)
		};
		
		// Scale overshoots to 1.5 and settles at 1.25; Do_Animation_SizeDecrease returns it to 1.
		HOTween.To (ui_item_sprite.transform, 0.1f, new TweenParms ()
		            .Prop ("localScale", new PlugVector3Path (path, PathType.Curved))
		            .Ease (EaseType.Linear))
			.autoKillOnComplete = true;
	}

	public void Do_Animation_SizeDecrease ()
	{
		HOTween.To (ui_item_sprite.transform, 0.1f, new TweenParms ()
		            .Prop ("localScale", new Vector3(1, 1, 1)) //It's like parameters holder
		            .Ease (EaseType.Linear))
			.autoKillOnComplete = true;
	}

	/// <summary>
	/// Dos the visible info panel start.
	/// Wordt aangeroepen om te kijken welke resources er nog in het inventory zit.
	/// </summary>
	public void Do_VisibleInfoPanelBarn (bool value)
	{
		// Lazy lookup, so the panel can work without being assigned in the inspector.
		if (ui_item_info_panel_object == null) {
			this.ui_item_info_panel_object = this.transform.FindChild ("item_info_panel_barn").gameObject;
		}
		if (value) {
			GameObject _parent = this.ui_item_info_panel_object.transform.FindChild ("info_panel_sprite_parent").gameObject;
			this.ui_item_info_panel_object.SetActive (true);
			// title
			this.ui_item_info_panel_object.transform.FindChild ("info_panel_label").GetOrAddComponent<UILabel> ().text = this.inventoryData.Name;
			// Requirement i uses the children item_info_i, item_info_label_has_i and
			// item_info_label_need_i, so the panel needs one set of slots per requireObject entry.
			for (int i = 0; i < this.inventoryData.requireObject.Count; i++) {
				GameObject _child = _parent.transform.FindChild ("item_info_" + i.ToString ()).gameObject;
				_child.SetActive (true);
				
				InventoryTypeData _typeData = this.inventoryData.requireObject [i];
				UI2DSprite _sprite = _child.transform.GetOrAddComponent<UI2DSprite> ();
				// The icon comes from the objectName of the first InventoryType entry of the
				// required item.
				_sprite.sprite2D = ObjectPoolHandler.get.GetSprite (InventoryHandler.get.data.GetInventoryDataByID (_typeData.ID).InventoryType [0].objectName);
				SpriteSize.SetMiddle (_sprite, 75);
				
				UILabel _hasLabel = _parent.transform.FindChild ("item_info_label_has_" + i.ToString ()).GetOrAddComponent<UILabel> ();
				_hasLabel.text = InventoryHandler.get.data.GetInventoryDataByID (_typeData.ID).Count.ToString ();
				_hasLabel.gameObject.SetActive (true);
				// Stock below the requirement shows in red. For example, having 2 and needing 3
				// shows a red "2" followed by " / 3".
				if (InventoryHandler.get.data.GetInventoryDataByID (_typeData.ID).Count < _typeData.Count) {
					_hasLabel.color = Color.red;
				} else {
					_hasLabel.color = new Color (0.38431373f, 0.29019607f, 0.09411765f);
				}
				
				UILabel _needLabel = _parent.transform.FindChild ("item_info_label_need_" + i.ToString ()).GetOrAddComponent<UILabel> ();
				_needLabel.text = " / " + _typeData.Count;
				_needLabel.gameObject.SetActive (true);
			}
			// aantal van dit item
			this.ui_item_info_panel_object.transform.FindChild ("drag_item_count_label").GetOrAddComponent<UILabel> ().text = this.inventoryData.Count.ToString ();
			// tijd om hier mee aan de slag te gaan
			this.ui_item_info_panel_object.transform.FindChild ("info_panel_time_label").GetOrAddComponent<UILabel> ().text = TimeActionHandler.get.TimeToString (TimeSpan.FromSeconds (this.inventoryData.TimeAction.DurationInSeconds));

		} else {
			this.ui_item_info_panel_object.SetActive (false);
		}
	}

	/// <summary>
	/// dit is de state van het item icoontje voor de interface drag
	/// </summary>
	public void UI_Item_State_Check ()
	{
		// Gather items hide the count badge and unlock if any animal in the paddock has
		// inventoryCompleted; with no child animals the item stays locked.
		if (inventoryData.Type == TypesData.TYPE_INVENTORY_GATHER) {
			ui_item_count_object.SetActive (false);
			ui_item_lock = true;
			for (int i = 0; i < buildingType.buildingAnimalPaddock.buildingChildsAnimal.Count; i++) {
				BuildingTypeAnimal _childAnimal = buildingType.buildingAnimalPaddock.buildingChildsAnimal [i];
				if (_childAnimal.inventoryCompleted) {
					ui_item_lock = false;
				}
			}			
			UI_Item_Locked (ui_item_lock);
		} else if (inventoryData.Type == TypesData.TYPE_INVENTORY_BARN) {
			// Barn items unlock if any animal in the paddock has not yet been given inventory.
			ui_item_lock = true;
			for (int i = 0; i < buildingType.buildingAnimalPaddock.buildingChildsAnimal.Count; i++) {
				BuildingTypeAnimal _childAnimal = buildingType.buildingAnimalPaddock.buildingChildsAnimal [i];
				if (!_childAnimal.HasAddInventory) {
					ui_item_lock = false;
				}
			}			
			UI_Item_Locked (ui_item_lock);
		}
	}

	/// <summary>
	/// UIs the item locked
	/// </summary>
	/// <param name="locked">If set to <c>true</c> locked.</param>
	public void UI_Item_Locked (bool locked)
	{
		// A grey tint marks the locked state; unlocked restores white.
		if (locked) {
			ui_item_sprite.color = new Color (0.5f, 0.5f, 0.5f);
		} else {
			ui_item_sprite.color = Color.white;
		}
	}

	public void DisableColliders ()
	{
		// Each element is cast to BuildingTypeAnimal, so a non-animal entry here would throw.
		BuildingType[] _animalsOnMap = BuildingHandler.get.data.GetAnimalsOnMapByID (buildingType.data.ID);
		for (int i = 0; i < _animalsOnMap.Length; i++) {
			BuildingTypeAnimal _animal = (BuildingTypeAnimal)_animalsOnMap [i];
			// Barn: animals already given inventory or already completed are not targets. Gather:
			// only completed animals are. Any other type leaves all colliders on.
			if (inventoryData.Type == TypesData.TYPE_INVENTORY_BARN) {
				if (_animal.HasAddInventory || _animal.inventoryCompleted) {
					_animal.polygonCollider.enabled = false;
				} else {
					_animal.polygonCollider.enabled = true;
				}
			} else if (inventoryData.Type == TypesData.TYPE_INVENTORY_GATHER) {
				if (!_animal.inventoryCompleted) {
					_animal.polygonCollider.enabled = false;
				} else {
					_animal.polygonCollider.enabled = true;
				}
			} else {
				_animal.polygonCollider.enabled = true;
			}
		}
	}

	public void EnableColliders ()
	{
		BuildingType[] _animalsOnMap = BuildingHandler.get.data.GetAnimalsOnMapByID (buildingType.data.ID);
		for (int i = 0; i < _animalsOnMap.Length; i++) {
			BuildingTypeAnimal _animal = (BuildingTypeAnimal)_animalsOnMap [i];
			_animal.polygonCollider.enabled = true;
		}
	}
}
