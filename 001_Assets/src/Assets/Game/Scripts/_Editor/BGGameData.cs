using System;

/// <summary>
/// Runtime copy of GameTypeData, filled one field at a time by GameDataManager.
/// </summary>
public class GameData
{
    // Splash and movie loaded state
    public Boolean FirstLoad;

    // Splash screen duration
    public float SplashScreenShowTime;

    // Movie duration
    public float MovieScreenShowTime;

    // Game version;
    public string Game_Info_Version;

    // Game frame rate
    public int Game_Info_FrameRate;

    // Game crypt password
    public string Game_Info_CryptPassword;
}
