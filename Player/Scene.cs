// The start: builds the scene that the missing Unity scene held (its objects, the inspector wiring and the prefabs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

/// <summary>
/// Build makes one object per scene type, then fills their empty inspector fields breadth-first
/// through a queue, and finally sets by hand what no generic rule can derive.
/// </summary>
public static class Scene
{
	// Objects named as the code finds them, where the name is not the component's class name (CameraHandler.MoveBorderConstrainPanel).
	static readonly Dictionary<string, string> Names = new Dictionary<string, string> { { "UICMProductionBuilding", "UIContextMenuProductionBuilding" } };

	// Inspector fields the scene left empty although the code never sets them (NGUI's fall-through and generic handler), or sets them only when
	// empty (UIMine finds the mine, made at load, by its name).
	static readonly HashSet<string> LeftNull = new HashSet<string> { "CameraHandler.fallThrough", "CameraHandler.mGenericHandler", "UIMine.mineObject" };

	// What a blank object holds, by its field's name: a UI's panel object is an NGUI panel; the objects the code looks into.
	// A field named *Prefab* holds a prefab (an asset out of the scene), as the inspector referenced one.
	static readonly Dictionary<string, string> Holds = new Dictionary<string, string> {
		{ "panel", ":UIPanel" },
		{ "popupPrefab", ":UILabel" },
		{ "ui_size_label", ":UILabel" },
		{ "uiMainPanelItemPrefab", "{ui_barn_main_item_count_label}" },
		{ "uiMainPanelItemPrefabSmartphone", "{ui_barn_main_item_count_label}" },
		{ "uiIncreasePanelItemPrefab", ":UI2DSprite{ui_barn_need_count_label ui_barn_has_count_label:UILabel !ui_checkup !ui_speedup:ButtonsHandler{label_coast:UILabel}}" },
		{ "uiIncreasePanelCheckButton", "{ui_barn_button_sprite_increase_storage_check_background:UI2DSprite ui_barn_button_sprite_increase_storage_check_main:UI2DSprite}" },
		{ "uiCMDragItemPrefab", Prefabs.CMItem },
		{ "uiCMSelectorItemPrefab", "{ui_context_menu_selector_dark}" },
		{ "achievementItemPrefab", "{achievement_item_label_name achievement_item_label_level achievement_item_label_description achievement_item_label_exp"
			+ " achievement_item_label_ruby achievement_progress_bar{ui_progress_bar_object_label_value ui_progress_bar_object_foreground} !shell_1 !shell_2 !shell_3 !shell_4 !shell_5}" },
		{ "orderItemPrefab", ":ButtonsHandler{order_item_label_gold:UILabel order_item_label_xp:UILabel !order_item_sprite_check}" },
		{ "orderItemGoldenPrefab", ":ButtonsHandler{order_item_label_gold:UILabel order_item_label_xp:UILabel !order_item_sprite_check order_item_label_gold_reward_count:UILabel order_item_sprite_reward:UI2DSprite}" },
		{ "orderRemovedItemPrefab", ":ButtonsHandler" },
		{ "orderItemSecondPrefab", "{order_second_item_sprite_need:UI2DSprite order_second_item_label_has_count:UILabel order_second_item_label_need_count:UILabel !order_second_item_sprite_check}" },
		{ "speedUpButton", ":ButtonsHandler{ui_progress_bar_object_speed_up_ruby_label}" },
		{ "helperObject", "{ui_friends_user_name_label:UILabel ui_friends_avatar_sprite:UITexture !ui_friends_need_help}" },	// the friend who helped a fruit tree
		{ "ui_info_panel_window", "{ui_info_panel_table_background:UI2DSprite}" },
		{ "notEnoughItemPrefab", "{ui_not_enough_item_sprite:UI2DSprite ui_not_enough_item_count_label:UILabel}" },
		{ "coinAnimationPrefab", ":Animation" },
		{ "turtleItemPrefab", ":ButtonsHandler{parent_empty{item_product_sprite:UI2DSprite item_product_count_label:UILabel} !parent_closed !parent_helped{item_user_pic_fb:UITexture item_user_name:UILabel} !help !blocked_parent{!closed_parent}}" },
		{ "putOnSaleItemPrefab", "{ui_barn_main_item_background:UI2DSprite ui_barn_main_item_count_label:UILabel}" },
		{ "edit_sale_button_delete", ":ButtonsHandler" },
		{ "uiSpeechObject", "{speech_bubble_sprite:ButtonsHandler}" },	// the tutorial's speech bubble (UITutorialSpeech.FriendsOpen turns it to the friends list)
		{ "paperItemPrefab", "{!paper_item_content_text paper_item_sell_items_parent paper_item_number{paper_item_number_font:UILabel}}" },
		{ "paperItemOnSalePrefab", "{sell_item_sprite_background:UI2DSprite sell_item_user_avatar:UI2DSprite sell_item_user_name:UILabel sell_item_price_xp_label:UILabel sell_item_product:UI2DSprite"
			+ " sell_item_product_name:UILabel sell_item_product_count:UILabel sell_item_price_label:UILabel !sell_item_user_help:UI2DSprite sell_item_user_avatar_fb:UITexture}" },
	};

