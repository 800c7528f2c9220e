// Stand-in for Unity's PlayerPrefs: typed keys kept in <Application.persistentDataPath>/PlayerPrefs.json,
// read on first use, written on every Set/Delete and on Save.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
namespace UnityEngine {
/// <summary>
/// Keeps typed values in a lazily loaded dictionary mirrored to a JSON file, with all access under
/// one lock.
/// </summary>
public static class PlayerPrefs {
	static Dictionary<string, string> prefs; // value = type letter (i/f/s) + ':' + text
	static readonly object gate = new object();
	static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
	static Dictionary<string, string> Prefs {
		get {
			if (prefs == null) {
				var f = FilePath;
				prefs = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(f)) ?? new Dictionary<string, string>() : new Dictionary<string, string>();
			}
			return prefs;
		}
	}
	static string Get(string key, char type) { lock (gate) return Prefs.TryGetValue(key, out var v) && v[0] == type ? v.Substring(2) : null; }
	/// <summary>
	/// Writes the file on every Set, unlike Unity, which writes only on Save or at quit.
	/// </summary>
	static void Set(string key, char type, string text) { lock (gate) { Prefs[key] = type + ":" + text; Save(); } }
	public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
	public static float GetFloat(string key, float defaultValue = 0) => Get(key, 'f') is string s ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
	public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
	public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
	public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
	public static void SetString(string key, string value) => Set(key, 's', value ?? "");
	public static bool HasKey(string key) { lock (gate) return Prefs.ContainsKey(key); }
	public static void DeleteKey(string key) { lock (gate) if (Prefs.Remove(key)) Save(); }
	public static void DeleteAll() { lock (gate) { Prefs.Clear(); Save(); } }
	public static void Save() { lock (gate) if (prefs != null) File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs)); }
	internal static void Reset() { lock (gate) prefs = null; }
}
}
