/*
 * Shows a hold-progress arrow at the current touch. The first UI_DoVisible_DragArrow call opens
 * the panel just above the touch point, and later calls fill the foreground by time held.
 * UI_DoHide closes it and resets the fill to zero.
 */
using UnityEngine;

public class UIBuildingDragArrow : MonoBehaviour, IUIProvider
{
	public GameObject panel;
	public UI2DSprite uiBuildingDragArrowForeground;
		
	public bool inited { get; set; }
	public bool visible { get; set; }
	public bool uiResizableByScreenSize;
	public bool resizable {
		get{ return uiResizableByScreenSize;} 
		set{uiResizableByScreenSize = value;
		} 
	}
		
	public string name {
		get {return transform.name;} 
		set {transform.name = value;}
	}
		
	public static UIBuildingDragArrow get {
		get { return Singleton<UIBuildingDragArrow>.Instance;}
	}
	
	public void UI_DoInit(){
		if (!inited) {
			inited = true;			
		}
	}
	public void UI_DoVisible(){
	}
	public void UI_DoHide(){
		if (visible) {
			panel.SetActive (false);
			uiBuildingDragArrowForeground.fillAmount = 0.0f;
			visible = false;
		}
	}
	public void UI_DoUpdate(){
	}
	public void UI_DoResizeByScreenSize(){
	}
	public void UI_DoVisible_DragArrow(float pressedTime)
	{
		if (!visible) {
			panel.SetActive (true);
		
			// The touch's screen position is converted through the UI camera and raised 0.3 units
			// above the touch.
			panel.transform.position = CameraHandler.get.uiCamera.ScreenToWorldPoint(CameraHandler.get.currentTouch.pos) + new Vector3(0, 0.3f, 0);
		
			visible = true;		
		
		}else{
			// Fill equals the seconds since pressedTime; pressed at 10.0 and now 10.4 gives 0.4.
			float currentRealTime = RealTime.time - pressedTime;
			currentRealTime = Mathf.Abs (currentRealTime);
		
			float fillAmount = currentRealTime;
			uiBuildingDragArrowForeground.fillAmount = fillAmount; 
		}	
	}	
}
