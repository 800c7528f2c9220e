/*
 * Drives one draggable item in the field context menu, much like the paddock version. OnDragStart
 * notes whether stock is empty, disables the item's collider, plays the press-down scale and
 * raises the count badge. It has no lock check; a locked item shows its info message instead of
 * scaling. Each unlocked OnDrag hides the arrow on its first call, follows the pointer and, over a
 * field of the same building ID, adds (silo) or removes (gather) inventory. OnDragEnd hides the
 * UICMField menu, returns the item, plays the press-up scale and reshows the arrow.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class UICMDADField : MonoBehaviour
{
	public InventoryData inventoryData;
	public BuildingTypeField buildingType;
	/// <summary>
	/// Captured in UI_DoInit and written back in OnDragEnd.
	/// </summary>
	public Vector3 uiCMItemSourcePosition;
	public Vector3 uiCMItemSourceLocalPosition;
	/// <summary>
	/// Blocks OnDrag; in UI_DoAnimation_PressDown it shows the info message instead of scaling.
	/// </summary>
	public bool uiCMItemLock;
	public UILabel uiItemCountLabel;
	public GameObject uiItemInfoMessageObject;
	public GameObject uiItemCountObject;
	
	/// <summary>
	/// Set by press-down and cleared by press-up; lets press-down scale the item only once until
	/// the next press-up.
	/// </summary>
	bool pressAnimationUpIsTrue;
	/// <summary>
	/// Set by the first press-up and never cleared in this class; see the condition in
	/// UI_DoAnimation_PressUp.
	/// </summary>
	bool pressAnimationDownIsTrue;
	
	public GameObject uiStoreItemArrowObject;
	public GameObject uiStoreItemInfoPanelObject;
	/// <summary>
	/// Set on the first OnDrag so the arrow is hidden once per drag; OnDragEnd reshows the arrow
	/// and clears it.
	/// </summary>
	public bool onDrag;
	bool notEnough; // wordt gebruikt om te kijken of animal inventory niet kan door een tehorte aan landbouw producten 

	///////////Field Context Menu functions ///////
	
	public void UI_DoInit ()
	{
		// bewaard world position
		this.uiCMItemSourcePosition = transform.position;
		this.uiCMItemSourceLocalPosition = transform.localPosition; 
		this.Do_VisibleInfoPanelBarn (false);
	}
	
	public void UI_DoUpdate ()
	{
		// Count comes from the central inventory by ID, so it follows changes made by the hovered
		// field.
		this.uiItemCountLabel.text = InventoryHandler.get.data.GetInventoryDataByID (inventoryData.ID).Count.ToString ();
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
		// kijken of inventory niet op is
		if (InventoryHandler.get.data.GetInventoryDataByID(inventoryData.ID).Count == 0) {
			// Stored onto inventoryData.AnimalNotEnough each time a silo item is added in OnDrag.
			notEnough = true;
		} else {
			notEnough = false;
		}

		UI_Collider_Visible (false);
		UI_DoAnimation_PressDown ();
		this.Do_VisibleItemCountAndReposition (true);

	}

	/// <summary>
	/// Same badge tweens as the paddock item, except that retracting ends at scale 1.21 instead of
	/// 1.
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
			
			HOTween.To (this.uiItemCountObject.transform, 0.1f, new TweenParms ()
			            .Prop ("localPosition", new PlugVector3Path (path, PathType.Curved))
			            .Ease (EaseType.Linear))
				.autoKillOnComplete = true;
			
			HOTween.To (this.uiItemCountObject.transform, 0.1f, new TweenParms ()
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
			
			HOTween.To (this.uiItemCountObject.transform, 0.1f, new TweenParms ()
			            .Prop ("localPosition", new PlugVector3Path (path, PathType.Curved))
			            .Ease (EaseType.Linear))
				.autoKillOnComplete = true;
			
			HOTween.To (this.uiItemCountObject.transform, 0.1f, new TweenParms ()
			            .Prop ("localScale", new Vector3 (1.21f, 1.21f, 1.21f)) //It's like parameters holder
			            .Ease (EaseType.Linear))
				.autoKillOnComplete = true;
			
		}
	}
	//UIDragDropItem
	public void OnDrag (Vector2 delta)
	{
		if (uiCMItemLock) {
			return;
		}
		
		if (!onDrag) {
			this.UI_DoAnimation_ArrowHide ();
			onDrag = true;
		}
		// The item follows the UI camera's world point for the drag value on every unlocked event.
		GetWorldPosition = CameraHandler.get.uiCamera.ScreenToWorldPoint (delta);
		if (CameraHandler.get.hoveredObject != null && CameraHandler.get.hoveredObject.GetComponent<BuildingTypeField>() != null) {
			BuildingTypeField _hoveredObjectBuildTypeField = CameraHandler.get.hoveredObject.GetComponent<BuildingTypeField>();
			if (_hoveredObjectBuildTypeField.data.ID == this.buildingType.data.ID) {
				// Silo items are added to the matching field on every drag event over it, not once
				// per drop.
				if (inventoryData.Type == TypesData.TYPE_INVENTORY_SILO) {
					inventoryData.AnimalNotEnough = notEnough;
					_hoveredObjectBuildTypeField.Inventory_Add (this.inventoryData);
					UI_DoUpdate ();
				} else if (inventoryData.Type == TypesData.TYPE_INVENTORY_GATHER) {
					_hoveredObjectBuildTypeField.Inventory_Remove ();
					UI_DoUpdate ();
				}

				// After the field reports a change, the other menu items and the panels are hidden
				// so only this item remains.
				if (_hoveredObjectBuildTypeField.InventoryAffected) {
					HideContextMenu ();
				}
			}
		}
	}

	public void HideContextMenu ()
	{
		this.SetActiveContextItems (false);
		this.SetActiveBackgroundPanel (false);
	}

	public void SetActiveBackgroundPanel (bool active)
	{
		// All three named children must exist under the grandparent, or SetActive on the null
		// lookup throws.
		Transform _parent = this.transform.parent.parent;
		Transform _switch = _parent.FindChild ("ui_context_menu_drag_window");
		_switch.gameObject.SetActive (active);
		Transform _switch1 = _parent.FindChild ("ui_context_menu_drag_buttons");
		_switch1.gameObject.SetActive (active);
		Transform _switch2 = _parent.FindChild ("ui_context_menu_selectors");
		_switch2.gameObject.SetActive (active);
	}
	
	public void SetActiveContextItems (bool active)
	{
		Transform _parent = this.transform.parent;
		foreach (Transform child in _parent) {
			if (child.gameObject != this.gameObject) {
				child.gameObject.SetActive (active);
			}
		}
	}
	
	//UIDragDropItem
	public void OnDragEnd ()
	{
		// Hides the menu early when its background is not shown; UI_DoHide is called again
		// unconditionally at the end.
		if (!UICMField.get.ui_cm_background_visible) {
			UICMField.get.UI_DoHide ();			
		}
		GetWorldPosition = this.uiCMItemSourcePosition;
		this.UI_Collider_Visible (true);
		UI_DoAnimation_PressUp ();
		if (onDrag) {
			this.UI_DoAnimation_ArrowVisible ();
			onDrag = false;
		}

		this.Do_VisibleItemCountAndReposition (false);
		// Sets the final scale at once, the same value the retract tween targets.
		this.uiItemCountObject.transform.localScale = new Vector3 (1.21f, 1.21f, 1.21f);
		UICMField.get.UI_DoHide ();
		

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
	/// UICMDADField animation items
	/// </summary>
	public void UI_DoAnimation_PressDown ()
	{
		// als deze locked is doe helemaal niks
		
		if (!pressAnimationUpIsTrue && !uiCMItemLock) {
			// doe up scale anmiationen
			Vector3[] path = new Vector3[] {
				new Vector3(1.35f, 1.35f, 1.35f),
				new Vector3(1.25f, 1.25f, 1.25f)
			};
			// Scale overshoots to 1.35 and settles at 1.25 with an elastic ease.
			HOTween.To (this.transform, 0.1f, new TweenParms ()
			            .Prop ("localScale", new PlugVector3Path (path, PathType.Curved))
			            .Ease (EaseType.EaseInElastic));
			pressAnimationUpIsTrue = true;
			
		} else {
			// geef het lock item zien
			if (uiCMItemLock) {
				uiItemInfoMessageObject.SetActive (true);
			}
		}
	}
	
	public void UI_DoAnimation_PressUp ()
	{
		// Runs on the first press-up, or after a press-down. For example, press-up, press-up,
		// press-down, press-up scales on the first, skips the second and scales on the fourth.
		if (!pressAnimationDownIsTrue || pressAnimationUpIsTrue) {
			// doe down scale anmiationen
			Vector3[] path = new Vector3[] {
				new Vector3(0.9f, 0.9f, 0.9f),
				new Vector3(1.0f, 1.0f, 1.0f)
			};
			HOTween.To (this.transform, 0.1f, new TweenParms ()
			            .Prop ("localScale", new PlugVector3Path (path, PathType.Curved))
			            .Ease (EaseType.EaseInElastic));
			pressAnimationDownIsTrue = true;
			pressAnimationUpIsTrue = false;
			
			
		}
		
		// Clears the info message that press-down showed for a locked item.
		if (uiCMItemLock) {
			uiItemInfoMessageObject.SetActive (false);
		}
		
	}
	
	public void UI_DoAnimation_ArrowVisible ()
	{
		this.uiStoreItemArrowObject.SetActive (true);
	}
	
	public void UI_DoAnimation_ArrowHide ()
	{
		this.uiStoreItemArrowObject.SetActive (false);
	}
	
	public void UI_Collider_Visible (bool colliderVisible)
	{
		this.transform.GetComponent<BoxCollider>().enabled = colliderVisible;
	}
	/// <summary>
	/// Dos the visible info panel start.
	/// </summary>
	public void Do_VisibleInfoPanelBarn (bool value)
	{
		// Same lazy lookup and panel filling as the paddock item; each requireObject entry needs
		// its own numbered slots.
		if (uiStoreItemInfoPanelObject == null) {
			this.uiStoreItemInfoPanelObject = this.transform.FindChild ("item_info_panel_barn").gameObject;
		}
		if (value) {
			GameObject _parent = this.uiStoreItemInfoPanelObject.transform.FindChild ("info_panel_sprite_parent").gameObject;
			this.uiStoreItemInfoPanelObject.SetActive (true);
			// title
			this.uiStoreItemInfoPanelObject.transform.FindChild ("info_panel_label").GetOrAddComponent<UILabel> ().text = this.inventoryData.Name;
			for (int i = 0; i < this.inventoryData.requireObject.Count; i++) {
				GameObject _child = _parent.transform.FindChild ("item_info_" + i.ToString ()).gameObject;
				_child.SetActive (true);
				
				InventoryTypeData _typeData = this.inventoryData.requireObject [i];
				UI2DSprite _sprite = _child.transform.GetOrAddComponent<UI2DSprite> ();
				_sprite.sprite2D = ObjectPoolHandler.get.GetSprite (InventoryHandler.get.data.GetInventoryDataByID (_typeData.ID).InventoryType [0].objectName);
				SpriteSize.SetMiddle (_sprite, 75);
				
				UILabel _hasLabel = _parent.transform.FindChild ("item_info_label_has_" + i.ToString ()).GetOrAddComponent<UILabel> ();
				_hasLabel.text = InventoryHandler.get.data.GetInventoryDataByID (_typeData.ID).Count.ToString ();
				_hasLabel.gameObject.SetActive (true);
				// Red when the stock held is below the count required; otherwise a fixed brown.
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
			this.uiStoreItemInfoPanelObject.transform.FindChild ("drag_item_count_label").GetOrAddComponent<UILabel> ().text = this.inventoryData.Count.ToString ();
			// tijd om hier mee aan de slag te gaan
			this.uiStoreItemInfoPanelObject.transform.FindChild ("info_panel_time_label").GetOrAddComponent<UILabel> ().text = TimeActionHandler.get.TimeToString (TimeSpan.FromSeconds (this.inventoryData.TimeAction.DurationInSeconds));
		} else {
			this.uiStoreItemInfoPanelObject.SetActive (false);
		}
	}
		
}
