/// <summary>
/// Holds only static fields, and an instance carries no data. The fields are neither const nor
/// readonly, so any code can reassign them at runtime.
/// </summary>
public class StaticData
{
    public StaticData()
    {

    }

    public static string LOCAL_STORAGE_MAIN_PREF_FILE_NAME = "stonefarmlocalstoragedata";                              // PlayerPrefs main name filename

    public static string GAME_GAME_FILE_NAME = "Game_GameData";                                                        // Game main data
    public static string GAME_SETTINGS_FILE_NAME = "Game_SettingsData";                                                // Game settings data
    /// <summary>
    /// If this is null or empty, CameraInit skips the camera XML but still reads camera "1", and
    /// that read throws.
    /// </summary>
    public static string GAME_CAMERA_FILE_NAME = "Game_CameraData";                                                    // Camera types data 
    public static string NETWORK_USER_DATA_FILE_NAME = "Network_UserData";                                            // User data on server
    public static string NETWORK_NETWORK_DATA_FILE_NAME = "Network_NetworkData";                                      // Network vars data on server
    public static string NETWORK_BGCLIENT_DATA_FILE_NAME = "Network_BGClientCommands";                                 // Network client commands data


    public static string GAME_MAP_DATA_FILE_NAME = "Game_MapData";                                                       // Game map data
    public static string GAME_TUTORIAL_DATA_FILE_NAME = "Game_TutorialData";                                            // Game tutorial data   
    public static string GAME_VFX_DATA_FILE_NAME = "Game_VFXData";                                                       // Game vfx data 


    // Dropable main data xml files
    public static string[] BUILDINGS_TYPE_DATA_FILES_NAME = new string[8]{"Game_BuildingDataField", 
                                                                    "Game_BuildingDataProductionBuilding",
                                                                    "Game_BuildingDataAnimal", 
                                                                    "Game_BuildingStaticSpecial",
                                                                    "Game_BuildingDataDecor",
                                                                    "Game_BuildingDataProductionTree",  
                                                                    "Game_BuildingDataObstacle",
                                                                    "Game_BuildingStaticSpecial_Stone"}; 

    /// <summary>
    /// Each array's declared size must equal its initializer count, or the code does not compile.
    /// </summary>
    public static string[] GAME_AUDIO_FILE_NAME = new string[1] {"Game_AudioData"};
   public static string GAME_RESOURCE_DATA_FILE_NAME = "Game_ResourceData";                                             // Game resource data

    public static string[] INVENTORY_DATA_FILES = new string[1]{ "Game_InventoryData" };                                          // Game storrage (silo, barn, destroyer, gatherer) data  
    public static string GAME_LEVEL_GIFTS = "Game_LevelGifts";         // Game levelgifts data  
    public static string[] INVENTORY_REQUIRE_DATA_FILES= new string[1] {"Game_InventoryRequireData"};                                  // Game multiple needs data   

    public static string XML_STORAGE_PATH = "Assets/Asset/Resources/TextAssets/ObjectsData/";                              // Local xml storage
    /// <summary>
    /// This is XML_STORAGE_PATH without its leading "Assets": "Assets" plus this value equals it,
    /// so it fits after a base path ending in Assets.
    /// </summary>
    public static string XML_STORAGE_ALTERNATE_PATH = "/Asset/Resources/TextAssets/ObjectsData/";                           // Alternate path to xml storage

    /// <summary>
    /// The trailing slash lets a name be appended directly: "Prefabs/" + "Barn" gives
    /// "Prefabs/Barn".
    /// </summary>
    public static string[] POOL_GAME_OBJECTS_PATH = new string[1] { "Prefabs/" };                                                    // Game objects primary storage
    public static string[] POOL_SPRITES_PATH = new string[1] { "Sprites/" };                                                         // Sprites primary storage
    public static string[] POOL_AUDIOS_PATH = new string[1] { "Audio/" };                                                            // Audio primary storage

    public static string BUILDING_OBJECT_PARENT_NAME = "ObjectParent";                                                   // Building object parent
    public static string BUILDING_PRODUCTION_OBJECT_PARENT_NAME = "prodObjectParent";                                    // Building object parent

       
    public static string[] LANGUAGE_DATA_FILE_NAME = new string[1] {"Game_LanguageData"};                                    // Localization file name

    public static string LEVEL_DATA_FILE_NAME = "Game_LevelData";                                                          // LevelDataManager data
    public static string CHARACTER_NEIGHBOR_DATA_FILE_NAME = "Game_CharacterNeighborData";                                 // CharacterNeighborDataManager data
    public static string CHARACTER_ORDER_COURIER_DATA_FILE_NAME = "Game_CharacterOrderCourierData";                       // CharacterOrderCourierDataManager data
    public static string ACHIEVEMENT_DATA_FILE_NAME = "Game_AchievementsData";                                             // AchievementsDataManager data

    /// <summary>
    /// 2048 by 1536 is a 4:3 reference size. Against it, a screen 1024 pixels wide is a factor of
    /// 0.5.
    /// </summary>
    public static int SCREEN_SIZE_WIDTH_DEVELOPMENT = 2048;
    public static int SCREEN_SIZE_HEIGHT_DEVELOPMENT = 1536;
    public static float DPI_DEFAULT = 103;
    public static string UI_HINTS_DATA_FILE_NAME = "Game_HintsData";                                                       // UI hints data

}
