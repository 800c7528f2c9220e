// Signing up and in: the game's own NetworkHandler, BGClientHandler and BGPayloadWorker against the game server
// stand-in, started in-process on free loopback ports.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

public class ServerTests : IDisposable
{
	readonly GameServer.StandIn server = new GameServer.StandIn();
	/// <summary>
	/// A fresh temporary directory for every instance, removed in Dispose.
	/// </summary>
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "bg-server-tests-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// The previous environment values are kept so Dispose can restore them.
	/// </summary>
	readonly string oldDataPath = Environment.GetEnvironmentVariable("BG_DATA_PATH");
	readonly string oldRoot = Environment.GetEnvironmentVariable("BG_GAME_ROOT");
	readonly UIConnectionLost lost;
	readonly UserHandler user;

	// What GameLogic.nUpdate does with the network queue on every tick.
	public class Ticker : MonoBehaviour
	{
		/// <summary>
		/// Exceptions from mUpdate are caught and logged rather than rethrown.
		/// </summary>
		void Update()
		{
			try { BGClientHandler.get.mUpdate(); }
			catch (Exception e) { Log.get.Set("We have a problem: " + e.Message + "GL_nUpdate"); }
		}
	}

	public ServerTests()
	{
		// Root resolves two directories above this source file, taken from CallerFilePath at
		// compile time.
		string root = Root();
		Environment.SetEnvironmentVariable("BG_DATA_PATH", dataPath);
		Environment.SetEnvironmentVariable("BG_GAME_ROOT", root);
		EngineLoop.Reset();
		server.Start(0, 0, Path.Combine(root, "001_Assets/src/Assets/Resources/TextAssets/ObjectsData"));

		// Each handler's sub-components live on child GameObjects created by Part, and their
		// back-references are set by hand.
		var network = Add<NetworkHandler>();
		network.networkInit = Part<NetworkInit>(network, "networkInit");
		var client = Add<BGClientHandler>();
		client.bgClientInit = Part<BGClientInit>(client, "bgClientInit");
		client.bgClientDataManager = Part<BGClientDataManager>(client, "bgClientDataManager");
		client.bgClientDataManager.bgClientHandler = client;
		user = Add<UserHandler>();
		user.userDataManager = Part<UserDataManager>(user, "userDataManager");
		user.userDataManager.userHandler = user;
		lost = Add<UIConnectionLost>();
		lost.panel = new GameObject("panel");
		lost.panel.transform.parent = lost.transform;
		Add<UILoadingScreen>();
		Add<Ticker>();

		// GameHandler.Game_LoadingStart and NetworkConnectionStart, up to the connection.
		ThreadPool.GetMaxThreads(out int workers, out int ports);
		BGClientHandler.get.Initialization();
		ThreadPool.SetMaxThreads(workers, ports); // it caps the pool at one thread, which in Unity ran no main loop; here the test runs on one
		UserHandler.get.Initialization();
		NetworkHandler.get.Initialization();
		NetworkHandler.get.networkTypeData.ServerPort = server.TcpPort.ToString(); // the port the stand-in got
	}

	public void Dispose()
	{
		server.Stop();
		EngineLoop.Reset();
		Environment.SetEnvironmentVariable("BG_DATA_PATH", oldDataPath);
		Environment.SetEnvironmentVariable("BG_GAME_ROOT", oldRoot);
		// Removes whatever the run wrote under the temporary data path.
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}

	static string Root([CallerFilePath] string here = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", ".."));
	static T Add<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();
	static T Part<T>(Component owner, string field) where T : Component
	{
		var child = new GameObject(field);
		child.transform.parent = owner.transform;
		return child.AddComponent<T>();
	}

	/// <summary>
	/// ACCESS_TOKEN is a private instance field read through reflection; SignUpAndIn waits for it
	/// to become non-empty.
	/// </summary>
	static string Token() => (string)typeof(BGClientHandler).GetField("ACCESS_TOKEN", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(BGClientHandler.get);
	/// <summary>
	/// Received is locked while a snapshot is taken, and only entries starting with "BGRequest" are
	/// kept.
	/// </summary>
	string[] Requests() { lock (server.Received) return server.Received.Where(r => r.StartsWith("BGRequest")).ToArray(); }

	void SignUpAndIn()
	{
		NetworkHandler.get.ConnectionStart();
		// Waits with a limit of 20 until either a token exists or the connection-lost panel shows,
		// so a failed sign-in ends the wait too.
		Assert.True(EngineLoop.RunUntil(() => Token() != "" || lost.visible, 20));
	}

	[Fact]
	public void SignInWithAWrongPasswordShowsConnectionLost()
	{
		SignUpAndIn();
		user.userTypeData.Password = "not the password";

		NetworkHandler.get.SignIn();

		Assert.True(EngineLoop.RunUntil(() => lost.visible, 20));
		// One sign-up and one sign-in come from SignUpAndIn; the third entry is the sign-in with
		// the wrong password.
		Assert.Equal(new[] { "BGRequest:requestSIGN_UP", "BGRequest:requestSIGN_IN", "BGRequest:requestSIGN_IN" }, Requests());
	}
}
