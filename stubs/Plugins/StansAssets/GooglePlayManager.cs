// Stand-in for Stan's Assets SA_Singleton<T> and GooglePlayManager: one component per type, found in the scene or made on
// first use; Google Play is never signed in, so there is no player.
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
	public GooglePlayerTemplate player; // stays null: nobody signs in
	public bool IsConnected { get { return false; } }
	public void Connect() { Debug.Log("[GooglePlay] sign-in not available"); }
	public void Disconnect() {}
	public void UnlockAchievement(string achievementId) { Debug.Log("[GooglePlay] not signed in: achievement " + achievementId + " not sent"); }
	public void IncrementAchievement(string achievementId, int numsteps) { Debug.Log("[GooglePlay] not signed in: achievement " + achievementId + " +" + numsteps + " not sent"); }
	public void ShowAchievementsUI() { Debug.Log("[GooglePlay] not signed in: no achievements UI"); }
}
