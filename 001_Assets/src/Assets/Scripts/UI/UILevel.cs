/*
 * Keeps the player's level label and experience bar in sync with LevelHandler. Changes to the
 * displayed experience are animated frame by frame rather than applied at once. Gained experience
 * arrives through a flying XP sprite that calls LevelHandler's AddExperience when it lands.
 */
using UnityEngine;
using System.Collections;

public class UILevel : MonoBehaviour, IUIProvider {

    public static UILevel get
    {
        get { return Singleton<UILevel>.Instance; }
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

    public GameObject panel;
    public bool uiResizableByScreenSize;
    public UILabel uiLevelLabel;
    public UILabel uiExpirienceLabel;
    public UI2DSprite uiExpirienceSprite;
    public UI2DSprite uiExpirienceBarSprite;
    public int viewLevel;
    public int viewXp;
    public Sprite uiXpSprite;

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
            visible = true;
            UIHanlder.get.UI_DoVisibled(this);
        }
    }

    public void UI_DoHide()
    {
        if (visible)
        {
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
    /// Starts the animation as a coroutine so the counter can change across several frames.
    /// </summary>
    public void UI_DoUpdate_Value()
    {
        StartCoroutine(UI_DoUpdate_Value_Coroutine());
    }

    IEnumerator UI_DoUpdate_Value_Coroutine()
    {
        viewLevel = LevelHandler.get.Level;
        uiLevelLabel.text = viewLevel.ToString();
        // Each frame moves viewXp toward the real experience in steps of 1000, 100, 10 or 1,
        // chosen by the remaining gap. Example: from 0 to 2350, one step of +1000 brings it to
        // 1000. Steps of +100 continue until the gap is no longer below -200, at 2150. Then steps
        // of +10 run to 2330, and steps of +1 cover the rest.
        while (viewXp != LevelHandler.get.Experience)
        {
            int difference;
            difference = viewXp - LevelHandler.get.Experience;
            if(difference > 2000)
                viewXp -= 1000;
            else if (difference > 200)
                viewXp -= 100;
            else if (difference > 20)
                viewXp -= 10;
            else if (difference > 0)
                viewXp -= 1;
            else if (difference < -2000)
                viewXp += 1000;
            else if (difference < -200)
                viewXp += 100;
            else if (difference < -20)
                viewXp += 10;
            else if (difference < 0)
                viewXp += 1;
            uiExpirienceLabel.text = viewXp.ToString() + " / " + LevelHandler.get.ExperienceLevelTable[LevelHandler.get.Level];
            // Fills the bar as the displayed experience over the experience-table value for the
            // level read at the coroutine's start.
            uiExpirienceBarSprite.fillAmount = ((float)viewXp / LevelHandler.get.ExperienceLevelTable[viewLevel]);
            // Yielding waits one frame, so each step is drawn before the next.
            yield return true;
        }
        uiExpirienceLabel.text = viewXp.ToString() + " / " + LevelHandler.get.ExperienceLevelTable[LevelHandler.get.Level];
    }

    /// <summary>
    /// Launches the XP sprite from startPosition to the XP icon. It passes count and LevelHandler's
    /// AddExperience as the callback, so the experience is added by the animation rather than here.
    /// </summary>
    public void UI_Resource_Add(string resourceType, int count, Vector3 startPosition, bool fromUI = false)
    {
        Vector3 _startPosition = startPosition;
        Sprite _menedgerSprite = new Sprite();
        Vector3 _destonationPosition = new Vector3();
        string _managerName = string.Empty;
        System.Action<int> _callBack = LevelHandler.get.data.AddExperience;
        _menedgerSprite = uiXpSprite;
        _destonationPosition = GameObjectHandler.get.uiXpSpriteObject.transform.position;
        _callBack = LevelHandler.get.data.AddExperience;
        _managerName = _menedgerSprite.name;

        UIAnimation.get.MoveResourceItem(_managerName, _startPosition, _destonationPosition, _callBack, count,fromUI);
    }
}
