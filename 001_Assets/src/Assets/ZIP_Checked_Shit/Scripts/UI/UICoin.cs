/*
 * Gold and ruby counter bar. Its visibility methods only flip the flag and notify UIHanlder
 * without touching the panel. UI_DoResizeByScreenSize scales its four buttons by screen DPI, but
 * only when uiResizableByScreenSize is already true.
 */
using UnityEngine;

public class UICoin : MonoBehaviour, IUIProvider {
    
    // Public.
    public GameObject panel;
    public bool uiResizableByScreenSize = false;
    public UILabel GoldLabel;
    public UILabel RubyLabel;
    
    public GameObject uiGoldAddButtonOpen;
    public GameObject uiRubyAddButtonOpen;
    public GameObject uiGoldIconButtonOpen;
    public GameObject uiRubyIconButtonOpen;

    // Metodi di interfaccia. Non modificare se possibile.

    // interface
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

    // methods
    public void UI_DoInit() {
        if(!inited) {
            inited = true;
        }
    }

    public void UI_DoVisible() {
        if(!visible) {
            visible = true;

            UIHanlder.get.UI_DoVisibled(this);
        }
    }

    public void UI_DoHide() {
        if(visible) {
            visible = false;

            UIHanlder.get.UI_Hided(this);
        }
    }

    public void UI_DoUpdate() {
    }

    /// <summary>
    /// Does nothing unless the flag is set. Each of the four buttons has its current x and y scale
    /// passed through ResolutionManager.DPIByValueFloat and its z set to 1. Because it starts from
    /// the current scale, every further call scales the buttons again.
    /// </summary>
    public void UI_DoResizeByScreenSize() {
        if(uiResizableByScreenSize == false) {
            return;
        }
        
        // init to make sure
        UI_DoInit();

        // uiGoldAddButtonOpen
        Vector3 _currentScale = uiGoldAddButtonOpen.transform.localScale;
        float _newXScale = ResolutionManager.DPIByValueFloat(_currentScale.x);
        float _newYScale = ResolutionManager.DPIByValueFloat(_currentScale.y);
        uiGoldAddButtonOpen.transform.localScale = new Vector3(_newXScale, _newYScale, 1f);

        // uiRubyAddButtonOpen
        _currentScale = uiRubyAddButtonOpen.transform.localScale;
        _newXScale = ResolutionManager.DPIByValueFloat(_currentScale.x);
        _newYScale = ResolutionManager.DPIByValueFloat(_currentScale.y);
        uiRubyAddButtonOpen.transform.localScale = new Vector3(_newXScale, _newYScale, 1f);

        // uiGoldIconButtonOpen
        _currentScale = uiGoldIconButtonOpen.transform.localScale;
        _newXScale = ResolutionManager.DPIByValueFloat(_currentScale.x);
        _newYScale = ResolutionManager.DPIByValueFloat(_currentScale.y);
        uiGoldIconButtonOpen.transform.localScale = new Vector3(_newXScale, _newYScale, 1f);

        // uiRubyIconButtonOpen
        _currentScale = uiRubyIconButtonOpen.transform.localScale;
        _newXScale = ResolutionManager.DPIByValueFloat(_currentScale.x);
        _newYScale = ResolutionManager.DPIByValueFloat(_currentScale.y);
        uiRubyIconButtonOpen.transform.localScale = new Vector3(_newXScale, _newYScale, 1f);
        
        uiResizableByScreenSize = true;
    }
}
