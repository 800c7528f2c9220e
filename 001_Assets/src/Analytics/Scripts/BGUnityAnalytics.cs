/*
 * Sends Unity Analytics data through a persistent singleton component. Start initializes the SDK
 * and sets the production flag by comparing the host of a new BGPayloadWorker with one fixed host;
 * transactions and custom events are sent only when that flag is true, while gender and birth year
 * are always forwarded. Custom events carry one or two key/value pairs; the SubmitEvent variants
 * prefix values with "UserLevel: ", while SubmitFirstBuyEvent sends them unchanged.
 */
using UnityEngine;

using System.Collections.Generic;

using UnityEngine.Cloud.Analytics;

public class BGUnityAnalytics : MonoBehaviour
{
    public static BGUnityAnalytics Instance { get; private set; }

    private const string PROJECT_ID = "YOUR_UNITY_ANALYTICS_PROJECT_ID";
	
	/// <summary>
	/// Category, event and parameter name constants; only their string values reach the SDK, so
	/// editing a value changes what is reported while renaming a constant does not.
	/// </summary>
	public const string CATEGORY_IAB = "CATEGORY_IAB";
	public const string CATEGORY_CONSUME_RUBY = "CATEGORY_CONSUME_RUBY";
	
	public const string CATEGORY_PROGRESSION = "CATEGORY_PROGRESSION";
	
	public const string CATEGORY_INTERACTION = "CATEGORY_INTERACTION";
	
	public const string CATEGORY_TUTORIAL = "CATEGORY_TUTORIAL";
	
	public const string EVENT_IAB_RUBY = "EVENT_IAB_RUBY";
	public const string EVENT_IAB_GOLD = "EVENT_IAB_GOLD";
	public const string EVENT_IAB_FIRST_BUY = "EVENT_IAB_FIRST_BUY_STRING";
	public const string EVENT_IAB_FIRST_BUY_AFTER_PURCHASE = "EVENT_IAB_FIRST_BUY_AFTER_PURCHASE";
	public const string EVENT_IAB_CLICK = "EVENT_IAB_CLICK_STRING";
	public const string EVENT_IAB_BUY = "EVENT_IAB_BUY_STRING";
	
	public const string EVENT_SPEEDUP_BUILDING = "EVENT_SPEEDUP_BUILDING_STRING";
	public const string EVENT_SPEEDUP_PRODUCT = "EVENT_SPEEDUP_PRODUCT_STRING";
	public const string EVENT_SPEEDUP_CROP = "EVENT_SPEEDUP_CROP_STRING";
	public const string EVENT_SPEEDUP_ANIMAL = "EVENT_SPEEDUP_ANIMAL_STRING";
	public const string EVENT_SPEEDUP_TREE = "EVENT_SPEEDUP_TREE_STRING";
	public const string EVENT_SPEEDUP_ADVERTISING = "EVENT_SPEEDUP_ADVERTISING_STRING";
	public const string EVENT_SPEEDUP_ORDER = "EVENT_SPEEDUP_ORDER_STRING";
	
	public const string EVENT_INCREMENT_SLOT = "EVENT_INCREMENT_SLOT_STRING";
    
    public const string EVENT_BUY_GOLD = "EVENT_BUY_GOLD_STRING";
    public const string EVENT_BUY_INVENTORY = "EVENT_BUY_INVENTORY_STRING";
	
	public const string EVENT_UPGRADE_BARN = "EVENT_UPGRADE_BARN_STRING";
	public const string EVENT_UPGRADE_SILO = "EVENT_UPGRADE_SILO_STRING";
	
	public const string EVENT_PROGRESSION_LEVELUP = "EVENT_PROGRESSION_LEVELUP_STRING";
	
	public const string EVENT_INTERACTION_VISITOR_ACCEPT = "EVENT_INTERACTION_VISITOR_ACCEPT_STRING";
	public const string EVENT_INTERACTION_VISITOR_REJECT = "EVENT_INTERACTION_VISITOR_REJECT_STRING";
	public const string EVENT_INTERACTION_VISITOR_LATER = "EVENT_INTERACTION_VISITOR_LATER_STRING";
	
	public const string EVENT_INTERACTION_ORDER_DONE = "EVENT_INTERACTION_ORDER_DONE_STRING";
	public const string EVENT_INTERACTION_ORDER_REMOVE = "EVENT_INTERACTION_ORDER_REMOVE_STRING";
	
