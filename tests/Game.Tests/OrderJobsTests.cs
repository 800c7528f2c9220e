// Orders and buyers (J20-J23): the order board and its courier, the neighbour who buys, the turtle boat, the mystery box;
// each run through the Player's commands against the server stand-in, from the level that unlocks it.
using System;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class OrderJobsTests : IDisposable
{
	GameRun game;
	public void Dispose() { game.Dispose(); }

	// the farm at that level (data row 2), with more goods in the barn and silo (data rows from 8: inventory ID, count)
	void Start(int level, Action<XElement> edit = null, params (string id, int count)[] goods)
	{
		game = new GameRun(farm =>
		{
			XElement data = farm.Element("data");
			data.Elements("row").ElementAt(2).SetAttributeValue("count", level);
			// Each good is appended as a new row, never merged, so an id the farm already holds
			// ends up in two rows.
			foreach (var g in goods) data.Add(new XElement("row", new XAttribute("name", g.id), new XAttribute("count", g.count)));
			// The edit runs after the level and goods are set, so it can override them.
			edit?.Invoke(farm);
		});
		game.Start();
	}

	static int Has(string id) { return InventoryHandler.get.data.GetInventoryDataByID(id).Count; }
	/// <summary>
	/// Waits 5 seconds unless told otherwise.
	/// </summary>
	static bool Until(Func<bool> done, float seconds = 5) { return EngineLoop.RunUntil(done, seconds); }
	int Sent(string command) { return game.Received("BGCommand:" + command).Length; }

	// J20: the courier stands by the board; the first order (2 wheat, the barn holds 6) is sent, the courier carries the
	// goods away, the slot waits for a new customer and the sent order counts for the achievements (J24: Google Play, signed
	// in by the test's own call); back with the gold, opening the board hands over gold and XP.
	[Fact]
	public void TheCourierDeliversAnOrderTheBarnCanPayAndBringsItsGoldBack()
	{
		Start(4);
		GooglePlayManager.ApproveNextConnect("g1024");
		// The connect is made now so the sent order counts for an achievement.
		SA_Singleton<GooglePlayManager>.Instance.Connect();
		CharacterOrderCourier courier = CharacterOrderCourierHandler.get.currentCharacterOrderCourier;
		Assert.True(Until(() => courier.characterState == TypesData.CHARACTER_COURIER_STATE_STAND, 10));
		game.Do("click \"Order Board_[OrderBoard]\"");
		game.Settle();
		game.Do("send UIOrders SelectItem 0");
		game.Do("wait 0.2");
		Assert.Contains("endPointOrderName \"Hugo's Farm\"", game.Do("show UIOrders"));

		game.Do("send UIOrders Send");
		// The barn goes from 6 wheat to 4.
		Assert.Equal(4, Has("7001"));	// the goods leave with the courier at once (its walk out takes 5 s)
		Assert.Equal(TypesData.CHARACTER_COURIER_STATE_MOVE_OUT_WITH_GOODS, courier.characterState);
		// a new customer comes after a wait: the card the board's next answer makes (Settle may end before that answer's
		// callback is queued: BGPayloadWorker marks the connection ready first)
		Assert.True(Until(() => game.Do("show UIOrders").Contains("orderRemovedItemPrefab(Clone)")));
		Assert.Equal(1, Sent("order_table_done"));
		Assert.True(Until(() => SA_Singleton<GooglePlayManager>.Instance.achievements.ContainsKey("YOUR_ACHIEVEMENT_ID_01")));	// Order Master

		game.Do("send UIOrders UI_DoHide");
		Assert.DoesNotContain("endPointOrderName", game.Do("show UIOrders"));
		// Ten-times speed shortens the courier's trip. It is set back to 1 before the tap.
		Time.timeScale = 10;	// the courier's trip
		Assert.True(Until(() => courier.characterState == TypesData.CHARACTER_COURIER_STATE_STAND_WITH_GOLD));
		Time.timeScale = 1;
		game.Do("tap " + GameRun.At(game.Do("show"), "Order Board_[OrderBoard]"));	// where show prints it (the Farmhouse lies over its middle)
		// The order pays 20 gold on top of 500, and 5 XP.
		Assert.True(Until(() => ResourceHandler.get.Gold == 520 && LevelHandler.get.Experience == 5));
		game.Settle();
		Assert.Equal(TypesData.CHARACTER_COURIER_STATE_STAND, courier.characterState);
		Assert.Equal(1, Sent("order_table_collect"));
	}

	// J20: an order the barn cannot pay (eggs missing) offers to buy the missing goods, and nothing is sent
	[Fact]
	public void AnOrderTheBarnCannotPayOffersTheMissingGoods()
	{
		Start(4);
		CharacterOrderCourier courier = CharacterOrderCourierHandler.get.currentCharacterOrderCourier;
		Assert.True(Until(() => courier.characterState == TypesData.CHARACTER_COURIER_STATE_STAND, 10));
		game.Do("click \"Order Board_[OrderBoard]\"");
		game.Settle();
		game.Do("send UIOrders SelectItem 1");
		game.Do("send UIOrders Send");
		game.Do("wait 0.5");
		Assert.True(UINotEnoughInventory.get.visible);
		// The wheat stays at 6.
		Assert.Equal(6, Has("7001"));
		Assert.Equal(TypesData.CHARACTER_COURIER_STATE_STAND, courier.characterState);
		Assert.Equal(0, Sent("order_table_done"));
	}

	// J21: the neighbour who has arrived is tapped, shows what he wants (2 wheat for 10 gold), buys it and walks off;
	// the next one is only on the way
	[Fact]
	public void ANeighbourBuysGoodsForGoldAndWalksOff()
	{
		Start(3);
		CharacterNeighbor neighbour = CharacterNeighborHandler.get.currentCharacterNeighbor;
		Assert.True(Until(() => neighbour.characterState == TypesData.CHARACTER_STATE_MOVE_STAND));
		game.Do("click characterObjectsParent/CharacterNeighbor");
		string dialog = game.Do("show UICharacterNeighbor");
		Assert.Contains("uiLabelItemsCount \"2\"", dialog);
		Assert.Contains("uiLabelItemsCoast \"10\"", dialog);
		Assert.Contains("uiLabelItemsHas \"6\"", dialog);

		game.Do("send UICharacterNeighbor UI_DoYes");
		// Selling 2 wheat leaves 4 of the 6.
		Assert.Equal(4, Has("7001"));
		// 500 plus the 10 gold he pays.
		Assert.True(Until(() => ResourceHandler.get.Gold == 510 && LevelHandler.get.Experience == 5));
		Time.timeScale = 10;
		// Unity's == reports a destroyed object as null, so this waits until the neighbour is
		// gone.
		Assert.True(Until(() => neighbour == null));	// gone
		Time.timeScale = 1;
		game.Settle();
		Assert.Equal(1, Sent("order_neigh_done"));
		// Two visitor requests in all, one of them for the next neighbour on the way.
		Assert.Equal(2, game.Received("BGVisitor").Length);
		Assert.Null(CharacterNeighborHandler.get.currentCharacterNeighbor);
	}

	// J21: turning the neighbour down keeps the goods and tells the server
	[Fact]
	public void ANeighbourTurnedDownLeavesTheGoods()
	{
		Start(3);
		CharacterNeighbor neighbour = CharacterNeighborHandler.get.currentCharacterNeighbor;
		Assert.True(Until(() => neighbour.characterState == TypesData.CHARACTER_STATE_MOVE_STAND));
		game.Do("click characterObjectsParent/CharacterNeighbor");
		game.Do("send UICharacterNeighbor UI_DoNo");
		game.Settle();
		Assert.Equal(6, Has("7001"));
		Assert.Equal(500, ResourceHandler.get.Gold);
		Assert.Equal(1, Sent("order_neigh_cancel"));
		Assert.Equal(TypesData.CHARACTER_STATE_MOVE_OUT_COMPLETE, neighbour.characterState);
	}

	// J22: at the built dock the boat waits with three boxes; each is filled from the barn and silo (gold and XP each),
	// then the full boat is sent: its XP and rubies, and it sails off until the next shipment
	[Fact]
	public void TheTurtleBoatIsLoadedBoxByBoxAndSails()
	{
		Start(14, farm => farm.Element("map").Elements("row").First(r => (string)r.Attribute("id_obj") == "TurtleBoat").SetAttributeValue("state", "BUILT"),
			("7003", 3), ("7061", 2));
		game.Do("click \"Turtle Boat_[TurtleBoat]\"");
		Assert.True(UITortugaBoat.get.visible);
		// The boat offers three boxes.
		Assert.Equal(3, game.Do("show UITortugaBoat").Split('\n').Count(l => l.Contains("turtleItemPrefab(Clone)")));
		for (int i = 0; i < 3; i++)
		{
			game.Do("send UITortugaBoat SelectItem " + i);
			game.Do("send UITortugaBoat Send");
		}
		// One box each takes 2 of 7001 (6 to 4), 1 of 7003 (3 to 2) and 1 of 7061 (2 to 1).
		Assert.Equal(new[] { 4, 2, 1 }, new[] { Has("7001"), Has("7003"), Has("7061") });
		// The three boxes give 60 gold and 18 XP in all.
		Assert.True(Until(() => ResourceHandler.get.Gold == 560 && LevelHandler.get.Experience == 18));

		game.Do("send UITortugaBoat SendBoat 0");
		// Sending the boat adds 28 rubies and 40 XP, taking the XP from 18 to 58.
		Assert.True(Until(() => ResourceHandler.get.Ruby == 28 && LevelHandler.get.Experience == 58));
		game.Settle();
		// 10170003 is sent once per box, and 10170002 once for the boat.
		Assert.Equal(3, Sent("10170003"));
		Assert.Equal(1, Sent("10170002"));
		Assert.False(UITortugaBoat.get.visible);
		Assert.Equal(TypesData.STATE_IN_PROGRESS, UITortugaBoat.get.currentTortugaBoat.state);
		Assert.True(CharacterTurtleBoatHandler.get.turtleBoat.moving);	// sailing off
		Assert.False(UITortugaBoat.get.turtleArrived);
	}

	// J23: from level 5 a waiting mystery box is offered; opening it puts its eggs in the barn and its gold in the purse
	[Fact]
	public void TheMysteryBoxOpensIntoTheBarnAndThePurse()
	{
		// Both rows share the id Box: one holds 2 of 7061, the other 30 gold. Each has a timeEnd
		// of 3600000.
		Start(5, farm => farm.Element("mysteryBox").Add(
			new XElement("row", new XAttribute("id_obj", "Box"), new XAttribute("id_type", "7061"), new XAttribute("count", 2), new XAttribute("timeEnd", 3600000)),
			new XElement("row", new XAttribute("id_obj", "Box"), new XAttribute("id_type", "GOLD"), new XAttribute("count", 30), new XAttribute("timeEnd", 3600000))));
		Assert.True(UIMysteryBox.get.visible);
		game.Do("send UIMysteryBox DoYes");
		game.Settle();
		Assert.Equal(2, Has("7061"));
		// 500 plus the box's 30 gold.
		Assert.True(Until(() => ResourceHandler.get.Gold == 530));
		Assert.False(UIMysteryBox.get.visible);
		Assert.Equal(1, Sent("collectMysteryBox"));
	}
}
