// The start: builds the scene, runs the engine stand-in's loop and takes the player's input as typed commands on standard input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

public static class Player
{
	/// <summary>Game time of one frame: the loop runs a fixed step, paced to real time (see README).</summary>
	public const float Step = 1f / 30f;

	static readonly Stopwatch clock = Stopwatch.StartNew();
	static double ahead;

	// dotnet run --project Player (BG_DATA_PATH, BG_HOSTS from the environment); commands one a line on stdin, until
	// quit, the end of the input or the game's own Application.Quit (the exit dialog).
	public static void Main()
	{
		Scene.Boot();
		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
		while (!Application.quitRequested)
		{
			string line;
			if (lines.TryTake(out line)) { if (!Run(line, Console.Out)) break; }
			else if (lines.IsCompleted) break;
			else Frame(true);
		}
	}

	/// <summary>Runs one command line; false once it says quit.</summary>
	public static bool Run(string line, TextWriter o)
	{
		string[] a = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
		if (a.Length == 0 || a[0].StartsWith("#")) return true;
		try
		{
			switch (a[0])
			{
				case "tap": Tap(V(a, 1), V(a, 1)); break;
				case "drag": if (char.IsLetter(a[1][0])) Tap(V(a, 2), V(a, 4), Find(a[1])); else Tap(V(a, 1), V(a, 3), null, a.Length > 5 ? float.Parse(a[5], CultureInfo.InvariantCulture) : 0); break;
				case "scroll": Input.SetMousePosition(V(a, 1)); Input.SetAxis("Mouse ScrollWheel", float.Parse(a[3], CultureInfo.InvariantCulture)); Frame(true); break;
				case "click": Click(Find(a[1])); break;
				case "press": Touch(Find(a[1]), true); Frame(true); break;
				case "release": if (CameraHandler.get.GetMouse(0).pressed != null) Touch(CameraHandler.get.GetMouse(0).pressed, false); Frame(true); break;
				case "send": if (a.Length > 3) Find(a[1]).SendMessage(a[2], Arg(string.Join(" ", a.Skip(3)))); else Find(a[1]).SendMessage(a[2]); break;
				case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); break;
				case "type": foreach (UIInput input in UnityEngine.Object.FindObjectsOfType<UIInput>()) if (input.isSelected) input.value = string.Join(" ", a.Skip(1)); Frame(true); break;
				case "wait": Wait(float.Parse(a[1], CultureInfo.InvariantCulture)); break;
				case "show": o.Write(Show(a.Length > 1 ? a[1] : null)); break;
				case "quit": return false;
				default: o.WriteLine("? " + line + "  (tap X Y | drag [NAME] X1 Y1 X2 Y2 [HOLD] | scroll X Y AMOUNT | click NAME | press NAME | release | send NAME METHOD [ARG] | key KEY | type TEXT | wait SECONDS | show [NAME] | quit)"); break;
			}
		}
		catch (Exception e) { o.WriteLine("! " + line + ": " + e.Message); }
		return true;
	}

	static Vector2 V(string[] a, int i) { return new Vector2(float.Parse(a[i], CultureInfo.InvariantCulture), float.Parse(a[i + 1], CultureInfo.InvariantCulture)); }

	static object Arg(string s) { int n; return int.TryParse(s, out n) ? (object)n : s; }

	// NAME, or "NAME [SPRITE]" as show prints it: the active object of that name that shows that sprite.
	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		Match m = Regex.Match(name, @"^(.*) \[(.*)\]$");
		if (go == null && m.Success)
			go = UnityEngine.Object.FindObjectsOfType<UI2DSprite>().Where(s => s.name == m.Groups[1].Value && s.gameObject.activeInHierarchy && s.sprite2D != null && s.sprite2D.name == m.Groups[2].Value).Select(s => s.gameObject).FirstOrDefault();
		if (go == null) throw new ArgumentException("no active object " + name);
		return go;
	}

	/// <summary>Runs frames for this much game time.</summary>
	public static void Wait(float seconds, bool paced = true)
	{
		for (float t = 0; t < seconds; t += Step) Frame(paced);
	}

	/// <summary>One frame of the engine loop, a fixed step of game time; paced keeps game time behind real time.</summary>
	public static void Frame(bool paced = false)
	{
		if (paced)
		{
			ahead += Step;
			double wait = ahead - clock.Elapsed.TotalSeconds;
			if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
			else if (wait < -1) ahead = clock.Elapsed.TotalSeconds;
		}
		EngineLoop.RunFrame(Step);
	}

	// A finger (the mouse's left button on a desktop) down at from, held there hold seconds, moved to to over a few frames, and up. With on, the
	// finger lands on that UI widget (which has no place on this screen: after the press frame it is pressed instead) and
	// leaves it in one move to to, where it rests for the frames of the move (UI widgets have no window around them here).
	static void Tap(Vector2 from, Vector2 to, GameObject on = null, float hold = 0)
	{
		Input.SetMouse(from, true);
		Frame(true);
		Wait(hold);
		if (on != null) { CameraHandler cam = CameraHandler.get; cam.currentTouch = cam.GetMouse(0); cam.currentTouch.current = on; cam.ProcessTouch(true, false); cam.currentTouch.last = on; cam.currentTouch = null; }
		int steps = from == to ? 0 : 10;
		for (int i = 1; i <= steps; i++) { Input.SetMouse(on != null ? to : Vector2.Lerp(from, to, i / (float)steps), true); Frame(true); }
		Input.SetMouse(to, false);
		Frame(true);
		Frame(true);
	}

	// A key (KeyCode name, e.g. Escape) down for one frame and up.
	static void Key(KeyCode key)
	{
		Input.SetKey(key, true);
		Frame(true);
		Input.SetKey(key, false);
		Frame(true);
	}

	// What CameraHandler does for the object under the finger: press, release and click, through its own ProcessTouch.
	static void Click(GameObject go)
	{
		Touch(go, true);
		Touch(go, false);
		Frame(true);
	}

	// The finger goes down on go (or up from it), as CameraHandler's ProcessTouch sees the object under it.
	static void Touch(GameObject go, bool down)
	{
		if (UnityEngine.Object.FindObjectOfType<CameraHandler>() == null) { go.SendMessage("OnPress", down, SendMessageOptions.DontRequireReceiver); return; }	// the trailer: NGUI's UICamera tells the widget
		CameraHandler cam = CameraHandler.get;
		cam.hoveredObject = go;	// what Raycast found under the finger (a button's OnDrag tests it)
		cam.currentTouch = cam.GetMouse(0);
		cam.currentTouch.current = go;
		cam.ProcessTouch(down, !down);
		cam.currentTouch = null;
	}

	/// <summary>The screen: the active objects under name (all roots without one), with label texts, sprite names and where to tap.</summary>
	public static string Show(string name)
	{
		StringBuilder s = new StringBuilder();
		if (name != null) Show(Find(name).transform, 0, s);
		else foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>()) if (root.parent == null) Show(root, 0, s);
		return s.ToString();
	}

	// The screen point (whole pixels) of the polygon's middle, or, where another shape lies over that, of the point of a 20 x 20 grid
	// over the polygon nearest to the middle where a tap reaches it.
	static Vector3 Reach(PolygonCollider2D polygon, Vector2 middle)
	{
		Camera cam = CameraHandler.get.mainCamera;
		Vector2[] path = polygon.GetPath(0);
		float x0 = path.Min(v => v.x), x1 = path.Max(v => v.x), y0 = path.Min(v => v.y), y1 = path.Max(v => v.y);
		IEnumerable<Vector2> grid = Enumerable.Range(0, 441).Select(i => new Vector2(x0 + (x1 - x0) * (i % 21) / 20, y0 + (y1 - y0) * (i / 21) / 20) + polygon.offset);
		return new[] { middle }.Concat(grid.OrderBy(v => (v - middle).sqrMagnitude)).Select(v => cam.WorldToScreenPoint(polygon.transform.TransformPoint(v)))
			.Select(p => new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), 0)).Where(p => Physics2D.OverlapPoint(cam.ScreenToWorldPoint(p)) == polygon)
			.DefaultIfEmpty(cam.WorldToScreenPoint(polygon.transform.TransformPoint(middle))).First();
	}

	static void Show(Transform t, int depth, StringBuilder s)
	{
		s.Append(' ', depth * 2).Append(t.name);
		UILabel label = t.GetComponent<UILabel>();
		if (label != null) s.Append(" \"").Append(label.text).Append('"');
		UI2DSprite ui = t.GetComponent<UI2DSprite>();
		if (ui != null && ui.sprite2D != null) s.Append(" [").Append(ui.sprite2D.name).Append(']');
		SpriteRenderer sr = t.GetComponent<SpriteRenderer>();
		if (sr != null && sr.sprite != null) s.Append(" [").Append(sr.sprite.name).Append(']');
		if (t.GetComponent<Collider2D>() != null && CameraHandler.get.mainCamera != null)
		{
			PolygonCollider2D polygon = t.GetComponent<PolygonCollider2D>();	// its middle: a building's foot is overlapped by the one below it
			Vector2 middle = polygon == null ? Vector2.zero : polygon.GetPath(0).Aggregate(Vector2.zero, (a, b) => a + b) / Math.Max(1, polygon.GetPath(0).Length) + polygon.offset;
			Vector3 p = polygon == null ? CameraHandler.get.mainCamera.WorldToScreenPoint(t.TransformPoint(middle)) : Reach(polygon, middle);
			s.Append(" @").Append(Mathf.RoundToInt(p.x)).Append(' ').Append(Mathf.RoundToInt(p.y));
		}
		else if (t.GetComponent<BoxCollider>() != null && t.GetComponent<BoxCollider>().enabled && CameraHandler.get.uiCamera != null
			&& (CameraHandler.get.uiCamera.cullingMask & 1 << t.gameObject.layer) != 0)
		{
			Vector3 p = CameraHandler.get.uiCamera.WorldToScreenPoint(t.position);
			s.Append(" @").Append(Mathf.RoundToInt(p.x)).Append(' ').Append(Mathf.RoundToInt(p.y));
		}
		s.Append('\n');
		foreach (Transform c in t) if (c.gameObject.activeSelf) Show(c, depth + 1, s);
	}
}
