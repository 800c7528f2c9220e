/*
 * Scrolls a panel vertically by touch drag, with rubber-band limits. Drag events feed
 * UI_Move_Start, UI_Move and UI_Move_End. UI_Move_Delta moves the panel and updates the
 * out-of-range flags. On release, HOTween either snaps the panel back to a border or glides it by
 * decaying touchDelta. The tween is tracked by touchAnimationID so later calls can kill it.
 */
using UnityEngine;
using Holoville.HOTween;

public class UIStorePanel : MonoBehaviour
{
	// Drag Position
	public Vector3 size;
	public bool locked;
	public GameObject ui_panel_dragged;

	public Vector3 touchPos;
	public Vector3 touchPosition;
	public Vector3 touchDelta;
	public Vector3 touchLastPosition;
	public string touchAnimationID;
	public bool touchDragEnd;
	public bool outOfBorderTop;
	public bool outOfBorderBottom;
	public float borderMin;
	public float borderMax;
	
	public void UI_DoInit()
	{

	}

	#region DRAG
	
	public void OnDragStart()
	{
		UI_Move_Start();
	}
	
	public void OnDrag(Vector2 delta)
	{
		UI_Move(delta);		
	}
	
	public void OnDragEnd()
	{
		UI_Move_End();
	}

	public Vector3 GetWorldPosition
	{
		get
		{
			return transform.position;
		}
		set
		{
			transform.position = value;
		}
	}
	
	public Vector3 GetLocalPosition
	{
		get
		{
			return transform.localPosition;
		}
		set
		{
			transform.localPosition = value;
		}
	}

	#endregion

	#region USER INPUTS
	
	/// <summary>
	/// Kills any snap or glide still running so the finger takes over. Clearing touchDragEnd stops
	/// border hits during the drag from starting a snap. touchPosition and touchPos both start at
	/// the touch's world point, so the first delta is measured from here.
	/// </summary>
	public void UI_Move_Start()
	{
		// Reset
		GOM.KillAnimationsByID(touchAnimationID);
		touchDragEnd = false;

		// Setup
		touchPosition = touchPos = CameraHandler.get.uiCamera.ScreenToWorldPoint(CameraHandler.get.currentTouch.pos);
	}
	
	/// <summary>
	/// The argument goes through ScreenToWorldPoint. The difference from the stored touchPosition
	/// becomes touchDelta, and touchPosition then advances so each call adds only the new step.
	/// </summary>
	public void UI_Move(Vector3 delta)
	{
		touchPos = CameraHandler.get.uiCamera.ScreenToWorldPoint(delta);
		touchLastPosition = touchPos;
		touchDelta = touchLastPosition - touchPosition;
		touchPosition = touchLastPosition;

		UI_Move_Delta();
	}
	
	public void UI_Move_Delta()
	{
		// Past either limit, movement is damped to 35%, which gives the rubber-band feel.
		if(outOfBorderTop)
		{
			touchDelta *= 0.35f;
		}
		else if(outOfBorderBottom)
		{
			touchDelta *= 0.35f;
		}

		ui_panel_dragged.transform.position = ui_panel_dragged.transform.position + touchDelta;
		ui_panel_dragged.transform.position = new Vector3(ui_panel_dragged.transform.position.x, ui_panel_dragged.transform.position.y, ui_panel_dragged.transform.position.z);

		float a;

		float min = 0;
		float max = ui_panel_dragged.transform.childCount;

		a = ui_panel_dragged.transform.localPosition.y;
		// Local x and z are forced to 0, so the panel only ever moves vertically.
		ui_panel_dragged.transform.localPosition = new Vector3(0, a, 0);

		borderMin = 0;
		// The scroll range grows 400 units per child minus 1250. For example, 5 children give a
		// range of 0 to 750, and 3 children give -50, which lies below borderMin.
		borderMax = max * 400 - 1250;

		if(ui_panel_dragged.transform.localPosition.y < borderMin)
		{
			outOfBorderTop = true;
			outOfBorderBottom = false;

			// This branch only runs during the release glide: it stops the glide and starts a snap
			// back to the border.
			if(touchDragEnd)
			{
				GOM.KillAnimationsByID(touchAnimationID);
				UI_Move_End();
			}
		}
		else if(ui_panel_dragged.transform.localPosition.y > borderMax)
		{
			outOfBorderTop = false;
			outOfBorderBottom = true;

			if(touchDragEnd)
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
	/// The new random ID names this tween so the next drag or border hit can kill it.
	/// </summary>
	public void UI_Move_End()
	{
		touchAnimationID = GOM.RandomString();
		touchDragEnd = true;

		if(outOfBorderTop)
		{
			HOTween.To(ui_panel_dragged.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(ui_panel_dragged.transform.localPosition.x, borderMin, ui_panel_dragged.transform.localPosition.z)).Id(touchAnimationID).OnComplete(GOM.DestroyAnimatedById, touchAnimationID));
		}
		else if(outOfBorderBottom)
		{
			HOTween.To(ui_panel_dragged.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(ui_panel_dragged.transform.localPosition.x, borderMax, ui_panel_dragged.transform.localPosition.z)).Id(touchAnimationID).OnComplete(GOM.DestroyAnimatedById, touchAnimationID));
		}
		else
		{
			// Inside the range, touchDelta is tweened to zero over |touchDelta.y| seconds. Each
			// update reapplies it through UI_Move_Delta, so the panel coasts and slows down.
			HOTween.To(this, Mathf.Abs(touchDelta.y), new TweenParms().Prop("touchDelta", Vector3.zero).Id(touchAnimationID).OnComplete(GOM.DestroyAnimatedById, touchAnimationID).OnUpdate(UI_Move_Delta));
		}
	}
	#endregion
}
