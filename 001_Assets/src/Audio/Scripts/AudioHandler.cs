/*
 * Loads sound definitions, keyed by id, from the XML files named in StaticData into audiosData,
 * and plays them on demand. Music and looping sounds go to two shared AudioSources whose mute
 * follows the settings. One-shot sounds play on an AudioSource of the source object and are
 * skipped while sound is off. Initialization fills the table and makes sure both shared sources
 * exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioHandler : MonoBehaviour {
	public AudioDataManager audioDataManager;
	public Dictionary<string, AudioData> audiosData = new Dictionary<string, AudioData>();
	public AudioSource musicSource;
	public AudioSource loopSource;

	public static AudioHandler get {
		get {
			return Singleton<AudioHandler>.Instance;
		}
	}

	public AudioDataManager data {
		get {
			return audioDataManager;
		}
	}

	public void Initialization() {
		audiosData = new Dictionary<string, AudioData>();
		for (int i = 0; i < StaticData.GAME_AUDIO_FILE_NAME.Length; i++) {
			List<AudioTypeData> audioTypesData = new XMLManager<AudioTypeData>().Load(StaticData.GAME_AUDIO_FILE_NAME[i]);
			if (audioTypesData != null) {
				foreach (AudioTypeData typeData in audioTypesData) {
					AudioData audioData = data.GetDataFromTypeData(typeData);
					// An entry from a later file with the same id replaces the earlier one.
					audiosData[audioData.id] = audioData;
				}
			}
		}
		if (musicSource == null) musicSource = gameObject.AddComponent<AudioSource>();
		if (loopSource == null) loopSource = gameObject.AddComponent<AudioSource>();
		loopSource.mute = !SettingsHandler.get.data.GetSoundEnable;
		MusicToggle();
		foreach (AudioData audioData in audiosData.Values) {
			// Entries marked playOnAwake start at once, with their own loop and volume.
			if (audioData.playOnAwake) Play(audioData, audioData.loop, audioData.volume, gameObject);
		}
	}

	// the sound of an event, in the variant of the object that makes it (e.g. "building_production_working" of "Bakery")
	public void AudioPlay(string audioId, string variant, GameObject source) {
		AudioData audioData;
		// The variant key is tried first, then the plain id. For example,
		// "building_production_working" with "Bakery" looks up
		// "building_production_working_Bakery" before "building_production_working".
		if (audiosData.TryGetValue(audioId + "_" + variant, out audioData) || audiosData.TryGetValue(audioId, out audioData)) {
			Play(audioData, audioData.loop, audioData.volume, source);
		}
	}

	public void AudioPlay(string audioId, GameObject source) {
		AudioPlay(audioId, null, source);
	}

	public void AudioPlay(string audioId, bool loop, float volume, GameObject source) {
		AudioData audioData;
		if (!audiosData.TryGetValue(audioId, out audioData)) {
			// An unknown id is played by using the id itself as the clip name.
			audioData = new AudioData { id = audioId, name = audioId, isSound = true };
		}
		Play(audioData, loop, volume, source);
	}

	// applies the music setting (UISettings flips it first)
	public void MusicToggle() {
		musicSource.mute = !SettingsHandler.get.data.GetMusicEnable;
	}

	private void Play(AudioData audioData, bool loop, float volume, GameObject source) {
		AudioClip clip = ObjectPoolHandler.get.GetAudio(audioData.name);
		if (clip == null) {
			return;
		}
		// Each of the two shared sources holds one clip, so a new music or looping clip replaces
		// the one playing. The loop source relies on the mute set in Initialization rather than
		// the sound check below.
		if (audioData.isMusic || loop) {
			AudioSource audioSource = audioData.isMusic ? musicSource : loopSource;
			audioSource.clip = clip;
			audioSource.loop = true;
			audioSource.volume = volume;
			audioSource.Play();
		} else if (SettingsHandler.get.data.GetSoundEnable) {
			AudioSource audioSource = source.GetComponent<AudioSource>();
			if (audioSource == null) audioSource = source.AddComponent<AudioSource>();
			audioSource.PlayOneShot(clip, volume);
		}
	}
}
