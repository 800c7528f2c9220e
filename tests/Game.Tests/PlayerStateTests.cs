// The player's state: gold and rubies, level, barn and silo, timers; through the handlers the game reaches as X.get,
// wired as the scene holds them and fed the loading data the server sends.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests the player's gold, rubies, level, barn, silo and timers with no server and no Player run:
/// the constructor points PlayerPrefs at a fresh folder, builds only the handlers these tests reach
/// and wires each handler to its data manager and labels. It then initializes inventory, timers and
/// level and feeds one loading response to the resource, level and inventory handlers. Each test
/// then calls the handlers' data methods directly. Dispose resets the engine loop and restores the
/// saved environment variable.
/// </summary>
public class PlayerStateTests : IDisposable
{
	/// <summary>
	/// A new folder name for each test instance, so no test reads PlayerPrefs that another one
	/// saved.
	/// </summary>
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "bg-state-tests-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Kept for Dispose; if it was unset, setting it back to null removes the variable again.
	/// </summary>
	readonly string oldDataPath = Environment.GetEnvironmentVariable("BG_DATA_PATH");

	public PlayerStateTests()
	{
		Environment.SetEnvironmentVariable("BG_DATA_PATH", dataPath);	// PlayerPrefs of this test only
		EngineLoop.Reset();
		Scene();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		Environment.SetEnvironmentVariable("BG_DATA_PATH", oldDataPath);
		// The constructor never creates this folder, so it exists only if something saved
		// PlayerPrefs.
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}

	/// <summary>
	/// Each component gets its own new GameObject named after its type.
	/// </summary>
	static T Add<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();

	static void Scene()
	{
		Add<GameLogic>().enabled = false;	// its Start would start the whole game
		Add<AchievementHandler>();
		Add<TutorialHandler>();
		Add<CharacterOrderCourierHandler>();

		var resource = Add<ResourceHandler>();
		// The handler and its data manager point at each other, and both links are set by hand.
		resource.resourceDataManager = Add<ResourceDataManager>();
		resource.resourceDataManager.resourceHandler = resource;
		var uiResource = Add<UIResource>();
		uiResource.uiResourceGoldLabel = Add<UILabel>();
		uiResource.uiResourceRubyLabel = Add<UILabel>();

		var level = Add<LevelHandler>();
		level.levelDataManager = Add<LevelDataManager>();
		level.levelDataManager.levelHandler = level;
		var uiLevel = Add<UILevel>();
		uiLevel.uiLevelLabel = Add<UILabel>();
		uiLevel.uiExpirienceLabel = Add<UILabel>();
		uiLevel.uiExpirienceBarSprite = Add<UI2DSprite>();
		Add<UINewLevel>().visible = true;	// already on screen: the test looks at what it is told to show

		var time = Add<TimeActionHandler>();
		time.timeActionDataManager = Add<TimeActionDataManager>();

		var inventory = Add<InventoryHandler>();
		inventory.inventoryInit = Add<InventoryInit>();
		inventory.inventoryDataManager = Add<InventoryDataManager>();
		inventory.inventoryDataManager.inventoryHandler = inventory;

		// Initialization comes before the loading data below is fed to the handlers.
		InventoryHandler.get.Initialization();
		TimeActionHandler.get.Initialization();
		LevelHandler.get.Initialization();
		// gold 500, rubies 25, level 1, XP 0, barn and silo 50, 49 eggs, 6 wheat
		var response = new BGLoadingData.BGLoadingDataResponse { data = new BGLoadingData.BGLoadingDataUser() };
		// These eight rows are read by their place, so their names stay empty; the items after
		// them are named by ID.
		foreach (int count in new[] { 500, 25, 1, 0, 0, 0, 50, 50 }) { response.data.name.Add(""); response.data.count.Add(count); }
		response.data.name.Add("7061"); response.data.count.Add(49);
		response.data.name.Add("7001"); response.data.count.Add(6);
		ResourceHandler.get.Network_UpdateData(response);
		LevelHandler.get.Network_UpdateData(response);
		InventoryHandler.get.Network_UpdateData(response);
	}

	[Fact]
	public void ExperiencePastTheThresholdRaisesTheLevelAndCarriesTheRestOver()
	{
		// Going from level 1 to 2 takes 10 XP: 9 stays at level 1, and 9 + 5 = 14 gives level 2
		// with 14 - 10 = 4 left over.
		Assert.Equal(10, LevelHandler.get.ExperienceLevelTable[1]);	// Game_LevelData
		LevelHandler.get.data.AddExperience(9);
		Assert.Equal(1, LevelHandler.get.Level);

		LevelHandler.get.data.AddExperience(5);
		Assert.Equal(2, LevelHandler.get.Level);
		Assert.Equal(4, LevelHandler.get.Experience);
		Assert.Equal(2, UINewLevel.get.level);
		// The label is only checked after frames have run, so RunUntil waits for it; "4 / 30"
		// means level 2 needs 30 XP.
		Assert.True(EngineLoop.RunUntil(() => UILevel.get.uiExpirienceLabel.text == "4 / 30", 10));
		Assert.Equal("2", UILevel.get.uiLevelLabel.text);
	}

