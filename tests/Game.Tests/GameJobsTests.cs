// The game's own jobs around the farm (JOBS.md J24–J36): achievements, settings, farm name, sign-in stand-ins,
// connection lost, the exit dialog and what is not available yet, driven with the Player's commands.
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class GameJobsTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test, so every test gets its own server, data folder and
	/// PlayerPrefs.
	/// </summary>
	readonly GameRun game = new GameRun();
	public void Dispose() { game.Dispose(); }

	// J29: the first step of the tutorial shows after loading; planting wheat as it asks (drag the seed from the field's menu onto
	// the field) tells the server the step is done and shows the next one; the crop sped up and harvested with the sickle ends that too.
	[Fact]
	public void TheTutorialShowsItsFirstStepAndPlantingAndHarvestingMoveItOn()
	{
		game.Start();
		Assert.Contains("tutorialMessage \"Welcome to your farm! Drag wheat onto a field to plant it.\"", game.Do("show UITutorialSpeech"));
		// The first step is not reported before the wheat is planted.
		Assert.Empty(game.Received("BGCommand:10160001"));
		game.Do("click Field_[Field_0]");
		game.Do("wait 1");	// the menu opens and the camera settles
		// Both points are read after the wait, since the camera's move to the field shifts them.
		string seed = GameRun.At(game.Do("show UICMField"), "uiCMDragItemPrefab(Clone)"), field = GameRun.At(game.Do("show buildingsRootField"), "Field_[Field_0]");
		game.Do("drag " + seed + " " + field);
		game.Settle();
		Assert.Single(game.Received("BGCommand:10160001"));
		Assert.Contains("tutorialMessage \"The wheat is ripe: drag the sickle over the field to harvest it.\"", game.Do("show UITutorialSpeech"));
		game.Do("click Field_[Field_0]");
		game.Do("send UIInventoryProgressBar UI_Button_SpeedUp");
		// The field is tapped again to reopen its menu after the speed-up.
		game.Do("click Field_[Field_0]");
		game.Do("wait 1");
		game.Do("drag " + GameRun.At(game.Do("show UICMField"), "[inventory_7009]") + " " + GameRun.At(game.Do("show buildingsRootField"), "Field_[Field_0]"));
		game.Settle();
		// The harvest reports the second step, so there are two of this command in all.
		Assert.Equal(2, game.Received("BGCommand:10160001").Length);
		Assert.False(UITutorialSpeech.get.panel.activeSelf);
	}

	// J24: tapping the Farmhouse opens Google Play's achievements, which nobody is signed in to: the game's own window shows them;
	// dragging the list up brings its third item, below the screen, onto it.
	[Fact]
	public void TappingTheFarmhouseShowsTheAchievementsWithTheirProgress()
	{
		game.Start();
		game.Do("wait 3");	// the camera's move to the tutorial's arrow, which holds the input, ends
		game.Do("click \"Farmhouse_[Farmhouse]\"");
		Assert.True(UIAchievements.get.visible);
		game.Do("wait 1");
		string screen = game.Do("show UIAchievements");
		Assert.Contains("achievement_item_label_name \"Harvester\"", screen);
		Assert.Contains("ui_progress_bar_object_label_value \"0/10\"", screen);
		// Screen y grows upward, so a negative y lies below the screen's bottom edge.
		Func<string, int> y = s => int.Parse(GameRun.At(s, "\"Harvester\"").Split(' ')[1]);
		Assert.True(y(screen) < 0);
		string[] second = GameRun.At(screen, "\"Good Neighbour\"").Split(' ');
		// The drag starts on the second item and ends 180 pixels higher, which pulls the list up.
		game.Do("drag " + second[0] + " " + second[1] + " " + second[0] + " " + (int.Parse(second[1]) + 180));
		game.Do("wait 1");
		Assert.True(y(game.Do("show UIAchievements")) > 0);
	}

	// J26: the music and sound buttons mute the game's audio sources, and the next start keeps the choice (PlayerPrefs).
	[Fact]
	public void SettingsTurnMusicAndSoundOffAndTheNextStartKeepsThat()
	{
		game.Start();
		game.Do("send UISettings UI_OpenClose");
		Assert.DoesNotContain("settingsLanguageWindow", game.Do("show UISettings"));	// the main window only
		Assert.True(Singleton<UISettings>.Instance.settingsMusicButton.gameObject.activeSelf);
		game.Do("send UISettings MusicButton");
		game.Do("send UISettings SoundButton");
		// After both presses the music button is no longer shown.
		Assert.False(Singleton<UISettings>.Instance.settingsMusicButton.gameObject.activeSelf);
		Assert.True(AudioHandler.get.musicSource.mute);
		Assert.True(AudioHandler.get.loopSource.mute);
		game.Do("send UISettings UI_OpenClose");
		// Closing the settings hides the whole window, so even its farm name button is not
		// printed.
		Assert.DoesNotContain("settingsFarmNameButton", game.Do("show UISettings"));

		// The second Start reuses this run's data folder, so the PlayerPrefs written above are
		// still there.
		game.Start();
		Assert.True(AudioHandler.get.musicSource.mute);
		Assert.True(AudioHandler.get.loopSource.mute);
	}

	// J27: the name typed into the farm name dialog goes to the server (its quote doubled for the server's SQL), and the next load brings it back into the dialog as typed.
	[Fact]
	public void TheFarmNameGoesToTheServerAndTheNextLoadShowsIt()
	{
		game.Start();
		game.Do("send UISettings UI_OpenClose");
		game.Do("send UISettings FarmNameButton");
		Assert.Contains("farmNameField \"My Farm\"", game.Do("show UIFarmName"));
		// The apostrophe checks that the quote the server doubled comes back as a single one.
		game.Do("type Bob's Farm");
		game.Do("send UIFarmName UI_Button_Send");
		game.Settle();
		Assert.False(UIFarmName.get.visible);
		Assert.Single(game.Received("BGCommand:setFarmName"));

		game.Start();
		game.Do("send UISettings UI_OpenClose");
		game.Do("send UISettings FarmNameButton");
		Assert.Contains("farmNameField \"Bob's Farm\"", game.Do("show UIFarmName"));
	}

	// J31: the Facebook and Google sign-in stand-ins never sign in: each button ends in the game's failure message, no id goes
	// to the server and the farm stays the same.
	[Fact]
	public void FacebookAndGoogleSignInFailWithoutSwitchingTheFarm()
	{
		game.Start();
		// The login before any sign-in attempt; it must be unchanged at the end.
		string login = PlayerPrefs.GetString("BGLogin");
		game.Do("send UISettings UI_OpenClose");
		game.Do("send UISettings FacebookButton");
		Assert.Contains("\"FACEBOOK LOGIN FAILED\"", game.Do("show UIPopupMessage"));
		// This waits for the failure popup to go before the next button is pressed.
		EngineLoop.RunUntil(() => !game.Do("show UIPopupMessage").Contains("popupPrefab"), 10);
		game.Do("send UISettings GooglePlusButton");
		Assert.Contains("\"GOOGLE PLAY IS NOT AVAILABLE\"", game.Do("show UIPopupMessage"));
		game.Settle();
		Assert.Empty(game.Received("BGRequest:5674166"));
		Assert.Empty(game.Received("BGRequest:5674167"));

		// signed in to Google Play by the test's own call: the game asks the server for the farm linked to that account
		// (UIChooseFarm.Network_LoadUser_Complete); there is none, so the account is linked to this farm
		GooglePlayManager.ApproveNextConnect("g1024");
		int loads = game.Received("BGLoadingData").Length;
		game.Do("send UISettings GooglePlusButton");
		game.Settle();
		// Exactly one more load happens: the lookup of the farm linked to the account.
		Assert.Equal(loads + 1, game.Received("BGLoadingData").Length);
		Assert.Single(game.Received("BGRequest:5674167"));
		Assert.Equal(login, PlayerPrefs.GetString("BGLogin"));
		Assert.False(UIChooseFarm.get.visible);

		game.Do("send UIChooseFarm ChooseCloudFarm");	// taking the cloud farm asks for the word CONFIRM, typed into the tapped field
		game.Do("click inputLabel");
		// The extra letter makes the word wrong, so the dialog shows it in capitals and stays
		// open.
		game.Do("type confirmm");
		game.Do("send UIConfirmFarm UI_Button_Send");
		Assert.Contains("Label \"CONFIRMM\"", game.Do("show UIConfirmFarm"));
		Assert.True(UIConfirmFarm.get.visible);
		game.Do("type confirm");
		game.Do("send UIConfirmFarm UI_Button_Send");
		Assert.False(UIConfirmFarm.get.visible);
	}

	// J32: a request to a dead server shows "connection lost"; its Check button loads the scene again, which signs in and gets back
	// to the game once the server is back; the keep-alive sent when the player comes back to the game is then answered done.
	[Fact]
	public void ADeadServerShowsConnectionLostAndCheckLoadsTheGameAgain()
	{
		game.Start();
		// With the server stopped, the keep-alive below has nowhere to go.
		game.server.Stop();
		GameObject.Find("GameLogic").SendMessage("OnApplicationPause", false);	// back in the game: the keep-alive
		Assert.True(EngineLoop.RunUntil(() => UIConnectionLost.get.visible, 20));
		Assert.True(Singleton<UIConnectionLost>.Instance.panel.activeSelf);
		// The server restarts on the same two ports, so the scene's address and the host map still
		// reach it. It loads the unedited NewFarm.xml.
		game.server.Start(game.server.TcpPort, game.server.HttpPort, Path.Combine(game.root, "001_Assets/src/Assets/Resources/TextAssets/ObjectsData"),
			null, Path.Combine(game.root, "stubs/GameServer/NewFarm.xml"));
		int signIns = game.Received("BGRequest:requestSIGN_IN").Length;
		game.Do("send UIConnectionLost UI_Button_Check");
		EngineLoop.RunFrame(Player.Step);	// the frame that loads the level
		game.Loaded();
		Assert.False(UIConnectionLost.get.visible);
		// Check signs in once more.
		Assert.Equal(signIns + 1, game.Received("BGRequest:requestSIGN_IN").Length);

		GameObject.Find("GameLogic").SendMessage("OnApplicationPause", false);
		game.Settle();
		// The keep-alive after the reload is answered once.
		Assert.Single(game.Received("BGCommand:30010001"));
		Assert.False(UIConnectionLost.get.visible);
		Assert.Equal(GameState.GAME, GameHandler.get.gameState);
	}

	// J33: Escape opens the exit dialog; leaving hands the pending timers to the device as notifications and quits.
	[Fact]
	public void EscapeAsksToLeaveAndLeavingQuits()
	{
		game.Start();
		game.Do("key Escape");
		Assert.True(UIExitGameHandler.get.visible);
		game.Do("send UIExitGameHandler UI_DoHide");
		Assert.False(UIExitGameHandler.get.visible);
		Assert.False(Application.quitRequested);
		game.Do("key Escape");
		game.Do("send UIExitGameHandler Close_Game");
		Assert.True(Application.quitRequested);
		// Leaving stores the pending timers as notifications under this PlayerPrefs key.
		Assert.True(PlayerPrefs.HasKey("BGNotifications"));
	}

	// J36: the farm expansion stone and a building locked by level tell the player, nothing more.
	[Fact]
	public void TheExpansionStoneAndALockedBuildingSayWhatIsNotAvailable()
	{
		game.Start();
		game.Do("click \"Territory Stone_[]\"");
		Assert.Contains("\"FARM EXPANSION IS IN DEVELOPMENT!!!\"", game.Do("show UIPopupMessage"));
		// This waits for the first popup to clear, so the next check reads the second message.
		EngineLoop.RunUntil(() => !game.Do("show UIPopupMessage").Contains("popupPrefab"), 10);
		game.Do("click \"Roadside Shop_[RoadsideShop]\"");
		Assert.Contains("\"UNLOCKS AT LEVEL 7\"", game.Do("show UIPopupMessage"));
		Assert.False(UIRoadsideShop.get.visible);
	}

	// J38: a button of the developer's test panel shows a closed window's panel (the settings), the next press hides it.
	[Fact]
	public void TheTestPanelShowsAndHidesAWindow()
	{
		game.Start();
		GameObject panel = Singleton<UISettings>.Instance.panel;
		Assert.False(panel.activeSelf);
		game.Do("send UITest _UISettings");
		Assert.True(panel.activeSelf);
		// The shown panel is at full scale, not stuck in an opening or closing animation.
		Assert.Equal(Vector3.one, panel.transform.localScale);
		game.Do("send UITest _UISettings");
		Assert.False(panel.activeSelf);
	}
}
