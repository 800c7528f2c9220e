// The roadside shop and its neighbours (J17 sell, J18 newspaper, J19 a friend's farm and shop, J34 a friend's help and the
// notifications), through the Player's commands. Every new farm is at level 7 (shop and newspaper open) with two slots in its
// shop: an advertised offer of 2 wheat and a slot a buyer has paid for while the player was away; and user2 among those who
// helped the player (the friends list's first tab). A second player signs up as user2 when a test needs one.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class ShopJobsTests : IDisposable
{
	readonly GameRun game = new GameRun(farm =>
	{
		// The third data row is the level: 7 opens the shop and the newspaper.
		farm.Element("data").Elements("row").ElementAt(2).SetAttributeValue("count", 7);
		farm.Element("market").Add(
			new XElement("row", new XAttribute("id_obj", "Offer"), new XAttribute("id_type", "7001"), new XAttribute("count", 2), new XAttribute("price", 10), new XAttribute("isAd", true)),
			new XElement("row", new XAttribute("id_obj", "Sold"), new XAttribute("id_type", "7001"), new XAttribute("count", 1), new XAttribute("price", 12), new XAttribute("sold", true),
				new XAttribute("id_buyer", "user9"), new XAttribute("farmName", "Hill Farm")));
		// user2 is listed as a helper of this player.
		farm.Add(new XElement("helpers", new XElement("row", new XAttribute("id_friend", "user2"), new XAttribute("farmName", "Hill Farm"), new XAttribute("level", 7))));
	});

	public void Dispose() { game.Dispose(); }

	static int Wheat { get { return InventoryHandler.get.data.GetInventoryDataByID("7001").Count; } }
	/// <summary>
	/// The tree is found by the UID it gets on a load.
	/// </summary>
	static BuildingTypeProductionTree AppleTree { get { return (BuildingTypeProductionTree)BuildingHandler.get.data.GetBuildingOnMapByUID("Apple Tree_0"); } }

	// an item of the planted apple tree's menu dragged onto it; its stage plays
	void OnTree(string itemSprite)
	{
		game.DragOnto(PlantedTree, "UICMProductionTree", itemSprite, PlantedTree);
		game.Do("wait 1.5");
	}

	const string PlantedTree = "Apple Tree_[]";	// its name where it was planted (its UID comes with the next load)

	// what the game logs (Log.Set) while the commands run
	static string Logged(Action run)
	{
		// Log.Set output reaches the console, so the console is swapped; finally restores it even
		// when an assertion inside fails.
		TextWriter stdout = Console.Out, log = new StringWriter();
		Console.SetOut(log);
		try { run(); } finally { Console.SetOut(stdout); }
		return log.ToString();
	}

	// a tap on the n-th slot of the open shop, at the screen point `show` gives for it
	string TapSlot(int n)
	{
		// Each match captures a slot's two signed screen coordinates; n picks the slot.
		var m = System.Text.RegularExpressions.Regex.Matches(game.Do("show UIRoadsideShop/panel/itemsParent"), "rss_item\\(Clone\\) @(-?\\d+) (-?\\d+)")[n];
		return game.Do("tap " + m.Groups[1].Value + " " + m.Groups[2].Value);
	}

	// Start, then let the first tutorial's camera move end (input waits for it).
	void Begin()
	{
		game.Start();
		game.Do("wait 3");
	}

	// A second player signs up (user2: the seller, the friend), through the game's own client.
	void OtherPlayer()
	{
		// The answer is ignored; Settle waits for the sign-up to finish.
		BGClientHandler.get.SignUp(answer => { });
		game.Settle();
	}

	[Fact]
	public void J17_ASoldSlotPaysOutAndAFreeSlotTakesGoodsOnSale()
	{
		Begin();
		int gold = ResourceHandler.get.Gold;
		game.Do("click \"Roadside Shop_[RoadsideShop]\"");
		game.Settle();
		game.Do("wait 0.5");
		Assert.Contains("item_sold_user_name_label \"Hill Farm\"", game.Do("show UIRoadsideShop/panel/itemsParent"));

		TapSlot(1);	// the sold slot: its gold comes in
		game.Settle();
		game.Do("wait 2");
		// The sold slot's price of 12 gold is paid out.
		Assert.Equal(gold + 12, ResourceHandler.get.Gold);
		Assert.Single(game.Received("BGCommand:10060003"));

		TapSlot(1);	// now free: wheat from the silo goes on sale
		game.Do("wait 0.5");
		game.Do("click putOnSaleItemPrefab(Clone)");
		game.Do("send UIPutOnSale PutOnSaleButton");
		game.Settle();
		string sale = game.Do("show UIRoadsideShop/panel/itemsParent");
		Assert.Contains("item_sale_label_count \"3x\"", sale);
		Assert.Single(game.Received("BGCommand:addItemShop"));
		Assert.Equal(3, Wheat);

		// A second start reloads the farm, so the shop below comes from the server.
		Begin();	// the shop as the server keeps it: the same slots, count and price
		game.Do("click \"Roadside Shop_[RoadsideShop]\"");
		game.Settle();
		Assert.Equal(sale, game.Do("show UIRoadsideShop/panel/itemsParent"));

		TapSlot(1);	// the sale's edit panel: its delete button takes the slot off sale for a ruby
		game.Do("wait 0.5");
		game.Do("click edit_sale_button_delete");
		game.Settle();
		Assert.DoesNotContain("item_sale_label_count \"3x\"", game.Do("show UIRoadsideShop/panel/itemsParent"));
		Assert.Single(game.Received("BGCommand:10060004"));
	}

	// J34: user1 plants an apple tree, harvests it three times (each sped up) and asks for help on the spent tree; user2 finds
	// user1's farm through the newspaper and waters it; user1's next load shows the tree growing the helped fruit, with its
	// helper on a tap before the friends list was ever opened; the minute's notification then shows the shop's sold slot.
	[Fact]
	public void J34_AFriendWatersTheSpentTreeThePlayerAskedHelpForAndTheNotificationShowsASaleMadeWhileAway()
	{
		Begin();
		// The screen point of cell 18,28, where the tree is dropped.
		Vector3 cell = CameraHandler.get.mainCamera.WorldToScreenPoint(CellHandler.get.CellVectorToWorldPosition(new CellVector(18, 28)));
		game.Do("send UIStore UI_DoVisible_DoHide");
		game.Do("send UIStore OpenTab TREE");
		game.Do("drag \"store_item_sprite_main [store_4001]\" 100 150 " + (int)cell.x + " " + (int)cell.y);
		game.Settle();
		// Three harvests, each sped up before the fruit is collected.
		for (int harvest = 0; harvest < 3; harvest++)
		{
			game.Do("click \"" + PlantedTree + "\"");
			game.Do("send UIInventoryProgressBar UI_Button_SpeedUp");
			game.Settle();
			OnTree("inventory_7009");
		}
		OnTree("inventory_7132");	// the spent tree asks for help
		Assert.True(AppleTree.helpSign.activeSelf);
		// Kept so user1 can sign in again later.
		string user1 = PlayerPrefs.GetString("BGLogin"), pass1 = PlayerPrefs.GetString("BGPass");

		// With no login stored, the next start signs up a new player.
		PlayerPrefs.DeleteKey("BGLogin");	// user2, new
		Begin();
		game.Do("click \"Newspaper_[Newspaper]\"");
		game.Settle();
		game.Do("wait 1");
		game.Do("tap " + GameRun.At(game.Do("show UINewspaper"), "paperItemOnSalePrefab(Clone)"));
		game.Settle();
		game.Do("send UIRoadsideShop UI_DoHide");
		Assert.Equal(user1, UIUserMap.get.friendId);
		Assert.True(AppleTree.helpSign.activeSelf);
		int xp = LevelHandler.get.Experience;
		game.Do("click \"Apple Tree_[Apple Tree_0]\"");	// beyond the screen's edge
		game.Settle();
		game.Do("wait 2");
		// Watering a friend's tree gives 5 XP.
		Assert.Equal(xp + 5, LevelHandler.get.Experience);
		Assert.Single(game.Received("BGCommand:10100004"));

		PlayerPrefs.SetString("BGLogin", user1);	// user1 again
		PlayerPrefs.SetString("BGPass", pass1);
		Begin();
		// The tree comes back with six slots after the help.
		Assert.Equal(6, AppleTree.data.SlotsCount);
		Assert.False(AppleTree.helpSign.activeSelf);
		Assert.DoesNotContain("Exception", Logged(() => game.Do("click \"Apple Tree_[Apple Tree_0]\"")));	// the helper's tile is there before the friends list was opened
		Assert.True(UIInventoryProgressBar.get.visible);
		Assert.Contains("ui_friends_user_name_label", game.Do("show UIInventoryProgressBar"));	// its helper
		Assert.Equal("user2", AppleTree.data.HelperID);

		GameObject glow = UIRoadsideShop.get.roadsideShopGlowObject;
		Assert.False(glow.activeSelf);
		// Sixty seconds of play, past the minute's update.
		Player.Wait(60, false);	// GameLogic.dataUpdate asks the server every minute
		game.Settle();
		Assert.True(glow.activeSelf);	// the shop glows: a slot was sold
		Assert.Single(game.Received("BGRequest:5674839"));	// the push id: once on this device, whatever the starts and logins
	}

	[Fact]
	public void J18_AnAdInTheNewspaperLeadsToTheSellersFarmAndShop()
	{
		Begin();
		OtherPlayer();
		game.Do("click \"Newspaper_[Newspaper]\"");
		game.Settle();
		game.Do("wait 1");
		string paper = game.Do("show UINewspaper");
		Assert.Contains("sell_item_product_count \"2x\"", paper);	// user2's advertised wheat

		game.Do("tap " + GameRun.At(paper, "paperItemOnSalePrefab(Clone)"));	// the ad, where the screen shows it
		game.Settle();
		game.Do("wait 1");
		Assert.Equal("user2", UIUserMap.get.friendId);
		Assert.True(UIUserMap.get.visible && UIRoadsideShop.get.isFriend);
		Assert.Contains("item_sale_label_count \"2x\"", game.Do("show UIRoadsideShop/panel/itemsParent"));	// the seller's shop, open
		// Opening the seller's shop asks the server for it.
		Assert.Single(game.Received("BGMagazine"));
	}

	// J19: a helper's farm and Stein's, each opened from the friends list, and left for home (Stein's by "Me").
	[Fact]
	public void J19_AHelperAndSteinAreVisitedFromTheFriendsListAndLeftForHome()
	{
		Begin();
		OtherPlayer();
		game.Do("send UIFriends UI_OpenClose");
		game.Do("send UIFriends UI_DoVisible_OpenTab need_help");
		// Everything the game logs during these visits is captured.
		string log = Logged(() =>	// while the friends' farms load
		{
			game.Do("click user2");
			game.Settle();
			Assert.NotEmpty(game.Received("BGTurtleBoat"));
			Assert.True(UIUserMap.get.visible && UIRoadsideShop.get.isFriend);
			Assert.Equal("user2", UIUserMap.get.friendId);
			game.Do("send UIUserMap UI_Button_Home");
			game.Settle();
			Assert.False(UIUserMap.get.visible || UIRoadsideShop.get.isFriend);

			game.Do("send UIFriends UI_OpenClose");
			game.Do("send UIFriends UI_DoVisible_OpenTab friends");
			game.Do("click \"CL1:I01:Stein\"");
			game.Settle();
			Assert.True(UIUserMap.get.visible && UIUserMap.get.userSteinIcon.gameObject.activeSelf);
			Assert.Contains("Farmhouse_[Farmhouse]", game.Do("show \"Farmhouse_[Farmhouse]\""));
			game.Do("send UIFriends UI_OpenClose");
			game.Do("click Me");
			game.Settle();
		});
		Assert.DoesNotContain("We have a problem", log);	// the friend's dock is not built: no boat to read; Stein's farm is one
		Assert.False(UIUserMap.get.visible || UIRoadsideShop.get.isFriend);
		Assert.Equal(5, game.Received("BGLoadingData").Length);	// own farm, the friend's, own again, Stein's, own again
	}
}