	[Fact]
	public void AddingToAFullBarnIsRefusedAndTheLastCropIsFlagged()
	{
		InventoryData egg = InventoryHandler.get.data.GetInventoryDataByID("7061");
		// The barn holds 50 and the 6 wheat are not counted in it: 49 + 2 eggs is refused, 49 + 1
		// fills it, and removing 51 of 50 is refused.
		Assert.False(InventoryHandler.get.data.AddInventory(egg, 2));
		Assert.Equal(49, InventoryHandler.get.data.GetInventoryCount("7061"));
		Assert.True(InventoryHandler.get.data.AddInventory(egg, 1));
		Assert.Equal(50, InventoryHandler.get.BarnSize);
		Assert.False(InventoryHandler.get.data.RemoveInventory(egg, 51));
		Assert.Equal(new[] { "7061" }, Array.ConvertAll(InventoryHandler.get.data.GetItemsTypeBarnSortedByCountAndRequireLevel, b => b.ID));

		// Taking all 6 wheat counts as the last crop, while taking 5 does not.
		Assert.True(InventoryHandler.get.data.IsLastCrop("7001", 6));
		Assert.False(InventoryHandler.get.data.IsLastCrop("7001", 5));
		Assert.True(InventoryHandler.get.data.RemoveInventory(InventoryHandler.get.data.GetInventoryDataByID("7001"), 6));
		Assert.Equal(0, InventoryHandler.get.SiloSize);
	}

	[Fact]
	public void UpgradingTheFullBarnMovesItToItsNextCapacity()
	{
		RequireTypeData barn = InventoryHandler.get.data.GetRequiredById("5002");
		// The barn is full after one more egg, and AddBarnMaxCount raises it to GetBarnNextCount,
		// which leaves room for another.
		Assert.Equal(InventoryHandler.get.BarnMaxSize, barn.increaseXpCount[2]);	// the file's start is the new farm's barn
		Assert.Equal(0, InventoryHandler.get.data.GetBarnIncreaseCount);
		InventoryData egg = InventoryHandler.get.data.GetInventoryDataByID("7061");
		Assert.True(InventoryHandler.get.data.AddInventory(egg, 1));
		Assert.False(InventoryHandler.get.data.AddInventory(egg, 1));

		int next = InventoryHandler.get.data.GetBarnNextCount();
		Assert.True(next > InventoryHandler.get.BarnMaxSize);
		InventoryHandler.get.data.AddBarnMaxCount();
		Assert.Equal(next, InventoryHandler.get.BarnMaxSize);
		Assert.Equal(1, InventoryHandler.get.data.GetBarnIncreaseCount);
		Assert.True(InventoryHandler.get.data.AddInventory(egg, 1));
	}

	[Fact]
	public void ATimerCompletesAfterItsTimeAndASpeedUpAtOnceForItsRubies()
	{
		InventoryData wheat = InventoryHandler.get.data.GetInventoryDataByID("7001");
		var updates = new List<float>();
		object completed = null;
		// A one-second timer: the first update only reports progress, and after 1.1 s the update
		// calls the completion callback with the object that was passed in, then removes the
		// timer.
		TimeActionHandler.get.TimeAction_Add("crop", new TimeAction("BUILD", 1, DateTime.Now, string.Empty), wheat,
			o => completed = o, o => updates.Add(((TimeAction)o).PercentageComplete));
		TimeActionHandler.get.TimeAction_Update();
		Assert.Null(completed);
		Assert.Single(updates);
		System.Threading.Thread.Sleep(1100);
		TimeActionHandler.get.TimeAction_Update();
		Assert.Same(wheat, completed);
		Assert.Equal(1f, updates[updates.Count - 1]);
		Assert.Null(TimeActionHandler.get.GetTimeActionByUID("crop"));

		bool built = false;
		TimeActionHandler.get.TimeAction_Add("house", new TimeAction("BUILD", 3600, DateTime.Now, string.Empty), null, o => built = o is TimeAction, null, TypesData.TIME_ACTION_TYPE_BUILDING);
		TimeAction house = TimeActionHandler.get.GetTimeActionByUID("house");
		// 3600 s is 60 minutes, and 60 / 5 = 12 rubies.
		int cost = TimeActionHandler.get.SpeedUp_Coast(house);
		Assert.Equal(12, cost);	// one ruby for every started five minutes
		Assert.True(ResourceHandler.get.data.RubyCheckPrice(cost));
		ResourceHandler.get.data.RemoveRuby(cost);
		TimeActionHandler.get.SpeedUp("house");
		Assert.True(built);
		// 25 - 12 = 13, so SpeedUp completes the timer without taking the rubies itself; this test
		// removes them.
		Assert.Equal(13, ResourceHandler.get.Ruby);
		Assert.Equal("Complete", TimeActionHandler.get.TimeToString(house.RemainingTime));
		Assert.Null(TimeActionHandler.get.GetTimeActionByUID("house"));
	}
}
