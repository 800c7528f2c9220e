// The start (J1): the Player's scene, run from GameLogic.Start against the game server stand-in started in-process,
// reaches the game with the server's farm on the map and its gold, rubies and level on the HUD; a second start signs in.
using System;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class StartTests : IDisposable
{
	// the new user's farm, with gold and rubies no default would show
	readonly GameRun game = new GameRun(farm =>
	{
		// Rows 0 and 1 are the ones the HUD's gold and ruby labels show, so 1234 and 56 can only
		// come from the server.
		XElement[] data = farm.Element("data").Elements("row").ToArray();
		data[0].SetAttributeValue("count", 1234);
		data[1].SetAttributeValue("count", 56);
	});

	public void Dispose() { game.Dispose(); }

	static string[] Hud() { return new[] { UIResource.get.uiResourceGoldLabel.text, UIResource.get.uiResourceRubyLabel.text, UILevel.get.uiLevelLabel.text }; }

	[Fact]
	public void FirstStartSignsUpAndShowsTheFarmThenTheNextStartSignsIn()
	{
		game.Start();
		string[] names = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.name).ToArray();
		foreach (XElement building in game.farm.Element("map").Elements("row"))
			Assert.Contains(names, n => n.EndsWith("_[" + (string)building.Attribute("id_obj") + "]"));
		// The first three data rows, in order, are what Hud() reads: gold, rubies, level.
		string[] hud = game.farm.Element("data").Elements("row").Take(3).Select(r => (string)r.Attribute("count")).ToArray();
		EngineLoop.RunUntil(() => Hud().SequenceEqual(hud), 10);	// the HUD counts up to the values
		Assert.Equal(hud, Hud());
		// The first start has no saved login, so it sends a sign-up followed by a sign-in.
		Assert.Equal(new[] { "BGRequest:requestSIGN_UP", "BGRequest:requestSIGN_IN" }, game.Received("BGRequest:requestSIGN"));
		string login = PlayerPrefs.GetString("BGLogin");
		Assert.False(string.IsNullOrEmpty(login));

		game.Start();
		// The second start reuses the login kept in PlayerPrefs "BGLogin", so it adds only a
		// sign-in.
		Assert.Equal(new[] { "BGRequest:requestSIGN_UP", "BGRequest:requestSIGN_IN", "BGRequest:requestSIGN_IN" }, game.Received("BGRequest:requestSIGN"));
		Assert.Equal(login, UserHandler.get.data.GetLogin);
		EngineLoop.RunUntil(() => Hud().SequenceEqual(hud), 10);
		Assert.Equal(hud, Hud());
	}
}
