/*
 * Runs a modal yes/no dialog. UI_DoVisibleByValue fills in the title and message, stores a
 * callback, and shows the panel with a scale tween over a dimming backdrop. DoYes or DoNo passes
 * the answer to that callback, then hides the panel and destroys the backdrop. The visible flag
 * guards showing and hiding, and UIHanlder is told of each change.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class UIDialogBox : MonoBehaviour, IUIProvider { 

	
	public GameObject panel;
	public UILabel messageTitle;
	public UILabel messageMain;
	/// <summary>
	/// DoYes and DoNo call this without a null check, so it must be set, normally by
	/// UI_DoVisibleByValue, before either button fires.
	/// </summary>
	public Action<bool> returnMethod;
	
	public static UIDialogBox get {
		get { return Singleton<UIDialogBox>.Instance; }
	}

	public void UI_DoInit () {
		
	}
	
	public void UI_DoVisible() {
		if (!visible) {
			UI_DarkBackground(true);
			UI_DoVisible_Animation();
			UI_SetPosition();
			
			visible = true;
			
			UIHanlder.get.UI_DoVisibled(this);
		}
	}
	
	public void UI_DoVisibleByValue(string title, string message, Action<bool> _returnMethod) {
		messageTitle.text = title;
		messageMain.text = message;
		
		// If the dialog is already open, the text and callback are replaced, but UI_DoVisible then
		// does nothing, so no second backdrop is built.
		returnMethod = _returnMethod;
		
		UI_DoVisible();
	}
	
	public void UI_DoHide () {
		if (visible) {
			UI_DarkBackground(false);
			UI_DoHide_Animation();
			visible = false;
			
			UIHanlder.get.UI_Hided(this);
		}
	}
	
	public void DoYes () {
		// The callback runs before hiding, so it still sees visible as true.
		returnMethod(true);
		UI_DoHide();
	}
	
	public void DoNo () {
		returnMethod(false);
		UI_DoHide();
	}

	
	public void UI_DoUpdate() {
	}

	public bool inited {get;set;}

	string IUIProvider.name {
		set { base.name = value; }
		get { return base.name; }
	}

	public bool visible {get;set;}

	public bool resizable {
		get;
		set;
	}
	
	void UI_DarkBackground (bool doVisible) {
		Transform uiParent = panel.transform.parent;
		
		if (doVisible) {
			GameObject uiDarkBackgroundPanel = GOM.CreateObjectLocal(uiParent.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundPanelName);
			uiDarkBackgroundPanel.layer = uiParent.gameObject.layer;
			
			UIPanel uiDarkBackgroundPanelClass = uiDarkBackgroundPanel.AddComponent<UIPanel>();
			// One depth below the dialog's own panel, which draws the backdrop directly behind the
			// dialog.
			uiDarkBackgroundPanelClass.depth = panel.GetComponent<UIPanel>().depth - 1;
			
			GameObject uiDarkBackground = GOM.CreateObjectLocal(uiDarkBackgroundPanel, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundName);
			UI2DSprite uiDarkBackgroundSprite = uiDarkBackground.AddComponent<UI2DSprite>();
			uiDarkBackgroundSprite.gameObject.layer = uiDarkBackgroundPanelClass.gameObject.layer;
			uiDarkBackgroundSprite.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
			uiDarkBackgroundSprite.color = UIHanlder.get.uiDarkBackgroundColor;
			uiDarkBackgroundSprite.width = ResolutionManager.WidthForUI;
			uiDarkBackgroundSprite.height = ResolutionManager.HeightForUI;
			uiDarkBackgroundPanelClass.sortingOrder = 0;
			uiDarkBackgroundSprite.autoResizeBoxCollider = true;
			
			UIStretch uiStretchClass = uiDarkBackground.AddComponent<UIStretch>();
			uiStretchClass.style = UIStretch.Style.Both;
			
			// Gives the backdrop a hit area the size of the UI, lying in front of controls beneath
			// the dialog.
			BoxCollider uiBoxCollider = uiDarkBackground.AddComponent<BoxCollider>();
			uiBoxCollider.size = new Vector3(ResolutionManager.WidthForUI, ResolutionManager.HeightForUI, 3);
		}
		else {
			// Looks the backdrop up by the same name and parent used when showing, so each hide
			// removes the backdrop made by the matching show.
			GameObject uiDarkBackgroundPanel = uiParent.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
			if (uiDarkBackgroundPanel != null) {
				Destroy(uiDarkBackgroundPanel);
			}
		}
	}
	
	public void UI_SetPosition() {}
	
	/* ANIMATION */
	void UI_DoVisible_Animation ()
	{
		// The same id is passed to OnComplete, so GOM.DestroyAnimatedById receives this tween's id
		// when it ends.
		string animationId = UnityEngine.Random.Range(0,10000).ToString();
		panel.SetActive(true);
		
		Vector3[] path= new Vector3[] {
			new Vector3(1.15f,1.15f, 1.15f),
			new Vector3(1,1, 1)
		};
		
		Holoville.HOTween.HOTween.To(panel.transform, 0.45f, new TweenParms().Prop("localScale", new PlugVector3Path(path, PathType.Curved)).Id(animationId).Ease(EaseType.EaseInOutCubic).OnComplete(GOM.DestroyAnimatedById, animationId));
	}
	
	void UI_DoHide_Animation ()
	{
		// Hiding is immediate. Zero scale leaves the panel collapsed until the next show tween
		// rescales it.
		panel.transform.localScale = Vector3.zero;
		panel.gameObject.SetActive(false);

	}
}
