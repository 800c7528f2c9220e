// The start: the prefabs, sprites and sounds the code instantiates or finds by name, built with just the children and
// components it looks up; art is a blank placeholder. Registered with the engine's Resources, where ObjectPoolInit collects them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

public static class Prefabs
{
	// The prefabs the code asks for by a fixed name: name:Component,Component{child child{...}} ('quoted names' may hold spaces, !name starts inactive).
	public const string CMItem = "{item_sprite item_count item_arrow !item_info_panel{info_panel_label_message} !item_info_panel_barn:UI2DSprite{info_panel_label drag_item_count_label"
		+ " info_panel_time_label info_panel_sprite_parent{!item_info_0 !item_info_1 !item_info_2 item_info_label_has_0 item_info_label_has_1 item_info_label_has_2"
		+ " item_info_label_need_0 item_info_label_need_1 item_info_label_need_2}}}";
	static readonly string[] Fixed = {
		"cm_item" + CMItem,
		"ui_animation_number:UILabel", "ui_animation_just_number:UILabel", "ui_animtaion_sprite_and_label{sprite:UI2DSprite label:UILabel}",
		"ui_animation_gather_gift{ui_animation_gather_gift_main_sprite:UI2DSprite}", "addObectGridItem{sprite:SpriteRenderer}", "animation_particle_gather_products",
		"uiCMBackground_2", "uiCMBackground_3",
		"ui_not_enough_item{ui_not_enough_item_sprite:UI2DSprite ui_not_enough_item_count_label:UILabel}",
		"ui_new_level_item{item_icon:UI2DSprite label_in_write:UILabel}", "ui_new_level_item_smartphone{item_icon:UI2DSprite label_in_write:UILabel}",
		"ui_friends_item_prefab{ui_friends_window_sprite ui_friends_avatar_sprite ui_friends_xp_label ui_friends_user_name_label}",
		"store_item{store_item_sprite_main:UI2DSprite{store_item_sprite_arrow:UI2DSprite} store_item_label_name:UILabel store_item_label_gold:UILabel store_item_sprite_gold:UI2DSprite"
			+ " store_item_label_ruby:UILabel store_item_sprite_ruby:UI2DSprite store_item_count:UILabel store_item_label_require_level:UILabel store_item_star_boxes}",
		"rss_item{!item_add_slot !item_lock !item_label_sale:UILabel !body_container_left_gray !body_container_right_gray !body_left_container:UI2DSprite !body_right_container:UI2DSprite"
			+ " !item_sale{!item_sale_prod_sprite:UI2DSprite !item_sale_label_count:UILabel !item_sale_label_price:UILabel !item_sale_sprite_price item_sale_sprite_gold !item_sale_advertise}"
			+ " !item_sold{item_sale_prod_sprite:UI2DSprite} !item_unlock_at{item_unlock_at_label:UILabel}"
			+ " !item_sold_user{item_sold_user_price_label:UILabel item_sold_user_name_label:UILabel item_sold_user_sprite:UI2DSprite item_sold_user_sprite_fb:UITexture}}",
	};

	// The children the code looks up in the objects a data file names (objectName), by data file.
	static readonly Dictionary<string, string> Children = new Dictionary<string, string> {
		{ "Game_MapData", "{parallax{parallax_1 parallax_2 parallax_3}}" },
		{ "Game_BuildingDataAnimal", "{paddock_back paddock_front}" },
		{ "Game_BuildingDataProductionTree", "{state_1:Animation{items_state_1 items_state_2} state_2:Animation{items_state_1 items_state_2} state_3:Animation{items_state_1 items_state_2}"
			+ " state_4:Animation{destroyed:Animation items_state_1 items_state_2} help}" },
		{ "Game_BuildingStaticSpecial", "{!glow !building_tortuga_dock_gift !buildings_tortuga_dock_unfinished !buildings_tortuga_dock_complete !buildings_tortuga_dock_in_progress"
			+ " !'go_special_building_mine_unfinished (2)':SpriteRenderer !go_special_building_mine_complete:SpriteRenderer !go_special_building_mine_kruk_part1:SpriteRenderer"
			+ " !go_special_building_mine_kruk_part2:SpriteRenderer !go_special_building_mine_bant_lantaern:SpriteRenderer !go_special_building_mine_bant:SpriteRenderer"
			+ " !go_special_building_mine_bant_part1:SpriteRenderer !go_special_building_mine_bant_part2:SpriteRenderer}" },
	};

