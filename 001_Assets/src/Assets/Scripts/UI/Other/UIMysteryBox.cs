/*
 * Shows a modal yes/no popup behind a click-blocking dark overlay and reports the choice through a
 * stored callback. UI_DoVisibleByValue stores the callback and opens the popup. DoYes or DoNo
 * invokes the callback with true or false and then closes the popup. The overlay is built fresh
 * under the popup's parent on every show and found by name and destroyed on every hide.
 */
using UnityEngine;
using Holoville.HOTween;
using System;

public class UIMysteryBox : MonoBehaviour, IUIProvider {

    public GameObject panel;

    public static UIMysteryBox get
    {
        get { return Singleton<UIMysteryBox>.Instance; }
    }
    /// <summary>
    /// Must be set, normally through UI_DoVisibleByValue, before DoYes or DoNo runs, because both
    /// invoke it directly.
    /// </summary>
    public Action<bool> returnMethod;

    public void UI_DoInit()
    {

    }

    public void UI_DoVisible()
    {
        if (!visible)
        {
            UI_DarkBackground(true);
            UI_DoVisible_Animation();
            UI_SetPosition();
            visible = true;

            UIHanlder.get.UI_DoVisibled(this);
        }
    }
    public void UI_DoVisibleByValue(Action<bool> _returnMethod)
    {
        this.returnMethod = _returnMethod;
        UI_DoVisible();
    }

    public void UI_DoHide()
    {
        if (visible)
        {
            UI_DarkBackground(false);
            UI_DoHide_Animation();
            visible = false;
            UIHanlder.get.UI_Hided(this);
        }
    }

    #region Do

    /// <summary>
    /// The callback runs before the popup hides, so it still sees the popup as visible.
    /// </summary>
    public void DoYes()
    {
        returnMethod(true);
        UI_DoHide();
    }

    public void DoNo()
    {
        returnMethod(false);
        UI_DoHide();
    }

    #endregion

    public void UI_DoUpdate()
    {
    }

    #region IUIProvider implementation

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
    public bool resizable
    {
        get;
        set;
    }
    /// <summary>
    /// Implemented explicitly so the interface name maps to the Unity object's name.
    /// </summary>
    string IUIProvider.name
    {
        get { return base.name; }
        set { base.name = value; }
    }

    #endregion

    #region Drawing

    /// <summary>
    /// On show, builds a panel one depth below the popup with a full-screen sprite. A box collider
    /// sized to the UI resolution, 3 units deep, absorbs clicks behind the popup. On hide, locates
    /// that panel by its configured name under the same parent and destroys it.
    /// </summary>
    private void UI_DarkBackground(bool doVisible)
    {
        Transform fatherTransform = panel.transform.parent;

        if (doVisible)
        {
            GameObject darkBackgroundPanelObject = GOM.CreateObjectLocal(fatherTransform.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundPanelName);
            darkBackgroundPanelObject.layer = fatherTransform.gameObject.layer;
            UIPanel darkBackgroundPanel = darkBackgroundPanelObject.AddComponent<UIPanel>();
            darkBackgroundPanel.depth = panel.GetComponent<UIPanel>().depth - 1;

            GameObject darkBackgroundObject = GOM.CreateObjectLocal(darkBackgroundPanelObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundName);
            UI2DSprite darkBackground = darkBackgroundObject.AddComponent<UI2DSprite>();
            darkBackground.gameObject.layer = darkBackgroundPanel.gameObject.layer;
            darkBackground.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
            darkBackground.color = UIHanlder.get.uiDarkBackgroundColor;
            darkBackground.width = ResolutionManager.WidthForUI;
            darkBackground.height = ResolutionManager.HeightForUI;
            darkBackgroundPanel.sortingOrder = 0;

            darkBackground.autoResizeBoxCollider = true;
            UIStretch stretch = darkBackgroundObject.AddComponent<UIStretch>();
            stretch.style = UIStretch.Style.Both;
            BoxCollider bc = darkBackgroundObject.AddComponent<BoxCollider>();
            bc.size = new Vector3(ResolutionManager.WidthForUI, ResolutionManager.HeightForUI, 3);
        }
        else
        {
            GameObject darkBackgroundPanelObject = fatherTransform.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
            if (darkBackgroundPanelObject != null)
                Destroy(darkBackgroundPanelObject);
        }
    }

    public void UI_SetPosition()
    {
    }

    private void UI_DoVisible_Animation()
    {
        // The random ID, from 0 to 9999, names this tween and is handed to GOM.DestroyAnimatedById
        // when the tween completes.
        String _tweenID = UnityEngine.Random.Range(0, 10000).ToString();
        panel.SetActive(true);
        // The popup enters at 115% scale and settles to 100% over 0.45 s with cubic easing.
        Vector3[] path = new Vector3[2] { new Vector3(1.15f, 1.15f, 1.15f), new Vector3(1f, 1f, 1f) };
        Holoville.HOTween.HOTween.To(panel.transform, 0.45f, new Holoville.HOTween.TweenParms()
                .Prop("localScale", new Holoville.HOTween.Plugins.PlugVector3Path(path, Holoville.HOTween.PathType.Linear))
                .Id(_tweenID)
                .Ease(Holoville.HOTween.EaseType.EaseInOutCubic)
                .OnComplete(GOM.DestroyAnimatedById, _tweenID)
                );
    }

    private void UI_DoHide_Animation()
    {
        // Hiding is instant: the scale collapses to zero and the object is deactivated, with no
        // tween.
        panel.transform.localScale = Vector3.zero;
        panel.gameObject.SetActive(false);
    }

    #endregion
}
