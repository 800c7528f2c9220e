/*
 * Converts an AudioTypeData into a new AudioData by copying each setting one to one, so later
 * edits to either object leave the other unchanged.
 */
using UnityEngine;

public class AudioDataManager: MonoBehaviour {
	
	public AudioHandler audioHandler;
	public AudioDataManager() {}

	public AudioData GetDataFromTypeData(AudioTypeData typeData){
		return new AudioData {id = typeData.id, name = typeData.name, volume = typeData.volume, loop = typeData.loop, playOnAwake = typeData.playOnAwake, isMusic = typeData.isMusic, isSound = typeData.isSound};
	}
}
