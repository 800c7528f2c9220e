/*
 * Shows the player's gold and ruby totals as labels that count toward the values held by
 * ResourceHandler, and starts fly-to-counter animations when resources are granted. Other code
 * reaches the component through the static get property, which returns the Singleton instance.
 * UI_DoInit sets the inited flag and starts one counting coroutine per resource. Each coroutine
 * moves its view field one step toward the handler's current total every frame and writes it into
 * the label. The add methods choose a sprite name, a target position and a ResourceHandler adder
 * for the resource type, then pass these and the count to UIAnimation.
 */
using UnityEngine;
using System.Collections;

public class UIResource : MonoBehaviour
{
    public UI2DSprite uiResourceGoldSprite;
    public UI2DSprite uiResourceRubySprite;
    public UILabel uiResourceGoldLabel;
    public UILabel uiResourceRubyLabel;
    /// <summary>
    /// The number currently shown for gold. While its coroutine runs it lags behind
    /// ResourceHandler.get.Gold, and it is left unchanged when the real total is zero.
    /// </summary>
    public int viewGold;
    public int viewRuby;
    public Sprite uiGoldSprite;
    public Sprite uiRubySprite;
    #region PROPERTIES
    public static UIResource get
    {
        get
        {
            return Singleton<UIResource>.Instance;
        }
    }
    #endregion PROPERTIES

    #region BOOLEAN
    public bool inited { get; set; }
    public bool visible { get; set; }
    #endregion BOOLEAN

    #region GET - SET
    /// <summary>
    /// Reads and writes the transform's name, so setting it renames the whole GameObject.
    /// </summary>
    public string name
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
    #endregion GET - SET
    
    #region DO - FUNCTIONS
    public void UI_DoInit()
    {
        if (!inited)
        {
            inited = true;
        }
        // The labels are refreshed on every call, not only the first one.
        UI_DoUpdate_Value();
    }
    public void UI_DoVisible()
    {
        if (!visible)
        {
            visible = true;
        }
    }
    public void UI_DoHide()
    {
        if (visible)
        {
            visible = false;
        }

    }
    public void UI_DoUpdate()
    {

    }
    #endregion DO - FUNCTIONS
    
    #region UPDATE VALUE
    /// <summary>
    /// The two counters run as separate coroutines, so gold and ruby animate in parallel and finish
    /// independently.
    /// </summary>
    public void UI_DoUpdate_Value()
    {
        StartCoroutine(UI_DoUpdate_Value_Gold());
        StartCoroutine(UI_DoUpdate_Value_Ruby());
    }
    IEnumerator UI_DoUpdate_Value_Gold()
    {
        // A zero total skips the stepping: the label shows "0" at once and viewGold keeps its old
        // value.
        if (ResourceHandler.get.Gold == 0)
        {
            uiResourceGoldLabel.text = "0";
            yield break;
        }
        while (viewGold != ResourceHandler.get.Gold)
        {
            // A positive difference means the shown value is above the real one, so the branches
            // below subtract; a negative difference means they add.
            int difference = viewGold - ResourceHandler.get.Gold;
            // Each threshold is twice its step, so a step is at most half the gap and never
            // overshoots. For example, going from 0 to 2500 takes one +1000 step, then thirteen
            // +100 steps to 2300, eighteen +10 steps to 2480 and twenty +1 steps, which is 52
            // frames.
            if (difference > 2000000)
            {
                viewGold -= 1000000;
            }
            else if (difference > 200000)
            {
                viewGold -= 100000;
            }
            else if (difference > 20000)
            {
                viewGold -= 10000;
            }
            else if (difference > 2000)
            {
                viewGold -= 1000;
            }
            else if (difference > 200)
            {
                viewGold -= 100;
            }
            else if (difference > 20)
            {
                viewGold -= 10;
            }
            else if (difference > 0)
            {
                viewGold--;
            }
            else if (difference < -2000000)
            {
                viewGold += 1000000;
            }
            else if (difference < -200000)
            {
                viewGold += 100000;
            }
            else if (difference < -20000)
            {
                viewGold += 10000;
            }
            else if (difference < -2000)
            {
                viewGold += 1000;
            }
            else if (difference < -200)
            {
                viewGold += 100;
            }
            else if (difference < -20)
            {
                viewGold += 10;
            }
            else if (difference < 0)
            {
                viewGold++;
            }
            uiResourceGoldLabel.text = viewGold.ToString();
            // Unity treats a non-YieldInstruction value as a wait of one frame, so the label
            // advances one step per frame.
            yield return true;
        }
    }
    IEnumerator UI_DoUpdate_Value_Ruby()
    {
        if (ResourceHandler.get.Ruby == 0)
        {
            uiResourceRubyLabel.text = "0";
            yield break;
        }
        while (viewRuby != ResourceHandler.get.Ruby)
        {
            // Same stepping as gold, applied to viewRuby and the ruby total.
            int difference = viewRuby - ResourceHandler.get.Ruby;
            if (difference > 2000000)
            {
                viewRuby -= 1000000;
            }
            else if (difference > 200000)
            {
                viewRuby -= 100000;
            }
            else if (difference > 20000)
            {
                viewRuby -= 10000;
            }
            else if (difference > 2000)
            {
                viewRuby -= 1000;
            }
            else if (difference > 200)
            {
                viewRuby -= 100;
            }
            else if (difference > 20)
            {
                viewRuby -= 10;
            }
            else if (difference > 0)
            {
                viewRuby--;
            }
            else if (difference < -2000000)
            {
                viewRuby += 1000000;
            }
            else if (difference < -200000)
            {
                viewRuby += 100000;
            }
            else if (difference < -20000)
            {
                viewRuby += 10000;
            }
            else if (difference < -2000)
            {
                viewRuby += 1000;
            }
            else if (difference < -200)
            {
                viewRuby += 100;
            }
            else if (difference < -20)
            {
                viewRuby += 10;
            }
            else if (difference < 0)
            {
                viewRuby++;
            }
            uiResourceRubyLabel.text = viewRuby.ToString();
            yield return true;
        }
    }
    #endregion UPDATE VALUE

