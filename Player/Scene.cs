// The start: builds the scene that the missing Unity scene held (its objects, the inspector wiring and the prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

public static class Scene
{
	// Objects named as the code finds them, where the name is not the component's class name.
	static readonly Dictionary<string, string> Names = new Dictionary<string, string>();

	// Inspector fields the scene left empty although the code never sets them (NGUI's fall-through and generic handler).
	static readonly HashSet<string> LeftNull = new HashSet<string> { "CameraHandler.fallThrough", "CameraHandler.mGenericHandler" };

	static HashSet<FieldInfo> written;
	static Dictionary<Type, Component> held;
	static Queue<Component> unwired;

	/// <summary>Builds the scene and returns the object that holds GameLogic; the engine loop starts it on the next frame.</summary>
	public static GameObject Build()
	{
		Application.SetLoadedLevel("Game");
		Application.levelLoader = level => { EngineLoop.Reset(); Build(); };
		written = written ?? Written(typeof(GameLogic).Assembly);
		held = new Dictionary<Type, Component>();
		unwired = new Queue<Component>();
		Prefabs.Register();
		foreach (Type t in typeof(GameLogic).Assembly.GetTypes().Where(IsSceneObject).OrderBy(t => t.Name))
		{
			string name;
			Hold(new GameObject(Names.TryGetValue(t.Name, out name) ? name : t.Name).AddComponent(t));
		}
		while (unwired.Count > 0) Wire(unwired.Dequeue());
		ByHand();
		return held[typeof(GameLogic)].gameObject;
	}

