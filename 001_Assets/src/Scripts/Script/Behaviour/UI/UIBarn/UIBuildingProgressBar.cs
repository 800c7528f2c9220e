/*
 * Displays a countdown panel over one building. UI_DoVisible_ByType stores the building and its
 * TimeAction, then UI_DoVisible registers with UIHanlder, closes other panels and places the panel
 * on screen. Each UI_DoUpdate call refreshes the remaining time, fill and speed-up cost. Once the
 * action completes or is sped up, the panel hides itself, which clears both stored references.
 */
using UnityEngine;

public class UIBuildingProgressBar : MonoBehaviour, IUIProvider{
	public UILabel buildingLabel;
	public GameObject panel;
	public bool uiResizableByScreenSize;		
	public TimeAction buildingTimeAction;
	public BuildingType buildingType;
	public int speedUpMultiple;	
	public UI2DSprite uiInventoryTimeProgressSprite;		
	public UILabel uiInventoryTimeLabel;
	public UILabel uiInventorySpeedUpCoastLabel;
	
		
	public static UIBuildingProgressBar get {
		get { return Singleton<UIBuildingProgressBar>.Instance;}
	}
	
	public bool inited{ get; set; }
	public bool visible { get; set; }
	
	public bool resizable {
		get{ return uiResizableByScreenSize;} 
		set{uiResizableByScreenSize = value;
		} 
	}
		
	public string name {
		get {return transform.name;} 
		set {transform.name = value;}
	}

	public void UI_DoInit(){
		if (!inited) {
			UIHanlder.get.UI_Add (this);
			inited = true;
		}
	}
	public void UI_DoVisible(){
		UI_DoInit();
		if (!visible) {			
			UIHanlder.get.UI_Close_BesidesThis(this);
		
			UI_SetPosition();
			panel.SetActive (true);					
			visible = true;
			buildingLabel.text = buildingType.data.Name;
			UIHanlder.get.UI_DoVisibled(this);
		}else{
			buildingLabel.text = buildingType.data.Name;
			UI_SetPosition();	
		}	
	}
	public void UI_DoHide(){
		if (visible) {
			// Clearing these stops UI_DoUpdate from refreshing and SpeedUp_Building from acting
			// until the panel is shown again.
			buildingTimeAction = null;
			buildingType = null;
			
			panel.SetActive (false);
			visible = false;
			UIHanlder.get.UI_Hided(this);
		}
	}
	public void UI_DoUpdate(){
		if (visible && buildingTimeAction != null) {
			if (buildingTimeAction.PercentageComplete < 1 && !buildingTimeAction.SpeedUp) {
				
				
				// FEED / BAKERY
				if("Feed Grinder_0" == buildingType.data.UID 
					|| "Bakery_0" == buildingType.data.UID)
				{
					// For these two building UIDs below level 6, the time and fill update as usual
					// but the shown cost is fixed at 0.
					if(LevelHandler.get.Level < 6){
						uiInventoryTimeLabel.text = TimeActionHandler.get.TimeToString(buildingTimeAction.RemainingTime);
						uiInventoryTimeProgressSprite.fillAmount = buildingTimeAction.PercentageComplete;
						
						// SPEED UP TEXT 
						uiInventorySpeedUpCoastLabel.text = 0 + string.Empty;
						return;
					}
				}
				
				uiInventoryTimeLabel.text = TimeActionHandler.get.TimeToString(buildingTimeAction.RemainingTime);
				// SPEED UP TEXT 
				uiInventorySpeedUpCoastLabel.text = TimeActionHandler.get.SpeedUp_Coast(buildingTimeAction).ToString();
				uiInventoryTimeProgressSprite.fillAmount = buildingTimeAction.PercentageComplete;
			}else{
				UI_DoHide();
			}
		}else{
		}
	}
	
	public void UI_DoResizeByScreenSize(){
	}

	public void SpeedUp_Building(){
		if (buildingType != null && buildingTimeAction != null) {
			// The cost is recomputed at the moment of the call from the current TimeAction.
			buildingType.Building_SpeedUp(TimeActionHandler.get.SpeedUp_Coast(buildingTimeAction));
		}
	}
	
	public void UI_SetPosition(){
		// Maps the building's world position through the main camera to screen pixels, then back
		// through the UI camera into UI world space, lowering it by 0.075 and setting z to 0;
		// buildingType must already be set.
		Vector3 screenSpace = CameraHandler.get.mainCamera.WorldToScreenPoint(buildingType.buildingObject.transform.position);
        Vector3 camSpace = CameraHandler.get.uiCamera.ScreenToWorldPoint(screenSpace);		
		panel.transform.position = new Vector3(camSpace.x, camSpace.y - 0.075f, 0);
	}
	
	public void UI_DoVisible_ByType(TimeAction _buildingTimeAction, BuildingType _buildingType){
		// The fields are set before UI_DoVisible because UI_SetPosition and the label both read
		// buildingType.
		buildingType = _buildingType;		
		buildingTimeAction = _buildingTimeAction;	
		UI_DoVisible();		
	}
}
