// Stand-in for Unity's Resources and TextAsset. Two sources:
//  - files under every folder named "Resources" below <game root>/001_Assets/src (game root: environment setting
//    BG_GAME_ROOT, else the nearest folder holding 001_Assets above the current directory, the program's folder or
//    this source file as it was built):
//    .xml/.txt/.bytes/.json/.csv load as TextAsset (text, bytes);
//  - assets the Player registers in code: Resources.Register(string path, Object asset) (path without extension,
//    e.g. "Prefabs/Farm/Cow"). A registered GameObject becomes a prefab: out of the scene (never found, never updated);
//    Instantiate copies it into the scene. Register a prefab before adding its components (components added to an
//    object already in the scene get Awake at once). Several assets may share a path (e.g. the sprites of one atlas).
// LoadAll(folder) returns every registered or on-disk asset at that path or below it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
namespace UnityEngine {
public class TextAsset : Object {
	readonly byte[] data;
	public TextAsset() : this(new byte[0]) { }
	public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }
	internal TextAsset(byte[] bytes) { data = bytes; }
	public byte[] bytes => (byte[])data.Clone();
	public string text { get { var s = Encoding.UTF8.GetString(data); return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s; } }
}
public static class Resources {
	static readonly string[] textExtensions = { ".xml", ".txt", ".bytes", ".json", ".csv" };
	static readonly object gate = new object();
	static readonly Dictionary<string, List<Object>> registered = new Dictionary<string, List<Object>>();
	static readonly Dictionary<string, TextAsset> loaded = new Dictionary<string, TextAsset>();
	static Dictionary<string, string> files; // key (lower case, '/'-separated, no extension) -> file
	static string Key(string path) => (path ?? "").Replace('\\', '/').Trim('/').ToLowerInvariant();

	internal static string GameRoot {
		get {
			var env = Environment.GetEnvironmentVariable("BG_GAME_ROOT");
			if (!string.IsNullOrEmpty(env)) return env;
			foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory, Path.GetDirectoryName(SourceFile()) })
				for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "001_Assets"))) return d.FullName;
			return null;
		}
	}
	static string SourceFile([System.Runtime.CompilerServices.CallerFilePath] string path = "") => path;
	static Dictionary<string, string> Files {
		get {
			if (files != null) return files;
			files = new Dictionary<string, string>();
			var root = GameRoot == null ? null : Path.Combine(GameRoot, "001_Assets", "src");
			if (root == null || !Directory.Exists(root)) return files;
			foreach (var dir in Directory.EnumerateDirectories(root, "Resources", SearchOption.AllDirectories))
				foreach (var f in Directory.EnumerateFiles(dir, "*", SearchOption.AllDirectories)) {
					if (!textExtensions.Contains(Path.GetExtension(f).ToLowerInvariant())) continue;
					var rel = Path.GetRelativePath(dir, f);
					var key = Key(Path.ChangeExtension(rel, null));
					if (!files.ContainsKey(key)) files[key] = f;
				}
			return files;
		}
	}
	static TextAsset Text(string key) {
		if (loaded.TryGetValue(key, out var t)) return t;
		if (!Files.TryGetValue(key, out var f)) return null;
		return loaded[key] = new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileNameWithoutExtension(f) };
	}

	public static void Register(string path, Object asset) {
		var key = Key(path);
		if (string.IsNullOrEmpty(asset.name)) asset.name = key.Substring(key.LastIndexOf('/') + 1);
		if (asset is GameObject g) { g.asset = true; g.transform.parent = null; }
		lock (gate) {
			if (!registered.TryGetValue(key, out var list)) registered[key] = list = new List<Object>();
			if (!list.Contains(asset)) list.Add(asset);
		}
	}
	public static Object Load(string path) => Load(path, typeof(Object));
	public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
	public static Object Load(string path, Type type) {
		var key = Key(path);
		lock (gate) {
			if (registered.TryGetValue(key, out var list)) foreach (var o in list) if (type.IsInstanceOfType(o)) return o;
			// Only text is read from disk, so any other type at an unregistered path gives null
			// here; Unity would load the built asset.
			var t = type.IsAssignableFrom(typeof(TextAsset)) ? Text(key) : null;
			return t;
		}
	}
	public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
	public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
	public static Object[] LoadAll(string path, Type type) {
		var key = Key(path);
		bool Under(string k) => key.Length == 0 || k == key || k.StartsWith(key + "/");
		var r = new List<Object>();
		lock (gate) {
			foreach (var kv in registered) if (Under(kv.Key)) r.AddRange(kv.Value.Where(type.IsInstanceOfType));
			if (type.IsAssignableFrom(typeof(TextAsset))) foreach (var k in Files.Keys.Where(Under).ToList()) r.Add(Text(k));
		}
		return r.ToArray();
	}
	internal static void Reset() { lock (gate) { registered.Clear(); loaded.Clear(); files = null; } }
}
}
