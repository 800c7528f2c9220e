/*
 * Shared access point for local storage: Initialization runs LocalStorageInit, data exposes the
 * save and load manager, and localStorageData can hold a loaded snapshot.
 */
using UnityEngine;

public class LocalStorageHandler : MonoBehaviour
{
    public LocalStorageInit localStorageInit;
	public LocalStorageDataManager localStorageDataManager;
    public LocalStorageData localStorageData;

    public static LocalStorageHandler get
    {
        get
        {
            return Singleton<LocalStorageHandler>.Instance;
        }
    }

    public void Initialization()
    {
        localStorageInit.Do_Load();
    }

    public LocalStorageDataManager data { get { return localStorageDataManager; } }
}
