/*
 * Awake picks the first scene: Trailer when PlayerPrefs has no BGLogin or holds the text "null",
 * otherwise Game.
 */
using UnityEngine;

public class BGSceneLoader : MonoBehaviour
{
    public const string TRAILER_SCENE_NAME = "Trailer";
    public const string GAME_SCENE_NAME = "Game";


    protected void Awake()
    {
        var bgLogin = PlayerPrefs.GetString("BGLogin", "null");
        if (bgLogin.Equals("null"))
        {
            Application.LoadLevel(TRAILER_SCENE_NAME);
        }
        else
        {
            Application.LoadLevel(GAME_SCENE_NAME);
        }
    }
}
