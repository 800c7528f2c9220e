/*
 * Lets a player drag an inventory item icon onto one specific mine building to add that item to
 * the building's inventory. UI_DoInit records the icon's start position. During a drag the icon's
 * collider is off, and the building's outline shows only while the hovered object is that same
 * building. On release over that building, or over an object whose name contains cm_slot_, the
 * item is added, the mine panel is hidden and shown again, and the count label is refreshed. The
 * icon then goes back to its start position and normal scale.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class UICMDADSpecial : MonoBehaviour {

	/// <summary>
	/// Item shown by this icon; its Count feeds the count labels, and it is what gets added to
	/// buildingType on an accepted drop.
	/// </summary>
	public InventoryData				inventoryData;
	/// <summary>
	/// The only building that accepts this item and whose outline is toggled during a drag.
	/// </summary>
	public BuildingTypeMine				buildingType;

	/// <summary>
	/// Captured by UI_DoInit; OnDragEnd moves the icon back here on every release, whether the drop
	/// was accepted or not.
	/// </summary>
	public Vector3						uiCMItemSourcePosition;
	public Vector3						uiCMItemSourceLocalPosition;

	/// <summary>
	/// While true, UI_DoAnimation_PressDown does nothing.
	/// </summary>
	public bool							uiCMItemLock;

	/// <summary>
	/// Set by the press-down tween and cleared by the press-up tween, so a second press-down cannot
	/// start until a press-up has run.
	/// </summary>
	private bool						pressAnimationUpIsTrue		= false;
	private bool						pressAnimationDownIsTrue	= false;

	public GameObject					uiStoreItemArrowObject;
	public GameObject					uiStoreItemInfoPanelObject;

	public UILabel						uiItemCountLabel;
	public GameObject					uiItemCountObject;

	public bool							onDragStart					= false;
	public bool							onDrag						= false;
	public bool							onDragEnd					= false;

	/// <summary>
	/// Must run before the first drag, otherwise OnDragEnd sends the icon back to the zero vector.
	/// </summary>
	public void UI_DoInit()
	{
		uiCMItemSourcePosition			= transform.position;
		uiCMItemSourceLocalPosition		= transform.localPosition;

		Do_VisibleInfoPanelBarn			(false);
	}

	public void UI_DoUpdate()
	{
		uiItemCountLabel.text			= inventoryData.Count.ToString();
	}

	public void OnClick()
	{
	}

	public void OnPress(bool pressed)
	{
	}

	public void OnDragStart()
	{
		UI_Collider_Visible		(false);
		
		UI_DoAnimation_PressDown();
	}

	public void OnDrag(Vector2 delta)
	{
		// onDrag makes the panel and arrow change happen once per drag; OnDragEnd clears it again.
		if(!onDrag)
		{
			Do_VisibleInfoPanelBarn	(true);
			UI_DoAnimation_ArrowHide();
			onDrag					= true;
		}
		
		GetWorldPosition										= CameraHandler.get.uiCamera.ScreenToWorldPoint(delta);

		// Any hover other than buildingType itself, including no hover at all, hides the outline,
		// so it shows only while the pointer is over the target.
		if(CameraHandler.get.hoveredObject != null)
		{
			if(CameraHandler.get.hoveredObject.GetComponent<BuildingTypeMine>() != null)
			{
				if(CameraHandler.get.hoveredObject.GetComponent<BuildingTypeMine>() == buildingType)
				{
					buildingType.GI_Building_Stroke_Visible			();
				}
				else
				{
					buildingType.GI_Building_Stroke_Hide			();
				}
			}
			else
			{
				buildingType.GI_Building_Stroke_Hide					();
			}
		}
		else
		{
			buildingType.GI_Building_Stroke_Hide						();
		}
	}

	public void OnDragEnd()
	{
		// Only two drop targets count: this same mine building, or any hovered object whose name
		// contains cm_slot_; any other drop just falls through to the reset below.
		if(CameraHandler.get.hoveredObject != null)
		{
			if(CameraHandler.get.hoveredObject.GetComponent<BuildingTypeMine>() != null)
			{
				if(CameraHandler.get.hoveredObject.GetComponent<BuildingTypeMine>() == buildingType)
				{
					buildingType.GI_Building_Stroke_Hide			();
					buildingType.Inventory_Add						(inventoryData);
					
					UICMMine.get.UI_DoHide							();
					
					UICMMine.get.UI_DoVisible						();
					
					UI_DoUpdate										();
				}
			}
			else if(CameraHandler.get.hoveredObject.name.Contains("cm_slot_"))
			{
				buildingType.GI_Building_Stroke_Hide				();
				buildingType.Inventory_Add							(inventoryData);

				UICMMine.get.UI_DoHide								();

				UICMMine.get.UI_DoVisible							();

				UI_DoUpdate											();
			}
		}

		// Runs on every release, so the icon snaps back to the stored start position whether or
		// not the item was added.
		GetWorldPosition											= this.uiCMItemSourcePosition;
		
		UI_Collider_Visible											(true);

		UI_DoAnimation_PressUp										();

		if(onDrag)
		{
			Do_VisibleInfoPanelBarn									(false);
			UI_DoAnimation_ArrowVisible								();
			onDrag													= false;
		}
	}

	/// <summary>
	/// Moves the whole GameObject in world space; OnDrag and OnDragEnd both set it.
	/// </summary>
	public Vector3 GetWorldPosition
	{
		get		{			return transform.position;		}
		set		{			transform.position				= value;		}
	}

	public Vector3 GetLocalPosition
	{
		get		{			return transform.localPosition;	}
		set		{			transform.localPosition			= value;		}
	}
	
	public void UI_DoAnimation_PressDown()
	{
		if(!pressAnimationUpIsTrue && !uiCMItemLock)
		{
			// Scale follows a curved path through 1.35 and ends at 1.25 over 0.1 seconds, leaving
			// the icon enlarged while it is dragged.
			Vector3[] vP				= new Vector3[2];
			vP[0]						= new Vector3(1.35f, 1.35f, 1.35f);
			vP[1]						= new Vector3(1.25f, 1.25f, 1.25f);
			HOTween.To(transform, 0.1f, new TweenParms().Prop("localScale", new PlugVector3Path(vP, PathType.Curved)).Ease(EaseType.EaseInElastic));
			pressAnimationUpIsTrue		= true;
		}
	}

	public void UI_DoAnimation_PressUp()
	{
		// Runs on the first call, then only after a press-down; the scale dips to 0.9 and ends at
		// 1, so the icon returns to its normal size.
		if(!pressAnimationDownIsTrue || pressAnimationUpIsTrue)
		{
			Vector3[] vP				= new Vector3[2];
			vP[0]						= new Vector3(0.9f, 0.9f, 0.9f);
			vP[1]						= Vector3.one;
			HOTween.To(transform, 0.1f, new TweenParms().Prop("localScale", new PlugVector3Path(vP, PathType.Curved)).Ease(EaseType.EaseInElastic));
			pressAnimationDownIsTrue	= true;
			pressAnimationUpIsTrue		= false;
		}
	}

	public void UI_DoAnimation_ArrowVisible()
	{
		uiStoreItemArrowObject.SetActive(true);
	}

	public void UI_DoAnimation_ArrowHide()
	{
		uiStoreItemArrowObject.SetActive(false);
	}

	/// <summary>
	/// Needs a BoxCollider on this object; OnDragStart turns it off and OnDragEnd turns it back on.
	/// </summary>
	public void UI_Collider_Visible(bool colliderVisible)
	{
		transform.GetComponent<BoxCollider>().enabled			= colliderVisible;
	}
	
	public void Do_VisibleInfoPanelBarn(bool value)
	{
		value = false;
		// The panel is looked up once by child name and then cached in the field.
		if(uiStoreItemInfoPanelObject == null)
		{
			uiStoreItemInfoPanelObject							= transform.FindChild("item_info_panel_barn").gameObject;
		}

		if(value)
		{
			GameObject spriteParent								= uiStoreItemInfoPanelObject.transform.FindChild ("info_panel_sprite_parent").gameObject;

			uiStoreItemInfoPanelObject.SetActive				(true);
			
			uiStoreItemInfoPanelObject.transform.FindChild("info_panel_label").GetOrAddComponent<UILabel>().text													= inventoryData.Name;
			// One row per required item, found by index suffix (item_info_0,
			// item_info_label_has_0, item_info_label_need_0, and so on), so the panel needs a row
			// for each entry in requireObject.
			for(int i = 0; i < inventoryData.requireObject.Count; i++)
			{
				GameObject inInfopanelObject					= spriteParent.transform.FindChild("item_info_" + (i).ToString()).gameObject;
				inInfopanelObject.SetActive							(true);
				InventoryTypeData inType						= inventoryData.requireObject[i];

				UI2DSprite inInfoPanelItemSprite				= inInfopanelObject.transform.GetOrAddComponent<UI2DSprite>();
				// The icon comes from the first InventoryType entry of the required item's
				// inventory record.
				inInfoPanelItemSprite.sprite2D					= ObjectPoolHandler.get.GetSprite(InventoryHandler.get.data.GetInventoryDataByID(inType.ID).InventoryType[0].objectName);
				inInfoPanelItemSprite.MakePixelPerfect				();
				inInfoPanelItemSprite.keepAspectRatio				= UIWidget.AspectRatioSource.BasedOnWidth;
				// The aspect ratio is bounds width over bounds height, so with the width fixed at
				// 75, a 2 by 1 sprite ends up about 37 high.
				inInfoPanelItemSprite.aspectRatio					= inInfoPanelItemSprite.sprite2D.bounds.size.x / inInfoPanelItemSprite.sprite2D.bounds.size.y;
				inInfoPanelItemSprite.width							= 75;
				
				SpriteSize.SetMiddle								(inInfoPanelItemSprite, 75);

				UILabel inInfoPanelItemCountLabel				= spriteParent.transform.FindChild("item_info_label_has_" + (i).ToString()).GetOrAddComponent<UILabel>();
				inInfoPanelItemCountLabel.text					= InventoryHandler.get.data.GetInventoryDataByID(inType.ID).Count.ToString();
				
				inInfoPanelItemCountLabel.gameObject.SetActive	(true);
				
				// Red when stock is short: holding 3 with 5 needed shows a red 3 beside " / 5";
				// otherwise the label uses the fixed brown colour.
				inInfoPanelItemCountLabel.color					= InventoryHandler.get.data.GetInventoryDataByID(inType.ID).Count < inType.Count ? Color.red : new Color(98.0f / 255.0f, 74.0f / 255.0f, 24.0f / 255.0f);
				
				UILabel inInfoPanelItemNeedLabel				= spriteParent.transform.FindChild("item_info_label_need_" + (i).ToString()).GetOrAddComponent<UILabel>();
				inInfoPanelItemNeedLabel.text					= " / " + inType.Count.ToString();
				
				inInfoPanelItemNeedLabel.gameObject.SetActive	(true);

			}
			
			uiStoreItemInfoPanelObject.transform.FindChild("drag_item_count_label").GetOrAddComponent<UILabel>().text												= inventoryData.Count.ToString();
			// The duration in seconds becomes a TimeSpan (90 becomes one minute thirty), which
			// TimeActionHandler then formats as text.
			uiStoreItemInfoPanelObject.transform.FindChild("info_panel_time_label").GetOrAddComponent<UILabel>().text												= TimeActionHandler.get.TimeToString(System.TimeSpan.FromSeconds(inventoryData.TimeAction.DurationInSeconds));
		}
		else
		{
			uiStoreItemInfoPanelObject.SetActive					(false);
		}
	}
}