	// Sprites the code asks for by a fixed name; the others are the sprite and object names of the data files.
	static readonly string[] Sprites = { "ui_dark_background", "vfx_icon_item_glow", "ui_coin_icon_gold", "preview_icon_coin_gold", "preview_icon_coin_ruby", "cellSprite",
		"ui_friends_menu_friend_slot_default_avatar", "ui_friends_menu_friend_slot_facebook", "ui_friends_menu_friend_slot_stein_avatar",
		"uiXpSprite", "uiGoldSprite", "uiRubySprite" };	// the HUD's icons, which the scene's UILevel/UIResource hold (named after their fields) and the pool looks up by name

	static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

	/// <summary>Registers every prefab under Prefabs/, sprite under Sprites/ and sound under Audio/, as the game's Resources folders held them.</summary>
	public static void Register()
	{
		Dictionary<string, string> sprites = Sprites.ToDictionary(n => n, n => "blank");
		foreach (string spec in Fixed) Prefab(spec);
		foreach (TextAsset file in Resources.LoadAll<TextAsset>("TextAssets/ObjectsData"))
		{
			XDocument xml = XDocument.Parse(file.text);
			string children;
			Children.TryGetValue(file.name, out children);
			foreach (string name in xml.Descendants().Attributes("objectName").Select(a => a.Value).Distinct())
			{
				sprites[name] = "blank";
				if (Resources.Load("Prefabs/" + name) == null) Prefab("'" + name + "':SpriteRenderer" + children);
			}
			foreach (XElement tiled in xml.Descendants("BuildingTypeData").Where(b => (string)b.Element("Type") == "TYPE_DECOR_TILED"))	// a tile by its neighbours (BuildingTypeDecorTiled)
				foreach (string tile in new[] { "_Default", "_UpDown", "_LeftRight", "_LeftRighUpDown" })
					Prefab("'" + (string)tiled.Element("BuildingType").Attribute("objectName") + tile + "':SpriteRenderer" + children);
			foreach (XAttribute a in xml.Descendants().Attributes("sprite_name")) sprites[a.Value] = (string)a.Parent.Attribute("atlas_name") ?? "blank";
			foreach (XElement type in xml.Descendants("CharacterObjectType"))	// a character plays the clips its data names
				Clips((string)type.Attribute("objectName"), ClipNames(type));
			foreach (XElement type in xml.Descendants("BuildingType"))	// so do a building's animated parts (a fruit tree's stages and its clearing)
				foreach (Animation part in ((GameObject)Resources.Load("Prefabs/" + (string)type.Attribute("objectName"))).GetComponentsInChildren<Animation>(true))
					AddClips(part, ClipNames(type));
			foreach (XElement type in xml.Descendants().Where(e => e.Name.LocalName.StartsWith("Construction")))	// so does a construction site (its work and done)
				Clips((string)type.Attribute("objectName"), ClipNames(type));
			if (file.name == "Game_AudioData")
				foreach (XElement name in xml.Descendants("name")) Resources.Register("Audio/" + name.Value, new AudioClip { name = name.Value });
		}
		foreach (KeyValuePair<string, string> s in sprites) Resources.Register("Sprites/" + s.Key, Blank(s.Key, s.Value));
		GameObjectType boat = new CharacterTurtleBoatData().InitGameObjectType();	// the turtle boat, named in its code
		Prefab("'" + boat.objectName + "':SpriteRenderer");
		Clips(boat.objectName, new[] { boat.idle, boat.work, boat.walkAndEat, boat.walk });
	}

