/*
 * Handles dragging an item out of a production building's context menu onto that building or one
 * of its slots. The first drag event shows an info panel listing required items with owned and
 * needed counts. It also starts a coroutine that flips the panel to the opposite side of the item
 * near the screen edges, using limits CalculatePoints derives from the root panel at init. While
 * dragging, the building outline and the slot preview follow what is hovered. On release over the
 * building or a slot, the item goes through CheckLastCrop, and in every case it returns to the
 * position recorded in UI_DoInit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

public class UICMDADProductionBuilding : MonoBehaviour
{

	#region properties
	public InventoryData inventoryData;
	public BuildingTypeProductionBuilding buildingType;

	public Vector3 uiCMItemSourcePosition;
	public Vector3 uiCMItemSourceLocalPosition;
	public bool uiCMItemLock;
	
	private bool pressAnimationUpIsTrue	= false;
	private bool pressAnimationDownIsTrue	= false;
	
	public GameObject uiStoreItemArrowObject;
	public GameObject uiStoreItemInfoPanelObject;

	public UILabel uiItemCountLabel;
	public GameObject uiItemCountObject;

	public bool onDragStart;
	public bool onDrag;
	public bool onDragEnd;

    private float infoPanelMaxTop;
    private float infoPanelThresholdTop;

    private float infoPanelMaxRight;
    private float infoPanelThresholdRight;


	#endregion properties

    #region methods
    /*
     *  @brief  : public init
     */
	public void UI_DoInit()
	{
		// Captured once here; OnDragEnd snaps back to uiCMItemSourcePosition, so UI_DoInit must
		// run after the item is laid out and before the first drag.
		uiCMItemSourcePosition = transform.position;
		uiCMItemSourceLocalPosition = transform.localPosition;
		
		// Hiding the panel first also stops any TrackPosition coroutine started by name.
		Do_VisibleInfoPanelBarn(false);

        CalculatePoints();
	}

	/*
	*	@brief : do calculate the margin when the CMInfoPanel could
	*	jump to the other edge of the container
	*/
    public void CalculatePoints()
    {
        // Uses the first registered UIRoot and needs a UIPanel on it; First throws if no UIRoot is
        // registered.
        UIRoot _root = UIRoot.list.First();
        UIPanel _uiPanel = _root.GetComponent<UIPanel>();


        UI2DSprite _sprite = uiStoreItemInfoPanelObject.GetComponent<UI2DSprite>();

        // Corner index 1 is read as top-left and index 2 as top-right, so these give half the
        // panel sprite's height and width measured from its centre.
        float _spriteCenterToTopMargin = _sprite.worldCorners[1].y - _sprite.worldCenter.y;
        float _spriteCenterToRightMargin = _sprite.worldCorners[2].x - _sprite.worldCenter.x;

        

        Vector3 _bottomLeft = _uiPanel.worldCorners[0];
        Vector3 _topLeft = _uiPanel.worldCorners[1];
        Vector3 _topRight = _uiPanel.worldCorners[2];
        Vector3 _bottomRight = _uiPanel.worldCorners[3];

        // infoPanelMaxTop is the highest centre y at which the panel still fits under the root's
        // top edge; the threshold sits 60% of the way from there down to the bottom edge. With top
        // 1, bottom -1 and half height 0.2, max is 0.8, span 1.8 and threshold 0.8 - 1.08 = -0.28.
        infoPanelMaxTop = _topLeft.y - _spriteCenterToTopMargin;
        float _bottomRightY = _bottomRight.y;
        float _diffTempY = infoPanelMaxTop - _bottomRightY;
        float _percentTempY = _diffTempY * 0.6f;
        infoPanelThresholdTop = infoPanelMaxTop - _percentTempY;

        // The same for x at 50%: with right 1.5, left -1.5 and half width 0.3, max is 1.2, span
        // 2.7 and threshold 1.2 - 1.35 = -0.15. All four limits keep the values from the last
        // call.
        infoPanelMaxRight = _bottomRight.x - _spriteCenterToRightMargin;
        float _bottomLeftX = _bottomLeft.x;
        float _diffTempX = infoPanelMaxRight - _bottomLeftX;
        float _percentTempX = _diffTempX * 0.5f;
        infoPanelThresholdRight = infoPanelMaxRight - _percentTempX;
    }

	/*
	*	@brief : Update the UI components
	*/
	public void UI_DoUpdate()
	{
		// Shows the count stored on inventoryData itself, not a fresh lookup from the inventory
		// handler.
		uiItemCountLabel.text = inventoryData.Count.ToString();
	}

	/*
	*	@brief : OnClick event for grid slot production objects
	*/
	public void OnClick()
	{
	}

	/*
	*	@brief : OnPress event for grid slot production objects
	*/
	public void OnPress(bool pressed)
	{
	}

	/*
	*	@brief : OnDragStart event for grid slot production objects
	*/
	public void OnDragStart()
	{
		// The collider stays off during the drag and is restored in OnDragEnd.
		UI_Collider_Visible(false);
		UI_DoAnimation_PressDown();
	}

    /*
     *  @brief  : OnDrag event for grid slot production objects
     *  Check if hovered object is a BuildingType or a Slot Child
     *  of a BuildingType and if it is able to drop the Inventory.
     *  If true -> preview inventory in the slots
     *  no -> remove the preview
     */
	public void OnDrag(Vector2 delta)
	{
		// onDrag makes the panel and arrow switch happen once per drag, on the first drag event
		// rather than every frame; OnDragEnd clears it.
		if(!onDrag)
		{
			Do_VisibleInfoPanelBarn(true);
			UI_DoAnimation_ArrowHide();
			onDrag = true;
		}

		GetWorldPosition = CameraHandler.get.uiCamera.ScreenToWorldPoint(delta);
		
		if(CameraHandler.get.hoveredObject != null)
		{
		    if (CameraHandler.get.hoveredObject.GetComponent<BuildingTypeProductionBuilding>() != null)
		    {
		        // Hovering another production building counts as a miss: outline off and preview
		        // removed.
		        if (CameraHandler.get.hoveredObject.GetComponent<BuildingTypeProductionBuilding>() == buildingType)
		        {
		            buildingType.GI_Building_Stroke_Visible();
		            // Called on every drag event while the building or a slot is hovered, not only
		            // on entering it.
		            UICMProductionBuilding.get.UI_Slot_Preview_Add(inventoryData);
		        }
		        else
		        {
		            buildingType.GI_Building_Stroke_Hide();
		            UICMProductionBuilding.get.UI_Slot_Preview_Remove();
		        }
		    }
		    else if (GetHoveredSlots(CameraHandler.get.hoveredObject) == true)
		    {
		        buildingType.GI_Building_Stroke_Visible();
		        UICMProductionBuilding.get.UI_Slot_Preview_Add(inventoryData);
		    }
		    else
		    {
		        buildingType.GI_Building_Stroke_Hide();
		        UICMProductionBuilding.get.UI_Slot_Preview_Remove();

		    }
		}
		else
		{
		    buildingType.GI_Building_Stroke_Hide();
		    UICMProductionBuilding.get.UI_Slot_Preview_Remove();
		}
	}

    /*
     *  @brief  : Check if hovered object is a slot child of a BuildingType
     */
	public bool GetHoveredSlots(GameObject hoveredGameObject)
	{
	    if (hoveredGameObject == null)
	    {
	        return false;
	    }

        // A substring match of the object's name against the slot name part held by the menu; any
        // object whose name contains it counts, and null never does.
        return (hoveredGameObject.name.Contains(UICMProductionBuilding.get.uiCMDropSlotNamePart) == true);
	}

	/*
	*	@brief : OnDragEnd event for grid slot production objects
	*/
	public void OnDragEnd()
	{
		// The preview is always cleared first, whether or not the drop lands.
		UICMProductionBuilding.get.UI_Slot_Preview_Remove();
		if(CameraHandler.get.hoveredObject != null)
		{
		    if (CameraHandler.get.hoveredObject.GetComponent<BuildingTypeProductionBuilding>() != null)
		    {
		        // The drop is accepted only on this exact building or on an object whose name
		        // contains the literal cm_slot_; anywhere else the item just returns.
		        if (CameraHandler.get.hoveredObject.GetComponent<BuildingTypeProductionBuilding>() == buildingType)
		        {
		            buildingType.GI_Building_Stroke_Hide();
		            // CheckLastCrop either adds the item or passes it to a confirmation; the menu
		            // is then hidden and shown again, in that order.
		            CheckLastCrop();
		            UICMProductionBuilding.get.UI_DoHide();
		            UICMProductionBuilding.get.UI_DoVisible();
		            UI_DoUpdate();
		        }
		    }
		    else if (CameraHandler.get.hoveredObject.name.Contains("cm_slot_"))
		    {
		        buildingType.GI_Building_Stroke_Hide();
		        CheckLastCrop();
		        UICMProductionBuilding.get.UI_DoHide();
		        UICMProductionBuilding.get.UI_DoVisible();
		        UI_DoUpdate();
		    }
		}
		
		// Runs on every release, hit or miss.
		GetWorldPosition = uiCMItemSourcePosition;
		UI_Collider_Visible(true);
		UI_DoAnimation_PressUp();
		// onDrag stays false if no drag event came between start and end; the panel and arrow were
		// then never switched and are left as they are.
		if(onDrag)
		{
			Do_VisibleInfoPanelBarn(false);
			UI_DoAnimation_ArrowVisible();
			onDrag = false;
		}
	}

    /*
    *  @brief  : Check if the last crop is consumed
    */
	public void CheckLastCrop()
	{
	    List<InventoryTypeData> _requireObjects = inventoryData.requireObject;
	    List<string> _lastCrops = new List<string>();

	    bool _lastCropFound = false;

	    for (int i = 0; i < _requireObjects.Count; i++)
	    {
	        // Each required ID is tested with its required count, and every ID for which
	        // IsLastCrop returns true is collected, not just the first.
	        if (InventoryHandler.get.data.IsLastCrop(_requireObjects[i].ID, _requireObjects[i].Count) == true)
	        {
	            _lastCrops.Add(_requireObjects[i].ID);
                _lastCropFound = true;
	        }
	    }

	    if (_lastCropFound == true)
	    {
            // On any match, the IDs, buildingType.Inventory_Add as a callback and inventoryData go
            // to UINotEnough, and this method returns without adding; whether the item is added is
            // decided there.
            UINotEnough.get.LastCrop(_lastCrops, buildingType.Inventory_Add, inventoryData);
            return;
	    }

	    // With no match, the item is added to the building straight away.
	    buildingType.Inventory_Add(inventoryData);
	}

	/*
	*	@brief : Get&Set the worldspace position
	*/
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

	/*
	*	@brief : Get&Set the currentspace position
	*/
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

	/*
	*	@brief : Animate UIItem to a bigger scale
	*/
	public void UI_DoAnimation_PressDown()
	{
		// Runs only if no press-down is pending (pressAnimationUpIsTrue false) and the item is not
		// locked; it then marks one as pending for PressUp.
		if(!pressAnimationUpIsTrue && !uiCMItemLock)
		{
			Vector3[] path =
			{
				new Vector3(1.35f, 1.35f, 1.35f),
				new Vector3(1.25f, 1.25f, 1.25f)
			};
			// Scale overshoots to 1.35, then settles at 1.25 over 0.1 s; the returned tween is not
			// kept.
			Tween tweenRot = HOTween.To(transform, 0.1f,
			                            new TweenParms().Prop("localScale", new PlugVector3Path(path, PathType.Linear))
			                            .Ease(EaseType.EaseInElastic));

			pressAnimationUpIsTrue = true;
		}
	}

	/*
	*	@brief : Animate UIItem to a default position
	*/
	public void UI_DoAnimation_PressUp()
	{
		// The first call always runs because both flags start false, and it sets
		// pressAnimationDownIsTrue for good, so afterwards PressUp runs only when a PressDown is
		// pending. For a locked item, PressDown is skipped, so later PressUp calls are skipped too
		// and the scale is untouched.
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
		uiStoreItemArrowObject.SetActive(true);
	}

	public void UI_DoAnimation_ArrowHide()
	{
		uiStoreItemArrowObject.SetActive(false);
	}

	public void UI_Collider_Visible(bool colliderVisible)
	{
		gameObject.transform.GetComponent<BoxCollider>().enabled = colliderVisible;
	}

	/*
	*	@brief : Animate/Repostion Inventory Info UI
	*/
	public void Do_VisibleInfoPanelBarn(bool value)
	{
		if(uiStoreItemInfoPanelObject == null)
			uiStoreItemInfoPanelObject = transform.FindChild("item_info_panel_barn").gameObject;

		if(value)
		{
			GameObject parentPanel = uiStoreItemInfoPanelObject.transform.FindChild("info_panel_sprite_parent").gameObject;
			uiStoreItemInfoPanelObject.SetActive(true);
			uiStoreItemInfoPanelObject.transform.FindChild("info_panel_label").GetOrAddComponent<UILabel>().text = inventoryData.Name;

            // An exact, case-sensitive compare on the building's name; for that building " x3" is
            // appended to the item name.
            if (buildingType.data.Name.Equals("Feed Grinder") == true)
            {
                uiStoreItemInfoPanelObject.transform.FindChild("info_panel_label").GetOrAddComponent<UILabel>().text = inventoryData.Name + " x3";
            }

			for(int i = 0; i < inventoryData.requireObject.Count; i++)
			{
				parentPanel.transform.FindChild("item_info_" + i).gameObject.SetActive(true);
				InventoryTypeData data = inventoryData.requireObject[i];
                UILabel _dragItemCountLabel_Has = parentPanel.transform.FindChild("item_info_label_has_" + i).GetOrAddComponent<UILabel>();
                UILabel _dragItemCountLabel_Need = parentPanel.transform.FindChild("item_info_label_need_" + i).GetOrAddComponent<UILabel>();
                UI2DSprite sprite = parentPanel.transform.FindChild("item_info_" + i).GetOrAddComponent<UI2DSprite>();
				sprite.sprite2D = ObjectPoolHandler.get.GetSprite(InventoryHandler.get.data.GetInventoryDataByID(data.ID).InventoryType[0].objectName);
                // The material is picked from the sprite, and MakePixelPerfect sizes the widget
                // first. The aspect ratio is then locked to width: bounds of 2 by 1 give a ratio
                // of 2, so width 75 gives height 37.5 before SetMiddle adjusts it.
                sprite.material = GOM.MaterialBySpriteName(sprite.sprite2D);
                sprite.MakePixelPerfect();
                sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                sprite.aspectRatio = sprite.sprite2D.bounds.size.x / sprite.sprite2D.bounds.size.y;
                sprite.width = 75;
                SpriteSize.SetMiddle(sprite, 75);
                _dragItemCountLabel_Has.text = InventoryHandler.get.data.GetInventoryDataByID(data.ID).Count.ToString();
                _dragItemCountLabel_Has.gameObject.SetActive(true);
                // Red when owned is below needed, otherwise brown (98, 74, 24)/255.
                _dragItemCountLabel_Has.color = (InventoryHandler.get.data.GetInventoryDataByID(data.ID).Count < data.Count) ? Color.red : new Color(98.0f / 255.0f, 74.0f / 255.0f, 24.0f / 255.0f);
                
                _dragItemCountLabel_Need.text = " / " + data.Count.ToString();
                _dragItemCountLabel_Need.gameObject.SetActive(true);
			}
			uiStoreItemInfoPanelObject.transform.FindChild("drag_item_count_label").GetOrAddComponent<UILabel>().text = inventoryData.Count.ToString();
			uiStoreItemInfoPanelObject.transform.FindChild("info_panel_time_label").GetOrAddComponent<UILabel>().text =
				TimeActionHandler.get.TimeToString(TimeSpan.FromSeconds(inventoryData.TimeAction.DurationInSeconds));

            // Started by string name so the matching StopCoroutine("TrackPosition") in the hide
            // branch can stop it; showing twice without hiding starts a second copy.
            StartCoroutine("TrackPosition");
		}
		else
		{
			uiStoreItemInfoPanelObject.SetActive(false);
            StopCoroutine("TrackPosition");
		}
	}

    /*
    *  @brief  : Coroutine that keeps the info panel inside the screen
    *  by flipping it to the other edge while the item is dragged
    */
    public IEnumerator TrackPosition()
    {
        // Runs every frame until stopped. Between each threshold and its max, the panel keeps
        // whichever side it is on: with the earlier numbers, it flips below (local y -255) once
        // its centre reaches 0.8 and back above (253) only when it falls to -0.28 or lower.
        while (true)
        {
            if(uiStoreItemInfoPanelObject.transform.position.y >= infoPanelMaxTop)
            {
                uiStoreItemInfoPanelObject.transform.localPosition = new Vector3(uiStoreItemInfoPanelObject.transform.localPosition.x, -255, uiStoreItemInfoPanelObject.transform.localPosition.z);
            }
            else if(uiStoreItemInfoPanelObject.transform.position.y <= infoPanelThresholdTop)
            {
                // This branch also resets local z to 0, unlike the others.
                uiStoreItemInfoPanelObject.transform.localPosition = new Vector3(uiStoreItemInfoPanelObject.transform.localPosition.x, 253, 0f);
            }

            if (uiStoreItemInfoPanelObject.transform.position.x >= infoPanelMaxRight)
            {
                // The same for x: at or past the right max the panel moves to the item's left
                // (local x -320), and at or below the threshold to its right (317).
                uiStoreItemInfoPanelObject.transform.localPosition = new Vector3(-320, uiStoreItemInfoPanelObject.transform.localPosition.y, uiStoreItemInfoPanelObject.transform.localPosition.z);
            }
            else if (uiStoreItemInfoPanelObject.transform.position.x <= infoPanelThresholdRight)
            {
                uiStoreItemInfoPanelObject.transform.localPosition = new Vector3(317, uiStoreItemInfoPanelObject.transform.localPosition.y, uiStoreItemInfoPanelObject.transform.localPosition.z);
            }

            yield return null;
        }
    }


	#endregion methods
}
