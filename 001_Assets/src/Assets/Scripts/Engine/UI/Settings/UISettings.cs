/*
 * Runs the settings popup. UI_OpenClose either closes the other registered UIs through UIHanlder
 * and shows this one, or hides it. Showing adds a dark backdrop one depth under the popup,
 * activates the sub-window named by winState and tweens the panel's scale in. Hiding removes the
 * backdrop, collapses and deactivates the panel and turns the three sub-windows off. UI_DoInit
 * registers the popup with UIHanlder once, and the visible flag keeps show and hide from running
 * twice in a row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;
using ProtoBuf;

public class UISettings : MonoBehaviour, IUIProvider {
    
	public GameObject panel;

	public bool uiResizableByScreenSize;


	public Transform	settingsMainWindow;
	public Transform	settingsMusicButton;
	public Transform	settingsSoundButton;
	public Transform	settingsLanguageButton;
	public Transform	settingsAboutButton;
	public Transform	settingsFacebookButton;
	public Transform	settingsGoogleButton;
	public Transform	settingsForumButton;
	public Transform	settingsFaqButton;
	public Transform	settingsFarmNameButton;
	public Transform	settingsAdvSettingsButton;


	public Transform	settingsLanguageWindow;
	public List<Transform> 	settingsLanguageItems;
	public Transform	settingsLanguageWindowItemsParent;

	public Transform	settingsAboutWindow;

	public UILabel settingsHeaderLabel;

    public GameObject uiSettingsButtonOpen;

    /// <summary>
    /// The sub-window that is currently open. VisibleHandler reopens it on show, and CloseButton
    /// reads it to step back. Hiding does not reset it, so the next show returns to the same
    /// sub-window.
    /// </summary>
    public SettingsMenuWindow winState;
	public enum SettingsMenuWindow
	{
		mainWindow,
		languageWindow,
		aboutWindow,
		farmNameWindow,
		advancedSettingsWindow
	}

    /*
     * Properties
     */
    #region PROPERTIES
    public bool inited{get;set;}
    public bool visible{get;set;}
    public bool resizable
	{
		get
		{
			return this.uiResizableByScreenSize;
		}
		set
		{
			this.uiResizableByScreenSize = value;
		}
	}
    public string name
	{
		get
		{
			return this.transform.name;
		}
		
		set
		{
			this.transform.name = value;
		}
	}
    #endregion
    
    /*
     * Public Methods
     */
    #region PUBLIC METHODS
    public void UI_DoInit(){
        // The inited guard makes registration and the new language list happen once; a later call
        // would otherwise register again and replace the list.
        if (!inited)
        {
            UIHanlder.get.UI_Add(this);
			this.settingsLanguageItems = new List<Transform>();
            inited = true;
        }

	}
	
	public void UI_DoVisible(){
		if(!visible){
            // The backdrop is built first because its depth is taken from the panel's UIPanel
            // depth.
            UI_DarkBackground(true);
            VisibleHandler();
            VisibleAnimation();
            visible = true;
            UIHanlder.get.UI_DoVisibled(this);
		}
	}
	public void UI_DoHide(){
        if (visible)
        {

            UI_DarkBackground(false);
            // The panel is left collapsed and inactive, and VisibleAnimation reactivates it and
            // scales it up on the next show.
            panel.transform.localScale = Vector3.zero;
            panel.gameObject.SetActive(false);
            HideHandler();
            visible = false;
            UIHanlder.get.UI_Hided(this);
        }
	}
	public void UI_DoUpdate(){
        if (this.winState == SettingsMenuWindow.mainWindow)
        {

        }
	}

    public void UI_DoResizeByScreenSize()
    {
        // Runs only when resizing is enabled. It makes sure init has run, then scales the open
        // button's x and y through ResolutionManager.DPIByValueFloat and forces z to 1.
        if(uiResizableByScreenSize){
            UI_DoInit();

            Vector3 scale = this.uiSettingsButtonOpen.transform.localScale;
            this.uiSettingsButtonOpen.transform.localScale = new Vector3(ResolutionManager.DPIByValueFloat(scale.x), ResolutionManager.DPIByValueFloat(scale.y), 1.0f);
            this.uiResizableByScreenSize = true;
        }
    }
    
    //Open/Close 
    public void UI_OpenClose(){
        if(!visible){
            // Other UIs close first so this popup is alone on screen. The music and sound buttons
            // are then shown only while their saved flags are on.
            UIHanlder.get.UI_Close_BesidesThis(this);
            UI_DoVisible();
			this.settingsMusicButton.gameObject.SetActive(SettingsHandler.get.data.GetMusicEnable);
			this.settingsSoundButton.gameObject.SetActive(SettingsHandler.get.data.GetSoundEnable);
        }else{
            UI_DoHide();
        }
    }

    #endregion

    #region PRIVATE METHODS
    
    private void VisibleAnimation()
    {
		// A random number string serves as the tween id, and OnComplete passes it back so
		// DestroyAnimatedById can kill this tween by id.
		string r = UnityEngine.Random.Range (0, 10000).ToString();
		panel.SetActive (true);
		// The scale follows a linear path over 0.45 seconds with cubic easing, overshooting to
		// 1.15 and then settling at 0.9 on x and y with z at 1.
		Vector3[] path = { new Vector3 (1.15f, 1.15f, 1.15f), new Vector3 (0.9f, 0.9f, 1f)};
		
		HOTween.To (panel.transform, 0.45f, new TweenParms ()
		            .Prop ("localScale", new PlugVector3Path (path, PathType.Linear))
		            .Id(r)
		            .Ease(EaseType.EaseInOutCubic)
		            .OnComplete(DestroyAnimatedById,r)
		            );
	}
	
	private void UI_DarkBackground (bool doVisible)
	{
		Transform parent = panel.transform.parent;
		
		if(doVisible){
			// The backdrop is created under the popup's parent and placed on the parent's layer,
			// so it shares the popup's camera.
			GameObject darkBackPanel = GOM.CreateObjectLocal (parent.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundPanelName);
			
			darkBackPanel.layer  = parent.gameObject.layer;
			
			///Panel
			UIPanel pPanel = darkBackPanel.AddComponent<UIPanel>();
			// One depth below the popup: a popup at depth 10 gives a backdrop at 9, which draws
			// just beneath it.
			pPanel.depth = panel.GetComponent<UIPanel>().depth - 1;
			
			///Background 
			GameObject darkBackground = GOM.CreateObjectLocal (darkBackPanel, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundName);
			
			UI2DSprite darkBack2DSprite = darkBackground.AddComponent<UI2DSprite>();
			darkBack2DSprite.gameObject.layer =  pPanel.gameObject.layer;
			
			darkBack2DSprite.sprite2D  = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
			darkBack2DSprite.color= UIHanlder.get.uiDarkBackgroundColor;
			
			///STRetch
			UIStretch streach = darkBackground.AddComponent<UIStretch>();
			// The sprite stretches on both axes, and the BoxCollider sized by ResolutionManager
			// lets the backdrop catch touches over the whole screen.
			streach.style= UIStretch.Style.Both;
				
			///Collider
			BoxCollider col = darkBackground.AddComponent<BoxCollider>();
			
			
			col.size = new Vector3 (ResolutionManager.WidthForBoxCollider,ResolutionManager.HeightForBoxCollider,3);
		}else{
			// The backdrop is found by the same name it was created with.
			GameObject go = parent.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
			if(go!=null){
				GameObject.Destroy(go);
			}
		}
	}
	
    private void VisibleHandler()
    {
		// The farmNameWindow and advancedSettingsWindow states activate nothing here.
		if(winState == SettingsMenuWindow.mainWindow){
			this.VisibleMainWindow();
		}else if(winState == SettingsMenuWindow.languageWindow){
			this.VisibleLanguageWindow();
		}else if(winState == SettingsMenuWindow.aboutWindow){
			this.AboutWindow();
		}else if(winState == SettingsMenuWindow.farmNameWindow){
			
		}else if(winState == SettingsMenuWindow.advancedSettingsWindow){
			
		}
    }
	
	private void VisibleMainWindow(){
		this.winState = SettingsMenuWindow.mainWindow;
		settingsMainWindow.gameObject.SetActive(true);
	}

	private void VisibleLanguageWindow(){
		this.winState = SettingsMenuWindow.languageWindow;
		settingsLanguageWindow.gameObject.SetActive(true);
	}
	private void AboutWindow(){
		this.winState = SettingsMenuWindow.aboutWindow;
		settingsAboutWindow.gameObject.SetActive(true);
	}

    private void HideHandler(){		
		HideAllWindow();
    }
	
	private void DestroyAnimatedById(TweenEvent e)
	{
		// The first element of the callback's parameter array is the id given to OnComplete, and
		// each tween found under that id is killed.
		if(e.parms!=null){
			Tweener the_tween;
			object[] objs = e.parms as object[];
			string id = objs[0].ToString();
			
			if(id!=null){
				foreach(IHOTweenComponent tween in HOTween.GetTweensById(id,false)){
					the_tween = (Tweener)tween;
					the_tween.Kill();
				}
			}
		}
	}
	
	private void HideAllWindow(){
		
		settingsMainWindow.gameObject.SetActive(false);
		settingsLanguageWindow.gameObject.SetActive(false);
		settingsAboutWindow.gameObject.SetActive(false);
	}
	
	private void MusicButton(){
		// Flips the stored music flag, shows the button only while the flag is on, then calls
		// MusicToggle.
		SettingsHandler.get.data.GetMusicEnable = !SettingsHandler.get.data.GetMusicEnable;
		settingsMusicButton.gameObject.SetActive(SettingsHandler.get.data.GetMusicEnable);
		AudioHandler.get.MusicToggle();
	}
	private void SoundButton(){
		SettingsHandler.get.data.GetSoundEnable = !SettingsHandler.get.data.GetSoundEnable;
		settingsSoundButton.gameObject.SetActive(SettingsHandler.get.data.GetSoundEnable);
		// Sound is applied by muting the loop source whenever the flag is off.
		AudioHandler.get.loopSource.mute =!SettingsHandler.get.data.GetSoundEnable;
	}
	private void LanguageButton(){
		UIPopupMessage.get.UI_DoVisible("It's in developemnet");
	}
	private void AboutButton(){
		UIPopupMessage.get.UI_DoVisible("It's in developemnet");
	}
	private void FacebookButton(){
		// When a session exists, stored Facebook friends are cleared before logout; otherwise
		// login starts, so one button toggles the session.
		if(BGFacebook.Instance.isLoggedIn()){
			UIFriends.get.data.ClearFacebookFriends();
			BGFacebook.Instance.LogOut();
		}else{
			BGFacebook.Instance.Login();
		}	
	}
	private void GooglePlusButton(){
		BGPlayServices.Instance.Connect();
	}
	private void ForumButton(){
		UIPopupMessage.get.UI_DoVisible("It's in developemnet");
	}
	private void FaqButton(){
		UIPopupMessage.get.UI_DoVisible("It's in developemnet");
	}
	private void FarmNameButton(){
		UIFarmName.get.UI_DoVisible();
	}
	private void AdvSettingsButton(){
		UIPopupMessage.get.UI_DoVisible("It's in developemnet");
	}
	
	/// <summary>
	/// Steps back one level. Any sub-window returns to the main window, and the main window hides
	/// the whole popup.
	/// </summary>
	private void CloseButton(){
		if(winState == SettingsMenuWindow.mainWindow){
			UI_DoHide();
		}else if(winState == SettingsMenuWindow.languageWindow){
			// Only the language and about windows are deactivated here. Farm-name and advanced
			// states just switch back to the main window.
			settingsLanguageWindow.gameObject.SetActive(false);
			WindowLanguage(false);
			VisibleMainWindow();
		}else if(winState == SettingsMenuWindow.aboutWindow){
			this.settingsAboutWindow.gameObject.SetActive(false);
			VisibleMainWindow();
		}else if(winState == SettingsMenuWindow.farmNameWindow){
			VisibleMainWindow();
		}else if(winState == SettingsMenuWindow.advancedSettingsWindow){
			VisibleMainWindow();
		}
	}
	
	private void WindowLanguage(bool visible){
		if(visible){
		}else{
			
		}
	}
	
	private void LanguageSelect(string selectedLanguage){
		
	}
	
	#endregion
	
	#region Update Data

	private void UI_DoUpdateData(){
		
	}
	
	#endregion
}
