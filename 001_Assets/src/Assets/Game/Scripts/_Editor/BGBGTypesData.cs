/*
 * Holds the game's shared string identifiers as public static fields, so other code compares type,
 * state, event and action strings against these names. The fields are neither readonly nor const,
 * so any code can reassign them at runtime, and every later comparison follows the new value.
 * Several field names differ from their values and some values repeat, so equality checks go by
 * the string, not the field name. The nested ClientCommand enum gives two commands fixed integer
 * values.
 */
using UnityEngine;

public class TypesData : MonoBehaviour
{
    // Game types
    public static string TYPE_BUILDING = "TYPE_BUILDING";
    /// <summary>
    /// Most building categories carry a TYPE_ prefix. TYPE_DECOR, TYPE_STATIC_BUILDING,
    /// TYPE_OBSTACLE_DELETED and the destroyer and gather inventory types do not, and the silo and
    /// barn values drop the INVENTORY part, so data files must use the value strings.
    /// </summary>
    public static string TYPE_FIELD = "TYPE_FIELD";
    public static string TYPE_PRODUCTION_BUILDING = "TYPE_PRODUCTION_BUILDING";
    public static string TYPE_PRODUCTION_TREE = "TYPE_PRODUCTION_TREE";
    /// <summary>
    /// TYPE_DECOR and STORE_TYPE_DECOR both hold "DECOR", so a string compare cannot tell the decor
    /// building type from the decor store category.
    /// </summary>
    public static string TYPE_DECOR = "DECOR";
    public static string TYPE_DECOR_TILED = "TYPE_DECOR_TILED";
    public static string TYPE_ANIMAL_PADDOCK = "TYPE_ANIMAL_PADDOCK";
    public static string TYPE_ANIMAL = "TYPE_ANIMAL";
    public static string TYPE_PET_BUILDING = "TYPE_PET_BUILDING";
    public static string TYPE_PET = "TYPE_PET";
    public static string TYPE_OBSTACLE = "TYPE_OBSTACLE";
    public static string TYPE_STATIC_BUILDING = "STATIC_BUILDING";
    public static string TYPE_STATIC_BUILDING_TERRITORY = "TYPE_STATIC_BUILDING_TERRITORY";  
    public static string TYPE_OBSTACLE_DELETED = "OBSTACLE_DELETED";
    public static string TYPE_INVENTORY_SILO = "TYPE_SILO";
    public static string TYPE_INVENTORY_BARN = "TYPE_BARN";
    public static string TYPE_INVENTORY_DESTROYER = "DESTROYER";
    public static string TYPE_INVENTORY_GATHER = "GATHER";
    public static string TYPE_RESOURCE_GOLD = "GOLD";
    public static string TYPE_RESOURCE_RUBY = "RUBY";
    public static string TYPE_LEVEL_XP = "XP";
    /// <summary>
    /// Store categories are bare upper-case words with no prefix.
    /// </summary>
    public static string STORE_TYPE_BUILDING = "BUILDING";
    public static string STORE_TYPE_ANIMAL = "ANIMAL";
    public static string STORE_TYPE_TREE = "TREE";
    public static string STORE_TYPE_DECOR = "DECOR";


    // Friend types
    public static string FRIEND_TYPE_NEED_HELP = "FRIEND_TYPE_NEED_HELP";
    /// <summary>
    /// Each friend relation value equals its own field name.
    /// </summary>
    public static string FRIEND_TYPE_HELPER = "FRIEND_TYPE_HELPER";
    public static string FRIEND_TYPE_FOLLOWER = "FRIEND_TYPE_FOLLOWER";
    public static string FRIEND_TYPE_FRIEND = "FRIEND_TYPE_FRIEND";
    public static string FRIEND_TYPE_FOLLOWING = "FRIEND_TYPE_FOLLOWING";

    // Time action types
    public static string TIME_ACTION_TYPE_NONE = string.Empty;
    public static string TIME_ACTION_TYPE_INVENTORY = "TIME_ACTION_TYPE_INVENTORY";
    public static string TIME_ACTION_TYPE_BUILDING = "TIME_ACTION_TYPE_BUILDING";

