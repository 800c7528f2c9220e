/*
 * Drives a draggable inventory item in the obstacle context menu. While dragged, the item follows
 * the pointer, and as soon as the hovered object is the assigned target obstacle, the item is
 * handed to that building and the drag is wound down at once, without waiting for release.
 * OnDragStart and OnDragEnd pair up: they switch the item's collider off and back on and animate
 * the count badge out and back. The info panel method fills a prepared child hierarchy by name and
 * sits outside the drag flow.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

public class UICMDADObstacle : MonoBehaviour
{

	#region properties
	public InventoryData inventoryData;
	public BuildingTypeObstacle targetBuilding;

	public Vector3 sourcePosition;
	public bool uiCMItemLock;
	public UILabel uiItemCountLabel;
	public Transform inventoryCountObject;
	public GameObject uiStoreItemInfoPanelObject;
	#endregion properties

    #region methods
    public void UI_DoInit()
    {

    }

	/*
	*	@brief : Update the UI components
	*/
	public void UI_DoUpdate()
	{
		// The count is looked up fresh from the inventory handler by ID rather than read from
		// inventoryData, so it shows stock after a building has taken items.
		uiItemCountLabel.text = InventoryHandler.get.data.GetInventoryDataByID(inventoryData.ID).Count.ToString();
	}

	/*
	*	@brief : OnClick event for grid obstacle objects
	*/
    public void OnClick()
    {
    }

	/*
	*	@brief : OnPress event for grid obstacle objects
	*/
	public void OnPress(bool pressed)
	{
	}

	/*
	*	@brief : OnDragStart event for grid obstacle objects
	*/
	public void OnDragStart()
	{
		// The item's own BoxCollider stays off for the length of the drag; OnDragEnd turns it back
		// on.
		UI_Collider_Visible(false);
		Do_VisibleItemCountAndReposition(true);
	}

	/*
	*	@brief : OnDrag event for grid obstacle objects
	*	Check if hovered object is the target BuildingType.
	*	If true -> Add inventory to the building
	* 	no -> do nothing
	*/
	public void OnDrag(Vector2 delta)
	{
		// The value passed in is converted with the UI camera as a screen point and becomes the
		// item's world position.
		GetWorldPosition = CameraHandler.get.uiCamera.ScreenToWorldPoint(delta);

		if (CameraHandler.get.hoveredObject != null)
		{
			if (CameraHandler.get.hoveredObject.GetComponent<BuildingTypeObstacle>() != null)
			{
				// Compares component references, so only the exact obstacle stored in
				// targetBuilding accepts the item; another obstacle of the same type does nothing.
				if (CameraHandler.get.hoveredObject.GetComponent<BuildingTypeObstacle>() == targetBuilding)
				{
					targetBuilding.Network_Inventory_Add(inventoryData);
					// The reset runs here, inside the drag, so the item snaps back to
					// sourcePosition before the menu is hidden and the label refreshed.
					OnDragEnd();
					UICMObstacle.get.UI_DoHide();
					UI_DoUpdate();
				}
			}
		}
	}

	/*
	*	@brief : OnDragEnd event for grid obstacle objects
	*/
	public void OnDragEnd()
	{
		UI_Collider_Visible(true);
		targetBuilding.GI_Building_Stroke_Hide();

		// sourcePosition is a public field that this class never assigns, so it must be given a
		// value before the first drag ends.
		GetWorldPosition = sourcePosition;
		Do_VisibleItemCountAndReposition(false);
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
	*	@brief : Animate/Repostion UI - Number of inventory item layover
	*/
	public void Do_VisibleItemCountAndReposition(bool value)
	{
		if(value)
		{
			// A four-point linear path over 0.1 s lifts the badge up and to the right while a
			// second tween grows it to 1.4 scale; both run at once on the same transform, one on
			// localPosition and one on localScale.
			Vector3[] path =
			{
			new Vector3(-85f, 90, 0f),
			new Vector3(-65f, 110f, 0f),
			new Vector3(-50f, 115f, 0f),
			new Vector3(-20f, 125f, 0f),
			};

			Tween tweenRotY = HOTween.To(inventoryCountObject, 0.1f,
			new TweenParms().Prop("localPosition", new PlugVector3Path(path, PathType.Linear))
			.Ease(EaseType.Linear));
			// autoKillOnComplete lets HOTween drop each tween once it finishes, so repeated drags
			// do not pile up tweens.
			tweenRotY.autoKillOnComplete = true;

			Tween tweenRotZ = HOTween.To(inventoryCountObject, 0.1f,
			new TweenParms().Prop("localScale", new Vector3(1.4f, 1.4f, 1f))
			.Ease(EaseType.Linear));
			tweenRotZ.autoKillOnComplete = true;
		}
		else
		{
			// The return path runs through the same points in reverse but ends at (-80, 50), with
			// scale back to 1.
			Vector3[] path =
			{
				new Vector3(-20f, 125f, 0f),
				new Vector3(-50f, 115f, 0f),
				new Vector3(-65f, 110f, 0f),
				new Vector3(-80f, 50f, 0f)
			};
			Tween tweenRotX = HOTween.To(inventoryCountObject, 0.1f,
			new TweenParms().Prop("localPosition", new PlugVector3Path(path, PathType.Linear))
			.Ease(EaseType.Linear));
			tweenRotX.autoKillOnComplete = true;

			Tween tweenRotY = HOTween.To(inventoryCountObject, 0.1f,
			new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f))
			.Ease(EaseType.Linear));
			tweenRotY.autoKillOnComplete = true;
		}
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

			// Each required item i needs children named item_info_i, item_info_label_has_i and
			// item_info_label_need_i; FindChild returns null for a missing one, and the following
			// .gameObject or component access then throws.
			for(int i = 0; i < inventoryData.requireObject.Count; i++)
			{
				GameObject parent = parentPanel.transform.FindChild("item_info_" + i).gameObject;

				parent.SetActive(true);
				InventoryTypeData data = inventoryData.requireObject[i];

                UI2DSprite sprite = parent.transform.GetOrAddComponent<UI2DSprite>();
                sprite.sprite2D = ObjectPoolHandler.get.GetSprite(InventoryHandler.get.data.GetInventoryDataByID(data.ID).InventoryType[0].objectName);
                SpriteSize.SetMiddle(sprite, 75);

                UILabel _dragItemCountLabel_Has = parentPanel.transform.FindChild("item_info_label_has_" + i).GetOrAddComponent<UILabel>();
                _dragItemCountLabel_Has.text = InventoryHandler.get.data.GetInventoryDataByID(data.ID).Count.ToString();
                _dragItemCountLabel_Has.gameObject.SetActive(true);
                // Red when the player owns fewer than needed, otherwise a brown of (98, 74,
                // 24)/255; owning 2 of a needed 3 shows "2" in red followed by " / 3".
                _dragItemCountLabel_Has.color = (InventoryHandler.get.data.GetInventoryDataByID(data.ID).Count < data.Count) ? Color.red : new Color(98.0f / 255.0f, 74.0f / 255.0f, 24.0f / 255.0f);

                UILabel _dragItemCountLabel_Need = parentPanel.transform.FindChild("item_info_label_need_" + i).GetOrAddComponent<UILabel>();
                _dragItemCountLabel_Need.text = " / " + data.Count.ToString();
                _dragItemCountLabel_Need.gameObject.SetActive(true);
			}

			uiStoreItemInfoPanelObject.transform.FindChild("drag_item_count_label").GetOrAddComponent<UILabel>().text = inventoryData.Count.ToString();
			uiStoreItemInfoPanelObject.transform.FindChild("info_panel_time_label").GetOrAddComponent<UILabel>().text =
				TimeActionHandler.get.TimeToString(TimeSpan.FromSeconds(inventoryData.TimeAction.DurationInSeconds));
		}
		else
		{
			// Hiding only deactivates the panel; slot children switched on earlier stay active for
			// the next showing.
			uiStoreItemInfoPanelObject.SetActive(false);
		}
	}

	public void UI_Collider_Visible(bool colliderVisible)
	{
		// Needs a BoxCollider on this same GameObject; without one GetComponent returns null and
		// the assignment throws.
		gameObject.transform.GetComponent<BoxCollider>().enabled = colliderVisible;
	}
	#endregion methods
}
