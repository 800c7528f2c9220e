/*
 * Confirmation step before switching to the cloud farm: the player must type CONFIRM. Showing adds
 * the dark background, pops the panel in and starts TrackInput, which runs every frame while
 * visible, uppercasing the text and treating a newline as the end of input. UI_Button_Send
 * compares the text and on a match calls UIChooseFarm.ChooseCloudFarmConfirmed and hides. Hiding
 * removes the background, snaps the panel to zero scale and stops the coroutine.
 */
using UnityEngine;
using System.Collections;

public class UIConfirmFarm : MonoBehaviour, IUIProvider {

    // Public.
    public GameObject panel;
    public UIInput inputLabel;

    public static UIConfirmFarm get {
        get {
            return Singleton<UIConfirmFarm>.Instance;
        }
    }

    public void UI_DoInit() {
    }

    public void UI_DoVisible() {
        if(!visible) {

            // darkground
            UI_DarkBackground(true);

            // visible animation
            UI_DoVisible_Animation();

            // update position
            UI_SetPosition();

            // visible
            visible = true;

            // callback
            UIHanlder.get.UI_DoVisibled(this);

            // Started by name so UI_DoHide can stop it with StopCoroutine("TrackInput"), which
            // only works for coroutines started by string.
            StartCoroutine("TrackInput");
        }
    }

    public IEnumerator TrackInput()
    {
        // Runs once per frame and ends by itself when visible turns false.
        while(visible)
        {
            // Pressing Enter adds a newline; removing it and dropping focus makes Enter end the
            // typing instead of adding a line.
            if (inputLabel !=null && inputLabel.value.Contains(System.Environment.NewLine)) {
                inputLabel.value = inputLabel.value.Replace(System.Environment.NewLine, string.Empty);
                inputLabel.RemoveFocus();
            }
            
            // Uppercasing every frame shows the text as capitals while typing, matching the
            // CONFIRM check.
            inputLabel.value = inputLabel.value.ToUpper();

            yield return null;
        }
    }

    public void UI_Button_Send()
    {
        // Uppercased again here, so "confirm" typed in any case passes; anything else leaves the
        // dialog open.
        if (inputLabel.value.ToUpper() == "CONFIRM")
        {
            UIChooseFarm.get.ChooseCloudFarmConfirmed();
            UI_DoHide();
        }
    }

    public void UI_DoHide() {
        if(visible) {

            // darkground
            UI_DarkBackground(false);

            // visible animation
            UI_DoHide_Animation();
            
            // not visible
            visible = false;
            
            // callback
            UIHanlder.get.UI_Hided(this);

            StopCoroutine("TrackInput");
        }
    }

    public void UI_DoUpdate() {
    }

    public bool inited {
        get;
        set;
    }

    public bool visible {
        get;
        set;
    }

    public bool resizable {
        get;
        set;
    }

    /// <summary>
    /// Explicit interface member that maps the interface's name to the object's name through base.
    /// </summary>
    string IUIProvider.name {
        get {
            return base.name;
        }
        set {
            base.name = value;
        }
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
            _uiPanel.sortingOrder = 0;
            _darkBgSprite.autoResizeBoxCollider = true;
            
            // stretch
            UIStretch _uiStretchBg = _uiDarkBackgroundObject.AddComponent<UIStretch>();
            _uiStretchBg.style = UIStretch.Style.Both;
            
            // add boxcollider (for touch)
            BoxCollider _boxCollider = _uiDarkBackgroundObject.AddComponent<BoxCollider>();
            _boxCollider.size = new Vector3(ResolutionManager.WidthForUI, ResolutionManager.HeightForUI, 3f);
            
        } else {
            GameObject _destroyUiDarkBackgroundObject = _parentTr.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
            if(_destroyUiDarkBackgroundObject != null) {
                Destroy(_destroyUiDarkBackgroundObject);
            }
        }
    }

    // update position
    public void UI_SetPosition() {
    }
    
    // animatation
    void UI_DoVisible_Animation() {
        string _animateId = Random.Range(0, 10000).ToString();
        panel.SetActive(true);
        
        // Overshoots to 1.15 and settles at full size 1, 1, 1.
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

    /// <summary>
    /// Quits the application.
    /// </summary>
    public void Close_Game()
    {
        Application.Quit();
    }
}
