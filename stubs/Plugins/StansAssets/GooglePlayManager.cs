// Stand-in for Stan's Assets SA_Singleton<T> and GooglePlayManager: one component per type, found in the scene or made on
// first use; Google Play is never signed in, so there is no player. Only a test's own call (ApproveNextConnect) makes
// the next Connect sign in; the signed-in player's achievements are then kept.
using System.Collections.Generic;
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance
	{
		get
		{
			T found = FindObjectOfType<T>();
			return found != null ? found : new GameObject(typeof(T).Name).AddComponent<T>();
		}
	}
}

public class GooglePlayerTemplate
{
	public string playerId;
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	static string nextPlayerId;

	// for tests only: the next Connect signs in as this player
	public static void ApproveNextConnect(string playerId) { nextPlayerId = playerId; }

	public GooglePlayerTemplate player; // null while nobody is signed in
	public readonly Dictionary<string, int> achievements = new Dictionary<string, int>(); // the player's: id -> steps (unlocked: 1)
	public bool IsConnected { get { return player != null; } }
	public void Connect()
	{
		if (nextPlayerId == null) { Debug.Log("[GooglePlay] sign-in not available"); return; }
		player = new GooglePlayerTemplate { playerId = nextPlayerId };
		nextPlayerId = null;
	}
	public void Disconnect() { player = null; }
	public void UnlockAchievement(string achievementId) { achievements[achievementId] = System.Math.Max(1, Steps(achievementId)); }
	public void IncrementAchievement(string achievementId, int numsteps) { achievements[achievementId] = Steps(achievementId) + numsteps; }
	int Steps(string achievementId) { return achievements.TryGetValue(achievementId, out int steps) ? steps : 0; }
	/// <summary>
	/// This only logs the count, where the real call opens Google Play's achievements screen.
	/// </summary>
	public void ShowAchievementsUI() { Debug.Log("[GooglePlay] achievements of " + player.playerId + ": " + achievements.Count); }
}
