// Jobs J11 (remove an obstacle) and J12 (build the mine and dig in it) through the Player's commands: a player taps the
// obstacle or the mine, which opens its menu of tools, and drags a tool onto it at the screen points that `show` prints.
using System;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class ObstacleMineJobsTests : IDisposable
{
	GameRun game;
	public void Dispose() { game.Dispose(); }

	// The new user's farm at that level, its mine in that state, with these barn rows (an item ID and its count), once the camera's
	// opening zoom is over.
	void Start(int level, string mineState, params (string id, int count)[] items)
	{
		game = new GameRun(farm =>
		{
			// Single requires exactly one Mine row in the farm.
			farm.Element("map").Elements("row").Single(r => (string)r.Attribute("id_obj") == "Mine").SetAttributeValue("state", mineState);
			XElement data = farm.Element("data");
			// The third data row holds the level.
			data.Elements("row").ElementAt(2).SetAttributeValue("count", level);
			foreach (var (id, count) in items)
			{
				// An existing row gets the new count, otherwise a row is added. SingleOrDefault
				// throws if the name appears twice.
				XElement r = data.Elements("row").SingleOrDefault(e => (string)e.Attribute("name") == id);
				if (r == null) data.Add(r = new XElement("row", new XAttribute("name", id)));
				r.SetAttributeValue("count", count);
			}
		});
		game.Start();
		// This waits for the camera's opening zoom to end, so taps land where show prints.
		game.Do("wait 3");
	}

	// Taps a building or obstacle and waits for the camera to move to it.
	void Tap(string name) { game.Do("click \"" + name + "\""); game.Do("wait 2.5"); }

	// Drags the item of the menu with that sprite to a screen point.
	void Drag(string menu, string itemSprite, string to) { game.Do("drag " + GameRun.At(game.Do("show " + menu), "[" + itemSprite + "]") + " " + to); }

	// Where a tap reaches the object, dy pixels higher (off the menu's items that lie over the mine's middle).
	string Point(string name, int dy = 0)
	{
		int[] p = GameRun.At(game.Do("show \"" + name + "\""), name).Split(' ').Select(int.Parse).ToArray();
		return p[0] + " " + (p[1] + dy);
	}

	static int Count(string id) { return InventoryHandler.get.data.GetInventoryDataByID(id).Count; }

	/// <summary>
	/// Null once the bush has been removed.
	/// </summary>
	static BuildingTypeObstacle Bush() { return UnityEngine.Object.FindObjectsOfType<BuildingTypeObstacle>().SingleOrDefault(o => o.name == "Bush_[]"); }

	[Fact]
	public void J11_ABushIsClearedWithTheAxeFromItsMenuAndGivesItsExperience()
	{
		Start(1, "STILL_NOT_BUILT");
		Tap("Bush_[]");
		Assert.True(UICMObstacle.get.visible);
		Assert.Matches("item_sprite \\[inventory_7022\\]\\s+item_count \"1\"", game.Do("show UICMObstacle"));	// the axe, one in the barn
		Drag("UICMObstacle", "inventory_7022", Point("Bush_[]"));
		Assert.Equal(0, Count("7022"));
		Assert.False(UICMObstacle.get.visible);
		game.Do("wait 3");
		game.Settle();
		Assert.Null(Bush());
		// Clearing the bush gives 3 experience.
		Assert.Equal(3, LevelHandler.get.Experience);
		Assert.Single(game.Received("BGCommand:REMOVE_OBSTACLE"));
	}

	[Fact]
	public void J11_WithoutAnAxeTheBushStaysAndTheNotEnoughDialogOpens()
	{
		// A count of 0 overrides the axe the new farm holds.
		Start(1, "STILL_NOT_BUILT", ("7022", 0));
		Tap("Bush_[]");
		Drag("UICMObstacle", "inventory_7022", Point("Bush_[]"));
		Assert.True(UINotEnoughInventory.get.visible);
		game.Do("wait 2");
		game.Settle();
		Assert.NotNull(Bush());
		Assert.Empty(game.Received("BGCommand:REMOVE_OBSTACLE"));
	}

	[Fact]
	public void J12_TheMineIsBuiltForGoldThenAPickaxeDigsIronOreThatATapCollects()
	{
		// Level 10, with one 7050 in the barn for the dig.
		Start(10, "STILL_NOT_BUILT", ("7050", 1));
		BuildingTypeMine mine = UnityEngine.Object.FindObjectsOfType<BuildingTypeMine>().Single();
		game.Do("click Mine_[Mine]");
		Assert.True(UIMine.get.visible);
		game.Do("send UIMine UI_BuildMine");
		Assert.Equal(BuildingTypeMine.STATE.IN_PROGRESS, mine.mineState);
		// Building the mine takes all the gold the new farm starts with.
		Assert.Equal(0, ResourceHandler.get.Gold);
		TimeAction timer = TimeActionHandler.get.GetTimeActionByUID("Mine");
		// Moving the start back by the whole duration makes the timer due at once.
		timer.StartTime -= TimeSpan.FromSeconds(timer.DurationInSeconds);	// the clock moves on; the game sees it at its next tick
		game.Do("wait 1.5");
		game.Do("click Mine_[Mine]");	// the repaired mine is taken over
		game.Settle();
		Assert.Equal(BuildingTypeMine.STATE.BUILT, mine.mineState);

		Tap("Mine_[Mine]");
		Assert.True(UICMMine.get.visible);
		// The point is moved 100 pixels off the mine's middle so the drop misses the menu's items.
		Drag("UICMMine", "inventory_7050", Point("Mine_[Mine]", 100));
		game.Settle();
		Assert.Equal(0, Count("7050"));
		// The dig leaves one 7055 ready to collect.
		Assert.Equal(new[] { "7055" }, mine.inventoryInReady.Values.Select(i => i.ID));
		int xp = LevelHandler.get.Experience;
		game.Do("click Mine_[Mine]");
		game.Do("wait 1.5");	// the experience flies to its bar
		game.Settle();
		Assert.Equal(1, Count("7055"));
		Assert.Empty(mine.inventoryInReady);
		// Collecting gives 4 experience.
		Assert.Equal(xp + 4, LevelHandler.get.Experience);
		// Only the commands are kept, minus the neighbour's arrival, so the list holds just the
		// mine's steps in order.
		Assert.Equal(new[] { "BGCommand:BuildMine", "BGCommand:checkOnMap", "BGMine", "BGCommand:collectProd" },
			game.Received("BG").Where(r => r == "BGMine" || r.StartsWith("BGCommand:") && r != "BGCommand:order_neigh_arrived"));
	}

	[Fact]
	public void J12_WithoutDynamiteTheMineFindsNothingAndTheNotEnoughDialogOpens()
	{
		Start(10, "BUILT");
		BuildingTypeMine mine = UnityEngine.Object.FindObjectsOfType<BuildingTypeMine>().Single();
		Tap("Mine_[Mine]");
		Drag("UICMMine", "inventory_7051", Point("Mine_[Mine]", 100));
		Assert.True(UINotEnoughInventory.get.visible);
		game.Settle();
		Assert.Empty(mine.inventoryInReady);
		Assert.Empty(game.Received("BGMine"));
	}
}
