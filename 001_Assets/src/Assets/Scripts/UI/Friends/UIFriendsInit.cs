/*
 * Builds the friends screen's lookup tables and tab records once, storing them on the shared
 * UIFriends instance. Do_Load creates empty dictionaries for item entries and both helper lists,
 * then pairs each tab button with its content view, sprites, index and type key. Do_Clear only
 * resets the guard, so the next Do_Load replaces every collection with new empty ones.
 */
using UnityEngine;

public class UIFriendsInit : MonoBehaviour
{
    /// <summary>
    /// Guards Do_Load so repeated calls keep the existing collections.
    /// </summary>
    bool inited;

    public void Do_Load()
    {
        if (!inited)
        {
            UIFriends.get.uiItems = new System.Collections.Generic.Dictionary<string, UIFriendsType>();
            UIFriends.get.data.needHelpFriendsItems = new System.Collections.Generic.Dictionary<string, UIFriendsType>();
            UIFriends.get.data.helperFriendsItems = new System.Collections.Generic.Dictionary<string, UIFriendsType>();

            UIFriends.get.uiFriendsTabData = new System.Collections.Generic.List<UIFriendsTab>();

            // Index i reads four parallel UIFriends arrays, so each needs at least four entries or
            // indexing throws.
            for (int i = 0; i < 4; i++)
            {
                UIFriendsTab _newFriendTab = new UIFriendsTab();
                _newFriendTab.Button = UIFriends.get.uiFriendsTabs[i];
                _newFriendTab.ButtonTargetContentView = UIFriends.get.uiFriendsContentViewParents[i];
                _newFriendTab.ButtonPressedSprite = _newFriendTab.Button.GetComponent<UI2DSprite>();
                // The icon sprite is looked up by child name under the button.
                _newFriendTab.ButtonIconSprite = GOM.FindInChild<UI2DSprite>(_newFriendTab.Button, "ui_friends_tab_icon");
                _newFriendTab.ButtonIconActive = UIFriends.get.uiFriendsTabsIconSpriteActive[i];
                _newFriendTab.ButtonIconUnactive = UIFriends.get.uiFriendsTabsIconSpriteUnactive[i];

                _newFriendTab.Iteration = i;

                // Index picks the type key, so tab 0 becomes "need_help" and tab 3 "friends".
                if (i == 0)
                    _newFriendTab.Type = "need_help";
                else if (i == 1)
                    _newFriendTab.Type = "need_help_2";
                else if (i == 2)
                    _newFriendTab.Type = "followers";
                else if (i == 3)
                    _newFriendTab.Type = "friends";

                UIFriends.get.uiFriendsTabData.Add(_newFriendTab);
            }

            inited = true;
        }
    }

    public void Do_Clear()
    {
        if (inited)
        {
            inited = false;
        }
    }
}
