// Stand-in for Unity's object model: Object (null-on-destroy, Instantiate as a deep copy of a hierarchy, Destroy at frame end,
// FindObjectsOfType over the scene registry), Component, Behaviour, MonoBehaviour (coroutines, Invoke), attributes, yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
namespace UnityEngine {
public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class Object {
	static int lastId;
	[NonSerialized] readonly int id = Interlocked.Increment(ref lastId);
	[NonSerialized] internal bool destroyed;
	string objName;
	public string name { get => GetName(); set => SetName(value); }
	internal virtual string GetName() => objName;
	internal virtual void SetName(string v) => objName = v;
	public override string ToString() => name + " (" + GetType().FullName + ")";
	public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
	public override int GetHashCode() => id;
	static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
	public static bool operator ==(Object a, Object b) { bool da = Dead(a), db = Dead(b); return da || db ? da && db : ReferenceEquals(a, b); }
	public static bool operator !=(Object a, Object b) => !(a == b);
	public static implicit operator bool(Object o) => !Dead(o);

	public static Object Instantiate(Object original) => Cloner.Clone(original, null, null);
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation);
	public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null);
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, position, rotation);
	public static void Destroy(Object obj) => Destroy(obj, 0);
	public static void Destroy(Object obj, float t) { if (!Dead(obj)) EngineLoop.ScheduleDestroy(obj, t); }
	public static void DestroyImmediate(Object obj) { if (!Dead(obj)) Scene.DestroyNow(obj); }
	public static void DestroyObject(Object obj) => Destroy(obj, 0);
	/// <summary>
	/// Empty here, so the call has no effect. In Unity it keeps the object alive when a new scene
	/// loads.
	/// </summary>
	public static void DontDestroyOnLoad(Object target) { }
	public static Object[] FindObjectsOfType(Type type) => Scene.FindAll(type);
	public static T[] FindObjectsOfType<T>() where T : Object => (T[])Scene.FindAll(typeof(T));
	public static Object FindObjectOfType(Type type) { var a = Scene.FindAll(type); return a.Length > 0 ? a[0] : null; }
	public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
}

public class Component : Object {
	[NonSerialized] internal GameObject go;
	public GameObject gameObject => go;
	public Transform transform => go?.transform;
	public string tag { get => go.tag; set => go.tag = value; }
	/// <summary>
	/// An undefined tag just compares unequal here, where Unity reports an error for a tag that is
	/// not defined.
	/// </summary>
	public bool CompareTag(string t) => go.tag == t;
	internal override string GetName() => go?.name;
	internal override void SetName(string v) { if (go != null) go.name = v; }
	public T GetComponent<T>() => go.GetComponent<T>();
	public Component GetComponent(Type type) => go.GetComponent(type);
	public T[] GetComponents<T>() => go.GetComponents<T>();
	public Component[] GetComponents(Type type) => go.GetComponents(type);
	public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
	public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
	public Component GetComponentInChildren(Type t) => go.GetComponentInChildren(t);
	public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
	public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
	public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => go.GetComponentsInChildren(t, includeInactive);
	public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
	public void SendMessage(string methodName) => go.SendMessage(methodName);
	public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
	public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
	public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
}

public class Behaviour : Component {
	internal bool isEnabled = true;
	public bool enabled {
		get => isEnabled;
		set {
			if (isEnabled == value) return;
			isEnabled = value;
			if (this is MonoBehaviour mb && go != null && go.Live && mb.awoken) mb.Call(value ? "OnEnable" : "OnDisable");
		}
	}
}

public class MonoBehaviour : Behaviour {
	[NonSerialized] internal bool awoken, started;

	// Lifecycle: Awake once when first live, OnEnable/OnDisable on (de)activation, OnDestroy if it was ever awoken.
	internal void Call(string method) {
		var m = Reflect.Find(GetType(), method, 0);
		if (m == null) return;
		object r = Reflect.Invoke(m, this, null);
		if (r is IEnumerator e && method == "Start") StartCoroutine(e);
	}
	internal void Awaken() { if (awoken) return; awoken = true; Call("Awake"); }
	internal void Activate() { Awaken(); if (isEnabled && go.Live) Call("OnEnable"); }

	public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.Start(this, routine, null);
	public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
	public Coroutine StartCoroutine(string methodName, object value) {
		var m = Reflect.Find(GetType(), methodName, value == null ? 0 : 1) ?? Reflect.Find(GetType(), methodName, -1);
		if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
		var e = Reflect.Invoke(m, this, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
		return e == null ? null : EngineLoop.Start(this, e, methodName);
	}
	public void StopCoroutine(IEnumerator routine) => EngineLoop.Stop(this, c => c.root == routine);
	public void StopCoroutine(Coroutine routine) => EngineLoop.Stop(this, c => c == routine);
	public void StopCoroutine(string methodName) => EngineLoop.Stop(this, c => c.method == methodName);
	public void StopAllCoroutines() => EngineLoop.Stop(this, c => true);
	public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time, -1);
	public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.AddInvoke(this, methodName, time, repeatRate);
	public void CancelInvoke() => EngineLoop.CancelInvoke(this, null);
	public void CancelInvoke(string methodName) => EngineLoop.CancelInvoke(this, methodName);
	public bool IsInvoking() => EngineLoop.IsInvoking(this, null);
	public bool IsInvoking(string methodName) => EngineLoop.IsInvoking(this, methodName);
}

