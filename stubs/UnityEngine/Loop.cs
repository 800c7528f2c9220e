// Stand-in for Unity's player loop and Time. Only the Player and the tests drive it:
//   EngineLoop.RunFrame(float deltaTime)   one frame: pending Starts, Update, due Invokes, coroutines, LateUpdate,
//                                         end-of-frame coroutines, due Destroys, a pending LoadLevel; Time advances first.
//   EngineLoop.RunFor(float seconds, float deltaTime = 1/30f)   frames (as fast as they run) until that much game time passed.
//   EngineLoop.RunUntil(Func<bool> done, float maxSeconds, float deltaTime = 1/30f)   frames until done() (returns true) or
//                 maxSeconds of game time passed (false); paced so game time never runs ahead of real time, because
//                 what one waits for is usually another thread (network, WWW).
//   EngineLoop.Reset()   forgets the whole scene (objects become == null, no callbacks), coroutines, invokes, time,
//                        Input, Screen, the PlayerPrefs cache, Resources registrations, the loaded level. Tests tear down with it.
// Time.realtimeSinceStartup/unscaledTime advance with the frames (simulated), so runs are repeatable.
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine {
public static class Time {
	public static float time { get; internal set; }
	public static float deltaTime { get; internal set; }
	public static float unscaledTime { get; internal set; }
	public static float unscaledDeltaTime { get; internal set; }
	public static float realtimeSinceStartup { get; internal set; }
	public static float timeScale { get; set; } = 1;
	public static int frameCount { get; internal set; }
}

public static class EngineLoop {
	static readonly List<Coroutine> coroutines = new List<Coroutine>();
	class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }
	static readonly List<Invocation> invokes = new List<Invocation>();
	static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();

	public static void RunFrame(float deltaTime) {
		Time.frameCount++;
		Time.unscaledDeltaTime = deltaTime; Time.unscaledTime += deltaTime; Time.realtimeSinceStartup += deltaTime;
		Time.deltaTime = deltaTime * Time.timeScale; Time.time += Time.deltaTime;
		var live = new List<MonoBehaviour>();
		foreach (var g in Scene.Snapshot()) if (g.Live) foreach (var c in g.ComponentsSnapshot()) if (c is MonoBehaviour mb && mb.isEnabled && mb.awoken) live.Add(mb);
		foreach (var mb in live) if (!mb.started && Runs(mb)) { mb.started = true; mb.Call("Start"); }
		foreach (var mb in live) if (mb.started && Runs(mb)) mb.Call("Update");
		RunInvokes();
		StepCoroutines(false);
		foreach (var mb in live) if (mb.started && Runs(mb)) mb.Call("LateUpdate");
		StepCoroutines(true);
		RunDestroys();
		Application.EndFrame();
		Input.EndFrame();
	}
	static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.isEnabled && mb.go.Live;
	public static void RunFor(float seconds, float deltaTime = 1 / 30f) { float end = Time.unscaledTime + seconds; while (Time.unscaledTime < end - 1e-4f) RunFrame(deltaTime); }
	public static bool RunUntil(Func<bool> done, float maxSeconds, float deltaTime = 1 / 30f) {
		var clock = System.Diagnostics.Stopwatch.StartNew();
		float start = Time.unscaledTime;
		while (!done()) {
			float ran = Time.unscaledTime - start;
			if (ran >= maxSeconds) return false;
			int ahead = (int)((ran - clock.Elapsed.TotalSeconds) * 1000);
			if (ahead > 0) System.Threading.Thread.Sleep(ahead);
			RunFrame(deltaTime);
		}
		return true;
	}
	public static void Reset() {
		Scene.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
		Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0;
		Time.timeScale = 1; Time.frameCount = 0;
		Input.Reset(); Screen.Reset(); PlayerPrefs.Reset(); Resources.Reset(); Application.Reset();
	}

	// Coroutines: the first step runs at once; then they wait for null (next frame), WaitForSeconds (game time),
	// WaitForEndOfFrame, another Coroutine, a WWW (until done); a yielded IEnumerator runs nested inside.
	internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method) {
		if (routine == null) return null;
		if (owner.go == null || !owner.go.Live) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return null; }
		var c = new Coroutine { owner = owner, root = routine, method = method };
		c.stack.Push(routine);
		coroutines.Add(c);
		Step(c);
		return c;
	}
	static void Step(Coroutine c) {
		c.wait = null;
		while (!c.done) {
			if (c.stack.Count == 0 || c.owner.destroyed) { c.done = true; break; }
			var e = c.stack.Peek();
			bool more;
			try { more = e.MoveNext(); } catch (Exception ex) { Debug.LogException(ex); c.done = true; break; }
			if (c.done) break;
			if (!more) { c.stack.Pop(); continue; }
			var y = e.Current;
			if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
			c.wait = y; c.stepFrame = Time.frameCount;
			if (y is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
			return;
		}
		coroutines.Remove(c);
	}
	static void StepCoroutines(bool endOfFrame) {
		foreach (var c in coroutines.ToArray()) {
			if (c.done) continue;
			if (c.owner.destroyed || !c.owner.go.Live) { c.done = true; coroutines.Remove(c); continue; }
			var w = c.wait;
			bool ready = endOfFrame ? w is WaitForEndOfFrame : Ready(c, w);
			if (ready) Step(c);
		}
	}
	static bool Ready(Coroutine c, object w) {
		if (w is WaitForEndOfFrame) return false;
		if (w is WaitForSeconds) return Time.time >= c.waitUntil - 1e-5f && Time.frameCount > c.stepFrame;
		if (w is Coroutine inner) return inner.done;
		if (w is WWW www) return www.isDone;
		return Time.frameCount > c.stepFrame;
	}
	internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which) {
		foreach (var c in coroutines.ToArray()) if (c.owner == (object)owner && which(c)) { c.done = true; coroutines.Remove(c); }
	}
	internal static void Forget(MonoBehaviour mb) { Stop(mb, _ => true); invokes.RemoveAll(i => i.owner == (object)mb); }

	internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) => invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time, repeat = repeat });
	internal static void CancelInvoke(MonoBehaviour owner, string method) => invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
	internal static bool IsInvoking(MonoBehaviour owner, string method) => invokes.Exists(i => i.owner == (object)owner && (method == null || i.method == method));
	static void RunInvokes() {
		foreach (var i in invokes.ToArray()) {
			if (i.owner.destroyed) { invokes.Remove(i); continue; }
			if (Time.time < i.due - 1e-5f || !invokes.Contains(i)) continue;
			if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
			var m = Reflect.Find(i.owner.GetType(), i.method, 0);
			if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			else Reflect.Invoke(m, i.owner, null);
		}
	}

	internal static void ScheduleDestroy(Object obj, float t) => destroys.Add((obj, Time.time + t));
	static void RunDestroys() {
		var due = destroys.FindAll(d => d.due <= Time.time + 1e-5f);
		destroys.RemoveAll(d => d.due <= Time.time + 1e-5f);
		foreach (var d in due) Scene.DestroyNow(d.obj);
		Scene.Compact();
	}
}
}
