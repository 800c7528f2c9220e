// Stand-in for Unity's WWW: a real HTTP GET on a thread of its own (isDone, text, bytes, error, progress, texture),
// usable as a coroutine yield. Host map (so no run reaches the real hosts): environment setting BG_HOSTS, e.g.
// "BG_HOSTS=data.example=127.0.0.1:8080,backup.example=127.0.0.1:8081", or in-process WWW.SetHostMap(same format)
// (an in-process map wins; null goes back to the environment). A URL whose host is mapped is fetched over plain
// http:// from the mapped host:port with the same path and query.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.IO;
using System.Threading;
namespace UnityEngine {
public class WWW {
	static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
	static Dictionary<string, string> hostMap;
	readonly string requested;
	volatile bool done;
	byte[] data = new byte[0];
	string err;
	Texture2D tex;
	public WWW(string url) {
		requested = url;
		var target = Rewrite(url);
		// a thread of its own (not the thread pool, which the game caps): Unity's WWW does not wait on the game's threads
		new Thread(() => {
			try {
				using var resp = client.Send(new HttpRequestMessage(HttpMethod.Get, target));
				using var body = new MemoryStream();
				resp.Content.ReadAsStream().CopyTo(body);
				data = body.ToArray();
				if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
			} catch (Exception e) { err = e.Message; }
			done = true;
		}) { IsBackground = true, Name = "WWW" }.Start();
	}
	public bool isDone => done;
	public float progress => done ? 1 : 0;
	public string error => done ? err : null;
	public byte[] bytes => done ? data : new byte[0];
	public string text { get { if (!done) return ""; var s = System.Text.Encoding.UTF8.GetString(data); return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s; } }
	public Texture2D texture => done ? tex ??= new Texture2D(8, 8) { name = requested } : null;

	public static void SetHostMap(string map) => hostMap = map == null ? null : Parse(map);
	static Dictionary<string, string> Parse(string map) {
		var d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		foreach (var entry in (map ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)) {
			int i = entry.IndexOf('=');
			if (i > 0) d[entry.Substring(0, i).Trim()] = entry.Substring(i + 1).Trim();
		}
		return d;
	}
	internal static string Rewrite(string url) {
		var map = hostMap ?? Parse(Environment.GetEnvironmentVariable("BG_HOSTS"));
		if (!Uri.TryCreate(url, UriKind.Absolute, out var u) || !map.TryGetValue(u.Host, out var to)) return url;
		return "http://" + to + u.PathAndQuery;
	}
}
}
