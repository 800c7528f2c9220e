// The farm on the map through the Player's commands: the farm on screen (J1), the camera (J3), buying from the store
// (J4), moving (J13), rotating and putting decor back (J14), hiding the HUD (J35).
using System;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own GameRun, which Dispose releases.
/// </summary>
public class FarmJobsTests : IDisposable
{
	GameRun game;

	public void Dispose() { game.Dispose(); }

	// the new user's farm (edited), started; the tutorial's camera move to its field has come to rest
	void Start(Action<XElement> edit = null)
	{
		// A null edit leaves the new user's farm as it is.
		game = new GameRun(edit);
		game.Start();
		EngineLoop.RunUntil(() => string.IsNullOrEmpty(CameraHandler.get.cameraAnimationMoveID), 10);
	}

	// where show prints an object: the screen point where a tap reaches it
	string At(string name) { return GameRun.At(game.Do("show \"" + name + "\""), name); }

	static Vector3 Camera() { return CameraHandler.get.mainCamera.transform.position; }

	static BuildingType Building(string uid) { return BuildingHandler.get.data.Building_OnMap_Get(uid); }

	[Fact]
	public void TheFarmIsOnScreenAndATapOnAFieldOpensItsMenu()
	{
		Start();
		foreach (string name in new[] { "Field_[Field_0]", "Field_[Field_2]", "ChickenPaddock_[ChickenPaddock_0]", "Barn_[Barn]", "Silo_[Silo]" })
		{
			// At gives the point as "x y"; each building must be strictly inside the screen's
			// width and height.
			int[] p = At(name).Split(' ').Select(int.Parse).ToArray();
			Assert.True(p[0] > 0 && p[0] < Screen.width && p[1] > 0 && p[1] < Screen.height, name + " @" + p[0] + " " + p[1]);
		}
		game.Do("tap " + At("Field_[Field_1]"));
		Assert.True(UICMField.get.panel.activeInHierarchy);
		Assert.Equal("Field_1", UICMField.get.buildingType.data.UID);
	}

	[Fact]
	public void TheCameraPansZoomsAndFocusesOnATappedBuilding()
	{
		Start();
		Vector3 before = Camera();
		game.Do("drag 300 200 500 300");	// empty ground dragged right and up: the camera goes left and down
		Assert.True(Camera().x < before.x - 100 && Camera().y < before.y - 50, "pan " + before + " -> " + Camera());
		game.Do("scroll 640 360 -1");
		// Scrolling out makes the camera's size bigger than zoomMin, so the double tap's zoom to
		// zoomMin later is a real change.
		Assert.True(CameraHandler.get.mainCamera.orthographicSize > CameraHandler.get.zoomMin);
		game.Do("tap " + At("Field_[Field_2]"));	// a tap opens the field's menu, which pans the camera to it
		game.Do("wait 1");
		string field = At("Field_[Field_2]");
		game.Do("tap " + field);	// a double tap zooms in to zoomMin
		game.Do("tap " + field);
		game.Do("wait 1");
		Assert.Equal(CameraHandler.get.zoomMin, CameraHandler.get.mainCamera.orthographicSize);
		// The camera must end within 300 units of the world position of Field_2's cell.
		Assert.True(Vector2.Distance(Camera(), CellHandler.get.CellVectorToWorldPosition(Building("Field_2").GetCellPosition)) < 300, "focus " + Camera());
	}

	[Fact]
	public void AFieldDraggedOutOfTheStoreIsBuiltAndPaidFor()
	{
		Start();
		int gold = ResourceHandler.get.Gold;
		game.Do("send UIStore UI_DoVisible_DoHide");
		// The store's field item is dragged from the store at 100 150 and dropped on open ground
		// at 550 170.
		game.Do("drag \"store_item_sprite_main [store_2001]\" 100 150 550 170");
		game.Settle();
		// The new user's farm has three fields, so a fourth means the new one was built; 10 gold
		// is its price.
		Assert.Equal(4, GameObjectHandler.get.buildingsRootField.transform.childCount);
		Assert.Equal(gold - 10, ResourceHandler.get.Gold);
		Assert.Single(game.Received("BGCommand:buildOnMap"));
	}