	public const string EVENT_INTERACTION_RSS_CREATE = "EVENT_INTERACTION_RSS_CREATE_STRING";
	public const string EVENT_INTERACTION_RSS_SOLD = "EVENT_INTERACTION_RSS_SOLD_STRING";
	public const string EVENT_INTERACTION_RSS_SOLD_BOT = "EVENT_INTERACTION_RSS_SOLD_BOT_STRING";
	public const string EVENT_INTERACTION_RSS_VISIT_BOT = "EVENT_INTERACTION_RSS_VISIT_BOT_STRING";
	public const string EVENT_INTERACTION_RSS_BUY_BOT = "EVENT_INTERACTION_RSS_BUY_BOT_STRING";
	
	public const string EVENT_INTERACTION_NEWS_OPEN = "EVENT_INTERACTION_NEWS_OPEN_STRING";
	public const string EVENT_INTERACTION_NEWS_BOUGHT = "EVENT_INTERACTION_NEWS_BOUGHT_STRING";
	
	public const string PARAMETER_LEVEL = "PARAMETER_LEVEL_STRING";
	
	public const string PARAMETER_SILO_LEVEL = "PARAMETER_SILO_LEVEL_STRING";
	public const string PARAMETER_BARN_LEVEL = "PARAMETER_BARN_LEVEL_STRING";

    public const string PARAMETER_PRODUCTID = "PARAMETER_PRODUCTID";

	public const string PARAMETER_FIRST_BUY = "PARAMETER_FIRST_BUY";

    /// <summary>
    /// Stays false until Start runs, so anything submitted before then is dropped.
    /// </summary>
    private bool production;

    void Awake()
    {
        // A second instance destroys its own game object and leaves Instance pointing at the
        // first.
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

    void Start()
    {
        UnityAnalytics.StartSDK(PROJECT_ID);

        BGPayloadWorker worker = new BGPayloadWorker();
        // Equality with a single fixed host string decides whether any gated data is sent; every
        // other host suppresses it.
        production = worker.host.Equals("203.0.113.10");
    }

    public void SubmitGender(Gender gender)
    {
       UnityAnalytics.SetUserGender(gender);
    }

    public void SubmitBirthYear(int birthYear)
    {
        UnityAnalytics.SetUserBirthYear(birthYear);
    }

    /// <summary>
    /// Forwarded only when production is true.
    /// </summary>
    public void SubmitTransaction(string productId, decimal price, string currency, string receipt, string signature)
    {
        if (production)
        {
        UnityAnalytics.Transaction(productId, price, currency, receipt, signature);
        }
    }
	
	/// <summary>
	/// Only the second value gets the prefix: parameterValue2 "12" is sent as "UserLevel: 12". The
	/// collection initializer calls Add, so equal or null parameter names throw instead of sending.
	/// </summary>
	public void SubmitEvent(string eventName, string parameter1, string parameterValue1, string parameter2, string parameterValue2) {
		if (production) {
			UnityAnalytics.CustomEvent(eventName, new Dictionary<string, object>
			{
				{ parameter1, parameterValue1 },
				{ parameter2, "UserLevel: " + parameterValue2 },
			});
		}
	}
    
	/// <summary>
	/// Same shape as SubmitEvent, but both values are sent as given.
	/// </summary>
	public void SubmitFirstBuyEvent(string eventName, string parameter1, string parameterValue1, string parameter2, string parameterValue2) {
		if (production) {
			UnityAnalytics.CustomEvent(eventName, new Dictionary<string, object>
			{
				{ parameter1, parameterValue1 },
				{ parameter2, parameterValue2 },
			});
		}
	}
	
	public void SubmitFirstBuyEvent(string eventName, string parameter, string parameterValue) {
		if (production) {
			UnityAnalytics.CustomEvent(eventName, new Dictionary<string, object>
			{
				{ parameter, parameterValue },
			});
		}
	}
	
	/// <summary>
	/// The single value is prefixed, so "5" becomes "UserLevel: 5"; a null value still produces
	/// "UserLevel: " because string concatenation treats null as empty.
	/// </summary>
	public void SubmitEvent(string eventName, string parameter, string parameterValue) {
		if (production) {
			UnityAnalytics.CustomEvent(eventName, new Dictionary<string, object>
			{
				{ parameter, "UserLevel: " + parameterValue },
			});
		}
	}
}
