// The world and the service wrappers: a purchase the store pays, a failed download of version.xml, and a
// building reached through the BuildingType contract; through the handlers the game reaches as X.get, wired as
// the scene holds them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class WorldTests : IDisposable
{
	/// <summary>
	/// Each test gets its own data directory under the system temp path, because xUnit builds a new
	/// instance of this class per test and the GUID makes the name unique.
	/// </summary>
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "bg-world-tests-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Both variables are read before the constructor overwrites them, so Dispose can put them
	/// back; an unset variable reads as null, and setting null removes it again.
	/// </summary>
	readonly string oldDataPath = Environment.GetEnvironmentVariable("BG_DATA_PATH");
	readonly string oldRoot = Environment.GetEnvironmentVariable("BG_GAME_ROOT");

	public WorldTests()
	{
		Environment.SetEnvironmentVariable("BG_DATA_PATH", dataPath);	// PlayerPrefs of this test only
		Environment.SetEnvironmentVariable("BG_GAME_ROOT", Root());	// the game's Resources (data files)
		// The engine loop is reset only after both variables are set, so it starts under this
		// test's data path and game root.
		EngineLoop.Reset();
	}

	public void Dispose()
	{
		// Teardown resets the loop and clears the host map before restoring the environment, then
		// deletes the data directory with everything in it.
		EngineLoop.Reset();
		WWW.SetHostMap(null);
		Environment.SetEnvironmentVariable("BG_DATA_PATH", oldDataPath);
		Environment.SetEnvironmentVariable("BG_GAME_ROOT", oldRoot);
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}

	/// <summary>
	/// Each call makes a new GameObject named after the component type, so lookups by that type
	/// name find it.
	/// </summary>
	static T Add<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();
	/// <summary>
	/// CallerFilePath fills in this source file's path at compile time; from tests/Game.Tests two
	/// levels up is the repository root.
	/// </summary>
	static string Root([System.Runtime.CompilerServices.CallerFilePath] string here = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", ".."));

	// the popup line UIPopupMessage puts under its window
	static UIPopupMessage PopupMessage()
	{
		// The window panel and a prefab with a UILabel are set by hand, so the count of the
		// panel's children tells how many popup lines were shown.
		var popup = Add<UIPopupMessage>();
		popup.windowPanel = new GameObject("popup_window").transform;
		popup.popupPrefab = new GameObject("popup_prefab");
		popup.popupPrefab.AddComponent<UILabel>();
		return popup;
	}

	[Fact]
	public void ABuyTheStorePaysIsCheckedByTheServerThenAddsThePack()
	{
		var server = new GameServer.StandIn();
		server.Start(0, 0, Path.Combine(Root(), "001_Assets/src/Assets/Resources/TextAssets/ObjectsData"));
		try
		{
			var network = Add<NetworkHandler>();
			network.networkInit = Add<NetworkInit>();
			var client = Add<BGClientHandler>();
			client.bgClientInit = Add<BGClientInit>();
			client.bgClientDataManager = Add<BGClientDataManager>();
			// The back-references between handlers and data managers are set by hand; nothing here
			// wires them.
			client.bgClientDataManager.bgClientHandler = client;
			var user = Add<UserHandler>();
			user.userDataManager = Add<UserDataManager>();
			user.userDataManager.userHandler = user;
			Add<UIConnectionLost>().panel = new GameObject("panel");
			Add<UILoadingScreen>();
			Add<ServerTests.Ticker>();
			Add<GameLogic>().enabled = false;	// its Start would start the whole game
			Add<AchievementHandler>();
			Add<TutorialHandler>();
			Add<CharacterOrderCourierHandler>();
			var resource = Add<ResourceHandler>();
			resource.resourceDataManager = Add<ResourceDataManager>();
			resource.resourceDataManager.resourceHandler = resource;
			var uiResource = Add<UIResource>();
			uiResource.uiResourceGoldLabel = Add<UILabel>();
			uiResource.uiResourceRubyLabel = Add<UILabel>();
			// Starting at 25 rubies lets the wait below detect a change; 75 afterwards means one
			// pack added 50.
			resource.Ruby = 25;
			Add<BGUnityAnalytics>();
			Add<BGInAppPurchase>();
			Add<LevelHandler>().Level = 6;
			var popup = PopupMessage();
			var shop = Add<UIInAppPurchase>();
			// The pool limits are saved before BGClientInit caps them and restored right after, so
			// later async work is not left with that single thread.
			System.Threading.ThreadPool.GetMaxThreads(out int workers, out int ports);
			BGClientHandler.get.Initialization();
			System.Threading.ThreadPool.SetMaxThreads(workers, ports);	// BGClientInit caps the pool at one thread, which the test runs on
			UserHandler.get.Initialization();
			NetworkHandler.get.Initialization();
			NetworkHandler.get.networkTypeData.ServerPort = server.TcpPort.ToString();
			NetworkHandler.get.ConnectionStart();	// sign-up and sign-in
			// Waits for the connection and for a login to be stored, which come from sign-up and
			// sign-in; the limit is 20.
			Assert.True(EngineLoop.RunUntil(() => BGClientHandler.get.isConnectionReady && !string.IsNullOrEmpty(user.userTypeData?.Login), 20));

			Billing.BillingStore.ApproveNextPurchase();
			shop.SendMessage("BuyRubies", 1);

			Assert.True(EngineLoop.RunUntil(() => ResourceHandler.get.Ruby != 25, 20));
			Assert.Equal(75, ResourceHandler.get.Ruby);
			Assert.Equal(0, popup.windowPanel.childCount);
			// Received is only read while holding its lock.
			lock (server.Received) Assert.Contains(server.Received, r => r.StartsWith("BGRequest") && r.Contains("5674477"));

			// Without a new approval the store does not pay: the rubies stay at 75 and, with no
			// wait, one popup line is already there.
			shop.SendMessage("BuyRubies", 1);	// the approval was for one purchase only
			Assert.Equal(75, ResourceHandler.get.Ruby);
			Assert.Equal(1, popup.windowPanel.childCount);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void AFailedDownloadOfTheVersionFileShowsConnectionLost()
	{
		// Binding to port 0 takes a free port, and stopping the listener leaves that port with
		// nothing listening, so the mapped host cannot be reached.
		var closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		int port = ((IPEndPoint)closed.LocalEndpoint).Port;
		closed.Stop();
		WWW.SetHostMap("data.example=127.0.0.1:" + port);	// nobody answers there

		Add<GameObjectHandler>();
		Add<ObjectPoolHandler>();
		Add<UIHanlder>();
		Add<BGGameAnalytics>();
		Add<BGPlayServices>();
		var downloader = Add<BGAsyncDownloader>();
		var game = Add<GameHandler>();
		var lost = Add<UIConnectionLost>();
		lost.panel = new GameObject("connection_lost_panel");
		lost.panel.transform.parent = new GameObject("ui_root").transform;
		lost.panel.AddComponent<UIPanel>();

		// as GameHandler.Game_LoadingStart asks for version.xml
		downloader.OnDownloadComplete += game.OnDownloadComplete;
		// The version link is passed both as the address and as the second argument.
		downloader.DownloadTextAsync(GameHandler.XML_VERSION_LINK, GameHandler.XML_VERSION_LINK);

		Assert.True(EngineLoop.RunUntil(() => UIConnectionLost.get.visible, 20));
		Assert.True(lost.panel.activeSelf);
	}

	[Fact]
	public void BuildingHandlerStartsTheOldestQueuedProductOfAProductionBuildingThroughBuildingType()
	{
		Add<GameLogic>().enabled = false;	// its Start would start the whole game
		var time = Add<TimeActionHandler>();
		time.timeActionDataManager = Add<TimeActionDataManager>();
		TimeActionHandler.get.Initialization();
		var inventory = Add<InventoryHandler>();
		inventory.inventoryDataManager = Add<InventoryDataManager>();
		inventory.inventoryDataManager.inventoryHandler = inventory;
		// Type 7020 takes 600 seconds to make, which the started time action is built from.
		inventory.InventoriesTypeData = new Dictionary<string, InventoryData> {
			{ "7020", new InventoryData { ID = "7020", Name = "bread", TimeAction = new TimeActionTypeData { DurationInSeconds = 600 } } } };
		var buildings = Add<BuildingHandler>();
		buildings.buildingDataManager = Add<BuildingDataManager>();
		buildings.buildingDataManager.buildingHandler = buildings;
		buildings.BuildingsOnMap = new Dictionary<string, BuildingType>();

		// a bakery as GI_Init leaves it
		var bakery = new GameObject("bakery").AddComponent<BuildingTypeProductionBuilding>();
		bakery.data = new BuildingData { ID = "2001", UID = "bakery-1", SlotsCount = 2 };
		bakery.inventoriesInProduction = new List<InventoryData>();
		bakery.inventoryInReady = new Dictionary<string, InventoryData>();
		bakery.currentGameObjectType = new GameObjectType();
		buildings.BuildingsOnMap.Add("bakery-1", bakery);

		// the server's products: a loaf put in a minute ago, then one put in five minutes ago
		var response = new BGLoadingData.BGLoadingDataResponse { crops = new BGLoadingData.BGLoadingDataCrops(), products = new BGLoadingData.BGLoadingDataProducts() };
		// The two products are added to parallel lists, newest first: index 0 is loaf-new from
		// 60000 ms ago and index 1 is loaf-old from 300000 ms ago.
		foreach (var (uid, msAgo) in new[] { ("loaf-new", 60000L), ("loaf-old", 300000L) })
		{
			response.products.id_obj.Add("bakery-1"); response.products.id_sub.Add(uid); response.products.id_type.Add("7020");
			response.products.state.Add(TypesData.STATE_IN_PROGRESS); response.products.timeStart.Add(msAgo);
		}

		BuildingHandler.get.Network_CreateBuildingInventory(response);

		// The building is read back as the base BuildingType; the assertions show the queue sorted
		// oldest first, the oldest loaf made current, and a time action started for it alone.
		BuildingType building = BuildingHandler.get.data.GetBuildingOnMapByUID("bakery-1");
		Assert.Equal("loaf-old", building.inventoryCurrent.UID);
		Assert.Equal(new[] { "loaf-old", "loaf-new" }, bakery.inventoriesInProduction.ConvertAll(i => i.UID));
		Assert.NotNull(TimeActionHandler.get.GetTimeActionByUID("loaf-old"));
		Assert.Null(TimeActionHandler.get.GetTimeActionByUID("loaf-new"));
	}
}
