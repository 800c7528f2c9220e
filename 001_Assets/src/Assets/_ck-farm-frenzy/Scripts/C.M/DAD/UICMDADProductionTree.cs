/*
 * Handles dragging an item out of a production tree's context menu while it follows the pointer.
 * If the owning tree is built, hovering that tree triggers an action chosen by the item's ID.
 * Otherwise, hovering the tree, or any tree with the same data ID that is ready and whose
 * SlotsCount is not 4, calls Inventory_Remove on it. The onDragStart flag, set in OnDragStart and
 * cleared in OnDragEnd, gates all of this, and OnDragEnd returns the item to the position stored
 * by UI_DoInit and hides the menu.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

public class UICMDADProductionTree : MonoBehaviour 
{

	#region properties
	public InventoryData inventoryData;
	public BuildingTypeProductionTree buildingType;

	public Vector3 uiCMItemSourcePosition;
	public Vector3 uiCMItemSourceLocalPosition;
	public Vector3 sourcePosition;
	public bool uiCMItemLock;
	public UILabel uiItemCountLabel;
	public BuildingTypeProductionTree targetBuilding;
	
	private bool pressAnimationUpIsTrue	= false;
	private bool pressAnimationDownIsTrue	= false;
	private bool pressAnimationArrowObject	= false;
    public GameObject uiStoreItemArrowObject;
	public bool onDragStart;
	public bool onDrag;
	public bool onDragEnd;
    public Transform inventoryCountObject;
    #endregion properties

    #region methods
	public void UI_DoInit()
	{
		// OnDragEnd snaps back to this world position, so this must run before the first drag.
		uiCMItemSourcePosition = transform.position;
		uiCMItemSourceLocalPosition = transform.localPosition;
	}
	
	public void UI_DoUpdate()
	{
		// The count is read fresh from the inventory handler by ID.
		uiItemCountLabel.text = InventoryHandler.get.data.GetInventoryDataByID(inventoryData.ID).Count.ToString();
	}

	public void OnClick()
	{
	}

	public void OnPress(bool pressed)
	{
	}

	public void OnDragStart()
	{
		UI_Collider_Visible(false);
		UI_DoAnimation_PressDown();
		// OnDrag ignores hovered trees until this is set.
		onDragStart = true;
	}
	
	public void OnDrag(Vector2 delta)
	{
		// Only the first drag event of a drag runs this, and the arrow methods here have empty
		// bodies.
		if(!onDrag)
		{
			UI_DoAnimation_ArrowHide();
			onDrag = true;
		}
		
		GetWorldPosition = CameraHandler.get.uiCamera.ScreenToWorldPoint(delta);

		// The branch is chosen by the owning tree's state, not the hovered one's.
		if(buildingType.buildingState == TypesData.STATE_BUILT && onDragStart)
		{
			if(CameraHandler.get.hoveredObject != null)
			{
                if(CameraHandler.get.hoveredObject.GetComponent<BuildingTypeProductionTree>() != null)
                {
                    if(CameraHandler.get.hoveredObject.GetComponent<BuildingTypeProductionTree>() == buildingType)
                    {
                        // These checks run on every drag event while the tree is hovered, so the
                        // chosen call can repeat until the drag ends; other IDs trigger only the
                        // outline calls.
                        if(inventoryData.ID.Equals("7132"))
                        {
                            CameraHandler.get.hoveredObject.GetComponent<BuildingTypeProductionTree>().RequestHelp();
                            UICMProductionTree.get.UI_DoHide();
                        }
                        else if(inventoryData.ID.Equals("7131"))
                        {
                            CameraHandler.get.hoveredObject.GetComponent<BuildingTypeProductionTree>().RequestHelpFacebook();
                            UICMProductionTree.get.UI_DoHide();
                        }
                        else if(inventoryData.ID == "7022" || inventoryData.ID == "7023")
                        {
                            CameraHandler.get.hoveredObject.GetComponent<BuildingTypeProductionTree>().Inventory_Remove();
                            UICMProductionTree.get.UI_DoHide();
                        }
                        
                        // The outline is shown and hidden back to back, leaving it hidden.
                        buildingType.GI_Building_Stroke_Visible();
                        buildingType.GI_Building_Stroke_Hide();
                    }
                }
		    }
		}
		else
		{
			if(CameraHandler.get.hoveredObject != null && onDragStart)
			{
				if (CameraHandler.get.hoveredObject.GetComponent<BuildingTypeProductionTree>() != null)
				{
					// Matches the same tree or another with the same data ID, so one drag can
					// sweep across several trees; each must be ready and have a SlotsCount other
					// than 4.
					if ((CameraHandler.get.hoveredObject.GetComponent<BuildingTypeProductionTree>() == buildingType 
                        || CameraHandler.get.hoveredObject.GetComponent<BuildingTypeProductionTree>().data.ID == buildingType.data.ID)
                        && (CameraHandler.get.hoveredObject.GetComponent<BuildingTypeProductionTree>().data.SlotsCount != 4 
                        && CameraHandler.get.hoveredObject.GetComponent<BuildingTypeProductionTree>().buildingState == TypesData.STATE_READY))
					{
						// Acts on the hovered tree, not on buildingType, and the menu stays open.
						CameraHandler.get.hoveredObject.GetComponent<BuildingTypeProductionTree>().Inventory_Remove();
    				}
    			}
    		}
		}
	}

	public void OnDragEnd()
	{
		GetWorldPosition = uiCMItemSourcePosition;
		UI_Collider_Visible(true);
		UI_DoAnimation_PressUp();
		
		onDragStart = false;
		// The menu is hidden on every release.
		UICMProductionTree.get.UI_DoHide();
		if(onDrag)
		{
			UI_DoAnimation_ArrowVisible();
			onDrag = false;
		}
	}
	
	public Vector3 GetWorldPosition
	{
		set
		{
			transform.position = value;
		}
		
		get
		{ 
			return transform.position;
		}
	}
	
	public Vector3 GetLocalPosition
	{
		set
		{
			transform.localPosition = value;
		}
		
		get
		{
			return transform.localPosition;
		}
	}
	
	public void UI_DoAnimation_PressDown()
	{
		// Same press-flag rules as the production building item: PressDown runs only when none is
		// pending and the item is not locked, and PressUp runs the first time and afterwards only
		// after a PressDown.
		if(!pressAnimationUpIsTrue && !uiCMItemLock)
		{
			Vector3[] path =
			{
				new Vector3(1.35f, 1.35f, 1.35f),
				new Vector3(1.25f, 1.25f, 1.25f)
			};
			Tween tweenRot = HOTween.To(transform, 0.1f,
			                            new TweenParms().Prop("localScale", new PlugVector3Path(path, PathType.Linear))
			                            .Ease(EaseType.EaseInElastic));
			
			pressAnimationUpIsTrue = true;
		}
	}
	
	public void UI_DoAnimation_PressUp()
	{
		if(!pressAnimationDownIsTrue || pressAnimationUpIsTrue)
		{
			Vector3[] path =
			{
				new Vector3(0.9f,0.9f, 0.9f),
				new Vector3(1f,1f,1f)
			};
			Tween tweenRot = HOTween.To(transform, 0.1f,
			                            new TweenParms().Prop("localScale", new PlugVector3Path(path, PathType.Linear))
			                            .Ease(EaseType.EaseInElastic));
			
			pressAnimationDownIsTrue = true;
			pressAnimationUpIsTrue = false;
		}
	}
	
	public void UI_DoAnimation_ArrowVisible()
	{
    }

    public void UI_DoAnimation_ArrowHide()
	{
    }

	public void UI_Collider_Visible(bool colliderVisible)
	{
		// Needs a BoxCollider on this same GameObject, or the assignment throws.
		gameObject.transform.GetComponent<BoxCollider>().enabled = colliderVisible;
	}
	#endregion methods
}
