/*
 * Wraps the Facebook SDK's FB calls and reaches the rest of the game through its singletons. Login
 * asks for read permissions. LoginComplete then reads /me through UserDataComplete, which fills
 * userFacebookID and firstName and reports the id to analytics. Only when that succeeds does it
 * ask the game server for the farm linked to the id. Graph replies that are parsed go through
 * Parse, which turns a failed, errored or empty reply into null, so those callbacks test for null
 * instead of inspecting errors. Instance keeps the first copy; a later copy destroys its own
 * object in Awake.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Facebook.Unity;
using Facebook.MiniJSON;

// The game's side of Facebook: sign-in, the player's name and id, friends, invites, the daily
// "water my tree" post and the avatars of other players.
public class BGFacebook : MonoBehaviour
{
    public static BGFacebook Instance { get; private set; }

    /// <summary>
    /// Query suffix for every profile request, so each reply carries id, first_name and the picture
    /// that the TurtleBox lookup reads.
    /// </summary>
    const string USER_FIELDS = "?fields=id,first_name,picture";

    public string firstName;
    public string userFacebookID;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }

        DontDestroyOnLoad(gameObject);
    }

    public bool isLoggedIn()
    {
        return FB.IsLoggedIn;
    }

    public void Login()
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, LoginComplete);
    }

    void LoginComplete(ILoginResult result)
    {
        // FB.IsLoggedIn decides, not the result, so a cancelled login and a failed one both end
        // with the same popup.
        if (!FB.IsLoggedIn)
        {
            UIPopupMessage.get.UI_DoVisible("Facebook login failed");
            return;
        }
        // once the profile's id is known, the farm linked to it, if any: UIChooseFarm shows it, or links the profile to this farm
        FB.API("/me" + USER_FIELDS, HttpMethod.GET, r =>
        {
            if (UserDataComplete(r))
            {
                UIChooseFarm.get.isFacebook = true;
                BGClientHandler.get.GetLoadingDataFriend(UserHandler.get.data.GetLogin, userFacebookID, UIChooseFarm.get.Network_LoadUser_Complete);
            }
        });
    }

    public void FacebookLoginComplete(object networkResponseData)
    {
        BGProtocol.BGResponse response = networkResponseData as BGProtocol.BGResponse;
        // A null reply, a reply of another type or any other id shows the connection-lost window,
        // and no friends are fetched.
        if (response != null && response.id == 1000000)
        {
            GetFriends();
        }
        else
        {
            UIConnectionLost.get.UI_DoVisible();
        }
    }

    public void LogOut()
    {
        FB.LogOut();
        // Clears the cached profile so nothing after sign-out reads the old name or id.
        firstName = null;
        userFacebookID = null;
    }

    public void GetUserData()
    {
        FB.API("/me" + USER_FIELDS, HttpMethod.GET, r => UserDataComplete(r));
    }

    bool UserDataComplete(IGraphResult result)
    {
        Dictionary<string, object> dict = Parse(result);
        if (dict == null)
        {
            return false;
        }
        // The id goes to analytics on every profile read, whether it came from Login or
        // GetUserData.
        userFacebookID = dict["id"].ToString();
        firstName = dict["first_name"].ToString();
        BGGameAnalytics.Instance.SubmitFacebookId(userFacebookID);
        return true;
    }

    public void GetFriends()
    {
        FB.API("/me/friends?fields=id", HttpMethod.GET, result =>
        {
            Dictionary<string, object> dict = Parse(result);
            if (dict == null)
            {
                return;
            }
            // The list is replaced, not merged; a reply that fails to parse returns earlier and
            // keeps the previous list.
            UserHandler.get.facebookFriendsIDs.Clear();
            foreach (object friend in (List<object>)dict["data"])
            {
                UserHandler.get.facebookFriendsIDs.Add(((Dictionary<string, object>)friend)["id"].ToString());
            }
        });
    }

    public void InviteFriends()
    {
        FB.API("/me/apprequests?message=" + Uri.EscapeDataString("Come and farm with me!"), HttpMethod.POST, result =>
            UIPopupMessage.get.UI_DoVisible(Parse(result) != null ? "Invitations sent" : "Facebook is not available"));
    }

    // asks the friends to water the tree; allowed once a day (see BuildingTypeProductionTree.RequestHelpFacebook)
    public void ShareWaterTree()
    {
        FB.API("/me/feed?message=" + Uri.EscapeDataString("My tree needs water! Come and help me."), HttpMethod.POST, result =>
        {
            if (Parse(result) != null)
            {
                // Saves the post time as a string of milliseconds since the Unix epoch, and only
                // after a successful post, so a failed post keeps the previous time.
                PlayerPrefs.SetString("FacebookHelp", ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0)).TotalMilliseconds).ToString());
            }
        });
    }

    public void GetFacebookUserData(string fbId)
    {
        // The raw Graph result goes to the UI callback unparsed, so Parse's filtering does not
        // apply here.
        FB.API("/" + fbId + USER_FIELDS, HttpMethod.GET, UIRoadsideShop.get.GetFacebookDataComplete);
    }

    public void GetFacebookUserDataNewspaper(string fbId)
    {
        FB.API("/" + fbId + USER_FIELDS, HttpMethod.GET, UINewspaper.get.GetFacebookDataComplete);
    }

    public void GetFacebookUserDataTurtleBox(string fbId)
    {
        FB.API("/" + fbId + USER_FIELDS, HttpMethod.GET, result =>
        {
            Dictionary<string, object> dict = Parse(result);
            if (dict != null)
            {
                // The casts assume the nested picture.data.url shape of the Graph reply.
                Dictionary<string, object> picture = (Dictionary<string, object>)((Dictionary<string, object>)dict["picture"])["data"];
                UITortugaBoat.get.GetFacebookDataComplete(dict["id"].ToString(), dict["first_name"].ToString(), picture["url"].ToString());
            }
        });
    }

    static Dictionary<string, object> Parse(IGraphResult result)
    {
        // Any of these three cases yields null. The as cast also yields null when the JSON top
        // level is not an object.
        if (result == null || !string.IsNullOrEmpty(result.Error) || string.IsNullOrEmpty(result.RawResult))
        {
            return null;
        }
        return Json.Deserialize(result.RawResult) as Dictionary<string, object>;
    }
}