    // BuildingData states
    public static string STATE_PLACING = "PLACING";
    /// <summary>
    /// Each building state value is its field name without the STATE_ prefix.
    /// </summary>
    public static string STATE_PLACING_INVALID = "PLACING_INVALID";
    public static string STATE_IN_PROGRESS = "IN_PROGRESS";
    public static string STATE_READY = "READY";
    public static string STATE_BUILT = "BUILT";
    public static string STATE_MOVING = "MOVING";
    public static string STATE_COMPLETE = "COMPLETE";
    public static string STATE_STILL_NOT_BUILT = "STILL_NOT_BUILT";

    // Character
    public static string CHARACTER_STATE_MOVE_NONE = "CHARACTER_STATE_MOVE_NONE";
    /// <summary>
    /// Each character movement state value equals its field name.
    /// </summary>
    public static string CHARACTER_STATE_MOVE_STAND = "CHARACTER_STATE_MOVE_STAND";
    public static string CHARACTER_STATE_MOVE_TO = "CHARACTER_STATE_MOVE_TO";
    public static string CHARACTER_STATE_MOVE_TO_COMPLETE = "CHARACTER_STATE_MOVE_TO_COMPLETE";
    public static string CHARACTER_STATE_MOVE_OUT = "CHARACTER_STATE_MOVE_OUT";
    public static string CHARACTER_STATE_MOVE_OUT_COMPLETE = "CHARACTER_STATE_MOVE_OUT_COMPLETE";
    public static string CHARACTER_STATE_MOVE_TO_COMPLETE_ARRIVED = "CHARACTER_STATE_MOVE_TO_COMPLETE_ARRIVED";

    // Character courier
    public static string CHARACTER_COURIER_STATE_NONE = "CHARACTER_COURIER_STATE_NONE";
    /// <summary>
    /// Courier states mostly equal their field names, but the move-out values reuse the plain
    /// character strings, as noted below.
    /// </summary>
    public static string CHARACTER_COURIER_STATE_MOVE_TO = "CHARACTER_COURIER_STATE_MOVE_TO";
    public static string CHARACTER_COURIER_STATE_MOVE_WITH_GOLD = "CHARACTER_COURIER_STATE_MOVE_WITH_GOLD";
    public static string CHARACTER_COURIER_STATE_MOVE_TO_COMPLETE = "CHARACTER_COURIER_STATE_MOVE_TO_COMPLETE";
    /// <summary>
    /// Holds "CHARACTER_STATE_MOVE_OUT", the same string as CHARACTER_STATE_MOVE_OUT, so a courier
    /// in this state also matches the plain character move-out check.
    /// </summary>
    public static string CHARACTER_COURIER_STATE_MOVE_OUT = "CHARACTER_STATE_MOVE_OUT";
    /// <summary>
    /// The value is "CHARACTER_STATE_MOVE_WITH_GOODS": it has no OUT and no COURIER part.
    /// </summary>
    public static string CHARACTER_COURIER_STATE_MOVE_OUT_WITH_GOODS = "CHARACTER_COURIER_STATE_MOVE_WITH_GOODS";
    /// <summary>
    /// Holds the same string as CHARACTER_STATE_MOVE_OUT_COMPLETE, so the two states compare equal.
    /// </summary>
    public static string CHARACTER_COURIER_STATE_MOVE_OUT_COMPLETE = "CHARACTER_STATE_MOVE_OUT_COMPLETE";
    public static string CHARACTER_COURIER_STATE_STAND = "CHARACTER_COURIER_STATE_STAND";
    public static string CHARACTER_COURIER_STATE_STAND_WITH_GOLD = "CHARACTER_COURIER_STATE_STAND_WITH_GOLD";


