// The start (J1): the Player's scene, run from GameLogic.Start against the game server stand-in started in-process,
// reaches the game with the server's farm on the map and its gold, rubies and level on the HUD; a second start signs in.
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class StartTests : IDisposable
{
	readonly GameServer.StandIn server = new GameServer.StandIn();
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "bg-start-tests-" + Guid.NewGuid().ToString("N"));
	readonly string oldDataPath = Environment.GetEnvironmentVariable("BG_DATA_PATH");
	readonly string oldRoot = Environment.GetEnvironmentVariable("BG_GAME_ROOT");
	readonly XElement farm;
	readonly int workers, ports;

	public StartTests()
	{
		ThreadPool.GetMaxThreads(out workers, out ports);
		string root = Path.GetFullPath(Path.Combine(Here(), "..", ".."));
		Environment.SetEnvironmentVariable("BG_DATA_PATH", dataPath);
		Environment.SetEnvironmentVariable("BG_GAME_ROOT", root);
		// the new user's farm, with gold and rubies no default would show
		farm = XDocument.Load(Path.Combine(root, "stubs/GameServer/NewFarm.xml")).Root;
		XElement[] data = farm.Element("data").Elements("row").ToArray();
		data[0].SetAttributeValue("count", 1234);
		data[1].SetAttributeValue("count", 56);
		Directory.CreateDirectory(dataPath);
		string farmFile = Path.Combine(dataPath, "farm.xml");
		farm.Save(farmFile);
		server.Start(0, 0, Path.Combine(root, "001_Assets/src/Assets/Resources/TextAssets/ObjectsData"), null, farmFile);
		WWW.SetHostMap("data.example=127.0.0.1:" + server.HttpPort + ",backup.example=127.0.0.1:" + server.HttpPort);
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		server.Stop();
		ThreadPool.SetMaxThreads(workers, ports);
		WWW.SetHostMap(null);
		Environment.SetEnvironmentVariable("BG_DATA_PATH", oldDataPath);
		Environment.SetEnvironmentVariable("BG_GAME_ROOT", oldRoot);
		Directory.Delete(dataPath, true);
	}

	static string Here([CallerFilePath] string path = "") { return Path.GetDirectoryName(path); }

	// What the Player does at start, with the game server's address (Network_NetworkData) on the port the stand-in got.
	void Start()
	{
		EngineLoop.Reset();
		Resources.Register("TextAssets/ObjectsData/Network_NetworkData", new TextAsset("<ArrayOfNetworkTypeData><NetworkTypeData><ServerIP>127.0.0.1</ServerIP><ServerPort>"
			+ server.TcpPort + "</ServerPort></NetworkTypeData></ArrayOfNetworkTypeData>"));
		Scene.Build();
		EngineLoop.RunFrame(Player.Step);	// GameLogic.Start: BGClientInit caps the thread pool at one thread, which in Unity
		ThreadPool.SetMaxThreads(workers, ports);	// ran no main loop; here the test runs on one
		Assert.True(EngineLoop.RunUntil(() => GameHandler.get.gameState == GameState.GAME, 60), "the game did not finish loading");
		EngineLoop.RunUntil(() => BGClientHandler.get.isConnectionReady && BGClientHandler.get.payloadPool.Count == 0, 10);	// no request left in flight
	}

	static string[] Hud() { return new[] { UIResource.get.uiResourceGoldLabel.text, UIResource.get.uiResourceRubyLabel.text, UILevel.get.uiLevelLabel.text }; }

	string[] Requests() { lock (server.Received) return server.Received.Where(r => r.StartsWith("BGRequest:requestSIGN")).ToArray(); }

	[Fact]
	public void FirstStartSignsUpAndShowsTheFarmThenTheNextStartSignsIn()
	{
		Start();
		string[] names = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.name).ToArray();
		foreach (XElement building in farm.Element("map").Elements("row"))
			Assert.Contains(names, n => n.EndsWith("_[" + (string)building.Attribute("id_obj") + "]"));
		string[] hud = farm.Element("data").Elements("row").Take(3).Select(r => (string)r.Attribute("count")).ToArray();
		EngineLoop.RunUntil(() => Hud().SequenceEqual(hud), 10);	// the HUD counts up to the values
		Assert.Equal(hud, Hud());
		Assert.Equal(new[] { "BGRequest:requestSIGN_UP", "BGRequest:requestSIGN_IN" }, Requests());
		string login = PlayerPrefs.GetString("BGLogin");
		Assert.False(string.IsNullOrEmpty(login));

		Start();
		Assert.Equal(new[] { "BGRequest:requestSIGN_UP", "BGRequest:requestSIGN_IN", "BGRequest:requestSIGN_IN" }, Requests());
		Assert.Equal(login, UserHandler.get.data.GetLogin);
		EngineLoop.RunUntil(() => Hud().SequenceEqual(hud), 10);
		Assert.Equal(hud, Hud());
	}
}
