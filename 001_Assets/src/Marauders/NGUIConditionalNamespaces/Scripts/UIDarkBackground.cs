/*
 * Fades a full-screen dark sprite in and out behind other UI panels. HOTween tweens the sprite's
 * color, and the box collider is switched on only while the overlay is shown. UIHanlder is told
 * when the overlay is hidden, and when it is shown through UI_DoVisible_ByDepth but not through
 * UI_DoVisible.
 */
using UnityEngine;
using Holoville.HOTween;


public class UIDarkBackground : MonoBehaviour, IUIProvider
{
    public GameObject panel;
    public bool uiResizableByScreenSize;

    public UIPanel depthPanel;
    /// <summary>
    /// Depth that UI_DoHide gives depthPanel is a fixed 12; this field is not read in this class.
    /// </summary>
    public int depthDarkUI;

    /// <summary>
    /// On the 0–255 scale; VisibleAnimation divides by 255, so the default 85 gives an alpha of
    /// about 0.33.
    /// </summary>
    public float alphaDark = 85;
    public Vector2 offset = new Vector2(10, 10);

    public UI2DSprite darkBackground;
    public BoxCollider boxCollider;
    public float speed = .35f;

    public static UIDarkBackground get
    {
        get
        {
            return Singleton<UIDarkBackground>.Instance;
        }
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
        get
        {
            return uiResizableByScreenSize;
        }
        set
        {
            uiResizableByScreenSize = value;
        }
    }

    public new string name
    {
        get
        {
            return transform.name;
        }
        set
        {
            transform.name = value;
        }
    }

    #region HOTween Integration
    public void UI_DoInit()
    {
        if (inited == false)
        {
            inited = true;
        }
    }

    public void UI_DoVisible()
    {
        if (!visible)
        {
            VisibleAnimation();
            visible = true;
        }
    }

    public void UI_DoHide()
    {
        if (visible)
        {
            // The panel is put back at depth 12 before the fade-out starts, so the next
            // UI_DoVisible_ByDepth call sets its own depth again.
            depthPanel.depth = 12;
            HideAnimation();
            visible = false;

            UIHanlder.get.UI_Hided(this);
        }
    }

    public void UI_DoUpdate()
    {

    }

    public void UI_DoResizeByScreenSize()
    {
    }

    /// <summary>
    /// Places the overlay at the caller's panel depth before fading in, so it can sit just below
    /// whichever panel asked for it.
    /// </summary>
    public void UI_DoVisible_ByDepth(int panelDepth)
    {
        if (!visible)
        {
            depthPanel.depth = panelDepth;
            VisibleAnimation();
            visible = true;

            UIHanlder.get.UI_DoVisibled(this);
        }
    }

    #region VisibleAnimation

    public void VisibleAnimation()
    {
        boxCollider.enabled = true;
        // Random id from 0 to 9999 that tags the tween and is also passed to
        // GOM.DestroyAnimatedById when the tween completes.
        string _id = UnityEngine.Random.Range(0, 10000).ToString();
        Color _color = new Color(1, 1, 1, alphaDark / 255);

        HOTween.To(darkBackground, speed, new TweenParms().Prop("color", _color).Id(_id).OnComplete(GOM.DestroyAnimatedById, _id));
    }
    #endregion

    #region HideAnimation

    public void HideAnimation()
    {
        boxCollider.enabled = false;
        string _id = UnityEngine.Random.Range(0, 10000).ToString();
        Color _color = new Color(0, 0, 0, 0);

        HOTween.To(darkBackground, speed, new TweenParms().Prop("color", _color).Id(_id).OnComplete(GOM.DestroyAnimatedById, _id));
    }
    #endregion
    #endregion
}