    // Building ID
    // Main house
    public static string TYPE_BUILDING_MAIN_HOUSE = "Farmhouse";
    /// <summary>
    /// Building IDs are display-style names with spaces and capitals, compared as exact strings.
    /// Some differ from their field names, for example TYPE_BUILDING_NEWSPAPPER_TRAY holds
    /// "Newspaper" and TYPE_BUILDING_TORTUGA_BOAT holds "Turtle Boat".
    /// </summary>
    public static string TYPE_BUILDING_BARN = "Barn";
    public static string TYPE_BUILDING_SILO = "Silo";
    public static string TYPE_BUILDING_ORDER = "Order Board";
    public static string TYPE_BUILDING_ROADSIDE_SHOP = "Roadside Shop";
    public static string TYPE_BUILDING_NEWSPAPPER_TRAY = "Newspaper";
    public static string TYPE_BUILDING_MINE = "Mine";
    public static string TYPE_BUILDING_EVENT_BOARD = "Event Board";
    public static string TYPE_BUILDING_FISHING_ROAD = "Fishing Rod";
    public static string TYPE_BUILDING_LURE_WORKBENCH = "Lure Workbench";
    public static string TYPE_BUILDING_TORTUGA_BOAT = "Turtle Boat";


    // Gift type
    public static string TYPE_GIFT_COIN_GOLD = "TYPE_GIFT_COIN_GOLD";
    /// <summary>
    /// Gift kinds equal their field names, so data must spell the inventory gift exactly as
    /// "TYPE_GIFT_INVNETORY".
    /// </summary>
    public static string TYPE_GIFT_COIN_RUBY = "TYPE_GIFT_COIN_RUBY";
    public static string TYPE_GIFT_INVNETORY = "TYPE_GIFT_INVNETORY";
    public static string TYPE_GIFT_BUILDING = "TYPE_GIFT_BUILDING";

    // RoadsideShop Building Types
    public static string TYPE_RSSHOP_SOLD = "sold";
    /// <summary>
    /// Roadside shop states and actions are lower-case words with no separators, for example
    /// "soldout" and "additembyaddfriends".
    /// </summary>
    public static string TYPE_RSSHOP_AVAILABLE = "available";
    public static string TYPE_RSSHOP_SOLD_OUT = "soldout";
    public static string TYPE_RSSHOP_ADD_ITEM = "additem";
    public static string TYPE_RSSHOP_TO_SELL = "tosell";
    public static string TYPE_RSSHOP_ADD_ITEM_BY_ADD_FRINEDS = "additembyaddfriends"; //rsshop action
    

    // Tutorial UI types
    public static string TUTORIAL_UI_NEIGHBOR_BUY = "tutorial_ui_neighbor_buy";
    /// <summary>
    /// Each tutorial UI value is its field name in lower case.
    /// </summary>
    public static string TUTORIAL_UI_FADE = "tutorial_ui_fade";
    public static string TUTORIAL_UI_SPEECH = "tutorial_ui_speech";
    public static string TUTORIAL_UI_WINDOW = "tutorial_ui_window";
    public static string TUTORIAL_UI_FARM_NAME = "tutorial_ui_farm_name";
    public static string TUTORIAL_UI_EVENT_BLINK = "tutorial_ui_event_blink";

    // Tuorial start event types
    public static string TUTORIAL_START_EVENT_CHARACTER_COMING = "start_event_character_coming";
    /// <summary>
    /// Tutorial start triggers drop the TUTORIAL_ prefix in their values, for example
    /// "start_event_new_level".
    /// </summary>
    public static string TUTORIAL_START_EVENT_NEW_LEVEL = "start_event_new_level";
    public static string TUTORIAL_START_EVENT_SPECIAL_BUILDING_BUILDED_COMPLETE = "start_event_special_building_builded_complete";

