/*
 * Builds the friends panel tiles in three tabs: helpers, friends who need help, and a friends
 * list. The list holds the player, a fixed second tile, the Facebook friends and a closing login
 * or add-friends tile. Each rebuild destroys the old tiles first, then recreates them from
 * helperFriendsData, needHelpFriendsIDs and UserHandler's Facebook friend IDs. UpdateNeedHelp and
 * ClearFacebookFriends trigger rebuilds.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIFriendsDataManager : MonoBehaviour
{
    public UIFriends uiFriends;

    /// <summary>
    /// Tiles by login for the helpers tab (0) and the need-help tab (1). Both must exist before
    /// UI_Create_Items runs, since clearing walks them.
    /// </summary>
    public Dictionary<string, UIFriendsType> helperFriendsItems;
    public Dictionary<string, UIFriendsType> needHelpFriendsItems;
    public List<UserType> helperFriendsData = new List<UserType>();
    public List<string> needHelpFriendsIDs = new List<string>();

    /// <summary>
    /// Horizontal spacing between tiles: the nth tile in a tab sits at n times this, so the third
    /// is at 400.
    /// </summary>
    public float itemWidth = 200f;

    // (re)creates the tiles of every tab: helpers, friends that need help, and the friends list
    public void UI_Create_Items()
    {
        UI_Clear_Items(helperFriendsItems);
        UI_Clear_Items(needHelpFriendsItems);
        UI_Clear_Items(uiFriends.uiItems);

        for (int i = 0; i < helperFriendsData.Count; i++)
        {
            UI_Create_Item(helperFriendsData[i], helperFriendsItems, 0);
        }
        for (int i = 0; i < needHelpFriendsIDs.Count; i++)
        {
            // Need-help friends are known only by ID, so the ID is passed as both of the first two
            // arguments.
            UI_Create_Item(new UserType(needHelpFriendsIDs[i], needHelpFriendsIDs[i], true, TypesData.FRIEND_TYPE_NEED_HELP, "ui_friends_menu_friend_slot_default_avatar", 0), needHelpFriendsItems, 1);
        }

        UI_Create_Item(new UserType("Me", "Me", false, TypesData.FRIEND_TYPE_FRIEND, "ui_friends_menu_friend_slot_default_avatar", LevelHandler.get.Level), uiFriends.uiItems, 3);
        UI_Create_Item(new UserType("CL1:I01:Stein", "Stein", false, TypesData.FRIEND_TYPE_FRIEND, "ui_friends_menu_friend_slot_stein_avatar", 10), uiFriends.uiItems, 3);
        foreach (string friendID in UserHandler.get.facebookFriendsIDs)
        {
            // A Facebook friend's tile is also flagged by whether its ID is in the need-help list.
            UserType friend = new UserType(friendID, friendID, needHelpFriendsIDs.Contains(friendID), TypesData.FRIEND_TYPE_FRIEND, "ui_friends_menu_friend_slot_default_avatar", 0);
            friend.facebookID = friendID;
            UI_Create_Item(friend, uiFriends.uiItems, 3);
        }
        string loginItem = BGFacebook.Instance.isLoggedIn() ? "AddFriends" : "Facebook";
        UI_Create_Item(new UserType(loginItem, loginItem, false, TypesData.FRIEND_TYPE_FRIEND, "ui_friends_menu_friend_slot_facebook", 0), uiFriends.uiItems, 3);
    }

    private void UI_Create_Item(UserType user, Dictionary<string, UIFriendsType> items, int tab)
    {
        // Logins are the keys, so a second user with the same login in a tab is skipped; a
        // Facebook friend with the ID "Me" would not get a tile.
        if (items.ContainsKey(user.m_Login))
        {
            return;
        }
        GameObject parent = uiFriends.uiFriendsContentViewParents[tab];
        GameObject item = Instantiate(ObjectPoolHandler.get.GetPrefab(GameObjectHandler.get.uiFriendsItemName)) as GameObject;
        item.name = user.m_Login;
        // The position comes from the tab's tile count before this tile is added, so tiles line up
        // left to right in creation order.
        GOM.SetToObjectValueParentObjectLocalPosition(item, parent, Vector3.one, new Vector3(items.Count * itemWidth, 0f, 0f));

        UIFriendsType friendsType = new UIFriendsType()
        {
            Type = user.m_Type,
            Login = user.m_Login,
            UserType = user,
            uiItemObject = item,
            uiItemWindowSprite = GOM.FindInChild<UI2DSprite>(item, GameObjectHandler.get.uiFriendsItemWindowSpriteObjectName),
            uiItemAvatarSprite = GOM.FindInChild<UI2DSprite>(item, GameObjectHandler.get.uiFriendsItemAvatarSpriteObjectName),
            uiItemXpLabel = GOM.FindInChild<UILabel>(item, GameObjectHandler.get.uiFriendsItemXpLabelObjectName),
            uiItemName = GOM.FindInChild<UILabel>(item, GameObjectHandler.get.uiFriendsItemUserNameLabelObjectName)
        };
        friendsType.uiItemName.text = user.name;
        friendsType.uiItemXpLabel.text = user.m_Experience.ToString();
        // Without an image name, the prefab's own avatar sprite stays.
        if (!string.IsNullOrEmpty(user.m_URLImage))
        {
            friendsType.uiItemAvatarSprite.sprite2D = ObjectPoolHandler.get.GetSprite(user.m_URLImage);
        }

        // An existing UIFriendsDAD is reused if present, and it gets the user before UI_DoInit
        // runs.
        UIFriendsDAD dad = item.transform.GetOrAddComponent<UIFriendsDAD>();
        dad.userType = user;
        dad.UI_DoInit();

        items.Add(user.m_Login, friendsType);
    }

    private void UI_Clear_Items(Dictionary<string, UIFriendsType> items)
    {
        foreach (UIFriendsType item in items.Values)
        {
            GOM.DestroyObject(item.uiItemObject);
        }
        // The dictionary is cleared after destroying the tiles so the next rebuild places tiles
        // from zero again.
        items.Clear();
    }

    // the load and notification answers: who helped us (a helped fruit tree shows its helper's tile), and which friends need help
    public void UpdateNeedHelp(List<string> friendIds, List<UserType> helpers)
    {
        // The IDs are copied, while the caller's helpers list is kept as it is.
        needHelpFriendsIDs = new List<string>(friendIds);
        helperFriendsData = helpers;
        UI_Create_Items();
    }

    public void ClearFacebookFriends()
    {
        UserHandler.get.facebookFriendsIDs.Clear();
        // The tiles are rebuilt only while the panel is visible.
        if (uiFriends.visible)
        {
            UI_Create_Items();
        }
    }
}
