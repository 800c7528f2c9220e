// The roadside shop and its neighbours (J17 sell, J18 newspaper, J19 a friend's farm and shop, J34 notifications), through the
// Player's commands. Every new farm is at level 7 (shop and newspaper open) with two slots in its shop: an advertised
// offer of 2 wheat and a slot a buyer has paid for while the player was away; a spent apple tree that asks for help, and
// user2 among those who helped the player (the friends list's first tab). A second player signs up as user2 when a test needs one.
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
		farm.Element("data").Elements("row").ElementAt(2).SetAttributeValue("count", 7);
		farm.Element("market").Add(
			new XElement("row", new XAttribute("id_obj", "Offer"), new XAttribute("id_type", "7001"), new XAttribute("count", 2), new XAttribute("price", 10), new XAttribute("isAd", true)),
			new XElement("row", new XAttribute("id_obj", "Sold"), new XAttribute("id_type", "7001"), new XAttribute("count", 1), new XAttribute("price", 12), new XAttribute("sold", true),
				new XAttribute("id_buyer", "user9"), new XAttribute("farmName", "Hill Farm")));
		farm.Element("map").Add(new XElement("row", new XAttribute("id_obj", "AppleTree_0"), new XAttribute("id_type", "4001"), new XAttribute("x", 18), new XAttribute("y", 28),
			new XAttribute("state", "BUILT"), new XAttribute("slotCount", 5)));
		farm.Add(new XElement("helpers", new XElement("row", new XAttribute("id_friend", "user2"), new XAttribute("farmName", "Hill Farm"), new XAttribute("level", 7))));
	});

	public void Dispose() { game.Dispose(); }

	static int Wheat { get { return InventoryHandler.get.data.GetInventoryDataByID("7001").Count; } }
	static BuildingType AppleTree { get { return BuildingHandler.get.data.GetBuildingOnMapByUID("AppleTree_0"); } }

	// a tap on the n-th slot of the open shop, at the screen point `show` gives for it
	string TapSlot(int n)
	{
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

	[Fact]
	public void J34_TheMinutelyNotificationShowsASaleAndAFriendsHelpMadeWhileAwayAndThePushIdIsSentOnce()
	{
		Begin();
		OtherPlayer();
		BGClientHandler.get.SetCommand("user2", 10100004, "AppleTree_0", UserHandler.get.data.GetLogin);	// user2 waters the player's spent tree, as a friend's tree sends it
		BGClientHandler.get.SendCommand(answer => { });
		game.Settle();
		GameObject glow = UIRoadsideShop.get.roadsideShopGlowObject;
		Assert.False(glow.activeSelf);
		Player.Wait(60, false);	// GameLogic.dataUpdate asks the server every minute
		game.Settle();
		Assert.NotEmpty(game.Received("BGNotification"));
		Assert.True(glow.activeSelf);	// the shop glows: a slot was sold
		Assert.Equal("user2", AppleTree.data.HelperID);	// the tree grows the fruit of the friend's help

		Assert.Single(game.Received("BGRequest:5674839"));	// the push id: once, then never again
		game.Start();
		Assert.Single(game.Received("BGRequest:5674839"));
		Assert.Equal("user2", AppleTree.data.HelperID);	// the load keeps the helper on the tree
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
		Assert.Single(game.Received("BGMagazine"));
	}

	[Fact]
	public void J19_AHelperFromTheFriendsListIsVisitedHelpedAndLeftForHome()
	{
		Begin();
		OtherPlayer();
		game.Do("send UIFriends UI_OpenClose");
		game.Do("send UIFriends UI_DoVisible_OpenTab need_help");
		TextWriter stdout = Console.Out, log = new StringWriter();
		Console.SetOut(log);	// what the game logs (Log.Set) while the friend's farm loads
		try { game.Do("click user2"); game.Settle(); } finally { Console.SetOut(stdout); }
		Assert.NotEmpty(game.Received("BGTurtleBoat"));
		Assert.DoesNotContain("We have a problem", log.ToString());	// the friend's dock is not built: no boat to read
		Assert.True(UIUserMap.get.visible && UIRoadsideShop.get.isFriend);
		Assert.Equal("user2", UIUserMap.get.friendId);

		int xp = LevelHandler.get.Experience;
		game.Do("click \"Apple Tree_[AppleTree_0]\"");	// the friend's spent tree: watered
		game.Settle();
		game.Do("wait 2");
		Assert.Equal(xp + 5, LevelHandler.get.Experience);
		Assert.Single(game.Received("BGCommand:10100004"));

		game.Do("send UIUserMap UI_Button_Home");
		game.Settle();
		Assert.False(UIUserMap.get.visible || UIRoadsideShop.get.isFriend);
		Assert.Equal(3, game.Received("BGLoadingData").Length);	// own farm, the friend's, own again
	}
}