    // Tutorial event types
    public static string TUTORIAL_EVENT_LEVEL_ADD = "event_level_add";
    /// <summary>
    /// Tutorial event values are the field name lower-cased without TUTORIAL_. The exceptions are
    /// the two tap events, "taproadsideshop" and "taponmap", which have no event_ prefix and no
    /// underscores.
    /// </summary>
    public static string TUTORIAL_EVENT_EXPIRIENCE_ADD = "event_expirience_add";
    public static string TUTORIAL_EVENT_INVENTORY_ADD = "event_inventory_add";
    public static string TUTORIAL_EVENT_INVENTORY_REMOVE = "event_inventory_remove";
    public static string TUTORIAL_EVENT_INVENTORY_READY = "event_inventory_ready";
    public static string TUTORIAL_EVENT_RESOURCE_ADD = "event_resource_add";
    public static string TUTORIAL_EVENT_RESOURCE_REMOVE = "event_resource_remove";
    public static string TUTORIAL_EVENT_BUILDING_ON_MAP_ADD = "event_building_on_map_add";
    public static string TUTORIAL_EVENT_BUILDING_ON_MAP_REMOVE = "event_building_on_map_remove";
    public static string TUTORIAL_EVENT_BUILDING_INVENTORY_ADD = "event_building_inventory_add";
    public static string TUTORIAL_EVENT_BUILDING_INVENTORY_REMOVE = "event_building_inventory_remove";
    public static string TUTORIAL_EVENT_BUILDING_CONSTRUCTED_COMPLETE = "event_building_constructed_complete";
    public static string TUTORIAL_EVENT_BUILDING_CONSTRUCTED_COMPLETE_OPEN = "event_building_constructed_complete_open";
    public static string TUTORIAL_EVENT_TARGET_TYPE_INVENTORY = "event_target_type_inventory";
    public static string TUTORIAL_EVENT_GET_CHARACTER = "event_get_character";
    public static string TUTORIAL_EVENT_GET_CHARACTER_WITH_PARAMETER = "event_get_character_with_parameter";
    public static string TUTORIAL_EVENT_OUT_CHARACTER = "event_out_character";
    public static string TUTORIAL_EVENT_BUILDING_ON_MAP_SPEED_UP = "event_building_on_map_speed_up";
    public static string TUTORIAL_EVENT_NEIGHBOR_BUY = "event_neighbor_buy";
    public static string TUTORIAL_EVENT_SEND_ORDER = "event_send_order";
    public static string TUTORIAL_EVENT_CLAIM_ORDER = "event_claim_order";
    public static string TUTORIAL_EVENT_FRIENDS = "event_friends";
    public static string TUTORIAL_EVENT_FRIENDS2 = "event_friends2";
    public static string TUTORIAL_EVENT_FRIENDS3 = "event_friends3";
    public static string TUTORIAL_EVENT_TAP_ROADSIDESHOP = "taproadsideshop";
    public static string TUTORIAL_EVENT_TAP_ONMAP = "taponmap";

    // Actions types
    public static string ACTION_LEVEL_ADD = "level_add";
    /// <summary>
    /// Each action value, with event_ prepended, equals a tutorial event value: ACTION_RESOURCE_ADD
    /// is "resource_add" and TUTORIAL_EVENT_RESOURCE_ADD is "event_resource_add".
    /// </summary>
    public static string ACTION_EXPIRIENCE_ADD = "expirience_add";
    public static string ACTION_INVENTORY_ADD = "inventory_add";
    public static string ACTION_INVENTORY_REMOVE = "inventory_remove";
    public static string ACTION_RESOURCE_ADD = "resource_add";
    public static string ACTION_RESOURCE_REMOVE = "resource_remove";
    public static string ACTION_BUILDING_ON_MAP_ADD = "building_on_map_add";
    public static string ACTION_BUILDING_ON_MAP_REMOVE = "building_on_map_remove";
    public static string ACTION_BUILDING_INVENTORY_ADD = "building_inventory_add";
    public static string ACTION_BUILDING_INVENTORY_REMOVE = "building_inventory_remove";


    /// <summary>
    /// Ambient effect kinds are plain lower-case names.
    /// </summary>
    public static string VFX_TYPE_BUTTERFLY = "butterfly";
    public static string VFX_TYPE_BIRD = "bird";
    public static string VFX_TYPE_DRAGONFLY = "dragonfly";
    public static string VFX_TYPE_WATER_SPLASH = "water_splash";

    /// <summary>
    /// Neighbour character kinds are their field names in lower case.
    /// </summary>
    public static string CHARACTER_NEIGHBOR_DEFAULT = "character_neighbor_default";
    public static string CHARACTER_NEIGHBOR_TUTORIAL = "character_neighbor_tutorial";






    // IOS Device identifiers - www.theiphonewiki.com

    // iMac
    public static string iMac_13_1 = "iMac13,1";