    #region ADD RESOURCE
    public void UI_Resource_Add(string resourceType, int count, Vector3 startPosition, bool fromMysteryBox = false)
    {
        Vector3 sp = startPosition;
        Sprite spr = new Sprite();
        Vector3 tp = new Vector3();
        string goname = string.Empty;
        // If the type is neither gold nor ruby, these defaults stay in place: the gold adder and a
        // zero target position.
        System.Action<int> action = ResourceHandler.get.data.AddGold;
        if (resourceType == TypesData.TYPE_RESOURCE_GOLD)
        {
            spr = uiGoldSprite;
            action = ResourceHandler.get.data.AddGold;
            tp = GameObjectHandler.get.uiGoldSpriteObject.transform.position;
        }
        else if (resourceType == TypesData.TYPE_RESOURCE_RUBY)
        {
            spr = uiRubySprite;
            action = ResourceHandler.get.data.AddRuby;
            tp = GameObjectHandler.get.uiRubySpriteObject.transform.position;
        }
        // The animated object's name comes from the sprite assigned in the inspector.
        goname = spr.name;
        // Mystery-box grants use their own UIAnimation routine; both routines here receive false
        // as the last argument.
        if (fromMysteryBox)
        {
            UIAnimation.get.MoveResourceItemFromMysteryBox(goname, sp, tp, action, count, false);
        }
        else
        {
            UIAnimation.get.MoveResourceItem(goname, sp, tp, action, count, false);
        }
    }

    /// <summary>
    /// Unlike UI_Resource_Add, this method uses fixed object names instead of the sprite fields and
    /// passes true as the last argument to MoveResourceItem.
    /// </summary>
    public void UI_Resource_Add_FromUI(string resourceType, int count, Vector3 startPosition)
    {
        Vector3 sp = startPosition;
        Sprite spr = new Sprite();
        Vector3 tp = new Vector3();
        string goname = string.Empty;
        System.Action<int> action = ResourceHandler.get.data.AddGold;
        if (resourceType == TypesData.TYPE_RESOURCE_GOLD)
        {
            goname = "ui_coin_icon_gold";
            action = ResourceHandler.get.data.AddGold;
            tp = GameObjectHandler.get.uiGoldSpriteObject.transform.position;
        }
        else if (resourceType == TypesData.TYPE_RESOURCE_RUBY)
        {
            goname = "preview_icon_coin_ruby";
            action = ResourceHandler.get.data.AddRuby;
            tp = GameObjectHandler.get.uiRubySpriteObject.transform.position;
        }
        UIAnimation.get.MoveResourceItem(goname, sp, tp, action, count, true);
    }
    #endregion ADD RESOURCE
}
