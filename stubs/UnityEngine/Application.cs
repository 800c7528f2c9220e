// Stand-in for Unity's Application, Screen, SystemInfo and Debug (log to stdout).
// Application.persistentDataPath: environment setting BG_DATA_PATH, else <temp>/bg-data (created on use).
// Level loading: Application.LoadLevel(name|index) is done at the end of the current frame: loadedLevel/loadedLevelName
// change, then the hook Application.levelLoader(name) runs (the Player sets it and builds that scene).
// Application.SetLoadedLevel(name) records the level the Player built at start without running the hook.
// Application.Quit() only sets Application.quitRequested. Screen.width/height/dpi are settable (default 1280x720, 160 dpi).
using System;
using System.Collections.Generic;
using System.IO;
namespace UnityEngine {
public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, PS3 = 9, XBOX360 = 10, Android = 11, WP8Player = 20, BlackBerryPlayer = 22 }
public enum DeviceType { Handheld, Desktop }
public static class Application {
	static readonly List<string> levels = new List<string>();
	static string pendingLevel;
	public static Action<string> levelLoader;
	public static bool quitRequested { get; private set; }
	public static RuntimePlatform platform => RuntimePlatform.WindowsEditor;
	public static bool isEditor => true;
	public static bool isPlaying => true;
	public static string version => "1.0";
	public static int targetFrameRate { get; set; } = -1;
	public static string persistentDataPath {
		get {
			var p = Environment.GetEnvironmentVariable("BG_DATA_PATH");
			if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "bg-data");
			Directory.CreateDirectory(p);
			return p;
		}
	}
	// the game's Assets folder (read-only use), else the program's folder
	public static string dataPath => Resources.GameRoot is string r ? Path.Combine(r, "001_Assets", "src", "Assets") : AppContext.BaseDirectory;
	public static int loadedLevel { get; private set; }
	public static string loadedLevelName { get; private set; } = "";
	public static void LoadLevel(string name) => pendingLevel = name;
	public static void LoadLevel(int index) => pendingLevel = index >= 0 && index < levels.Count ? levels[index] : loadedLevelName;
	public static void SetLoadedLevel(string name) { if (!levels.Contains(name)) levels.Add(name); loadedLevel = levels.IndexOf(name); loadedLevelName = name; }
	internal static void EndFrame() {
		if (pendingLevel == null) return;
		var name = pendingLevel; pendingLevel = null;
		SetLoadedLevel(name);
		if (levelLoader != null) levelLoader(name); else Debug.Log("LoadLevel " + name + " (no level loader set)");
	}
	public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
	public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	internal static void Reset() { levels.Clear(); pendingLevel = null; loadedLevel = 0; loadedLevelName = ""; quitRequested = false; targetFrameRate = -1; }
}
public static class Screen {
	public static int width { get; set; } = 1280;
	public static int height { get; set; } = 720;
	public static float dpi { get; set; } = 160;
	internal static void Reset() { width = 1280; height = 720; dpi = 160; }
}
public static class SystemInfo {
	public static string deviceModel => "PC";
	public static DeviceType deviceType => DeviceType.Desktop;
}
public static class Debug {
	static readonly object gate = new object();
	static void Write(string kind, object message) { lock (gate) Console.WriteLine(kind + (message ?? "Null")); }
	public static void Log(object message) => Write("", message);
	public static void LogWarning(object message) => Write("Warning: ", message);
	public static void LogError(object message) => Write("Error: ", message);
	public static void LogException(Exception exception) => Write("Exception: ", exception);
}
}
