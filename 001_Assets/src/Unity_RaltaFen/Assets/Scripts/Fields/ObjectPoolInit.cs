/*
 * Fills ObjectPoolHandler's three name-keyed dictionaries, one each for objects, sprites and audio
 * clips. The assets come from every Resources path listed in StaticData. Do_Load first replaces
 * each dictionary with a new empty one, so it must run before any pool lookup. Do_Clear only
 * resets the flag, which lets a later Do_Load rebuild everything from scratch.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ObjectPoolInit : MonoBehaviour {
	bool inited;
	public void Do_Load () {
		if(!inited){
			ObjectPoolHandler.get.objectPoolGameObjectCollection = new Dictionary<string, UnityEngine.Object>();
			ObjectPoolHandler.get.objectPoolSpriteCollection = new Dictionary<string, Sprite>();
			ObjectPoolHandler.get.objectPoolAudioCollection = new Dictionary<string, AudioClip>();
			
			for(int i = 0; i < StaticData.POOL_GAME_OBJECTS_PATH.Length; i++){
				CollectPoolObjects(StaticData.POOL_GAME_OBJECTS_PATH[i]);
			}
			for(int i = 0; i < StaticData.POOL_SPRITES_PATH.Length; i++){
				CollectPoolSprites(StaticData.POOL_SPRITES_PATH[i]);
			}
			for(int i = 0; i < StaticData.POOL_AUDIOS_PATH.Length; i++){
				CollectPoolAudios(StaticData.POOL_AUDIOS_PATH[i]);
			}
			
			inited = true;
		}
	}
	
	public void Do_Save () {
		
	}
	
	public void Do_Clear () {
		if(inited){
			inited = false;
		}
	}
	
	private void CollectPoolObjects (string path) {
		UnityEngine.Object[] pools;
		pools = Resources.LoadAll<UnityEngine.Object>(path);
		foreach (var pool in pools)
		{			
			// Dictionary.Add throws on a repeated key, and the empty catch skips it, so the first
			// asset loaded under a name is kept. For example, if two paths each hold an asset
			// named "tree", the one from the earlier path wins.
			try{
			 ObjectPoolHandler.get.objectPoolGameObjectCollection.Add(pool.name, pool);
			}catch(Exception){
				
			}
		}
		pools = null;
	}
	
	private void CollectPoolSprites (string path) {
		var pools = Resources.LoadAll<Sprite>(path);
		foreach (var pool in pools)
		{
			try{
			 ObjectPoolHandler.get.objectPoolSpriteCollection.Add(pool.name, pool);
			}catch(Exception){
				
			}
		}
		pools = null;
	}
	
	private void CollectPoolAudios (string path) {
		var pools = Resources.LoadAll<AudioClip>(path);
		foreach (var pool in pools)
		{
			try{
			 ObjectPoolHandler.get.objectPoolAudioCollection.Add(pool.name, pool);
			}catch(Exception){
				
			}
		}
		pools = null;
	}
}