    // iPhone Simulator
    public static string iosEmulator = "i386";

    // iPhone
    public static string iPhone_2g = "iPhone1,1";
    /// <summary>
    /// iOS model identifier strings are compared exactly, for example iPhone_6 is "iPhone7,2" while
    /// iPhone_6_plus is "iPhone7,1".
    /// </summary>
    public static string iPhone_3g = "iPhone1,2";
    public static string iPhone_3gs = "iPhone2,1";
    public static string iPhone_4 = "iPhone3,1";
    public static string iPhone_4_gsm_rev_a = "iPhone3,2";
    public static string iPhone_4_cdma = "iPhone3,3";
    public static string iPhone_4s = "iPhone4,1";
    public static string iPhone_5_gsm = "iPhone5,1";
    public static string iPhone_5_gsm_cdma = "iPhone5,2";
    public static string iPhone_5c_gsm = "iPhone5,3";
    public static string iPhone_5c_global = "iPhone5,4";
    public static string iPhone_5s_gsm = "iPhone6,1";
    public static string iPhone_5s_global = "iPhone6,2";
    public static string iPhone_6_plus = "iPhone7,1";
    public static string iPhone_6 = "iPhone7,2";

    // iPod
    public static string iPod_1st_gen = "iPod1,1";
    /// <summary>
    /// iPod identifiers all take the form "iPodN,1".
    /// </summary>
    public static string iPod_2nd_gen = "iPod2,1";
    public static string iPod_3rd_gen = "iPod3,1";
    public static string iPod_4th_gen = "iPod4,1";
    public static string iPod_5th_gen = "iPod5,1";

    // iPad
    public static string iPad = "iPad1,1";
    /// <summary>
    /// Several generations share a major number, for example iPad_mini is "iPad2,5" beside
    /// iPad_2nd_gen at "iPad2,1", so the full string, not its prefix, selects a model.
    /// </summary>
    public static string iPad_3g = "iPad1,2";
    public static string iPad_2nd_gen = "iPad2,1";
    public static string iPad_2nd_gen_gsm = "iPad2,2";
    public static string iPad_2nd_gen_cdma = "iPad2,3";
    public static string iPad_2nd_gen_new_rev = "iPad2,4";
    public static string iPad_3rd_gen = "iPad3,1";
    public static string iPad_3rd_gen_cdma = "iPad3,2";
    public static string iPad_3rd_gsm = "iPad3,3";
    /// <summary>
    /// iPhone_5_gsm_lte and iPhone_5_cdma_lte repeat the values of iPhone_5_gsm and
    /// iPhone_5_gsm_cdma, so a match on one field is a match on the other.
    /// </summary>
    public static string iPhone_5_gsm_lte = "iPhone5,1";
    public static string iPhone_5_cdma_lte = "iPhone5,2";
    public static string iPad_mini = "iPad2,5";
    public static string iPad_mini_gsm_lte = "iPad2,6";
    public static string iPad_mini_cdma_lte = "iPad2,7";
    public static string iPad_4th_gen = "iPad3,4";
    public static string iPad_4th_gen_gsm_lte = "iPad3,5";
    public static string iPad_4th_cdma_lte = "iPad3,6";
    public static string iPad_air_wifi = "iPad4,1";
    public static string iPad_air_gsm_cdma = "iPad4,2";
    public static string iPad_mini_retina_wifi = "iPad4,4";
    public static string iPad_mini_retina_gsm_cdma = "iPad4,5";
    public static string iPad_mini_retina_china = "iPad4,6";
    public static string iPad_air_2_wifi = "iPad5,3";
    public static string iPad_air_2_gsm_cdma = "iPad5,4";
    public static string iPad_mini_3_wifi = "iPad4,7";
    public static string iPad_mini_3_gsm_cdma = "iPad4,8";

    /// <summary>
    /// The explicit values keep each command's integer fixed whatever the member order. Because the
    /// enum is nested, other code refers to it as TypesData.ClientCommand.
    /// </summary>
    public enum ClientCommand { BuildMine = 10010012, BuildSpecialBuilding = 10010013 }
}