// Methods found by name on a script class and its bases, private ones too (as Unity's messages are).
static class Reflect {
	static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
	const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	// argc: 0 or 1 = that many parameters; -1 = any of 0 or 1.
	internal static MethodInfo Find(Type type, string name, int argc) {
		lock (cache) {
			if (cache.TryGetValue((type, name, argc), out var m)) return m;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				foreach (var mi in t.GetMethods(All)) {
					if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
					int n = mi.GetParameters().Length;
					if (argc == -1 ? n <= 1 : n == argc) { m = mi; break; }
				}
			return cache[(type, name, argc)] = m;
		}
	}
	internal static object Invoke(MethodInfo m, object target, object[] args) {
		try { return m.Invoke(target, args); }
		catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
		catch (ArgumentException e) { Debug.LogError("Failed to call function " + m.Name + " of class " + m.DeclaringType.Name + ": " + e.Message); }
		return null;
	}
	// Calls a message with an optional argument; true when the target had such a method.
	internal static bool Send(MonoBehaviour target, string name, object arg, bool hasArg) {
		var t = target.GetType();
		var m = (hasArg ? Find(t, name, 1) : null) ?? Find(t, name, 0) ?? Find(t, name, 1);
		if (m == null) return false;
		var ps = m.GetParameters();
		object[] args = null;
		if (ps.Length == 1) {
			var pt = ps[0].ParameterType;
			object a = arg;
			if (a == null && pt.IsValueType) a = Activator.CreateInstance(pt);
			else if (a != null && !pt.IsInstanceOfType(a)) { try { a = Convert.ChangeType(a, pt); } catch { Debug.LogError("Failed to call function " + name + " of class " + t.Name + ": argument of type " + arg.GetType().Name); return true; } }
			args = new[] { a };
		}
		Invoke(m, target, args);
		return true;
	}
}

// Instantiate: a copy of the whole hierarchy; fields referring to objects inside it are pointed at the copies.
static class Cloner {
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot) {
		if (ReferenceEquals(original, null) || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
		GameObject srcRoot = original as GameObject ?? (original as Component)?.go;
		// An object outside a hierarchy is a shallow memberwise copy here. It keeps the original's
		// name without the "(Clone)" suffix Unity adds, and its reference-type fields such as
		// lists share the original's instances, while Unity builds a serialized copy.
		if (srcRoot == null) { var plain = (Object)CloneMember(original); plain.destroyed = false; return plain; }
		var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		var pairs = new List<(Component src, Component dst)>();
		var copies = new List<GameObject>();
		var root = Copy(srcRoot, null, map, pairs, copies);
		root.name = srcRoot.name + "(Clone)";
		foreach (var (s, d) in pairs) CopyFields(s, d, map);
		var t = root.transform;
		t.localPosition = pos ?? srcRoot.transform.position; t.localRotation = rot ?? srcRoot.transform.rotation; t.localScale = srcRoot.transform.localScale;
		foreach (var g in copies) if (g.Live) foreach (var c in g.ComponentsSnapshot()) if (c is MonoBehaviour mb) mb.Activate();
		return (Object)map[original];
	}
	static GameObject Copy(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs, List<GameObject> copies) {
		var g = new GameObject(src.name, src.activeSelf, false) { layer = src.layer, tag = src.tag };
		map[src] = g; map[src.transform] = g.transform; copies.Add(g);
		var t = g.transform; var st = src.transform;
		t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
		if (parent != null) t.Attach(parent);
		foreach (var c in src.ComponentsSnapshot()) {
			if (c is Transform) continue;
			var n = (Component)Activator.CreateInstance(c.GetType(), true);
			g.Attach(n); map[c] = n; pairs.Add((c, n));
		}
		foreach (var child in st.ChildrenSnapshot()) Copy(child.gameObject, t, map, pairs, copies);
		return g;
	}
	static void CopyFields(object src, object dst, Dictionary<object, object> map) {
		for (var t = src.GetType(); t != typeof(Object) && t != null; t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
				var v = f.GetValue(src);
				if (v is Delegate || v is IDictionary) continue;
				bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField));
				// Private fields without SerializeField are still copied here when they hold a
				// value type, string, Object, array or list. Unity's Instantiate copies only
				// serialized fields and leaves the rest at their initial values.
				if (!serialized && v != null && !f.FieldType.IsValueType && !(v is string) && !(v is Object) && !(v is Array) && !(v is IList)) continue;
				f.SetValue(dst, Remap(v, map));
			}
	}
	static object Remap(object v, Dictionary<object, object> map) {
		if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
		if (v is Array a) { var c = (Array)a.Clone(); if (!a.GetType().GetElementType().IsValueType) for (int i = 0; i < c.Length; i++) c.SetValue(Remap(c.GetValue(i), map), i); return c; }
		if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
			var c = (IList)Activator.CreateInstance(v.GetType(), l.Count);
			foreach (var e in l) c.Add(Remap(e, map));
			return c;
		}
		return v;
	}
	static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
	static object CloneMember(object o) => memberwise.Invoke(o, null);
}

public class YieldInstruction { }
public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
public sealed class WaitForEndOfFrame : YieldInstruction { }
// A running coroutine: a stack of enumerators (nested IEnumerators run inside it) and what it waits for.
public sealed class Coroutine : YieldInstruction {
	internal MonoBehaviour owner; internal IEnumerator root; internal string method;
	internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
	internal object wait; internal float waitUntil; internal int stepFrame; internal bool done;
}

[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}