	// The clips a prefab's Animation holds, 1 s each (AnimationHandler waits them out before it calls back).
	static void Clips(string prefabName, IEnumerable<string> clips)
	{
		GameObject prefab = (GameObject)Resources.Load("Prefabs/" + prefabName);
		AddClips(prefab.GetComponent<Animation>() ?? prefab.AddComponent<Animation>(), clips);
	}

	static void AddClips(Animation animation, IEnumerable<string> clips)
	{
		foreach (string c in clips) if (animation.GetClip(c) == null) animation.AddClip(new AnimationClip { name = c, length = 1 }, c);
	}

	// The clip names a GameObjectType row of the data gives (its string fields but the object's name: idle, work, walk, ...).
	static IEnumerable<string> ClipNames(XElement type)
	{
		return type.Attributes().Where(a => typeof(GameObjectType).GetField(a.Name.LocalName)?.FieldType == typeof(string) && a.Name != "objectName").Select(a => a.Value);
	}

	/// <summary>A blank sprite of that name, on a blank texture named after its atlas.</summary>
	public static Sprite Blank(string name, string atlas = "blank")
	{
		Sprite sprite = Sprite.Create(new Texture2D(100, 100) { name = atlas }, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}

	static void Prefab(string spec)
	{
		int i = 0;
		GameObject prefab = Make(null, spec, ref i);
		SpriteRenderer renderer = prefab.GetComponent<SpriteRenderer>();
		if (renderer != null) renderer.sprite = Blank(prefab.name);
		Resources.Register("Prefabs/" + prefab.name, prefab);
	}

	/// <summary>A prefab an inspector field referenced: built from spec, out of the scene (under Scene/, where the pool does not look).</summary>
	public static GameObject Asset(string path, string spec)
	{
		int i = 0;
		GameObject prefab = Make(null, spec, ref i);
		Resources.Register("Scene/" + path, prefab);
		return prefab;
	}

	/// <summary>Builds the object a spec describes under parent (or as a root), reading from spec[i].</summary>
	public static GameObject Make(GameObject parent, string spec, ref int i)
	{
		while (i < spec.Length && spec[i] == ' ') i++;
		bool inactive = i < spec.Length && spec[i] == '!';
		if (inactive) i++;
		int start = i;
		if (i < spec.Length && spec[i] == '\'') { i = spec.IndexOf('\'', i + 1) + 1; start++; }
		else while (i < spec.Length && " :{}".IndexOf(spec[i]) < 0) i++;
		GameObject go = new GameObject(spec.Substring(start, i - start).TrimEnd('\''));
		if (parent != null) go.transform.SetParent(parent.transform, false);
		if (inactive) go.SetActive(false);
		if (i < spec.Length && spec[i] == ':')
		{
			start = ++i;
			while (i < spec.Length && " {}".IndexOf(spec[i]) < 0) i++;
			foreach (string c in spec.Substring(start, i - start).Split(','))
			{
				ButtonsHandler button = go.AddComponent(Type(c)) as ButtonsHandler;
				// a button of the scene: param[0] punches its scale, param[1] calls the method the code sets (strings "" as Unity serializes them)
				if (button != null) button.param = new[] { new Param { buttonsEvent = ButtonsItem.ButtonEvents.scale, source_object = go }, new Param { buttonsEvent = ButtonsItem.ButtonEvents.call_method, gameObjectNameCallMethod = "", nameCallMethod = "", valueCallMethodString = "" } };
			}
		}
		if (i < spec.Length && spec[i] == '{')
			for (i++; ; )
			{
				while (i < spec.Length && spec[i] == ' ') i++;
				if (i >= spec.Length || spec[i] == '}') { i++; break; }
				Make(go, spec, ref i);
			}
		return go;
	}

	static Type Type(string name)
	{
		Type t;
		if (!types.TryGetValue(name, out t))
			types[name] = t = new[] { typeof(GameObject).Assembly, typeof(UILabel).Assembly, typeof(GameLogic).Assembly }.SelectMany(a => a.GetTypes()).First(x => x.Name == name);
		return t;
	}
}
