/*
 * Runs the loading screen: a status text, animated dots, a fill bar that advances in equal parts,
 * and a localized hint. UI_ProgressBar_Init sets how many parts the bar has. Each
 * UI_ProgressBar_Add fills one part and requests a new hint. A looping text tween animates the
 * dots while the screen is visible and is killed by ID when the screen hides.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class UILoadingScreen : MonoBehaviour, IUIProvider {

    public static UILoadingScreen get
    {
        get { return Singleton<UILoadingScreen>.Instance; }
    }
    public bool inited { get; set; }
    public bool visible { get; set; }
    public bool resizable
    {
        get { return uiResizableByScreenSize; }
        set { uiResizableByScreenSize = value; }
    }
    public string name
    {
        get { return transform.name; }
        set { transform.name = value; }
    }

    public string loadingBarTextConnection = "Connection";
    public string loadingBarDots = "...";
    
    public GameObject panel;

    public bool uiResizableByScreenSize;
    public UILabel loadScreenVersionLabel;
    public UI2DSprite loadScreenBar;
    public UI2DSprite loadScreenBackground;
    public UILabel loadScreenLabelText;
    public UILabel loadScreenLabelDots;
    public string loadingBarAnimationID;
    public float barAmountParts;
    public float barAmountMax;
    public UILabel loadScreenHint;

    public void UI_DoInit()
    {
        if (!inited)
        {
            inited = true;
        }
    }

    public void UI_DoVisible()
    {
        if (!visible)
        {
            UI_DoInit();
            UI_DoResizeByScreenSize();
            panel.SetActive(true);
            loadScreenVersionLabel.text = "";
            loadScreenLabelText.text = loadingBarTextConnection;
            loadScreenLabelDots.text = "";
            loadingBarAnimationID = GOM.RandomString();
            // Tweens the dots label's text toward "..." over 1 s and repeats back and forth
            // forever. The stored ID lets UI_DoHide kill it.
            HOTween.To(loadScreenLabelDots, 1f, new TweenParms()
                .Prop("text", "...")
                .Ease(Holoville.HOTween.EaseType.Linear)
                .Loops(-1, LoopType.Yoyo)
                .Id(loadingBarAnimationID)
                );
            visible = true;
            UIHanlder.get.UI_DoVisibled(this);
        }
    }

    public void UI_DoHide()
    {
        if (visible)
        {
            panel.SetActive(false);
            GOM.HTIDKill(loadingBarAnimationID);
            visible = false;
            UIHanlder.get.UI_Hided(this);
        }
    }

    public void UI_DoUpdate()
    {

    }

    /// <summary>
    /// Does nothing unless the resizable flag is set; otherwise it only makes sure the screen is
    /// initialized.
    /// </summary>
    public void UI_DoResizeByScreenSize()
    {
        if (!uiResizableByScreenSize)
            return;

        UI_DoInit();
        uiResizableByScreenSize = true;
    }

    public void UI_ProgressBar_Text(string progressBarText)
    {
        loadScreenLabelText.text = progressBarText;
    }

    /// <summary>
    /// Must be called with a positive count before UI_ProgressBar_Add, which divides by it.
    /// </summary>
    public void UI_ProgressBar_Init(float _barAmountParts)
    {
        barAmountParts = _barAmountParts;
    }

    public void UI_ProgressBar_Add()
    {
        UI_Hint_DoVisible();
        // Each call adds barAmountMax / barAmountParts to the fill. For example, a max of 1 with 4
        // parts adds 0.25, so four calls fill the bar.
        float percentStep = barAmountMax / barAmountParts;
        loadScreenBar.fillAmount += percentStep;
    }

    public void UI_Hint_DoVisible()
    {
        // The hint arrives through a callback, possibly after the screen has closed.
        HintHandler.get.data.GetHintAndReturnMethodStart(UI_Hint_SetMessage);
    }

    public void UI_Hint_SetMessage(string uiMessage)
    {
        // Hints that arrive after the screen hides are ignored. The message is a language key
        // translated before display.
        if (visible)
        {
            uiMessage = LanguageHandler.get.data.GetText(uiMessage);
            loadScreenHint.text = uiMessage;
        }
    }
}
