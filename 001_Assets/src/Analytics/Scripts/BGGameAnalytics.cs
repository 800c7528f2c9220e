/*
 * Wraps the GameAnalytics SDK in a persistent singleton component so gameplay code can report
 * purchases, level progression, design events, connection losses and an account ID. Awake keeps
 * the first instance and destroys the game object of any later one.
 */
using UnityEngine;

using GameAnalyticsSDK;

public class BGGameAnalytics : MonoBehaviour
{
    public static BGGameAnalytics Instance { get; private set; }

    const string PARAMETER_LEVEL = "Level: ";
    const string PARAMETER_CART_TYPE = "shop";
    const string PARAMETER_CURRENCY = "USD";

    const string PARAMETER_CONNECTION_LOST = "ConnectionLost: ";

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
	
	public void SubmitTransaction(string productId, int price, string currency, string receipt, string signature)
    {
		// Uses the caller's currency and price and leaves the item type and cart type null.
		GameAnalytics.NewBusinessEventGooglePlay(currency, price, null, productId, null, receipt, signature); 
	}

    public void SubmitTransaction(int amount, string itemType, string itemId, string receipt, string signature)
    {
        // Always reports in USD with the fixed "shop" cart type.
        GameAnalytics.NewBusinessEventGooglePlay(PARAMETER_CURRENCY, amount, itemType, itemId, PARAMETER_CART_TYPE, receipt, signature); 
    }

    public void SubmitProgressionStart(int level)
    {
        // Progression names are the prefix plus the number, so level 7 becomes "Level: 7".
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, PARAMETER_LEVEL + level);
    }

    public void SubmitProgressionComplete(int level)
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, PARAMETER_LEVEL + level);
    }

    public void SubmitDesignEvent(string eventName, float eventValue)
    {
        GameAnalytics.NewDesignEvent(eventName, eventValue);
    }

    public void SubmitConnectionLost(string message)
    {
        // Reported at Info severity, with "ConnectionLost: " placed before the message.
        GameAnalytics.NewErrorEvent(GAErrorSeverity.Info, PARAMETER_CONNECTION_LOST + message);
    }

    public void SubmitFacebookId(string facebookId)
    {
        GameAnalytics.SetFacebookId(facebookId);
    }

}