	/// <summary>
	/// Computed once and kept across builds, because it depends only on the assembly and not on the
	/// scene.
	/// </summary>
	static HashSet<FieldInfo> written;
	/// <summary>
	/// Holds one component per exact runtime type; a later Hold of the same type replaces the
	/// earlier entry.
	/// </summary>
	static Dictionary<Type, Component> held;
	/// <summary>
	/// Components whose fields are still to be wired. Wiring can add more, and those join the end
	/// of the queue.
	/// </summary>
	static Queue<Component> unwired;

	/// <summary>The first scene, as Unity's player opened it: its BGSceneLoader loads the Trailer (no saved login) or the Game on the first frame.</summary>
	public static void Boot()
	{
		// The loader is installed before BGSceneLoader is made, so the load it asks for goes
		// through Load.
		Application.SetLoadedLevel("Start");
		Application.levelLoader = Load;
		new GameObject("BGSceneLoader").AddComponent<BGSceneLoader>();
	}

	// A level load (Application.LoadLevel) forgets the scene and builds the level's.
	static void Load(string level)
	{
		EngineLoop.Reset();
		if (level == BGSceneLoader.TRAILER_SCENE_NAME) Trailer(); else Build();
	}

	/// <summary>The trailer scene: the subtitle label that BGSubtitle times (with the voice it plays) and the Skip button.</summary>
	public static void Trailer()
	{
		Application.SetLoadedLevel(BGSceneLoader.TRAILER_SCENE_NAME);
		// The subtitle is made first so that Skip's subtitleObject can point at it.
		GameObject subtitle = Child(null, "Subtitle:UILabel,AudioSource,BGSubtitle");
		Child(null, "Skip:Skip").GetComponent<Skip>().subtitleObject = subtitle;
	}

	/// <summary>Builds the scene and returns the object that holds GameLogic; the engine loop starts it on the next frame.</summary>
	public static GameObject Build()
	{
		Application.SetLoadedLevel("Game");
		// Set here as well as in Boot, because Build is public and can run without Boot.
		Application.levelLoader = Load;
		written = written ?? Written(typeof(GameLogic).Assembly);
		// Fresh on every build, so a field never picks up a component from an earlier scene.
		held = new Dictionary<Type, Component>();
		unwired = new Queue<Component>();
		Prefabs.Register();
		// Sorted by name so the objects, and the order they are wired in, are the same on every
		// run; GetTypes promises no order.
		foreach (Type t in typeof(GameLogic).Assembly.GetTypes().Where(IsSceneObject).OrderBy(t => t.Name))
		{
			string name;
			Hold(new GameObject(Names.TryGetValue(t.Name, out name) ? name : t.Name).AddComponent(t));
		}
		while (unwired.Count > 0) Wire(unwired.Dequeue());
		ByHand();
		// Throws KeyNotFoundException unless GameLogic passes IsSceneObject.
		return held[typeof(GameLogic)].gameObject;
	}

