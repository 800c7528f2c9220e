// Stand-in for Unity's GameObject and the scene: one registry of live objects (thread-safe), components, active flags
// with Awake/OnEnable/OnDisable, SendMessage by reflection, Find by name/path, destruction with OnDestroy.
using System;
using System.Collections.Generic;
namespace UnityEngine {
public sealed class GameObject : Object {
	readonly List<Component> comps = new List<Component>();
	bool selfActive = true;
	[NonSerialized] internal bool asset; // root of a prefab registered with Resources: it and its children are out of the scene
	public int layer;
	public string tag = "Untagged";
	public Transform transform { get; }
	public GameObject gameObject => this;
	public GameObject() : this("New Game Object") { }
	public GameObject(string name) : this(name, true, true) { }
	internal GameObject(string name, bool active, bool _) { this.name = name; selfActive = active; transform = new Transform(); Attach(transform); Scene.Add(this); }

	public bool activeSelf => selfActive;
	public bool activeInHierarchy { get { for (var t = transform; t != null; t = t.parent) if (!t.go.selfActive) return false; return true; } }
	internal bool IsAsset => transform.root.go.asset;
	internal bool Live => !destroyed && activeInHierarchy && !IsAsset;
	public void SetActive(bool value) { if (selfActive != value) Scene.ChangeActivation(this, () => selfActive = value); }
	/// <summary>
	/// Any string is simply compared here, so an unknown tag gives false, while Unity reports an
	/// error for a tag that is not defined in the project's tag list.
	/// </summary>
	public bool CompareTag(string t) => tag == t;

	internal void Attach(Component c) { c.go = this; lock (Scene.Lock) comps.Add(c); }
	internal void Detach(Component c) { lock (Scene.Lock) comps.Remove(c); }
	internal Component[] ComponentsSnapshot() { lock (Scene.Lock) return comps.ToArray(); }
	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
	public Component AddComponent(Type type) {
		if (type == typeof(Transform) || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) { Debug.LogError("AddComponent: cannot add " + type); return null; }
		var c = (Component)Activator.CreateInstance(type, true);
		Attach(c);
		if (c is MonoBehaviour mb && Live) mb.Activate();
		return c;
	}
	public T GetComponent<T>() { lock (Scene.Lock) foreach (var c in comps) if (c is T t) return t; return default; }
	public Component GetComponent(Type type) { lock (Scene.Lock) foreach (var c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
	public T[] GetComponents<T>() { var r = new List<T>(); lock (Scene.Lock) foreach (var c in comps) if (c is T t) r.Add(t); return r.ToArray(); }
	public Component[] GetComponents(Type type) { var r = new List<Component>(); lock (Scene.Lock) foreach (var c in comps) if (type.IsInstanceOfType(c)) r.Add(c); return r.ToArray(); }
	public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
	public T GetComponentInChildren<T>(bool includeInactive) { var a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default; }
	public Component GetComponentInChildren(Type type) { var a = GetComponentsInChildren(type, false); return a.Length > 0 ? a[0] : null; }
	public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
	public T[] GetComponentsInChildren<T>(bool includeInactive) {
		var r = new List<T>();
		foreach (var g in transform.Subtree()) if (includeInactive || g.activeInHierarchy) foreach (var c in g.ComponentsSnapshot()) if (c is T t) r.Add(t);
		return r.ToArray();
	}
	public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) {
		var r = new List<Component>();
		foreach (var g in transform.Subtree()) if (includeInactive || g.activeInHierarchy) foreach (var c in g.ComponentsSnapshot()) if (type.IsInstanceOfType(c)) r.Add(c);
		return r.ToArray();
	}
	/// <summary>
	/// This stub checks every parent whether it is active or not, while Unity's
	/// GetComponentInParent returns only components on active objects.
	/// </summary>
	public T GetComponentInParent<T>() { for (var t = transform; t != null; t = t.parent) { var c = t.go.GetComponent<T>(); if (c != null) return c; } return default; }

	// Messages go to every script on the object that has the method (0 or 1 parameter), private ones too.
	public void SendMessage(string methodName) => Send(methodName, null, false, SendMessageOptions.RequireReceiver);
	public void SendMessage(string methodName, object value) => Send(methodName, value, true, SendMessageOptions.RequireReceiver);
	public void SendMessage(string methodName, SendMessageOptions options) => Send(methodName, null, false, options);
	public void SendMessage(string methodName, object value, SendMessageOptions options) => Send(methodName, value, true, options);
	public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
		bool any = false;
		foreach (var g in transform.Subtree()) if (g.activeInHierarchy) any |= g.Deliver(methodName, value, value != null);
		if (!any && options == SendMessageOptions.RequireReceiver) NoReceiver(methodName);
	}
	/// <summary>
	/// This stub delivers the message even when the object is inactive, while Unity sends no
	/// messages to inactive objects.
	/// </summary>
	void Send(string methodName, object value, bool hasArg, SendMessageOptions options) {
		if (!Deliver(methodName, value, hasArg) && options == SendMessageOptions.RequireReceiver) NoReceiver(methodName);
	}
	bool Deliver(string methodName, object value, bool hasArg) {
		bool any = false;
		foreach (var c in ComponentsSnapshot()) if (c is MonoBehaviour mb && !mb.destroyed) any |= Reflect.Send(mb, methodName, value, hasArg);
		return any;
	}
	void NoReceiver(string methodName) => Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");

