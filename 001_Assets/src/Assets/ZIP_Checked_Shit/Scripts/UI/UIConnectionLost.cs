/*
 * Modal shown when the connection is lost; any hide restarts the current scene. Showing sets the
 * flag first, pops the panel in, adds a dark background with sorting order 8999 and an oversized
 * collider, and notifies UIHanlder. UI_DoHide calls UI_Button_Check before its visible check, so
 * every call reloads the scene, then removes the background and snaps the panel away.
 */
using UnityEngine;

public class UIConnectionLost : MonoBehaviour, IUIProvider {
    
    // Public.
    public GameObject panel;
    public bool uiResizableByScreenSize = false;

    public static UIConnectionLost get {
        get {
            return Singleton<UIConnectionLost>.Instance;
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
    /// The flag is set before the animation here, while the other dialogs set it afterwards. The
    /// guard still keeps repeated calls from adding more dark backgrounds.
    /// </summary>
    public void UI_DoVisible() {
        if(!visible) {
            visible = true;
            
            // visible animation
            UI_DoVisible_Animation();
            
            // darkground
            UI_DarkBackground(true);

            // update position
            UI_SetPosition();
            
            UIHanlder.get.UI_DoVisibled(this);
        }
    }

    public void UI_DoHide() {
        // Runs before the visible check, so the scene reload is requested even when the panel is
        // already hidden.
        UI_Button_Check();
        if(visible) {
            
            // darkground
            UI_DarkBackground(false);

            // visible animation
            UI_DoHide_Animation();
            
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

    /// <summary>
    /// Forwards to UI_DoVisible with no type handling of its own.
    /// </summary>
    public void DoVisible_ByType() {
        UI_DoVisible ();
    }

    // update position
    public void UI_SetPosition() {
    }
    
    // animatation
    void UI_DoVisible_Animation() {
        string _animateId = UnityEngine.Random.Range(0, 10000).ToString();
        panel.SetActive(true);
        
        Vector3[] _scalePath = new Vector3[2] {
            new Vector3(1.15f, 1.15f, 1.15f),
            new Vector3(1f, 1f, 1f)
        };

        Holoville.HOTween.HOTween.To(panel.transform, 0.45f, 
                                     new Holoville.HOTween.TweenParms().Prop("localScale", new Holoville.HOTween.Plugins.PlugVector3Path(_scalePath, Holoville.HOTween.PathType.Curved)).Id(_animateId).Ease(Holoville.HOTween.EaseType.EaseInOutCubic).OnComplete(GOM.DestroyAnimatedById, _animateId));
    }
    
    void UI_DoHide_Animation() {
        
        panel.transform.localScale = Vector3.zero;
        panel.gameObject.SetActive(false);
    }
    
    // DARK BACKGROUND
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
            _darkBgSprite.width = ResolutionManager.WidthForUI;
            _darkBgSprite.height = ResolutionManager.HeightForUI;
            // The high sorting order puts this background and dialog above panels with lower
            // orders.
            _uiPanel.sortingOrder = 8999;
            // Automatic resizing is off so the collider keeps the size set below.
            _darkBgSprite.autoResizeBoxCollider = false;
            
            // stretch
            UIStretch _uiStretchBg = _uiDarkBackgroundObject.AddComponent<UIStretch>();
            _uiStretchBg.style = UIStretch.Style.Both;
            
            // add boxcollider (for touch)
            BoxCollider _boxCollider = _uiDarkBackgroundObject.AddComponent<BoxCollider>();
            // The collider is four times the panel's size, e.g. 1280 by 720 gives 5120 by 2880,
            // with depth 11, so touches around the dialog are caught.
            _boxCollider.size = new Vector3(_uiPanel.width * 4f, _uiPanel.height * 4f, 11f);
            
        } else {
            GameObject _destroyUiDarkBackgroundObject = _parentTr.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
            if(_destroyUiDarkBackgroundObject != null) {
                Destroy(_destroyUiDarkBackgroundObject);
            }
        }
    }

    // CLOSE BUTTON!
    public void UI_Button_Check() {
        Application.LoadLevel(Application.loadedLevel);
    }
}
