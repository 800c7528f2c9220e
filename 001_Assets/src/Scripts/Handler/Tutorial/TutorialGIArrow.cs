/*
 * Places a bobbing tutorial arrow over a grid cell and shows or hides its panel.
 * GI_DoVisible_By_Addit_Value stores the offset, positions the panel, starts the looping tween and
 * activates the panel. GI_DoHide kills the tween by its ID and deactivates the panel. The visible
 * flag stops repeated show or hide calls from redoing the work.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class TutorialGIArrow : MonoBehaviour {

	public GameObject panel;
	public GameObject tutorialArrow;
	public Vector3 targetWorldPosition;
	public TutorialData lastTutorialData;
	public Vector3 additionalPosition = new Vector3(0, 0, 0);

	public string htAnimationIDArrow = "";

	public static TutorialGIArrow @get
	{
		get
		{
			return Singleton<TutorialGIArrow>.Instance;
		}
	}

	public bool inited
	{
		get;
		set;
	}

	public bool visible
	{
		get;
		set;
	}

	public void GI_DoInit()
	{ 

	}

	public void GI_DoVisible()
	{	
		if (visible == false)
		{
			GI_DoVisible_Animation();
			visible = true;
		}
		
	}

	public void GI_DoHide()
	{
		if (visible == true)
		{
			if (!string.IsNullOrEmpty(htAnimationIDArrow))
			{
				foreach (Tweener item in HOTween.GetTweensById(htAnimationIDArrow,false))
				{
					item.Kill();
			}
				// Clearing the ID lets the next GI_Animation_Bubble build a new tween.
				htAnimationIDArrow = string.Empty;
			}
			GI_DoHide_Animation();
			visible = false;
		}
	}

	public void UI_DoUpdate()
	{

	}

	public void GI_DoVisible_By_Addit_Value(CellVector targetCellPosition,Vector3 additionalPos)
	{
		// This is set before positioning because GI_Position_Set adds it to the cell's world
		// position.
		additionalPosition = additionalPos;
		GI_Position_Set(targetCellPosition);
		GI_Animation_Bubble();
		GI_DoVisible();
	}

	public void GI_DoVisible_Animation()
	{
		panel.gameObject.SetActive(true);
	}

	public void GI_DoHide_Animation()
	{
		panel.gameObject.SetActive(false);
	}

	public void GI_Position_Set(CellVector targetCellPosition)
	{
		targetWorldPosition = CellHandler.@get.CellVectorToWorldPosition(targetCellPosition);
		panel.transform.position = GOM.ZeroY(targetWorldPosition) + additionalPosition;

		// UI is closed and the camera moved only when the current tutorial data differs from the
		// last one seen. Later calls for the same step just reposition the panel.
		if (TutorialHandler.@get.currentTutorialData != lastTutorialData)
		{
			UIHanlder.@get.CloseAll();
			lastTutorialData = TutorialHandler.@get.currentTutorialData;
			CameraHandler.@get.moveToObject = true;
			CameraHandler.@get.moveToArrow = true;
			CameraHandler.@get.CameraMove_ByPosition(this.targetWorldPosition);
		}

	}

	public void GI_Animation_Bubble()
	{
		if(string.IsNullOrEmpty(htAnimationIDArrow))
		{
			htAnimationIDArrow = Guid.NewGuid().ToString();
			Vector3[] path = new Vector3[] {
				 new Vector3(0f,15f,0f),
				 new Vector3(0f,0f,0f),
			 };

			// A one-second tween moves the arrow's local position from 15 units up down to 0,
			// looping forever (-1) back and forth.
			HOTween.To(tutorialArrow.transform, 1, new TweenParms()
				.Prop("localPosition", new PlugVector3Path(path, PathType.Linear))
				.Id(htAnimationIDArrow)
				.Ease(EaseType.EaseInOutCubic)
				.Loops(-1, LoopType.Yoyo));
		}

	}
}
