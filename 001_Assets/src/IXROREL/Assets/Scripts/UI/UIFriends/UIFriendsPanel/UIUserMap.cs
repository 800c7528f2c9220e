/*
 * Shows the friend-farm overlay and keeps the friend's id and help flag while it is up.
 * UI_DoVisible_ByFriend stores those values and then runs UI_DoVisible, and UI_DoHide clears them
 * all. The home button can pulse between scale 1 and 1.15 in an endless HOTween tween. The pulse
 * starts only after UI_AnimationBlinkSendButton_Add has armed it, and stopping it resets the scale
 * and disarms it.
 */
using UnityEngine;

// The overlay shown while visiting a friend's farm: the friend's avatar (Facebook picture, or Stein's
// sprite), the "needs help" sign and the button home.
public class UIUserMap : MonoBehaviour, IUIProvider
{
    public GameObject panel;
    public UITexture userFBIcon;
    public UI2DSprite userSteinIcon;
    public GameObject needHelpObject;
    public GameObject ui_home_button;

    public string friendId = string.Empty;
    public bool isFriend;
    public bool needHelp;

    /// <summary>
    /// Non-empty means the pulse is armed: Add sets it and Stop clears it.
    /// </summary>
    private string uiAnimationBlinkTargetID;
    /// <summary>
    /// Id of the running tween; null or empty when no pulse runs.
    /// </summary>
    private string uiAnimationHTID;

    public static UIUserMap get
    {
        get { return Singleton<UIUserMap>.Instance; }
    }

    public bool inited { get; set; }
    public bool visible { get; set; }
    public bool resizable { get; set; }
    public string name { get { return transform.name; } set { transform.name = value; } }

    public void UI_DoInit()
    {
        inited = true;
    }

    public void UI_DoVisible()
    {
        // The panel switches on only on the first call while hidden, but the help sign below is
        // recomputed on every call.
        if (!visible)
        {
            panel.SetActive(true);
            visible = true;
        }
        // The sign shows if the friend flag is set or CheckTreesNeedHelp returns true; for
        // example, needHelp false with the check true still shows it.
        needHelpObject.SetActive(needHelp || BuildingHandler.get.data.CheckTreesNeedHelp());
    }

    // on the farm of friendID (UserHandler.Network_LoadUserMap)
    public void UI_DoVisible_ByFriend(string friendID, bool friendNeedHelp)
    {
        friendId = friendID;
        needHelp = friendNeedHelp;
        UI_DoVisible();
    }

    // back on the own farm
    public void UI_DoHide()
    {
        if (visible)
        {
            // Stopping first puts the home button back to scale 1 before the panel goes inactive.
            UI_AnimationBlinkSendButton_Stop();
            panel.SetActive(false);
            // With these cleared, a later plain UI_DoVisible shows the sign only when
            // CheckTreesNeedHelp returns true.
            friendId = string.Empty;
            isFriend = false;
            needHelp = false;
            visible = false;
        }
    }

    public void UI_DoUpdate()
    {
    }

    public void UI_Button_Home()
    {
        UserHandler.get.Network_LoadMainUserMap();
    }

    public void UI_AnimationBlinkSendButton_Add()
    {
        uiAnimationBlinkTargetID = "ok";
    }

    public void UI_AnimationBlinkSendButton_Start()
    {
        // Start needs the armed flag and no held tween id, so repeated calls never stack a second
        // pulse.
        if (string.IsNullOrEmpty(uiAnimationBlinkTargetID) || !string.IsNullOrEmpty(uiAnimationHTID))
        {
            return;
        }
        // The string from GOM.RandomString becomes the tween's Id, which Stop later passes to
        // GOM.HTIDKill.
        uiAnimationHTID = GOM.RandomString();
        // Scale runs in a straight line from 1 to 1.15 over 0.5 seconds, then back with
        // YoyoInverse, looping with no end.
        Vector3[] targets = { new Vector3(1f, 1f, 1f), new Vector3(1.15f, 1.15f, 1.15f) };
        Holoville.HOTween.HOTween.To(ui_home_button.transform, 0.5f, new Holoville.HOTween.TweenParms()
            .Prop("localScale", new Holoville.HOTween.Plugins.PlugVector3Path(targets, Holoville.HOTween.PathType.Linear))
            .Id(uiAnimationHTID)
            .Loops(-1, Holoville.HOTween.LoopType.YoyoInverse));
    }

    public void UI_AnimationBlinkSendButton_Stop()
    {
        if (!string.IsNullOrEmpty(uiAnimationHTID))
        {
            GOM.HTIDKill(uiAnimationHTID);
            uiAnimationHTID = string.Empty;
            // A killed tween can leave the button mid-pulse, for example at 1.07, so the scale is
            // set back to 1.
            ui_home_button.transform.localScale = Vector3.one;
        }
        // The flag is disarmed even when no tween ran, so every new Start needs a fresh Add.
        uiAnimationBlinkTargetID = string.Empty;
    }
}