	// A component the code reaches through X.get (Singleton<X>) or an Instance set in its Awake, and every UI panel.
	static bool IsSceneObject(Type t)
	{
		if (!typeof(MonoBehaviour).IsAssignableFrom(t) || t.IsAbstract || t.IsGenericType) return false;
		if (typeof(IUIProvider).IsAssignableFrom(t)) return true;
		PropertyInfo get = t.GetProperty("get", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
		PropertyInfo inst = t.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
		// && binds tighter than ||, so this means either a static get of the type's own type, or a
		// settable static Instance of it. Either one must be declared on the type itself, not
		// inherited.
		return get != null && get.PropertyType == t || inst != null && inst.PropertyType == t && inst.SetMethod != null;
	}

	static void Hold(Component c) { held[c.GetType()] = c; unwired.Enqueue(c); }

	// The one generic pass: what Unity's serializer and the scene's inspector gave each field.
	static void Wire(Component c)
	{
		// Walks from the concrete type up through its bases, taking each level's private fields
		// too. The walk stops only at MonoBehaviour, so only MonoBehaviour subclasses may be
		// queued.
		for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// A field that is already set, by an initializer or an earlier wiring, is kept. A
				// value-typed field boxes to non-null, so numbers and structs are never touched
				// here; ByHand sets those.
				if (!Serialized(f) || f.GetValue(c) != null) continue;
				Type ft = f.FieldType;
				// Passing 7 for a field the code writes switches off Default's class branch, so
				// such a field stays null. Strings, arrays and lists still get empty values.
				object v = Default(ft, written.Contains(f) ? 7 : 0);
				if (v == null && !f.IsDefined(typeof(HideInInspector)) && !LeftNull.Contains(t.Name + "." + f.Name))
				{
					Component h;
					string holds;
					// Holds is keyed by field name alone, so fields with the same name in
					// different types get the same spec.
					if (ft == typeof(GameObject) && f.Name.Contains("Prefab")) v = Prefabs.Asset(t.Name + "." + f.Name, f.Name + (Holds.TryGetValue(f.Name, out holds) ? holds : ""));
					else if (ft == typeof(GameObject)) v = Child(c.gameObject, f.Name + (Holds.TryGetValue(f.Name, out holds) ? holds : ""));
					else if (written.Contains(f) || ft.IsAbstract || ft == typeof(MonoBehaviour)) { }
					else if (held.TryGetValue(ft, out h)) v = h;
					else if (ft == typeof(Transform)) v = Child(c.gameObject, f.Name).transform;
					else if (typeof(Component).IsAssignableFrom(ft))
					{
						Component added = Child(c.gameObject, f.Name).AddComponent(ft);
						// Types from other assemblies are added but neither held nor wired.
						// Same-assembly *Init and *DataManager types are held, so any of their
						// fields wired later share this instance. Every other type gets its own
						// instance per field.
						if (ft.Assembly == t.Assembly) { if (ft.Name.EndsWith("Init") || ft.Name.EndsWith("DataManager")) Hold(added); else unwired.Enqueue(added); }
						v = added;
					}
					else if (typeof(UnityEngine.Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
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
		// The opcode table is keyed by each opcode's encoded bytes. Value is a short, so the cast
		// matters: ceq (FE 01) has Value -511, which as a ushort is 0xFE01, the same key the scan
		// builds from its two bytes.
		Dictionary<ushort, OpCode> ops = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => (ushort)o.Value);
		HashSet<FieldInfo> r = new HashSet<FieldInfo>();
		foreach (Type t in asm.GetTypes())
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// Methods without a body give null and are skipped. GetMethods does not return
				// constructors.
				byte[] il = m.GetMethodBody()?.GetILAsByteArray();
				for (int i = 0; il != null && i < il.Length; )
				{
					// 0xFE starts every two-byte opcode; all other opcodes are one byte.
					OpCode op = ops[il[i] == 0xFE ? (ushort)(0xFE00 | il[i + 1]) : il[i]];
					i += op.Size;
					// The four bytes after stfld are a field token. The type's and method's
					// generic arguments let a token that names a generic parameter resolve; a
					// token that still fails to resolve is skipped.
					if (op == OpCodes.Stfld) try { r.Add(t.Module.ResolveField(BitConverter.ToInt32(il, i), t.IsGenericType ? t.GetGenericArguments() : null, m.IsGenericMethod ? m.GetGenericArguments() : null)); } catch (ArgumentException) { }
					// Skips the operand so the next opcode is read at the right offset. A wrong
					// size here would misread every instruction after it.
					switch (op.OperandType)
					{
						case OperandType.InlineNone: break;
						case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: i += 1; break;
						case OperandType.InlineVar: i += 2; break;
						case OperandType.InlineI8: case OperandType.InlineR: i += 8; break;
						// A 4-byte count is followed by one 4-byte target per case, so a switch
						// over 3 cases takes 4 + 12 = 16 bytes.
						case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
						// Tokens, 32-bit integers, 32-bit floats and long branch targets are all
						// four bytes.
						default: i += 4; break;
					}
				}
			}
		return r;
	}

	static bool Serialized(FieldInfo f)
	{
		// Unity's rule for a serialized field: an instance field, not readonly, not
		// [NonSerialized], and either public or marked [SerializeField].
		return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
	}

	// Unity's serializer never leaves a string, an array, a list or a [Serializable] class empty (the last only below depth 7,
	// and not for the fields the code sets itself, e.g. TutorialHandler.currentTutorialData: their null means "none yet").
	static object Default(Type t, int depth)
	{
		if (t == typeof(string)) return "";
		if (t.IsArray && t.GetArrayRank() == 1 && Serializable(t.GetElementType())) return Array.CreateInstance(t.GetElementType(), 0);
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])) return Activator.CreateInstance(t);
		// The depth limit ends the recursion for a class that contains itself. Starting from depth
		// 0, seven nested levels are built and the next is left null.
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
		// && binds tighter than ||, so Unity value types such as Vector3 qualify by their
		// namespace alone.
		return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(t) || t.IsValueType && t.Namespace == "UnityEngine"
			|| t.IsSerializable && !t.IsGenericType && !t.IsInterface && t.Assembly != typeof(object).Assembly;
	}

	/// <summary>A blank child object; with a spec ("name:Comp,Comp{child child{...}}") it is built with the named children and components.</summary>
	public static GameObject Child(GameObject parent, string spec)
	{
		int i = 0;
		// The spec is read from its start, and Prefabs.Make advances i along it.
		return Prefabs.Make(parent, spec, ref i);
	}

	/// <summary>
	/// Throws KeyNotFoundException for a type that Build did not hold.
	/// </summary>
	static T Get<T>() where T : Component { return (T)held[typeof(T)]; }

	static T Field<T>(Component c, string name) { return (T)c.GetType().GetField(name).GetValue(c); }

	// A menu's or window's parts all in its panel, which is shown, hidden and moved as one.
	static void IntoPanel(Component ui)
	{
		Transform panel = Field<GameObject>(ui, "panel").transform;
		// The children are copied to an array first, because reparenting changes the list being
		// enumerated. The panel is skipped because it cannot be its own parent, and passing false
		// keeps each part's local position.
		foreach (Transform c in ui.transform.Cast<Transform>().ToArray()) if (c != panel) c.SetParent(panel, false);
	}

	// Values the code reads or indexes that the inspector held: sizes, counts, thresholds, arrays.
	static void ByHand()
	{
		CellHandler cells = Get<CellHandler>();
		cells.cellWidth = 200; cells.cellHeight = 100; cells.cellSizeX = 48; cells.cellSizeY = 48;
		CameraHandler cam = Get<CameraHandler>();
		cam.mapItemSize = new Vector2(2000, 1600); cam.borderConstrainMultiplier = 1;
		cam.mainCamera.tag = "MainCamera";
		cam.uiCamera.orthographicSize = Screen.height / 2f;	// NGUI's pixel-perfect root: a UI unit is a screen pixel, (0,0) the centre
		cam.uiCamera.transform.position = new Vector3(0, 0, -10);	// in front of the widgets' colliders, so the UI hit test reaches them
		UIFriends friends = Get<UIFriends>();
		friends.uiFriendsTabs = Many(friends, "ui_friends_tab_", 4, ":UI2DSprite{ui_friends_tab_icon:UI2DSprite}");
		friends.uiFriendsContentViewParents = Many(friends, "ui_friends_content_", 4, "");
		friends.uiFriendsTabsIconSpriteActive = Sprites("ui_friends_tab_icon_active_", 4);
		friends.uiFriendsTabsIconSpriteUnactive = Sprites("ui_friends_tab_icon_", 4);
		UIOrders orders = Get<UIOrders>();
		Many(Get<GameObjectHandler>().mapRoot.transform, "order_", 9, "{gold check_sprite}");	// the cards on the board, on the map (UIOrders finds them at its init, hides them on a friend's farm)
		orders.items_who_buys_sprites = Sprites("order_customer_", 6);	// one picture per customer (UIOrders.itemWhoBuysSpriteNames)
		foreach (Component cm in new Component[] { Get<UICMObstacle>(), Get<UICMInvert>(), Get<UICMInvertAndStore>(), Get<UICMMine>() })
			cm.GetType().GetField("inventoriesObjects").SetValue(cm, Many(Field<GameObject>(cm, "panel").transform, "cm_item_", 4, "{item_sprite item_count item_arrow}"));	// shown and hidden with the menu
		// the drag menus: the background window (ui_context_menu_drag_window, which UICMDAD* find by name beside the items) in the panel
		foreach (Component cm in new Component[] { Get<UICMAnimalPaddock>(), Get<UICMMine>() })
		{
			Transform panel = Field<GameObject>(cm, "panel").transform;
			Field<UI2DSprite>(cm, "uiCMBackground").transform.SetParent(Child(panel.gameObject, "ui_context_menu_drag_window").transform, false);
		}
		// the production menu: the slots in the drop part
		UICMProductionBuilding production = Get<UICMProductionBuilding>();
		production.uiCMBackgroundSprites = Sprites("ui_cm_production_background_", 2);	// for up to two recipes and for more
		production.uiCMDropSlotsObjects = Many(production, "cm_slot_", 9, "{cm_slot_icon cm_slot_item_icon:UI2DSprite cm_slot_item_background:UI2DSprite !cm_slot_CMAddSlot{cm_slot_CMAddSlot_PriceLabel:UILabel}}");
		// The slots are made under the production menu's object, then moved under its drop parent.
		foreach (GameObject slot in production.uiCMDropSlotsObjects) slot.transform.SetParent(production.uiCMDropParent.transform, false);
		Child(null, "UIRoot:UIRoot,UIPanel");	// NGUI's root (the menus' item info panels measure the screen by it)
		UIStore store = Get<UIStore>();
		store.UIStoreTabsObjects = Many(store, "store_window_tab_", 4, ":UI2DSprite{store_window_tab_icon:UI2DSprite store_window_count:UILabel}");
		store.UIStoreTabsSpriteActive = Sprites("store_window_tab_icon_active_", 4);
		store.UIStoreTabsSpriteInactive = Sprites("store_window_tab_icon_", 4);
		// the barn and silo windows: each page's items in its page, the items page first
		foreach (Component storage in new Component[] { Get<UIBarn>(), Get<UISilo>() })
		{
			Func<string, GameObject> f = n => Field<GameObject>(storage, n);
			f("uiMainPanelItemsParent").transform.SetParent(f("uiMainPanelItemsPanel").transform, false);
			f("uiIncreasePanelItemsParent").transform.SetParent(f("uiIncreasePanelItemsPanel").transform, false);
			foreach (string n in new[] { "uiIncreasePanelItemsPanel", "uiIncreasePanelCheckButton", "ui_size_label" }) f(n).SetActive(false);
		}
		Child(Get<UIConfirmFarm>().inputLabel.gameObject, "Label:UILabel");	// the confirm field's text, as NGUI's input shows it
		UIFarmName farmName = Get<UIFarmName>();	// the name field, in the dialog, is the input's own label (UI_DoVisible takes the UIInput from it)
		farmName.farmNameField.gameObject.AddComponent<UIInput>();
		// the field menu: its parts that a planted seed hides (UICMDADField.SetActiveBackgroundPanel)
		UICMField field = Get<UICMField>();
		foreach (string n in new[] { "ui_context_menu_drag_window", "ui_context_menu_drag_buttons", "ui_context_menu_selectors" }) Child(field.panel, n);
		UINewspaper paper = Get<UINewspaper>();	// the papers lie in a scroll view that centres one of them
		paper.scrollView.gameObject.AddComponent<UIPanel>();
		paper.scrollView.gameObject.AddComponent<UICenterOnChild>();
		paper.paperItemsParent.transform.SetParent(paper.scrollView.transform, false);
		// the newspaper is drawn by the main camera, in the map's units (a page is 1600 x 1350), just in front of it and moving with it: its pages and
		// ads take taps through the camera's 2-D hit test, the ads in front of their page; its layer is the main camera's own, not the UI camera's
		paper.transform.SetParent(cam.mainCamera.transform, false);
		paper.transform.localPosition = new Vector3(0, 0, 1);
		paper.gameObject.layer = MainCameraLayer;
		GOM.SetChildLayer(paper.transform, MainCameraLayer);
		// 1 << 8 is 256; the mask clears that one bit, so the UI camera draws every layer except
		// the newspaper's.
		cam.uiCamera.cullingMask = ~(1 << MainCameraLayer);
		paper.paperItemPrefab.transform.Find("paper_item_sell_items_parent").localPosition = new Vector3(0, 0, -1);
		Many(Get<UIPutOnSale>().panel.transform, "container_tab_", 2, "{unselected:UI2DSprite selected:UI2DSprite}");	// UI_Tab_Select finds them by name
		Sends(Get<UIRoadsideShop>().edit_sale_button_delete, "UIRoadsideShop", "UI_EditSale_Delete", 0);	// the slot's number is set when the sale is edited
		UIInAppPurchase inApp = Get<UIInAppPurchase>();	// the packs, six of rubies and six of gold, each a button with its price (prices: the rubies', then the gold's)
		GameObject[] packs = Many(inApp.inAppRuby.transform, "ruby_pack_", 6, Pack).Concat(Many(inApp.inAppGold.transform, "gold_pack_", 6, Pack)).ToArray();
		// Each pack has only one UILabel, its price label, so prices follow pack order: rubies at
		// 0 to 5, gold at 6 to 11.
		inApp.prices = packs.Select(p => p.GetComponentInChildren<UILabel>()).ToArray();
		for (int i = 0; i < packs.Length; i++)
		{
			// The value is the pack's place in its set of six, so i = 7 sends BuyGolds with 2.
			Sends(packs[i], "UIInAppPurchase", i < 6 ? "BuyRubies" : "BuyGolds", i % 6 + 1);
			// Each currency gets two rows of three. x is -400, 0 or 400 by i % 3, and y is 150 for
			// the first three packs and -150 for the rest. Example: i = 4 gives (0, -150).
			packs[i].transform.localPosition = new Vector3(i % 3 * 400 - 400, i % 6 < 3 ? 150 : -150);
			packs[i].GetComponent<BoxCollider>().size = new Vector3(300, 250, 6);	// in front of the window's dark background (depth 3), as a shop slot
		}
		UIAchievements achievements = Get<UIAchievements>();	// the list's items are what its drag moves; the window in front of the dark background it puts one depth below
		achievements.panel.transform.localPosition = new Vector3(0, 0, -1);
		// Wire built a placeholder for this field; it is destroyed before the field is pointed at
		// the item list.
		GameObject.Destroy(achievements.ui_achievements_panel.ui_panel_dragged);
		achievements.ui_achievements_panel.ui_panel_dragged = achievements.achievementItemsParent;
		UINewLevel newLevel = Get<UINewLevel>();	// the new-level window: its level labels (found by name) and its two flowers
		Child(newLevel.window, "label_level:UILabel");
		Child(newLevel.window, "'label_level (1)':UILabel");
		newLevel.levelUpFlowers = Many(newLevel, "level_up_flower_", 2, "");
		UITest test = Child(null, "UITest:UITest").GetComponent<UITest>();	// the developer's test panel: its buttons show and hide the windows' panels (UIAchievement: UIAchievements)
		foreach (FieldInfo f in typeof(UITest).GetFields().Where(f => f.FieldType == typeof(GameObject)))
			f.SetValue(test, Field<GameObject>(held.Values.First(c => c.GetType().Name == f.Name || c.GetType().Name == f.Name + "s"), "panel"));
		// the HUD (the counters, the level, the store's and the friends' bars, the settings button) in the object that UIHanlder.UI_HideAll hides
		Transform hud = Get<GameObjectHandler>().UIRootObject.transform;
		foreach (Component c in new Component[] { Get<UIResource>(), Get<UICoin>(), Get<UILevel>(), Get<UILevelProgressBar>(), Get<UIStore>(), Get<UIFriends>() }) c.transform.SetParent(hud, false);
		UISettings settings = Get<UISettings>();
		settings.uiSettingsButtonOpen.transform.SetParent(hud, false);
		foreach (Component ui in held.Values)
			if (Windows.Contains(ui.GetType().Name)) { IntoPanel(ui); Field<GameObject>(ui, "panel").SetActive(false); }
		Get<UIStore>().UIStoreTabsParentObject.gameObject.SetActive(false);
		Get<UIFriends>().friendsPanel.gameObject.SetActive(false);
		// the settings' main window holds its buttons, the language window its items; both are opened from the main one
		foreach (FieldInfo f in typeof(UISettings).GetFields().Where(f => f.Name.StartsWith("settings") && f.Name.EndsWith("Button"))) ((Transform)f.GetValue(settings)).SetParent(settings.settingsMainWindow, false);
		settings.settingsLanguageWindowItemsParent.SetParent(settings.settingsLanguageWindow, false);
		settings.settingsLanguageWindow.gameObject.SetActive(false);
		settings.settingsAboutWindow.gameObject.SetActive(false);
		Get<UIDarkBackground>().boxCollider.enabled = false;	// no window darkens the screen yet (its VisibleAnimation enables it)
	}

	// The windows and menus, all their parts in their panel, closed until their UI_DoVisible sets it active (UIStore's and UIFriends' under other names).
	static readonly HashSet<string> Windows = new HashSet<string>(("UIAchievements UIBarn UIBuildingDragArrow UIBuildingProgressBar UISettings UICMAnimalPaddock UICMDecor UICMDecorTiled UICMField UICMInvert UICMInvertAndStore UICMInvertField"
		+ " UICMInvertProductionBuilding UICMInvertProductionTree UICMInvertSpecialBuilding UICMMine UICMObstacle UICMProductionBuilding UICMProductionTree UICharacterNeighbor"
		+ " UIChooseFarm UIConfirmFarm UIConnectionLost UIDialogBox UIExitGameHandler UIFarmName UIInAppPurchase UIInfoPanel UIInventoryBar UIInventoryProgressBar UILoadingScreen"
		+ " UIMine UIMysteryBox UINewLevel UINewspaper UINotEnough UINotEnoughInventory UIOrders UIPutOnSale UIRoadsideShop UISilo UISplashScreen UITortugaBoat UITutorialFade"
		+ " UITutorialSpeech UITutorialWindow UIUserMap").Split(' '));

	const int MainCameraLayer = 8;

	const string Pack = ":ButtonsHandler,BoxCollider{pack_price_label:UILabel}";

	// A button of the scene that sends method with value to the object named target, as the inspector set its call.
	static void Sends(GameObject button, string target, string method, int value)
	{
		// Requires param to hold at least two entries; only the second entry is set.
		Param call = button.GetComponent<ButtonsHandler>().param[1];
		call.gameObjectNameCallMethod = target; call.nameCallMethod = method; call.valueCallMethod = value;
	}

	// n children named prefix1..n, each built from spec (":Comp{children}").
	static GameObject[] Many(Component owner, string prefix, int n, string spec)
	{
		// Numbering starts at 1: prefix "order_" with n = 9 gives order_1 to order_9. The spec
		// follows the number directly, so it must start with ':' or '{' or be empty.
		return Enumerable.Range(1, n).Select(i => Child(owner.gameObject, prefix + i + spec)).ToArray();
	}

	static Sprite[] Sprites(string prefix, int n)
	{
		// Named prefix1 to prefixn, the same way as Many.
		return Enumerable.Range(1, n).Select(i => Prefabs.Blank(prefix + i)).ToArray();
	}
}
