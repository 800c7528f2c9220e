// Jobs J9 (animals: add one to its paddock, feed it, collect its product) and J10 (fruit trees: harvest, ask for help,
// clear the dead tree) through the Player's commands: a tap on the paddock or the tree opens its menu, whose item is
// dragged onto the animal or the tree at the screen points that `show` prints.
using System;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class AnimalTreeJobsTests : IDisposable
{
	GameRun game;
	public void Dispose() { game.Dispose(); }

	// The new user's farm, edited, started; the tutorial's camera move has come to rest.
	void Start(Action<XElement> edit)
	{
		game = new GameRun(edit);
		game.Start();
		// The drags use screen points, and those shift while the camera is still moving.
		EngineLoop.RunUntil(() => string.IsNullOrEmpty(CameraHandler.get.cameraAnimationMoveID), 10);
	}

	// The farm's count of an item (a data row, added if missing).
	static void Item(XElement farm, string id, int count)
	{
		// SingleOrDefault throws if two rows carry the same name.
		XElement data = farm.Element("data"), row = data.Elements("row").SingleOrDefault(r => (string)r.Attribute("name") == id);
		if (row == null) data.Add(row = new XElement("row", new XAttribute("name", id)));
		row.SetAttributeValue("count", count);
	}

	// An apple tree on the farm after that many harvests (slotCount: 1-3 bearing, 4 spent), in that state.
	static void AppleTree(XElement farm, int slotCount, string state)
	{
		farm.Element("map").Add(new XElement("row", new XAttribute("id_obj", "AppleTree_0"), new XAttribute("id_type", "4001"), new XAttribute("x", 18),
			new XAttribute("y", 28), new XAttribute("state", state), new XAttribute("slotCount", slotCount)));
	}

	static T Building<T>(string uid) where T : Component { return (T)BuildingHandler.get.data.Building_OnMap_Get(uid); }

	static int Count(string id) { return InventoryHandler.get.data.GetInventoryDataByID(id).Count; }

	/// <summary>
	/// These are scene object names: the type name, then the uid in brackets, as `show` prints
	/// them.
	/// </summary>
	const string Paddock = "ChickenPaddock_[ChickenPaddock_0]", Tree = "Apple Tree_[AppleTree_0]";

	[Fact]
	public void J9_AChickenBoughtIntoThePaddockIsFedAnotherOnesEggIsCollectedAndTheNextLoadShowsBoth()
	{
		Start(farm =>	// one chicken, its egg ready; feed for one
		{
			// The new farm is expected to hold at least three chickens; the indexing below throws
			// otherwise.
			XElement[] chickens = farm.Element("animals").Elements("row").ToArray();
			chickens[0].SetAttributeValue("state", TypesData.STATE_READY);
			chickens[1].Remove();
			chickens[2].Remove();
			Item(farm, "7010", 1);
		});
		int gold = ResourceHandler.get.Gold;
		game.Do("send UIStore UI_DoVisible_DoHide");
		game.Do("send UIStore OpenTab ANIMAL");
		// GameRun.At takes the paddock's screen point out of what `show` prints; the store item is
		// dropped there.
		game.Do("drag \"store_item_sprite_main [store_3004]\" 100 150 " + GameRun.At(game.Do("show \"" + Paddock + "\""), Paddock));
		game.Settle();
		BuildingTypeAnimalPaddock paddock = Building<BuildingTypeAnimalPaddock>("ChickenPaddock_0");
		Assert.Equal(2, paddock.GetAnimalsCount);
		BuildingTypeAnimal bought = paddock.buildingChildsAnimal[1];
		string uid = bought.data.UID;
		// The chicken from store item 3004 costs 15 gold.
		Assert.Equal(gold - 15, ResourceHandler.get.Gold);

		game.DragOnto(Paddock, "UICMAnimalPaddock", "inventory_7010", bought.name);	// only a hungry chicken takes the feed
		Assert.True(bought.InventoryOnProduction);
		// A fed chicken produces for 180 seconds.
		Assert.Equal(180, bought.inventoryTimeAction.DurationInSeconds);
		// The single feed set up above is spent: 1 - 1 = 0.
		Assert.Equal(0, Count("7010"));

		game.DragOnto(Paddock, "UICMAnimalPaddock", "inventory_7026", "Chicken_[Chicken_0]");	// only one whose egg is ready takes the basket
		// Collecting clears the ready egg and adds one 7061, which is what building 3004 creates
		// according to its data.
		Assert.False(Building<BuildingTypeAnimal>("Chicken_0").inventoryCompleted);
		Assert.Equal(1, Count("7061"));
		Assert.Equal(new[] { "BGCommand:addAnim", "BGCommand:feedAnim", "BGCommand:collectAnim" }, game.Received("BGCommand").Where(r => !r.EndsWith(":order_neigh_arrived")));	// the visitor's arrival aside

		// A second Start loads the farm again, so the purchase and the feeding must have been
		// kept.
		game.Start();	// the next start loads both: the bought one eating, the other hungry again
		Assert.Equal(2, Building<BuildingTypeAnimalPaddock>("ChickenPaddock_0").GetAnimalsCount);
		Assert.True(Building<BuildingTypeAnimal>(uid).InventoryOnProduction);
		Assert.False(Building<BuildingTypeAnimal>("Chicken_0").HasAddInventory);
	}

	[Fact]
	public void J9_WithoutFeedTheChickenStaysHungryAndTheNotEnoughDialogOpens()
	{
		Start(farm => { });
		// The unedited farm is expected to have too little 7010, so the drop fails.
		game.DragOnto(Paddock, "UICMAnimalPaddock", "inventory_7010", "Chicken_[Chicken_0]");
		Assert.True(UINotEnoughInventory.get.visible);
		Assert.False(Building<BuildingTypeAnimal>("Chicken_0").HasAddInventory);
		Assert.Empty(game.Received("BGCommand:feedAnim"));
	}

	[Fact]
	public void J10_AnAppleTreesLastHarvestSpendsItThenHelpIsAskedForAndTheDeadTreeIsClearedWithTheAxe()
	{
		Start(farm => AppleTree(farm, 3, TypesData.STATE_READY));
		game.Do("wait 1");	// the one-second tick sees the ripe apples
		BuildingTypeProductionTree tree = Building<BuildingTypeProductionTree>("AppleTree_0");
		int xp = LevelHandler.get.Experience;
		game.DragOnto(Tree, "UICMProductionTree", "inventory_7009", Tree);
		game.Do("wait 1.2");	// the tree's last stage plays
		// The third harvest yields 3 apples (7030) and 3 experience.
		Assert.Equal(3, Count("7030"));
		Assert.Equal(xp + 3, LevelHandler.get.Experience);
		// slotCount goes from 3 to 4, and 4 means spent.
		Assert.Equal(4, tree.data.SlotsCount);
		Assert.Equal(TypesData.STATE_BUILT, tree.buildingState);	// spent
		Assert.True(tree.treeBodyStateFour.activeSelf);

		game.DragOnto(Tree, "UICMProductionTree", "inventory_7132", Tree);
		Assert.True(tree.helpSign.activeSelf);
		// Asking for help moves slotCount from 4 to 5.
		Assert.Equal(5, tree.data.SlotsCount);

		game.DragOnto(Tree, "UICMProductionTree", "inventory_7022", Tree);
		game.Do("wait 2.2");	// the clearing and the fading
		Assert.Equal(0, Count("7022"));
		// Clearing the dead tree adds 4 experience on top of the harvest's 3.
		Assert.Equal(xp + 3 + 4, LevelHandler.get.Experience);
		Assert.DoesNotContain(Tree, game.Do("show buildingsRootProductionTree"));
		Assert.Equal(new[] { "BGCommand:productionTreeCollect", "BGCommand:10100003", "BGCommand:10100005" }, game.Received("BGCommand").Where(r => !r.EndsWith(":order_neigh_arrived")));
	}

	[Fact]
	public void J10_WithoutAnAxeTheDeadTreeStaysAndTheNotEnoughDialogOffersOne()
	{
		// A count of 0 makes sure there is no axe, whatever the new farm holds.
		Start(farm => { AppleTree(farm, 4, TypesData.STATE_BUILT); Item(farm, "7022", 0); });
		game.DragOnto(Tree, "UICMProductionTree", "inventory_7022", Tree);
		Assert.True(UINotEnoughInventory.get.visible);
		Assert.Contains("ui_not_enough_item_sprite [inventory_7022]", game.Do("show UINotEnoughInventory"));
		Assert.Equal(0, Count("7030"));	// the axe harvests nothing
		Assert.Contains(Tree, game.Do("show buildingsRootProductionTree"));
		Assert.Empty(game.Received("BGCommand:10100005"));
	}
}