	[Fact]
	public void WithoutTheGoldTheNotEnoughDialogOpensAndNothingIsBuilt()
	{
		// The first data row's count is set to 5, which is below the field's price of 10 checked
		// in the test above.
		Start(farm => farm.Element("data").Elements("row").First().SetAttributeValue("count", 5));
		game.Do("send UIStore UI_DoVisible_DoHide");
		game.Do("drag \"store_item_sprite_main [store_2001]\" 100 150 550 170");
		game.Settle();
		Assert.True(UINotEnough.get.panel.activeInHierarchy);
		game.Do("send UINotEnough UI_Button_Close");
		// The short wait lets the dialog finish closing before the fields are counted.
		game.Do("wait 0.1");
		Assert.Equal(3, GameObjectHandler.get.buildingsRootField.transform.childCount);
		Assert.Empty(game.Received("BGCommand:buildOnMap"));
	}

	[Fact]
	public void AFieldHeldASecondIsMovedWhereItIsDropped()
	{
		Start();
		// Held 1.2 seconds before moving, the drag picks up the field instead of panning, and the
		// drop at 470 191 lands it on cell (9, 30).
		game.Do("drag " + At("Field_[Field_2]") + " 470 191 1.2");
		game.Settle();
		Assert.Equal(new CellVector(9, 30), Building("Field_2").GetCellPosition);
		Assert.Single(game.Received("BGCommand:replaceOnMap"));
	}

	[Fact]
	public void AFieldIsRotatedAndAFenceGoesBackIntoTheStore()
	{
		// The fence sits on cell (9, 30), the same cell the moved field is dropped on in the test
		// above.
		Start(farm => farm.Element("map").Add(new XElement("row", new XAttribute("id_obj", "Fence_0"), new XAttribute("id_type", 6101), new XAttribute("x", 9), new XAttribute("y", 30), new XAttribute("state", "BUILT"))));
		string at = At("Field_[Field_2]");
		// A long press without moving, on the field's own point, is what opens the field's invert
		// menu.
		game.Do("drag " + at + " " + at + " 1.2");
		game.Do("send UICMInvertField UI_DoInvert");
		game.Settle();
		// On failure, the message lists every BGCommand received and whether the invert panel is
		// open.
		Assert.True(game.Received("BGCommand:10010008").Length == 1, string.Join(",", game.Received("BGCommand")) + " " + UICMInvertField.get.panel.activeSelf);
		game.Do("tap " + At("Fence_[Fence_0]"));
		game.Do("send UICMDecorTiled UI_DoReturnToStore");
		game.Settle();
		Assert.Single(game.Received("BGCommand:10010003"));
		// The only decor that was tiled, the fence, is gone from the map.
		Assert.Equal(0, GameObjectHandler.get.buildingsRootDecorTiled.transform.childCount);
	}

	// A mirrored fence keeps its mirror when a fence built beside it changes its piece.
	[Fact]
	public void AMirroredFenceStaysMirroredWhenAFenceIsBuiltBesideIt()
	{
		Start(farm => farm.Element("map").Add(
			new XElement("row", new XAttribute("id_obj", "Fence_1"), new XAttribute("id_type", 6101), new XAttribute("x", 10), new XAttribute("y", 30), new XAttribute("state", "BUILT"), new XAttribute("inverted", true)),
			new XElement("row", new XAttribute("id_obj", "Fence_0"), new XAttribute("id_type", 6101), new XAttribute("x", 9), new XAttribute("y", 30), new XAttribute("state", "BUILT"))));
		GameObject fence = ((BuildingTypeDecorTiled)Building("Fence_1")).buildingObject;
		// Fence_0 on the left makes Fence_1 an UpDown piece, and its negative x scale is the
		// mirror, which must survive that change.
		Assert.StartsWith("building_6101_UpDown", fence.name);
		Assert.True(fence.transform.localScale.x < 0);
	}

	[Fact]
	public void TheHudIsHiddenAndShownAgain()
	{
		Start();
		// The labels as show prints them on the new farm, with 500 gold and level 1.
		string[] hud = { "uiResourceGoldLabel \"500\"", "uiLevelLabel \"1\"", "UIStoreOpenButtonObject", "uiSettingsButtonOpen" };
		game.Do("send UIHanlder UI_HideAll");
		Assert.False(GameObjectHandler.get.UIRootObject.activeSelf);
		string screen = game.Do("show");
		Assert.All(hud, h => Assert.DoesNotContain(h, screen));
		// The same message shows the HUD again, so UI_HideAll toggles it.
		game.Do("send UIHanlder UI_HideAll");
		Assert.True(GameObjectHandler.get.UIRootObject.activeSelf);
		screen = game.Do("show");
		Assert.All(hud, h => Assert.Contains(h, screen));
	}
}
