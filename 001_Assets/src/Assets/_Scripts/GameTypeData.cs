/*
 * Serializable game settings record: load flag, splash and movie durations, and game info fields.
 */
using UnityEngine;

[System.Serializable]
public class GameTypeData {
	public bool FirstLoad { get; set; }
	public float SplashScreenShowTime { get; set; }
	public float MovieScreenShowTime { get; set; }

	public string Game_Info_Version { get; set; }
	public int Game_Info_FrameRate { get; set; }
	public string Game_Info_CryptPassword { get; set; }
}
