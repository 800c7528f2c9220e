// A run of the game as the Player starts it: the game server stand-in in-process on free loopback ports, the data
// host mapped to it, PlayerPrefs in a temporary folder, the Player's scene run from GameLogic.Start to GameState.GAME.
// Tests drive it with the Player's own commands (Do) and read the screen (Show) and what the server received.
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class GameRun : IDisposable
{
	public readonly GameServer.StandIn server = new GameServer.StandIn();
	public readonly string root = Path.GetFullPath(Path.Combine(Here(), "..", ".."));
	public readonly XElement farm;
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "bg-tests-" + Guid.NewGuid().ToString("N"));
	readonly string oldDataPath = Environment.GetEnvironmentVariable("BG_DATA_PATH");
	readonly string oldRoot = Environment.GetEnvironmentVariable("BG_GAME_ROOT");
	readonly int workers, ports;

	// edit: changes the new user's farm (NewFarm.xml) before the server starts
	public GameRun(Action<XElement> edit = null)
	{
		ThreadPool.GetMaxThreads(out workers, out ports);
		Environment.SetEnvironmentVariable("BG_DATA_PATH", dataPath);
		Environment.SetEnvironmentVariable("BG_GAME_ROOT", root);
		farm = XDocument.Load(Path.Combine(root, "stubs/GameServer/NewFarm.xml")).Root;
		if (edit != null)
			edit(farm);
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
	public void Start()
	{
		EngineLoop.Reset();
		Build();
		Loaded();
	}

	// The Player's own start: the first scene, whose BGSceneLoader loads the trailer (no saved login) or the game on the next frame.
	public void Boot()
	{
		EngineLoop.Reset();
		Scene.Boot();
		Application.levelLoader = Load;
	}

	// The Player's scene with the server's address; a level load (Application.LoadLevel, e.g. UIConnectionLost's Check) builds it again.
	void Build()
	{
		Resources.Register("TextAssets/ObjectsData/Network_NetworkData", new TextAsset("<ArrayOfNetworkTypeData><NetworkTypeData><ServerIP>127.0.0.1</ServerIP><ServerPort>"
			+ server.TcpPort + "</ServerPort></NetworkTypeData></ArrayOfNetworkTypeData>"));
		Scene.Build();
		Application.levelLoader = Load;
	}

	void Load(string level) { EngineLoop.Reset(); if (level == BGSceneLoader.TRAILER_SCENE_NAME) Scene.Trailer(); else Build(); }

	// From a built scene (after Start's build, or the frame that loaded a level) to the loaded farm.
	public void Loaded()
	{
		EngineLoop.RunFrame(Player.Step);	// GameLogic.Start: BGClientInit caps the thread pool at one thread, which in Unity
		ThreadPool.SetMaxThreads(workers, ports);	// ran no main loop; here the test runs on one
		if (!EngineLoop.RunUntil(() => GameHandler.get.gameState == GameState.GAME, 60))	// what it waits on, should it stop
			Assert.Fail("the game did not finish loading: connection lost shown " + UIConnectionLost.get.visible + ", request in flight "
				+ !BGClientHandler.get.isConnectionReady + ", the server's last " + string.Join(" ", Received().Reverse().Take(3)));
		Settle();
	}

	// Runs frames until no request is in flight (the answers have been handled). BGPayloadWorker marks the connection
	// ready a moment before it queues the answer, so that is looked at again after a short pause.
	public void Settle()
	{
		Func<bool> idle = () => BGClientHandler.get.isConnectionReady && BGClientHandler.get.payloadPool.Count == 0 && BGClientHandler.get.callbackPool.Count == 0;
		for (int i = 0; i < 10 && EngineLoop.RunUntil(idle, 10); i++) { Thread.Sleep(20); if (idle()) return; }
	}

	// One of the Player's commands (tap, drag, click, send, wait, show); returns what it printed.
	public string Do(string command)
	{
		var o = new StringWriter();
		Player.Run(command, o);
		return o.ToString();
	}

	// Taps a paddock or a tree (its menu opens) and drags the menu's item with that sprite onto the target.
	public void DragOnto(string tapped, string menu, string itemSprite, string target)
	{
		Do("click \"" + tapped + "\"");
		EngineLoop.RunUntil(() => string.IsNullOrEmpty(CameraHandler.get.cameraAnimationMoveID), 5);	// the camera's move to it
		Do("drag " + At(Do("show " + menu), "[" + itemSprite + "]") + " " + At(Do("show \"" + target + "\""), target));
		Settle();
	}

	// What the server received, e.g. "BGRequest:requestSIGN_UP", "BGCommand:buildOnMap", "BGLoadingData".
	public string[] Received(string prefix = "") { lock (server.Received) return server.Received.Where(r => r.StartsWith(prefix)).ToArray(); }

	// The screen point of what a line of the screen names (an object, or the sprite of an item): the nearest "@X Y" at or above it.
	public static string At(string screen, string what)
	{
		string[] lines = screen.Split('\n');
		int i = Array.FindIndex(lines, l => l.Contains(what));
		Assert.True(i >= 0, what + " is not on the screen");
		for (; i >= 0; i--) { Match m = Regex.Match(lines[i], "@(-?\\d+) (-?\\d+)"); if (m.Success) return m.Groups[1].Value + " " + m.Groups[2].Value; }
		throw new Exception(what + " has no screen point");
	}
}
