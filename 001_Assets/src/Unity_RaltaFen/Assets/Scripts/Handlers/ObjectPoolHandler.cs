/*
 * Looks up prefabs, sprites and audio clips by name in three dictionaries after Initialization has
 * run ObjectPoolInit.Do_Load. All three share one generic lookup that logs an error and returns
 * null on a miss.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPoolHandler : MonoBehaviour {
	public ObjectPoolInit objectPoolInit;
	public Dictionary<string, UnityEngine.Object> objectPoolGameObjectCollection;
	public Dictionary<string, Sprite> objectPoolSpriteCollection;
	public Dictionary<string, AudioClip> objectPoolAudioCollection;

	public static ObjectPoolHandler get{
		get{
			return Singleton<ObjectPoolHandler>.Instance;
		}
	}

	public void Initialization () {
		objectPoolInit.Do_Load();
	}

	public GameObject GetPrefab (string name) {
		// The as cast gives null without any error log when the stored object is not a GameObject.
		return Get(objectPoolGameObjectCollection, name, Errors.POOL_NOT_CONTAINED_PREFAB) as GameObject;
	}

	public Sprite GetSprite (string name) {
		return Get(objectPoolSpriteCollection, name, Errors.POOL_NOT_CONTAINED_SPRITE);
	}

	public AudioClip GetAudio (string name) {
		return Get(objectPoolAudioCollection, name, Errors.POOL_NOT_CONTAINED_AUDIO);
	}

	private T Get<T> (Dictionary<string, T> collection, string name, string error) where T : UnityEngine.Object {
		T item;
		// A null collection, a null name or an unknown key all take the same error path instead of
		// throwing.
		if(collection != null && name != null && collection.TryGetValue(name, out item)){
			return item;
		}
		Debug.LogError(error + Errors.INNER_PARAMETERS_IS + name);
		return null;
	}
}
