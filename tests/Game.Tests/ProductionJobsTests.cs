// Jobs J5-J8 (construction, fields, speed-ups, production buildings) through the Player's commands: a player taps a
// building, which opens its menu or progress bar, and drags an item of the menu onto the building at the screen points
// that `show` prints. Time passing is the timer's start moved back (the game's timers run on the clock).
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class ProductionJobsTests : IDisposable
{
	/// <summary>
	/// Created by Start, which every test calls first.
	/// </summary>
	GameRun game;
	public void Dispose() { game.Dispose(); }

	// The new user's farm at level 3 with a bakery (row state; its middle, where a drop lands, clear of the paddock and
	// the field behind it), gold, rubies and wheat as given; started, the first tutorial's camera move come to rest.
	void Start(string bakeryState = null, int ruby = 25, int wheat = 6)
	{
		game = new GameRun(farm =>
		{
			// Data rows are read by position: index 1 is the rubies, index 2 the level.
			XElement[] data = farm.Element("data").Elements("row").ToArray();
			data[1].SetAttributeValue("count", ruby);
			data[2].SetAttributeValue("count", 3);
			// The wheat row is found by its item id.
			data.Single(r => (string)r.Attribute("name") == "7001").SetAttributeValue("count", wheat);
			// The bakery is placed only when a state is given; timeStart 0 leaves it with no
			// running timer.
			if (bakeryState != null) farm.Element("map").Add(new XElement("row", new XAttribute("id_obj", "Bakery_1"), new XAttribute("id_type", "1002"),
				new XAttribute("x", 9), new XAttribute("y", 27), new XAttribute("state", bakeryState), new XAttribute("timeStart", 0)));
		});
		game.Start();
		// Input waits for the camera, so the test blocks until no camera move is running, up to
		// 10.
		EngineLoop.RunUntil(() => string.IsNullOrEmpty(CameraHandler.get.cameraAnimationMoveID), 10);
	}

	// Taps a building and waits for the camera to move to it.
	void Tap(string building) { game.Do("click \"" + building + "\""); game.Do("wait 2.5"); }

	// Taps a building (its menu opens) and drags the menu's item with that sprite onto it.
	void DragOnto(string building, string menu, string itemSprite)
	{
		Tap(building);
		// Drags from the item's screen point in the menu to the building's, both read from `show`
		// output.
		game.Do("drag " + GameRun.At(game.Do("show " + menu), "[" + itemSprite + "]") + " " + GameRun.At(game.Do("show \"" + building + "\""), building));
	}

	// The clock moves on by a timer's whole duration; the game sees it at its next one-second tick.
	void TimePasses(TimeAction timer) { timer.StartTime -= TimeSpan.FromSeconds(timer.DurationInSeconds); game.Do("wait 1.5"); }

	/// <summary>
	/// Single throws when no building, or more than one, ends with that UID.
	/// </summary>
	static T Building<T>(string uid) where T : Component { return UnityEngine.Object.FindObjectsOfType<T>().Single(b => b.name.EndsWith("_[" + uid + "]")); }

	static int Count(string id) { return InventoryHandler.get.data.GetInventoryDataByID(id).Count; }

	[Fact]
	public void J5_ABuildingBoughtFromTheStoreIsSpedUpWithRubiesThenFinishedByATap()
	{
		Start();	// a Feed Mill: a first bakery (Bakery_0) is sped up free below level 6 (Building_SpeedUp)
		game.Do("send UIStore UI_DoVisible_DoHide");
		game.Do("send UIStore OpenTab BUILDING");
		// From the store item's place at 100,150 to 800,150 on the map.
		game.Do("drag \"store_item_sprite_main [store_1001]\" 100 150 800 150");
		// Lets the server exchange finish before the state is checked.
		game.Settle();
		BuildingTypeProductionBuilding mill = UnityEngine.Object.FindObjectsOfType<BuildingTypeProductionBuilding>().Single();
		Assert.Equal(TypesData.STATE_IN_PROGRESS, mill.Building_State);
		game.Do("send UIStore UI_DoVisible_DoHide");
		Tap(mill.name);
		Assert.True(UIBuildingProgressBar.get.visible);
		Assert.Equal("1", UIBuildingProgressBar.get.uiInventorySpeedUpCoastLabel.text);	// half a minute left: one ruby
		game.Do("send UIBuildingProgressBar SpeedUp_Building");
		Assert.Equal(TypesData.STATE_READY, mill.Building_State);
		// 25 - 1 ruby.
		Assert.Equal(24, ResourceHandler.get.Ruby);
		int xp = LevelHandler.get.Experience;
		Tap(mill.name);
		game.Settle();
		game.Do("wait 3");
		Assert.Equal(TypesData.STATE_BUILT, mill.Building_State);
		// Finishing the building gives 10 XP.
		Assert.Equal(xp + 10, LevelHandler.get.Experience);
		// Each command goes to the server exactly once.
		Assert.Single(game.Received("BGCommand:speedUpMap"));
		Assert.Single(game.Received("BGCommand:checkOnMap"));
	}

	[Fact]
	public void J6_AFieldIsPlantedWithWheatThenHarvestedWithTheSickle()
	{
		Start();
		BuildingTypeField field = Building<BuildingTypeField>("Field_0");
		DragOnto("Field_[Field_0]", "UICMField", "inventory_7001");
		Assert.Equal(TypesData.STATE_IN_PROGRESS, field.buildingState);
		// Wheat takes 120 seconds to grow.
		Assert.Equal(120, field.inventoryTimeAction.DurationInSeconds);
		// Planting uses one seed: 6 - 1 = 5.
		Assert.Equal(5, Count("7001"));
		game.Settle();
		Assert.Single(game.Received("BGCommand:plantCrop"));

		TimePasses(field.inventoryTimeAction);
		Assert.Equal(TypesData.STATE_READY, field.buildingState);
		int xp = LevelHandler.get.Experience;
		// The sickle is dragged onto the ripe field.
		DragOnto("Field_[Field_0]", "UICMField", "inventory_7009");
		game.Do("wait 3");
		game.Settle();
		Assert.Equal(TypesData.STATE_BUILT, field.buildingState);
		// 5 + 2 = 7: the harvest brings two wheat.
		Assert.Equal(7, Count("7001"));
		Assert.Equal(xp + 1, LevelHandler.get.Experience);
		Assert.Single(game.Received("BGCommand:collectCrop"));
	}

	[Fact]
	public void J6_WithoutSeedsTheFieldStaysEmptyAndTheNotEnoughDialogOpens()
	{
		Start(wheat: 0);
		DragOnto("Field_[Field_0]", "UICMField", "inventory_7001");
		Assert.True(UINotEnoughInventory.get.visible);
		// Without seeds nothing is planted and no command is sent.
		Assert.Equal(TypesData.STATE_BUILT, Building<BuildingTypeField>("Field_0").buildingState);
		game.Settle();
		Assert.Empty(game.Received("BGCommand:plantCrop"));
	}

	[Fact]
	public void J7_AGrowingCropIsSpedUpWithARuby()
	{
		Start();
		BuildingTypeField field = Building<BuildingTypeField>("Field_0");
		DragOnto("Field_[Field_0]", "UICMField", "inventory_7001");
		Tap("Field_[Field_0]");
		Assert.True(UIInventoryProgressBar.get.visible);
		game.Do("send UIInventoryProgressBar UI_Button_SpeedUp");
		Assert.Equal(TypesData.STATE_READY, field.buildingState);
		// 25 - 1 ruby.
		Assert.Equal(24, ResourceHandler.get.Ruby);
		game.Settle();
		Assert.Single(game.Received("BGCommand:speedUpCrop"));
	}

	// The bar left open while the crop ripens takes its speed-up away.
	[Fact]
	public void J7_TheProgressBarLeftOpenShowsTheCropReadyWithoutASpeedUp()
	{
		Start();
		BuildingTypeField field = Building<BuildingTypeField>("Field_0");
		DragOnto("Field_[Field_0]", "UICMField", "inventory_7001");
		Tap("Field_[Field_0]");
		// One tick passes so the bar shows its running state, with its button, before time moves
		// on.
		game.Do("wait 1.5");
		Assert.True(UIInventoryProgressBar.get.ui_speedup_button.activeSelf);
		TimePasses(field.inventoryTimeAction);
		Assert.True(UIInventoryProgressBar.get.visible);
		Assert.False(UIInventoryProgressBar.get.ui_speedup_button.activeSelf);
	}

	[Fact]
	public void J7_WithoutRubiesTheCropKeepsGrowingAndTheRubyShopOpens()
	{
		Start(ruby: 0);
		BuildingTypeField field = Building<BuildingTypeField>("Field_0");
		DragOnto("Field_[Field_0]", "UICMField", "inventory_7001");
		Tap("Field_[Field_0]");
		game.Do("send UIInventoryProgressBar UI_Button_SpeedUp");
		Assert.True(UIInAppPurchase.get.visible);
		// With no rubies the crop keeps its timer and no command is sent.
		Assert.Equal(TypesData.STATE_IN_PROGRESS, field.buildingState);
		game.Settle();
		Assert.Empty(game.Received("BGCommand:speedUpCrop"));
	}

	[Fact]
	public void J8_BreadIsBakedFromWheatCollectedToTheBarnAndASlotIsAdded()
	{
		Start("BUILT");
		BuildingTypeProductionBuilding bakery = Building<BuildingTypeProductionBuilding>("Bakery_1");
		DragOnto("Bakery_[Bakery_1]", "UIContextMenuProductionBuilding", "inventory_7020");
		// The bread takes three wheat: 6 - 3 = 3.
		Assert.Equal(3, Count("7001"));
		Assert.Contains("cm_slot_item_icon [inventory_7020]", game.Do("show UIContextMenuProductionBuilding"));
		game.Settle();
		Assert.Single(game.Received("BGCommand:produceProd"));

		// The timer belongs to the item now in production.
		TimePasses(TimeActionHandler.get.GetTimeActionByUID(bakery.inventoryCurrent.UID));
		Assert.Single(bakery.inventoryInReady);
		int xp = LevelHandler.get.Experience;
		Tap("Bakery_[Bakery_1]");
		game.Do("wait 3");
		game.Settle();
		Assert.Equal(3, Count("7020"));
		// Collecting the bread gives 5 XP.
		Assert.Equal(xp + 5, LevelHandler.get.Experience);
		Assert.Single(game.Received("BGCommand:collectProd"));

		Assert.Equal("6", UICMProductionBuilding.get.uiCMDropSlotsObjects[2].GetComponentsInChildren<UILabel>().Single().text);	// the third slot: six rubies
		game.Do("send UIContextMenuProductionBuilding UI_AddSlot");
		Assert.Equal(3, bakery.data.SlotsCount);
		// 25 - 6 rubies for the third slot.
		Assert.Equal(19, ResourceHandler.get.Ruby);
		game.Settle();
		Assert.Single(game.Received("BGCommand:addSlotMap"));
	}
}
