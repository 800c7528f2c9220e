/*
 * Exit-game dialog that appears when Escape is held and quits the application on confirmation.
 * Showing it builds a dark full-screen backdrop one depth below the panel and scales the panel in
 * with a curved tween. Hiding it destroys the backdrop by name and sets the panel's scale to zero
 * before deactivating it. UIHanlder is notified on each show and hide.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class UIExitGameHandler : MonoBehaviour, IUIProvider
{
    public GameObject panel;

    public static UIExitGameHandler get
    {
        get
        {
            return Singleton<UIExitGameHandler>.Instance;
        }
    }

    #region Init
    public void UI_DoInit()
    {
    }
    #endregion

    #region Visible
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


    #endregion

    #region Hide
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
    #endregion

    #region Update
    public void UI_DoUpdate()
    {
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

    public bool resizable
    {
        get;
        set;
    }
    #endregion

    #region DarkBackground
    private void UI_DarkBackground(bool doVisible)
    {
        // The backdrop is created as a sibling of the panel, under the same parent, so it can be
        // found and removed by name later.
        Transform _parent = panel.transform.parent;

        if (doVisible)
        {
            GameObject _bcg = GOM.CreateObjectLocal(_parent.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundPanelName);
            _bcg.layer = _parent.gameObject.layer;
            UIPanel _uiPanel = _bcg.AddComponent<UIPanel>();
            // One depth below the dialog's own UIPanel, so the backdrop draws behind the dialog
            // but above lower panels.
            _uiPanel.depth = panel.GetComponent<UIPanel>().depth - 1;

            GameObject _item = GOM.CreateObjectLocal(_bcg, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundName);

            UI2DSprite _sprite = _item.AddComponent<UI2DSprite>();
            _sprite.gameObject.layer = _uiPanel.gameObject.layer;

            _sprite.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
            _sprite.color = (Color)UIHanlder.get.uiDarkBackgroundColor;
            // Sized to the ResolutionManager UI dimensions, and UIStretch below keeps it covering
            // the screen; the collider of the same size catches touches outside the dialog.
            _sprite.width = ResolutionManager.WidthForUI;
            _sprite.height = ResolutionManager.HeightForUI;

            _uiPanel.sortingOrder = 0;
            _sprite.autoResizeBoxCollider = true;

            UIStretch _stretch = _item.AddComponent<UIStretch>();
            _stretch.style = UIStretch.Style.Both;

            BoxCollider _boxCollider = _item.AddComponent<BoxCollider>();
            _boxCollider.size = new Vector3(ResolutionManager.WidthForUI, ResolutionManager.HeightForUI, 3);
        }
        else
        {
            // The hide path finds the backdrop by the same panel name that the show path gave it.
            GameObject _hide = _parent.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
            if (_hide != null)
            {
                Destroy(_hide);
            }
        }
    }
    #endregion

    #region UI_SetPosition
    public void UI_SetPosition()
    {
    }
    #endregion

    #region Visible Animation
    private void UI_DoVisible_Animation()
    {
        string _id = Random.Range(0, 10000).ToString();
        panel.SetActive(true);

        // Scale goes from 1.15 to 1 along a curved path over 0.45 s, giving a slight
        // overshoot-and-settle effect.
        Vector3[] path = {new Vector3(1.15f, 1.15f, 1.15f),new Vector3(1, 1, 1)};

        HOTween.To(panel.transform, .45f,
            new TweenParms()
            .Prop("localScale", new PlugVector3Path(path, PathType.Curved))
            .Id(_id)
            .Ease(EaseType.EaseInOutCubic)
            .OnComplete(GOM.DestroyAnimatedById, _id));
    }
    #endregion

    #region Hide Animation
    private void UI_DoHide_Animation()
    {
        // Scale is set to zero before deactivating, so the panel is at zero scale when it is next
        // activated, and the show tween starts from there.
        panel.transform.localScale = Vector3.zero;
        panel.gameObject.SetActive(false);
    }
    #endregion
    public void Close_Game()
    {
        // Notifications are activated before Application.Quit, so this step runs before the
        // process ends.
        BGNotificationPooler.get.ActivateNotifications();
        Application.Quit();
    }

    // IUIProvider explicit implementation
    string IUIProvider.name
    {
        // The interface's name maps straight to the GameObject name through base.name.
        get { return base.name; }
        set { base.name = value; }
    }
    private void Update()
    {
        // GetKey is true on every frame the key is held, but the visible guard in UI_DoVisible
        // means only the first frame shows the dialog.
        if (Input.GetKey(KeyCode.Escape))
        {
            UI_DoVisible();
        }
    }
}
