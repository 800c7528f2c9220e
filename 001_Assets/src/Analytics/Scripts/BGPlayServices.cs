using UnityEngine;

// The game's side of Google Play games: sign-in, achievements, and the game's own dialogs that
// stand where the native ones would (connection lost, update, rate us).
public class BGPlayServices : MonoBehaviour
{
    public static BGPlayServices Instance { get; private set; }

    const string STORE_URL = "market://details?id=com.cyrevex.sf";
    const string PREFS_RATE_US = "RateUsShown";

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

    GooglePlayManager Manager
    {
        get { return SA_Singleton<GooglePlayManager>.Instance; }
    }

    public void Connect()
    {
        Manager.Connect();
        if (IsConnected())
        {
            // the farm linked to this account, if any: UIChooseFarm shows it, or links the account to this farm
            UIChooseFarm.get.isFacebook = false;
            BGClientHandler.get.GetLoadingDataFriend(UserHandler.get.data.GetLogin, Manager.player.playerId, UIChooseFarm.get.Network_LoadUser_Complete);
        }
        else
        {
            UIPopupMessage.get.UI_DoVisible("Google Play is not available");
        }
    }

    public void Disconnect()
    {
        Manager.Disconnect();
    }

    public bool IsConnected()
    {
        return Manager.IsConnected;
    }

    public void GoogleLoginComplete(object networkResponseData)
    {
        BGProtocol.BGResponse response = networkResponseData as BGProtocol.BGResponse;
        if (response == null || response.id != 1000000)
        {
            UIConnectionLost.get.UI_DoVisible();
        }
    }

    public void SubmitAchievement(string id)
    {
        if (IsConnected())
        {
            Manager.UnlockAchievement(id);
        }
    }

    public void SubmitAchievement(string id, int steps)
    {
        if (IsConnected())
        {
            Manager.IncrementAchievement(id, steps);
        }
    }

    public void ShowAchievements()
    {
        if (IsConnected())
        {
            Manager.ShowAchievementsUI();
        }
        else
        {
            UIAchievements.get.UI_DoVisible();
        }
    }

    public void ConnectionLost()
    {
        BGGameAnalytics.Instance.SubmitConnectionLost("loading");
        UIConnectionLost.get.UI_DoVisible();
    }

    // the data on the host is newer than this build can read: the player has to update
    public void UpdateGamePopUp()
    {
        UIDialogBox.get.UI_DoVisibleByValue("Update", "A new version of the game is available. Please update it.", yes =>
        {
            if (yes)
            {
                Application.OpenURL(STORE_URL);
            }
            Application.Quit();
        });
    }

    // asked once
    public void RateUsPopUp()
    {
        if (PlayerPrefs.GetInt(PREFS_RATE_US, 0) == 1)
        {
            return;
        }
        PlayerPrefs.SetInt(PREFS_RATE_US, 1);
        UIDialogBox.get.UI_DoVisibleByValue("Rate us", "Do you enjoy the game? Please rate it!", yes =>
        {
            if (yes)
            {
                Application.OpenURL(STORE_URL);
            }
        });
    }
}
