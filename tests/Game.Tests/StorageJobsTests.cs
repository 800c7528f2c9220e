// Storage and the resources around it: the barn and its upgrade (J15), the "not enough" dialogs and buying the shortfall
// with rubies (J16), experience and the new level (J25), the ruby shop that the store does not pay (J28), an item's
// info panel (J37); each through the Player's commands on the game run as the Player starts it.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class StorageJobsTests : IDisposable
{
	GameRun game;

	public void Dispose() { game.Dispose(); }

	// The new user's farm with these data rows set (name: an item ID, or the index of a row: 1 ruby, 3 XP, 7 silo capacity),
	// and with wheat ripe on Field_0 if ripe.
	void Start(bool ripe = false, params (string row, int count)[] rows)
	{
		game = new GameRun(farm =>
		{
			XElement data = farm.Element("data");
			foreach (var (row, count) in rows)
			{
				int i;
				// A one-digit name picks a row by index, so only rows 0 to 9 are reachable this
				// way. A longer number like "7040" is matched as an item name, and a row that does
				// not exist is appended.
				XElement r = int.TryParse(row, out i) && row.Length == 1 ? data.Elements("row").ElementAt(i) : data.Elements("row").SingleOrDefault(e => (string)e.Attribute("name") == row);
				if (r == null) data.Add(r = new XElement("row", new XAttribute("name", row)));
				r.SetAttributeValue("count", count);
			}
			if (ripe) farm.Add(new XElement("crops", new XElement("row", new XAttribute("id_obj", "Field_0"), new XAttribute("id_sub", "Wheat_0"),
				new XAttribute("id_type", "7001"), new XAttribute("state", TypesData.STATE_IN_PROGRESS), new XAttribute("timeStart", 600000))));
		});
		game.Start();
		game.Do("wait 1.5");	// the one-second tick sees a ripe crop
	}

	// Taps a field (its menu opens) and drags the menu's item with that sprite onto it.
	void DragOntoField(string itemSprite)
	{
		game.Do("click Field_[Field_0]");
		game.Do("wait 2.5");
		string screen = game.Do("show");
		// Points are read from the dump taken after the menu opened, so the drag starts where the
		// item is drawn now.
		game.Do("drag " + GameRun.At(screen, "[" + itemSprite + "]") + " " + GameRun.At(screen, "Field_[Field_0]"));
		game.Do("wait 3");
		game.Settle();
	}

	// What Show prints under name, one object a line without the indentation and screen points.
	string Screen(string name) { return Regex.Replace(game.Do("show " + name), "\n +| @-?\\d+ -?\\d+", m => m.Value[0] == '\n' ? "\n" : ""); }

	static int Count(string id) { return InventoryHandler.get.data.GetInventoryDataByID(id).Count; }

	[Fact]
	public void J15_TheBarnShowsItsItemsAndIsUpgradedWithItsPartsTheMissingOneBoughtWithRubies()
	{
		Start(false, ("7040", 1));	// one of the two parts the first upgrade needs
		game.Do("click \"Barn_[Barn]\"");
		game.Do("wait 1");
		string barn = Screen("UIBarn");
		// The barn holds 2 of 50: the one 7022 and the added 7040.
		Assert.Contains("[inventory_7022]\nui_barn_main_item_count_label \"1\"", barn);
		Assert.Contains("progressBarCountLabel \"2 / 50\"", barn);

		game.Do("send UIBarn UI_Pages_Change_Next");	// the upgrade page: what it needs, what is missing and its ruby price
		barn = Screen("UIBarn");
		Assert.Contains("ui_size_label \"Increase Storage to 75\"", barn);
		Assert.Contains("[inventory_7041]\nui_barn_need_count_label \"/ 1\"\nui_barn_has_count_label \"0\"\nui_speedup\nlabel_coast \"8\"", barn);
		game.Do("click ui_speedup");
		// The ruby price of the missing part is 8, so 25 rubies become 17.
		Assert.Equal(17, ResourceHandler.get.Ruby);
		Assert.Equal(1, Count("7041"));

		game.Do("send UIBarn UI_Increase_Button_Check");
		game.Do("wait 2");
		game.Settle();
		Assert.Equal(75, InventoryHandler.get.BarnMaxSize);
		// The upgrade spends both parts, which leaves only the 7022 and gives "1 / 75".
		Assert.Equal(0, Count("7040") + Count("7041"));
		Assert.Contains("progressBarCountLabel \"1 / 75\"", Screen("UIBarn"));
		// The ruby buy of the part goes out before the upgrade command.
		Assert.Equal(new[] { "BGCommand:BUY_INV_ITEM", "BGCommand:10110001" }, game.Received("BGCommand"));
	}

	static BuildingTypeField Field() { return UnityEngine.Object.FindObjectsOfType<BuildingTypeField>().Single(f => f.name.EndsWith("_[Field_0]")); }

	[Fact]
	public void J16_SeedsMissingForAFieldAreBoughtWithRubiesAndTheFieldIsPlanted()
	{
		Start(false, ("7001", 0));
		DragOntoField("inventory_7001");
		Assert.True(UINotEnoughInventory.get.visible);
		string dialog = Screen("UINotEnoughInventory");
		Assert.Contains("[inventory_7001]\nui_not_enough_item_count_label \"1\"", dialog);
		Assert.Contains("notEnoughButtonRubiesCount \"1\"", dialog);

		game.Do("send UINotEnoughInventory UI_Button_Send");
		game.Settle();
		Assert.False(UINotEnoughInventory.get.visible);
		Assert.DoesNotContain("notEnoughButtonRubiesCount", Screen("UINotEnoughInventory"));
		// The missing seed costs 1 ruby, so 25 becomes 24.
		Assert.Equal(24, ResourceHandler.get.Ruby);
		Assert.Equal(TypesData.STATE_IN_PROGRESS, Field().buildingState);
		// The bought seed is spent on planting at once.
		Assert.Equal(0, Count("7001"));
		Assert.Equal(new[] { "BGCommand:BUY_INV_ITEM", "BGCommand:plantCrop" }, game.Received("BGCommand").Where(r => !r.EndsWith(":10160001")));	// the tutorial's step aside
	}

	[Fact]
	public void J16_AHarvestIntoAFullSiloIsRefusedAndTheSiloUpgradeOpens()
	{
		Start(true, ("7", 7));	// room for one more, the harvest brings two
		DragOntoField("inventory_7009");
		Assert.True(UINotEnough.get.visible);
		Assert.True(UINotEnough.get.siloFullWindow.activeSelf);
		Assert.Equal(TypesData.STATE_READY, Field().buildingState);
		Assert.Equal(6, Count("7001"));

		game.Do("send UINotEnough ButtonUpgradeSilo");
		Assert.False(UINotEnough.get.visible);
		Assert.DoesNotContain("notEnoughWindowHeaderLabel", Screen("UINotEnough"));
		Assert.True(UISilo.get.visible);
		Assert.Contains("ui_size_label \"Increase Storage to 75\"", Screen("UISilo"));
		// The refused harvest leaves the field ready and never reaches the server.
		Assert.Empty(game.Received("BGCommand:collectCrop"));
	}

	[Fact]
	public void J25_AHarvestPastTheLevelsExperienceRaisesTheLevelAndTheNewLevelWindowPaysItsGift()
	{
		// The harvest's experience takes 9 past 10, which raises the level to 2.
		Start(true, ("3", 9));	// level 1 needs 10
		DragOntoField("inventory_7009");
		game.Do("wait 2");
		Assert.Equal(2, LevelHandler.get.Level);
		Assert.True(UINewLevel.get.visible);
		string window = Screen("UINewLevel");
		Assert.Contains("levelNumber \"2\"\ncongratz \"Congratulations!\"", window);
		Assert.Contains("item_icon [store_1001]", window);	// what level 2 opens
		Assert.Contains("item_icon [ui_gold]\nlabel_in_write \"+20\"", window);
		Assert.Equal(520, ResourceHandler.get.Gold);
		Assert.Contains("uiLevelLabel \"2\"", Screen("UILevel"));

		game.Do("send UINewLevel UI_Button_Close");
		Assert.False(UINewLevel.get.visible);
		Assert.DoesNotContain("congratz", Screen("UINewLevel"));
	}

	[Fact]
	public void J28_WithoutRubiesForTheSeedsTheRubyShopOpensAndTheStoreDoesNotPay()
	{
		// Row 1 is set to 0 rubies, so even a 1-ruby shortfall sends the Player to the ruby shop.
		Start(false, ("7001", 0), ("1", 0));
		DragOntoField("inventory_7001");
		game.Do("send UINotEnoughInventory UI_Button_Send");
		Assert.True(UIInAppPurchase.get.visible);

		game.Do("wait 1");	// the window opens
		game.Do("tap " + GameRun.At(game.Do("show UIInAppPurchase"), "ruby_pack_1"));	// the ruby pile
		game.Settle();
		Assert.Contains("\"PURCHASE NOT COMPLETED\"", Screen("UIPopupMessage"));
		// The refused store payment changes nothing: rubies stay 0 and the field stays built.
		Assert.Equal(0, ResourceHandler.get.Ruby);
		Assert.Equal(TypesData.STATE_BUILT, Field().buildingState);
		Assert.Empty(game.Received("BGCommand:plantCrop"));
		// 5674477 is the request a paid purchase sends to the server, so a refused one must not
		// send it.
		Assert.Empty(game.Received("BGRequest:5674477"));
		game.Do("send UIInAppPurchase UI_DoHide");
		Assert.DoesNotContain("inAppRuby", Screen("UIInAppPurchase"));
	}

	[Fact]
	public void J37_PressingAndHoldingABarnItemShowsItsInfoUntilReleased()
	{
		Start();
		game.Do("click \"Barn_[Barn]\"");
		game.Do("wait 1");
		game.Do("press uiMainPanelItemPrefab(Clone)");	// the axe
		// The info panel appears only after the press has been held a while.
		game.Do("wait 0.5");
		Assert.True(UIInfoPanel.get.visible);
		Assert.Contains("ui_info_panel_name \"Axe\"", Screen("UIInfoPanel"));

		game.Do("release");
		Assert.False(UIInfoPanel.get.visible);
		Assert.DoesNotContain("ui_info_panel_name", Screen("UIInfoPanel"));
		Assert.True(UIBarn.get.visible);
	}
}
