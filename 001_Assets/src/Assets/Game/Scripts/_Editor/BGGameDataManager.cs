/*
 * Turns a GameTypeData row read from XML into a new GameData by copying its six fields one to one;
 * the gameHandler field plays no part in this mapping.
 */
using UnityEngine;
using System;

public class GameDataManager : MonoBehaviour
{
    // Main game object
    public GameHandler gameHandler;

    // Convert XML input ype data to dynamic game data
    public GameData GetDataFromTypeData(GameTypeData typeData)
    {
        return new GameData
        {
            FirstLoad = typeData.FirstLoad,
            SplashScreenShowTime = typeData.SplashScreenShowTime,
            MovieScreenShowTime = typeData.MovieScreenShowTime,

            Game_Info_Version = typeData.Game_Info_Version,
            Game_Info_FrameRate = typeData.Game_Info_FrameRate,
            Game_Info_CryptPassword = typeData.Game_Info_CryptPassword
        };
    }
}
