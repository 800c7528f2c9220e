/*
 * Lazily finds the first scene object of type T and caches it in a static field, one per T.
 * OnDestroy logs the removal and clears that cache.
 */
using UnityEngine;

public class Singleton<T>: MonoBehaviour where T : UnityEngine.Object {
    private static T instance;
	private static bool isValid;
	public static T GetInstance;
	
    protected void OnDestroy()
    {
    	Log.get.Set(string.Format("Deleted singleton of type {0}",typeof(T)));
    	instance = null;
		isValid = false;
    }
    
	public static T Instance
	{
		get
		{
			if(null == instance)
			{
				// If no object of type T exists, all is empty and indexing it throws.
				UnityEngine.Object[] all = FindObjectsOfType(typeof(T));
				instance = all[0] as T;
				isValid = true;
			}

			return instance;
		}
	}
	
	public static bool IsValid{
		get { 
			return isValid; 
		}
	}
}
