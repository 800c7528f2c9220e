/*
 * Starts the game on Start and then keeps periodic update loops running as coroutines. Each loop
 * catches exceptions inside its body and logs them, so one failing handler does not stop its loop.
 * It also turns the periodic notification response into per-feature lists for the shop, boat,
 * trees and friends. Its Update_* methods forward game events to the achievement and tutorial
 * handlers. On resume it sends a command and reloads the scene if the server reports it as not
 * done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameLogic : MonoBehaviour {
	void Awake () {

	}

	void Start() {

		try
		{
			// Initialization has its own try/catch, so this catch sees only exceptions that escape
			// it, such as those from starting the coroutines.
			Initialization ();
		}
		catch (System.Exception e) {
			Log.get.Set ("We have a problem: " + e.Message + "GL_Start");
		}

	}

	public static GameLogic get {
		get{
			return Singleton<GameLogic>.Instance;
		}
	}

	public void Initialization() {
		try{
			// GameHandler.Initialization must run before Game_LoadingStart, because it loads
			// gameData, which the start of loading reads.
			GameHandler.get.Initialization ();
			GameHandler.get.Game_LoadingStart ();
		}
		catch (System.Exception e) {
			Log.get.Set ("We have a problem: " + e.Message + "GL_Initialization");
		}

		// The coroutines start even if loading threw, so the update loops run whether or not
		// startup succeeded.
		StartCoroutine (nUpdate ());
		StartCoroutine (cUpdate ());
		StartCoroutine (bUpdate ());
		StartCoroutine (uiUpdate ());
		StartCoroutine (dataUpdate ());
	}

	void OnGUI() {
		UIFarmName.get.mOnGUI ();
	}


	/// <summary>
	/// Runs the camera update once per frame. The yield sits outside the try because C# does not
	/// allow yield return inside a try block that has a catch.
	/// </summary>
	private IEnumerator cUpdate () {
		while (true) {
			try{
				CameraHandler.get.mUpdate ();
			}
			catch (System.Exception e) {
				Log.get.Set ("We have a problem: " + e.Message + "GL_cUpdate");
			}
			yield return null;
		}
	}

	/// <summary>
	/// Waits before each call, so the first client update happens 0.25 s after start and then every
	/// 0.25 s.
	/// </summary>
	private IEnumerator nUpdate() {
		while (true) {
			yield return new WaitForSeconds(0.25f);
			try {
				BGClientHandler.get.mUpdate();
			}
			catch (System.Exception e)
			{
				Log.get.Set("We have a problem: " + e.Message + "GL_nUpdate");
			}
		}
	}

	/// <summary>
	/// Calls the update first and then waits, so time actions run at once and then about every
	/// second.
	/// </summary>
	private IEnumerator bUpdate() {
		while (true) {
			try {
				TimeActionHandler.get.TimeAction_Update();
			}
			catch(System.Exception e) {
				Log.get.Set("We have a problem: " + e.Message + "GL_bUpdate");
			}
			yield return new WaitForSeconds(1f);
		}
	}

	private IEnumerator uiUpdate() {
		while (true) {
			try {
				UIInventoryProgressBar.get.UI_DoUpdate();
				UIBuildingProgressBar.get.UI_DoUpdate();
				UICMProductionBuilding.get.UI_DoUpdate();
			}
			catch(System.Exception e) {
				Log.get.Set("We have a problem: " + e.Message + "GL_uiUpdate");
			}
			yield return null;
		}
	}

	/// <summary>
	/// The first request goes out after 60 s; no request is sent while UIRoadsideShop.isFriend is
	/// true.
	/// </summary>
	private IEnumerator dataUpdate() {
		while (true) {
			yield return new WaitForSeconds(60f);// 1 min
			try {
				if(!UIRoadsideShop.get.isFriend)
				 BGClientHandler.get.GetNotification(GetNotificationCallback);
			} catch(System.Exception e) {
				Log.get.Set("We have a problem: " + e.Message + "GL_cUpdate");
			}
		}
	}

	/// <summary>
	/// The response holds parallel lists indexed together, so id_type[i], id_notification[i],
	/// facebookID[i] and the rest describe one entry. Market entries only collect their
	/// notification ID. Tree and boat entries also collect friend data and build one helper user
	/// per helper login; the first entry seen for a login wins. For example, two tree entries with
	/// helper "a" and one boat entry with helper "b" give two helpers. The collected lists then
	/// replace the awaiting state in the shop, the boat UI, the building data and the friends list.
	/// </summary>
	public void GetNotificationCallback(object responseData)
	{
		BGNotification.BGNotificationResponse response = responseData as BGNotification.BGNotificationResponse;

		// This check is repeated here because the response can arrive after isFriend has changed.
		if(!UIRoadsideShop.get.isFriend) {
			List<string> awaitingMarkets = new List<string>();
			List<string> timeTurtules = new List<string>();
			List<string> awaitingTrees = new List<string>();
			List<string> awaitingTreesFrieds = new List<string>();
			List<string> awaitingTreesFriendsNames = new List<string>();
			List<string> awaitingHelpers = new List<string>();

			List<string> timeTurtulesFrieds = new List<string>();
			List<string> timeTurtulesFriendsNames = new List<string>();

			Dictionary<string, UserType> helpers = new Dictionary<string, UserType>();

			for(int i = 0; i < response.id_notification.Count; i++) {
				if(response.id_type[i].Equals("BGMarket")) {
					awaitingMarkets.Add(response.id_notification[i]);
				} else if(response.id_type[i].Equals("BGProductionTree")) {
					awaitingTrees.Add(response.id_notification[i]);
					awaitingTreesFrieds.Add(response.facebookID[i]);
					awaitingTreesFriendsNames.Add(response.farmName[i]);
					awaitingHelpers.Add(response.id_helper[i]);

					if(!helpers.ContainsKey(response.id_helper[i])) {
						UserType user = new UserType ();

						user.facebookID = response.facebookID [i];
						user.m_Experience = response.level [i];
						user.m_Login = response.id_helper [i];
						user.name = response.farmName [i];
						user.needHelp = response.needHelp[i];
						user.m_URLImage = "ui_friends_menu_friend_slot_default_avatar";
						user.m_Type = TypesData.FRIEND_TYPE_HELPER;

						helpers.Add(user.m_Login, user);
					}
				}

				// This is a separate if rather than an else-if, but a type equal to "BGTurtleBoat"
				// cannot match the two earlier checks.
				if(response.id_type [i].Equals ("BGTurtleBoat")) {
					timeTurtules.Add (response.id_notification [i]);
					timeTurtulesFrieds.Add (response.facebookID [i]);
					timeTurtulesFriendsNames.Add (response.farmName [i]);

					if(!helpers.ContainsKey(response.id_helper[i])) {
						UserType user = new UserType ();

						user.facebookID = response.facebookID [i];
						user.m_Experience = response.level [i];
						user.m_Login = response.id_helper [i];
						user.name = response.farmName [i];
						user.needHelp = response.needHelp[i];
						user.m_URLImage = "ui_friends_menu_friend_slot_default_avatar";
						user.m_Type = TypesData.FRIEND_TYPE_HELPER;

						helpers.Add(user.m_Login, user);
					}
				}
			}

			UIRoadsideShop.get.UpdateAwaiting(awaitingMarkets);
			UITortugaBoat.get.UpdateAwaiting(timeTurtules, timeTurtulesFriendsNames, timeTurtulesFrieds);
			BuildingHandler.get.data.UpdateAwaitingTrees(awaitingTrees, awaitingTreesFrieds, awaitingTreesFriendsNames, awaitingHelpers);
			// id_friend is passed whole, not filtered by type.
			UIFriends.get.data.UpdateNeedHelp(response.id_friend, helpers.Values.ToList());
		}
	}

	public void Update_Level() {
		AchievementHandler.get.Update_Level ();
		CharacterOrderCourierHandler.get.Character_Check ();
	}

	/// <summary>
	/// Runs only on resume and only once the client has command data. The command is sent with the
	/// current login, and its response goes to isAliveMethod.
	/// </summary>
	private void OnApplicationPause(bool paused) {
		if(!paused && BGClientHandler.get.commandsData != null) {
			BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, 30010001, string.Empty, string.Empty, string.Empty, 0, 0);
			BGClientHandler.get.SendCommand(isAliveMethod);
		}
	}

	public void isAliveMethod(object obj)
	{
		// A direct cast, so the response must be a BGCommandResponse. If the command is not done,
		// the current scene is reloaded.
		BGCommand.BGCommandResponse commandResponse = (BGCommand.BGCommandResponse)obj;
		if(!commandResponse.isDone) {
			Application.LoadLevel(Application.loadedLevel);
		}
	}

	public void Update_Expirience(int expirienceAmount)
	{
		AchievementHandler.get.Update_Expirience (expirienceAmount);
		TutorialHandler.get.Check_Expirience_Add ();
	}

	public void Update_Resource_Add(string resourceType, int resourceAmount)
	{
		AchievementHandler.get.Update_Resource_Add (resourceType, resourceAmount);
		TutorialHandler.get.Check_Resource_Add (resourceType, resourceAmount);
	}

	public void Update_Resource_Remove(string resourceType, int resourceAmount)
	{
		AchievementHandler.get.Update_Resource_Remove (resourceType, resourceAmount);
		TutorialHandler.get.Check_Resource_Remove (resourceType, resourceAmount);
	}

	public void Update_Inventory_Add(string inventoryID, string inventoryUID, int inventoryAmount)
	{
		AchievementHandler.get.Update_Inventory_Add (inventoryID, inventoryUID, inventoryAmount);
		TutorialHandler.get.Check_Inventory_Add (inventoryID, inventoryUID, inventoryAmount);
	}

	public void Update_Inventory_Remove(string inventoryID, string inventoryUID, int inventoryAmount)
	{
		AchievementHandler.get.Update_Inventory_Remove (inventoryID, inventoryUID, inventoryAmount);
		TutorialHandler.get.Check_Inventory_Remove (inventoryID, inventoryUID, inventoryAmount);
	}

	public void Update_Inventory_Ready(string inventoryID, string inventoryUID, int inventoryAmount)
	{
		TutorialHandler.get.Check_Inventory_Ready (inventoryID, inventoryUID, inventoryAmount);
	}

	public void Update_Building_OnMap_Add(string buildingID, string buildingUID, int buildingAmount)
	{
		AchievementHandler.get.Update_Building_OnMap_Add (buildingID, buildingUID, buildingAmount);
		TutorialHandler.get.Check_Building_OnMap_Add (buildingID, buildingUID, buildingAmount);
	}

	public void Update_Building_OnMap_Remove(string buildingID, string buildingUID, int buildingAmount)
	{
		AchievementHandler.get.Update_Building_OnMap_Remove (buildingID, buildingUID, buildingAmount);
		TutorialHandler.get.Check_Building_OnMap_Remove (buildingID, buildingUID, buildingAmount);
	}

	public void Update_Building_OnMap_ConstructedComplete(string buildingID, string buildingUID)
	{
		TutorialHandler.get.Update_Building_OnMap_ConstructedComplete (buildingID, buildingUID);
	}

	public void Update_Building_OnMap_ConstructedComplete_Open(string buildingID, string buildingUID)
	{
		TutorialHandler.get.Update_Building_OnMap_ConstructedComplete_Open (buildingID, buildingUID);
	}

	public void Update_Building_Inventory_Add(string inventoryID, string inventoryUID, int inventoryAmount)
	{
		AchievementHandler.get.Update_Building_Inventory_Add (inventoryID, inventoryUID, inventoryAmount);
		TutorialHandler.get.Check_Building_Inventory_Add (inventoryID, inventoryUID, inventoryAmount);
	}

	public void Update_Building_Inventory_Remove(string inventoryID, string inventoryUID, int inventoryAmount)
	{
		AchievementHandler.get.Update_Building_Inventory_Remove (inventoryID, inventoryUID, inventoryAmount);
		TutorialHandler.get.Check_Building_Inventory_Remove (inventoryID, inventoryUID, inventoryAmount);
	}

	public void Update_Building_OnMap_SpeedUp(string inventoryID)
	{
		TutorialHandler.get.Check_Building_OnMap_SpeedUp (inventoryID);
	}

	public void Update_Character_Move_To_Complete(string characterID, string characterUID)
	{
		TutorialHandler.get.Check_Character_Move_To_Complete (characterID, characterUID);
	}

	public void Update_Neighbor_Buy(string neighborID, string neighborUID, string inventoryID, string inventoryUID, int inventoryAmount)
	{
		TutorialHandler.get.Check_Neighbor_Buy (neighborID, neighborUID, inventoryID, inventoryUID, inventoryAmount);
	}

	/// <summary>
	/// Rounds the value and maps it to a ten-point band, clamped to 100. For example, 37.4 rounds
	/// to 37 and gives "31-40%", 40 gives "31-40%", 10.4 gives "0-10%", 10.6 gives "11-20%", and
	/// 150 clamps to 100 and gives "91-100%".
	/// </summary>
	public string FloatToPercentRange(float value)
	{
		value = Mathf.Round (value);

		if (value <= 10) {
			return "0-10%";
		} else {
			int result = Mathf.Clamp ((int)value, 0, 100);

			// Exact multiples of ten end their band, so 40 maps to 31-40 rather than 41-50.
			if (result % 10 == 0) {
				return (result - 9) + "-" + result + "%";
			} else {
				return ((result / 10) * 10 + 1) + "-" + ((result / 10) * 10 + 10) + "%";
			}
		}
	}
}