	// Find: an active object by name; "a/b/c" is a path from an object named "a" ("/a/b" from a root object).
	public static GameObject Find(string name) {
		if (name == null) return null;
		bool fromRoot = name.StartsWith("/");
		var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
		foreach (var g in Scene.Snapshot()) {
			if (!g.Live || g.name != parts[0] || (fromRoot && g.transform.parent != null)) continue;
			if (parts.Length == 1) return g;
			var t = g.transform.Find(parts[1]);
			if (t != null && t.go.activeInHierarchy) return t.go;
		}
		return null;
	}
}

// The scene registry. Every GameObject made is in it until destroyed; prefabs (asset roots) are in it but never live.
static class Scene {
	internal static readonly object Lock = new object();
	static readonly List<GameObject> all = new List<GameObject>();
	internal static void Add(GameObject g) { lock (Lock) all.Add(g); }
	internal static GameObject[] Snapshot() { lock (Lock) return all.ToArray(); }
	internal static void Compact() { lock (Lock) all.RemoveAll(g => g.destroyed); }
	internal static Object[] FindAll(Type type) {
		var r = new List<Object>();
		lock (Lock)
			foreach (var g in all) {
				if (!g.Live) continue;
				if (type.IsInstanceOfType(g)) r.Add(g);
				foreach (var c in g.ComponentsSnapshot()) if (type.IsInstanceOfType(c) && !c.destroyed) r.Add(c);
			}
		var a = typeof(Object).IsAssignableFrom(type) ? (Object[])Array.CreateInstance(type, r.Count) : new Object[r.Count];
		r.CopyTo(a);
		return a;
	}
	// Runs a change of active flags or parents, then Awake/OnEnable or OnDisable on every object whose liveness changed.
	internal static void ChangeActivation(GameObject top, Action change) {
		var sub = top.transform.Subtree();
		var before = new bool[sub.Count];
		for (int i = 0; i < sub.Count; i++) before[i] = sub[i].Live;
		change();
		for (int i = 0; i < sub.Count; i++) {
			var g = sub[i];
			if (before[i] == g.Live) continue;
			foreach (var c in g.ComponentsSnapshot()) {
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (g.Live) mb.Activate();
				else if (mb.awoken) { if (mb.isEnabled) mb.Call("OnDisable"); EngineLoop.Stop(mb, _ => true); }
			}
		}
	}
	internal static void DestroyNow(Object o) {
		if (o.destroyed) return;
		if (o is GameObject g) {
			var sub = g.transform.Subtree();
			foreach (var x in sub) if (x.Live) foreach (var c in x.ComponentsSnapshot()) if (c is MonoBehaviour mb && mb.awoken && mb.isEnabled) mb.Call("OnDisable");
			foreach (var x in sub) foreach (var c in x.ComponentsSnapshot()) if (c is MonoBehaviour mb && mb.awoken) mb.Call("OnDestroy");
			foreach (var x in sub) { x.destroyed = true; foreach (var c in x.ComponentsSnapshot()) { c.destroyed = true; if (c is MonoBehaviour mb) EngineLoop.Forget(mb); } }
			g.transform.Unlink();
		} else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
		else if (o is Component c) {
			if (c is MonoBehaviour mb) {
				if (mb.awoken && mb.isEnabled && c.go.Live) mb.Call("OnDisable");
				if (mb.awoken) mb.Call("OnDestroy");
				EngineLoop.Forget(mb);
			}
			c.destroyed = true; c.go.Detach(c);
		} else o.destroyed = true;
	}
	internal static void Clear() {
		lock (Lock) {
			foreach (var g in all) { g.destroyed = true; foreach (var c in g.ComponentsSnapshot()) c.destroyed = true; }
			all.Clear();
		}
	}
}
}