	// A component the code reaches through X.get (Singleton<X>) or an Instance set in its Awake.
	static bool IsSceneObject(Type t)
	{
		if (!typeof(MonoBehaviour).IsAssignableFrom(t) || t.IsAbstract || t.IsGenericType) return false;
		PropertyInfo get = t.GetProperty("get", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
		PropertyInfo inst = t.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
		return get != null && get.PropertyType == t || inst != null && inst.PropertyType == t && inst.SetMethod != null;
	}

	static void Hold(Component c) { held[c.GetType()] = c; unwired.Enqueue(c); }

	// The one generic pass: what Unity's serializer and the scene's inspector gave each field.
	static void Wire(Component c)
	{
		for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!Serialized(f) || f.GetValue(c) != null) continue;
				Type ft = f.FieldType;
				object v = Default(ft, written.Contains(f) ? 7 : 0);
				if (v == null && !f.IsDefined(typeof(HideInInspector)) && !LeftNull.Contains(t.Name + "." + f.Name) && !written.Contains(f))
				{
					Component h;
					if (ft == typeof(GameObject)) v = Child(c.gameObject, f.Name);
					else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && ft != typeof(MonoBehaviour))
					{
						if (held.TryGetValue(ft, out h)) v = h;
						else if (ft == typeof(Transform)) v = Child(c.gameObject, f.Name).transform;
						else
						{
							Component added = Child(c.gameObject, f.Name).AddComponent(ft);
							if (ft.Assembly == t.Assembly) { if (ft.Name.EndsWith("Init") || ft.Name.EndsWith("DataManager")) Hold(added); else unwired.Enqueue(added); }
							v = added;
						}
					}
					else if (typeof(UnityEngine.Object).IsAssignableFrom(ft) && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(ft);
						asset.name = f.Name;
						v = asset;
					}
				}
				if (v != null) f.SetValue(c, v);
			}
	}

	// The fields the game's own code stores into (outside constructors): its runtime state, which no inspector filled.
	static HashSet<FieldInfo> Written(Assembly asm)
	{
		Dictionary<ushort, OpCode> ops = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => (ushort)o.Value);
		HashSet<FieldInfo> r = new HashSet<FieldInfo>();
		foreach (Type t in asm.GetTypes())
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				byte[] il = m.GetMethodBody()?.GetILAsByteArray();
				for (int i = 0; il != null && i < il.Length; )
				{
					OpCode op = ops[il[i] == 0xFE ? (ushort)(0xFE00 | il[i + 1]) : il[i]];
					i += op.Size;
					if (op == OpCodes.Stfld) try { r.Add(t.Module.ResolveField(BitConverter.ToInt32(il, i), t.IsGenericType ? t.GetGenericArguments() : null, m.IsGenericMethod ? m.GetGenericArguments() : null)); } catch (ArgumentException) { }
					switch (op.OperandType)
					{
						case OperandType.InlineNone: break;
						case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: i += 1; break;
						case OperandType.InlineVar: i += 2; break;
						case OperandType.InlineI8: case OperandType.InlineR: i += 8; break;
						case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
						default: i += 4; break;
					}
				}
			}
		return r;
	}

	static bool Serialized(FieldInfo f)
	{
		return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
	}

	// Unity's serializer never leaves a string, an array, a list or a [Serializable] class empty (the last only below depth 7,
	// and not for the fields the code sets itself, e.g. TutorialHandler.currentTutorialData: their null means "none yet").
	static object Default(Type t, int depth)
	{
		if (t == typeof(string)) return "";
		if (t.IsArray && t.GetArrayRank() == 1 && Serializable(t.GetElementType())) return Array.CreateInstance(t.GetElementType(), 0);
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])) return Activator.CreateInstance(t);
		if (depth < 7 && t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsSerializable && !typeof(UnityEngine.Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null && t.Assembly != typeof(object).Assembly)
		{
			object o = Activator.CreateInstance(t);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (Serialized(f) && f.GetValue(o) == null) { object v = Default(f.FieldType, depth + 1); if (v != null) f.SetValue(o, v); }
			return o;
		}
		return null;
	}

	static bool Serializable(Type t)
	{
		return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(t) || t.IsValueType && t.Namespace == "UnityEngine"
			|| t.IsSerializable && !t.IsGenericType && !t.IsInterface && t.Assembly != typeof(object).Assembly;
	}

	/// <summary>A blank child object; with a spec ("name:Comp,Comp{child child{...}}") it is built with the named children and components.</summary>
	public static GameObject Child(GameObject parent, string spec)
	{
		int i = 0;
		return Prefabs.Make(parent, spec, ref i);
	}

	static T Get<T>() where T : Component { return (T)held[typeof(T)]; }

	// Values the code reads or indexes that the inspector held: sizes, counts, thresholds, arrays.
	static void ByHand()
	{
		CellHandler cells = Get<CellHandler>();
		cells.cellWidth = 200; cells.cellHeight = 100; cells.cellSizeX = 40; cells.cellSizeY = 40;
		CameraHandler cam = Get<CameraHandler>();
		cam.mapItemSize = new Vector2(2000, 1600); cam.borderConstrainMultiplier = 1;
		cam.mainCamera.tag = "MainCamera";
		UIFriends friends = Get<UIFriends>();
		friends.uiFriendsTabs = Many(friends, "ui_friends_tab_", 4, ":UI2DSprite{ui_friends_tab_icon:UI2DSprite}");
		friends.uiFriendsContentViewParents = Many(friends, "ui_friends_content_", 4, "");
		friends.uiFriendsTabsIconSpriteActive = Sprites("ui_friends_tab_icon_active_", 4);
		friends.uiFriendsTabsIconSpriteUnactive = Sprites("ui_friends_tab_icon_", 4);
		UIOrders orders = Get<UIOrders>();
		Many(orders.orderPanelTable.GetComponent<Transform>(), "order_", 9, "{gold check_sprite}");
		UIStore store = Get<UIStore>();
		store.UIStoreTabsObjects = Many(store, "store_window_tab_", 4, ":UI2DSprite{store_window_tab_icon:UI2DSprite store_window_count:UILabel}");
		store.UIStoreTabsSpriteActive = Sprites("store_window_tab_icon_active_", 4);
		store.UIStoreTabsSpriteInactive = Sprites("store_window_tab_icon_", 4);
	}

	// n children named prefix1..n, each built from spec (":Comp{children}").
	static GameObject[] Many(Component owner, string prefix, int n, string spec)
	{
		return Enumerable.Range(1, n).Select(i => Child(owner.gameObject, prefix + i + spec)).ToArray();
	}

	static Sprite[] Sprites(string prefix, int n)
	{
		return Enumerable.Range(1, n).Select(i => Prefabs.Blank(prefix + i)).ToArray();
	}
}
