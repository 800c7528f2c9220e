/*
 * Drives the startup loading chain, in which each step initializes a group of handlers and then
 * starts the next step, either directly or through a callback. Game_LoadingStart starts two
 * branches in parallel: a version check download and a splash or movie timer. The xmlOk and
 * splashOk flags make whichever branch finishes last call NetworkConnectionStart. The version
 * check either accepts the local data, downloads fresh data files, or stops at an update pop-up.
 * From there the chain runs through world, building and camera loading to Game_LoadingEnd, which
 * switches gameState to GAME.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameHandler : MonoBehaviour {
	/// <summary>
	/// This one string is passed as both the URL and the result id of the version download.
	/// </summary>
	public const string XML_VERSION_LINK = "https://data.example/version.xml";

	public GameInit gameInit;
	public GameDataManager gameDataManager;

	/// <summary>
	/// Filled by GameInit.InitLinks and keyed by data file name; UpdateXMLFiles uses each dropbox
	/// key as the result id, which SaveXML then uses as the file name.
	/// </summary>
	public Dictionary<string, string> driveLinks;
	public Dictionary<string, string> dropboxLinks;

	public GameData gameData;
	public GameState gameState;
	public int count;
	public bool gameLoaded;

	/// <summary>
	/// Screen diagonal in inches; at or below this value the device counts as a smartphone.
	/// </summary>
	public float threshold = 6.0f;
	private bool isSmartphone;

	/// <summary>
	/// Set only when the version check passes or all data files have been saved.
	/// </summary>
	private bool xmlOk;
	/// <summary>
	/// Set when the splash or movie wait ends; together with xmlOk it lets whichever branch
	/// finishes second start the network step.
	/// </summary>
	private bool splashOk;
	public string serverTutorialID;
	/// <summary>
	/// Held from the start of the data file update until all files are saved, then written to
	/// PlayerPrefs under "XMLVersion".
	/// </summary>
	public string cloudVersion;
	/// <summary>
	/// Counts successful data file downloads; OnXMLDownLoadComplete compares it with 14.
	/// </summary>
	public int linksCount;

	public static GameHandler get {
		get {
			return Singleton<GameHandler>.Instance;
		}
	}

	public void Initialization() {
		gameInit.Do_Load();
	}

	public GameDataManager data {
		get {
			return this.gameDataManager;
		}
	}

	/// <summary>
	/// Computes the diagonal in inches from pixels and dpi. For example, 1080x1920 at 480 dpi gives
	/// 2.25 and 4.0 inches and a diagonal of about 4.59, so it is a smartphone. A dpi of zero makes
	/// the division give infinity, and the device is then not treated as a smartphone.
	/// </summary>
	public void ResolvePhone()
	{
		float phoneHeight = Screen.height / Screen.dpi;
		float phoneWidth = Screen.width / Screen.dpi;

		float value = Mathf.Sqrt(phoneHeight * phoneHeight + phoneWidth * phoneWidth);

		this.isSmartphone = value <= this.threshold;
	}

	public bool IsSmartphone
	{
		// The size is resolved again on every read, so the result always follows the current
		// Screen values.
		get {
			this.ResolvePhone();
			return this.isSmartphone;
		}
	}

	public int LevelId()
	{
		this.ResolvePhone();
		// Returns 2 on a smartphone and 3 otherwise.
		int result = (!this.isSmartphone) ? 3 : 2;
		Debug.Log(result);
		return result;
	}

	public void Game_LoadingStart() {
		HintHandler.get.Initialization();
		UILoadingScreen.get.UI_ProgressBar_Text ("Connection");
		UILoadingScreen.get.UI_ProgressBar_Init (5.0f);
		BGClientHandler.get.Initialization ();
		LanguageHandler.get.Initialization ();

		Debug.Log ("Started loading xml...");
		xmlOk = false;
		// The handler is subscribed before the download starts, so the completion event cannot
		// fire before it is attached.
		BGAsyncDownloader.Instance.OnDownloadComplete += OnDownloadComplete;
		BGAsyncDownloader.Instance.DownloadTextAsync (XML_VERSION_LINK, XML_VERSION_LINK);

		// Both branches set splashOk when they finish; only the splash branch shows and hides the
		// splash and loading UI.
		if (gameData.FirstLoad) {
			StartCoroutine (ShowMovieScreen ());
		} else {
			StartCoroutine (ShowSplashScreen ());
		}
	}

	IEnumerator ShowSplashScreen () {
		splashOk = false;
		UISplashScreen.get.UI_DoVisible ();
		UILoadingScreen.get.UI_DoVisible ();
		yield return new WaitForSeconds (gameData.SplashScreenShowTime);
		UISplashScreen.get.UI_DoHide ();
		splashOk = true;
		// If the version check has already passed, this branch finishes second and continues
		// loading.
		if (xmlOk) {
			NetworkConnectionStart ();
		}
	}

	IEnumerator ShowMovieScreen () {
		yield return new WaitForSeconds (gameData.MovieScreenShowTime);
		splashOk = true;
		if (xmlOk) {
			NetworkConnectionStart ();
		}
	}

	public void NetworkConnectionStart() {
		UILoadingScreen.get.UI_ProgressBar_Add ();
		UserHandler.get.Initialization ();
		TutorialHandler.get.Initialization ();
		NetworkHandler.get.Initialization ();
		NetworkHandler.get.ConnectionStart ();
	}

	/// <summary>
	/// Runs after the connection; each following method starts the next one, so the order of
	/// handler initialization goes along the chain.
	/// </summary>
	public void NetworkConnectionComplete() {
		SettingsHandler.get.Initialization ();
		CellHandler.get.Initialization ();
		InventoryHandler.get.Initialization ();
		TimeActionHandler.get.Initialization ();
		AnimationHandler.get.Initialization ();
		LevelHandler.get.Initialization ();
		AchievementHandler.get.Initialization ();
		WorldLoadStart ();
		UILoadingScreen.get.UI_ProgressBar_Add ();
	}

	public void WorldLoadStart() {
		ObjectPoolHandler.get.Initialization ();
		UIFriends.get.Initialization ();
		AudioHandler.get.Initialization ();
		CharacterNeighborHandler.get.Initialization ();
		MapHandler.get.Initialization ();
		UILoadingScreen.get.UI_ProgressBar_Text ("Loading");
		// WorldLoadComplete is passed as a callback, so the chain resumes only when the map has
		// loaded.
		MapHandler.get.LoadMapMain(WorldLoadComplete);
	}

	public void WorldLoadComplete() {
		VFXHandler.get.Initialization ();
		WorldBuildingLoadStart ();
		UILoadingScreen.get.UI_ProgressBar_Add ();
	}

	public void WorldBuildingLoadStart() {
		BuildingHandler.get.Initialization ();
		NetworkHandler.get.BGClientRequest_BGLoadingDataResponse ();
	}

	public void WorldBuildingLoadComplete() {
		ResourceLoadStart ();
		CharacterOrderCourierHandler.get.Initialization ();
		// The box handler is initialized only from level 5 upward.
		if (LevelHandler.get.Level >= 5) {
			MysterryBoxHandler.get.Initialiazation ();
		}
		// CameraLoadStart runs synchronously through CameraLoadComplete and Game_LoadingEnd, so
		// the progress bar step below comes after loading has ended.
		CameraLoadStart ();
		UILoadingScreen.get.UI_ProgressBar_Add ();

		if (BGFacebook.Instance.isLoggedIn ()) {
			BGFacebook.Instance.GetFriends ();
			BGFacebook.Instance.GetUserData ();
		}
	}

	public void ResourceLoadStart() {
		RegisterPushDevice ();
	}

	public void ResourceLoadComplete() {
		
	}

	public void CameraLoadStart() {
		CameraHandler.get.Initialization ();
		CameraLoadComplete ();
	}

	public void CameraLoadComplete() {
		UIHanlder.get.Initialization ();
		Game_LoadingEnd();
		UILoadingScreen.get.UI_ProgressBar_Add ();
	}

	public void Game_LoadingEnd() {
		gameLoaded = true;
		UILoadingScreen.get.UI_DoHide();
		gameState = GameState.GAME;
		UILoadingScreen.get.UI_ProgressBar_Add ();
		CameraAnimationStart ();
		// TutorialHandler is initialized a second time here, after NetworkConnectionStart did so;
		// a non-empty server tutorial ID then skips ahead to that point.
		TutorialHandler.get.Initialization ();

		if (!string.IsNullOrEmpty (serverTutorialID)) {
			TutorialHandler.get.SkipTutorialToServerID (serverTutorialID);
		}

		TutorialHandler.get.CountReadyChicken ();
		TutorialHandler.get.Check_Tutorial ();

		UISilo.get.DetectBuldingLevel ();
		UIBarn.get.DetectBuldingLevel ();
	}

	public void CameraAnimationStart() {
		CameraHandler.get.cameraInit.CameraInitializationAnimation (CameraAnimationComplete);
	}

	public void CameraAnimationComplete() {

	}

	public void mUpdate()
	{
		if (gameState == GameState.GAME) {
		}
	}

	/// <summary>
	/// A null result counts as a lost connection. Otherwise the cloud and bundled version lists are
	/// compared: index 1 holds a repository version and index 0 a data version. For example, local
	/// 1.2 against cloud 1.3 shows the update pop-up and leaves xmlOk false, so loading does not go
	/// on. Equal repository versions with a differing data version start a download of all data
	/// files.
	/// </summary>
	public void OnDownloadComplete(object result, string resultId) {
		if (result != null) {
			string text = result as string;
			BGAsyncDownloader.Instance.OnDownloadComplete -= OnDownloadComplete;

			XMLManager<InventoryTypeData> versionsDownload = new XMLManager<InventoryTypeData>();
			List<InventoryTypeData> cloudVersionData = versionsDownload.LoadFromString(text);

			List<InventoryTypeData> localData = versionsDownload.Load("version");

			// The invariant culture parses a value such as "1.5" the same way whatever the device
			// locale is.
			float localXmlRepoVersion = float.Parse(localData[1].Name, System.Globalization.CultureInfo.InvariantCulture);
			float cloudXmlRepoVersion = float.Parse(cloudVersionData[1].Name, System.Globalization.CultureInfo.InvariantCulture);

			if (localXmlRepoVersion < cloudXmlRepoVersion) {

				BGPlayServices.Instance.UpdateGamePopUp();

			} else {
				// Either the version saved after a previous update or the bundled version can
				// match the cloud one.
				if (PlayerPrefs.GetString ("XMLVersion", "").Equals (cloudVersionData [0].Name) || localData [0].Name.Equals (cloudVersionData [0].Name)) {
					xmlOk = true;
					if (splashOk) {
						NetworkConnectionStart ();
					}
				} else {
					cloudVersion = cloudVersionData [0].Name;
					UpdateXMLFiles ();
				}
			}
		} else {
			Debug.Log ("Connection Lost!@!!");
			BGPlayServices.Instance.ConnectionLost();
		}
	}

	public void RegisterPushDevice() {
		OneSignal.GetIdsAvailable(RetrieveUserID);
	}

	/// <summary>
	/// The PlayerPrefs flag is set only in the callback, so registration is sent again on later
	/// loads until the server has answered once.
	/// </summary>
	void RetrieveUserID(string userID, string pushToken) {
		int sent = PlayerPrefs.GetInt("notification_user_sent", 0);
		if (sent == 0) {
			BGClientHandler.get.SetNotificationID (userID, RetrieveUserIdCallBack);
		}
	}

	void RetrieveUserIdCallBack(object response) {
		PlayerPrefs.SetInt("notification_user_sent", 1);
	}

	/// <summary>
	/// Starts every dropbox download at once; the results arrive in any order and are told apart by
	/// their key.
	/// </summary>
	public void UpdateXMLFiles() {
		BGAsyncDownloader.Instance.OnDownloadComplete += OnXMLDownLoadComplete;
		foreach(KeyValuePair<string,string> links in dropboxLinks) {
			BGAsyncDownloader.Instance.DownloadTextAsync (links.Value, links.Key);
		}
	}

	public void OnXMLDownLoadComplete(object result, string resultId) {
		if (result != null) {
			string text = result as string;
			SaveXML (text, resultId);
			Debug.Log (resultId + " Success");

			// 14 equals the number of dropbox links that GameInit adds, so the flag is set only
			// after every file has been saved.
			if (++linksCount == 14) {
				xmlOk = true;
				PlayerPrefs.SetString ("XMLVersion", cloudVersion);

				if (splashOk) {
					NetworkConnectionStart ();
				}
			}
		} else {
			UIConnectionLost.get.UI_DoVisible ();
			Debug.Log (resultId + " Failed");
		}
	}

	/// <summary>
	/// Picks the generic saver type by file name and writes the raw text to "&lt;name&gt;.bin".
	/// Names that match no branch are not written.
	/// </summary>
	private void SaveXML(string text, string fileName)
	{
		if (fileName.Equals ("Game_BuildingDataField") ||
		    fileName.Equals ("Game_BuildingDataProductionBuilding") ||
		    fileName.Equals ("Game_BuildingDataAnimal") ||
		    fileName.Equals ("Game_BuildingStaticSpecial") ||
		    fileName.Equals ("Game_BuildingDataDecor") ||
		    fileName.Equals ("Game_BuildingDataProductionTree") ||
		    fileName.Equals ("Game_BuildingDataObstacle")) {

			BGDataSaver<BuildingTypeData> gameInfoDataSaver = new BGDataSaver<BuildingTypeData> ();
			gameInfoDataSaver.SaveToStream(fileName+".bin", text);

		} else if (fileName.Equals ("Game_InventoryData") ||
		           fileName.Equals ("Game_LevelGifts")) {

			BGDataSaver<InventoryTypeData> gameInfoDataSaver = new BGDataSaver<InventoryTypeData> ();
			gameInfoDataSaver.SaveToStream(fileName+".bin", text);

		} else if (fileName.Equals ("Game_InventoryRequireData")) {

			BGDataSaver<RequireTypeData> gameInfoDataSaver = new BGDataSaver<RequireTypeData> ();
			gameInfoDataSaver.SaveToStream(fileName+".bin", text);

		} else if (fileName.Equals ("Game_LevelData")) {

			BGDataSaver<LevelTypeData> gameInfoDataSaver = new BGDataSaver<LevelTypeData> ();
			gameInfoDataSaver.SaveToStream(fileName+".bin", text);

		} else if (fileName.Equals ("Game_TutorialData")) {

			BGDataSaver<TutorialTypeData> gameInfoDataSaver = new BGDataSaver<TutorialTypeData> ();
			gameInfoDataSaver.SaveToStream(fileName+".bin", text);

		} else if (fileName.Equals ("Game_ResourceData")) {

			BGDataSaver<ResourceTypeData> gameInfoDataSaver = new BGDataSaver<ResourceTypeData> ();
			gameInfoDataSaver.SaveToStream(fileName+".bin", text);
		}
	}
}
