/*
 * Shows a choice between the farm on this device and a farm already stored on the server for the
 * same Facebook or Google account. Network_LoadUser_Complete fills both columns of labels, one
 * from the response and one from the local level handler, then shows the panel. If the response
 * has no names, it re-sends the platform ID with that platform's login callback instead. Choosing
 * the current farm signs out of the platform and shows a popup. Choosing the cloud farm opens
 * UIConfirmFarm, whose confirmation calls ChooseCloudFarmConfirmed to store cloudLogin and
 * cloudPass, skip the tutorial to cloudLevel and reload the scene. isFacebook decides which
 * platform every branch acts on.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

public class UIChooseFarm : MonoBehaviour, IUIProvider {

    // Public.
    public UILabel currentFarmLevel;
    public UILabel cloudFarmLevel;

    public UILabel currentFarmName;
    public UILabel cloudFarmName;

    // current farm exp
    public UILabel currentFarmExp;
    // cloud farm exp
    public UILabel cloudFarmExp;

    // info button
    public GameObject infoButton;

    public GameObject infoPanel;

    public GameObject mainPanel;

    // back button
    public GameObject backButton;

    public GameObject panel;

    public bool uiResizableByScreenSize = false;

    // Variables!
    public string cloudLogin;
    public string cloudPass;
    /// <summary>
    /// Level of the cloud farm, taken from count[2] of the load response and passed to the tutorial
    /// skip once the cloud farm is confirmed.
    /// </summary>
    int cloudLevel;

    public bool isFacebook = false;

    /// <summary>
    /// Returns the shared instance that other UIs, such as UIConfirmFarm, use to call back into
    /// this dialog.
    /// </summary>
    public static UIChooseFarm get {
        get {
            return Singleton<UIChooseFarm>.Instance;
        }
    }

    // INTERFACE

    public bool inited {
        get;
        set;
    }

    public bool visible {
        get;
        set;
    }

    public bool resizable {
        get {
            return uiResizableByScreenSize;
        }
        set{
            uiResizableByScreenSize = value;
        }
    }

    public string name {
        get {
            return this.transform.name;
        } set {
            this.transform.name = value;
        }
    }

    // METHODS

    public void UI_DoInit() {
        if(!inited) {
            inited = true;
        }
    }

    /// <summary>
    /// Order matters: the panel animates and gets its dark background, other UIs are closed, the
    /// flag is set, UIHanlder is told, and the view is reset to the main page. The visible guard
    /// keeps a second call from stacking another dark background.
    /// </summary>
    public void UI_DoVisible() {
        if(!visible) {

            // visible animation
            VisibleAnimation();

            // darkground
            UI_DarkBackground(true);

            // close others
            UIHanlder.get.UI_Close_BesidesThis(this);

            // visible
            visible = true;

            // callback visible
            UIHanlder.get.UI_DoVisibled(this);

            UI_Main();
        }
    }

    /// <summary>
    /// Hides at once by zeroing the scale and deactivating the panel, with no tween, then removes
    /// the dark background that UI_DoVisible created.
    /// </summary>
    public void UI_DoHide() {
        if(visible) {

            // hide panel
            panel.transform.localScale = Vector3.zero;
            panel.gameObject.SetActive(false);

            // Always hide on close.
            UI_DarkBackground(false);

            // not visible
            visible = false;

            // callback
            UIHanlder.get.UI_Hided(this);
        }
    }

    public void UI_DoUpdate() {
    }

    public void UI_DoResizeByScreenSize() {
    }

    // Custom
    public void Network_LoadUser_Complete(object networkResponseData) {
        // The response is read by position: count[2] is the level, count[3] the experience and
        // name[0] the farm name. For example, level 5 with 120 experience shows "120 / " followed
        // by ExperienceLevelTable[5].
        BGLoadingData.BGLoadingDataResponse response = networkResponseData as BGLoadingData.BGLoadingDataResponse;
        if (response.data.name.Count > 0)
        {
            cloudFarmLevel.text = response.data.count[2].ToString();
            cloudFarmExp.text = response.data.count[3].ToString() + " / " + LevelHandler.get.ExperienceLevelTable[response.data.count[2]];
            cloudFarmName.text = response.data.name[0];

            cloudLevel = response.data.count[2];

            currentFarmExp.text = LevelHandler.get.Experience.ToString() + " / " + LevelHandler.get.ExperienceLevelTable[LevelHandler.get.Level];
            currentFarmLevel.text = LevelHandler.get.Level.ToString();
            currentFarmName.text = UIFarmName.get.uiFarmName;

            UI_DoVisible();
        }
        else
        {
            // No farm names means the account has no cloud farm, so the platform ID is sent again
            // with the normal login completion callback and the dialog is never shown.
            if (isFacebook)
                BGClientHandler.get.SetFacebookID(BGFacebook.Instance.userFacebookID, new System.Action<object>(BGFacebook.Instance.FacebookLoginComplete));
            else
                BGClientHandler.get.SetGoogleID(SA_Singleton<GooglePlayManager>.Instance.player.playerId, new System.Action<object>(BGPlayServices.Instance.GoogleLoginComplete));
        }
    }

    public void ChooseCurrentFarm()
    {
        // Keeping the local farm means the platform login cannot stay attached, so the session is
        // ended and the popup explains why.
        UI_DoHide();

        if(isFacebook)
        {
            BGFacebook.Instance.LogOut();

            UIPopupMessage.get.UI_DoVisible("Facebook profile has been already linked to another farm!!!");
        }
        else
        {
            BGPlayServices.Instance.Disconnect();

            UIPopupMessage.get.UI_DoVisible("Google profile has been already linked to another farm!!!");
        }
    }

    public void ChooseCloudFarm()
    {
        UIConfirmFarm.get.UI_DoVisible();
    }

    /// <summary>
    /// Before switching, signs out of the other platform (Google Play when isFacebook is set,
    /// Facebook otherwise). It then writes the cloud credentials and reloads the running scene so
    /// the game starts again with them.
    /// </summary>
    public void ChooseCloudFarmConfirmed()
    {
        if (isFacebook)
        {
            if (BGPlayServices.Instance.IsConnected())
                BGPlayServices.Instance.Disconnect();
        }
        else if (!isFacebook)
        {
            if (BGFacebook.Instance.isLoggedIn())
                BGFacebook.Instance.LogOut();
        }

        PlayerPrefs.SetString("BGLogin", cloudLogin);
        PlayerPrefs.SetString("BGPass", cloudPass);
        // Flushes the preferences to disk before the scene reload below reads them.
        PlayerPrefs.Save();

        TutorialHandler.get.SkipTutorialToLevel(cloudLevel);

        Application.LoadLevel(Application.loadedLevel);
    }

    // ANIMATION
    void VisibleAnimation() {
        panel.SetActive(true);
        // A random id from 0 to 9999 tags the tween so the completion callback can find and kill
        // it by that id.
        string _animateId = Random.Range(0, 10000).ToString();

        // The curved path overshoots to 1.15 and then settles at 0.9 on x and y with z at 1.
        Vector3[] _scalePath = new Vector3[2] {
            new Vector3(1.15f, 1.15f, 1.15f),
            new Vector3(0.9f, 0.9f, 1f)
        };
        
        HOTween.To(panel.transform, 0.45f, new TweenParms().Prop("localScale", new PlugVector3Path(_scalePath, PathType.Curved)).Id(_animateId).Ease(EaseType.EaseInOutCubic).OnComplete(DestroyAnimatedById, _animateId));
    }

    void HideAnimation() {
        string _animateId = Random.Range(0, 10000).ToString();

        HOTween.To(panel.transform, 0.25f, new TweenParms().Prop("localScale", new Vector3(0f, 0f, 0f)).Id(_animateId).OnComplete(DestroyAnimatedById, _animateId));
    }

    /// <summary>
    /// With true, builds a sibling of the panel under its parent: a UIPanel one depth below the
    /// dialog, holding a full-stretch dark sprite and a box collider that catches touches behind
    /// the dialog. With false, finds that object by name under the same parent and destroys it.
    /// </summary>
    void UI_DarkBackground(bool doVisible) {
        Transform _parentTr = panel.transform.parent;

        if(doVisible) {
            
            // bg panel
            GameObject _uiDarkBackgroundPanelObject = GOM.CreateObjectLocal(_parentTr.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundPanelName);
            _uiDarkBackgroundPanelObject.layer = _parentTr.gameObject.layer;
            
            // add panel
            UIPanel _uiPanel = _uiDarkBackgroundPanelObject.AddComponent<UIPanel>();
            _uiPanel.depth = panel.GetComponent<UIPanel>().depth - 1;
            
            // bg spriet object
            GameObject _uiDarkBackgroundObject = GOM.CreateObjectLocal(_uiDarkBackgroundPanelObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundName);
            
            // add sprite
            UI2DSprite _darkBgSprite = _uiDarkBackgroundObject.AddComponent<UI2DSprite>();
            _darkBgSprite.gameObject.layer = _uiPanel.gameObject.layer;
            _darkBgSprite.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
            _darkBgSprite.color = UIHanlder.get.uiDarkBackgroundColor;
            
            // stretch
            UIStretch _uiStretchBg = _uiDarkBackgroundObject.AddComponent<UIStretch>();
            _uiStretchBg.style = UIStretch.Style.Both;
            
            // add boxcollider (for touch)
            BoxCollider _boxCollider = _uiDarkBackgroundObject.AddComponent<BoxCollider>();
            _boxCollider.size = new Vector3(ResolutionManager.WidthForBoxCollider, ResolutionManager.HeightForBoxCollider, 3f);
            
        } else {
            GameObject _destroyUiDarkBackgroundObject = _parentTr.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
            if(_destroyUiDarkBackgroundObject != null) {
                Destroy(_destroyUiDarkBackgroundObject);
            }
        }
    }

    // destroy tween by id!
    void DestroyAnimatedById(TweenEvent e) {
        // The id arrives as the first element of the OnComplete parameters. Every tween registered
        // under it is killed.
        if(e.parms != null) {
            string _id = ((object[])e.parms)[0].ToString();
            if(_id != null) {
                foreach(Tweener _tweener in HOTween.GetTweensById(_id, false)) {
                    _tweener.Kill();
                }
            }
        }
    }

    // info button
    public void UI_Info()
    {
        backButton.SetActive(true);
        infoPanel.SetActive(true);

        mainPanel.SetActive(false);
        infoButton.SetActive(false);
    }

    public void UI_Main()
    {
        backButton.SetActive(false);
        infoPanel.SetActive(false);

        mainPanel.SetActive(true);
        infoButton.SetActive(true);
    }
}
