/*
 * Component with an AudioSource field and public methods that take no action when called.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour {
	
	public AudioSource audio_source;
	
	public void SetClip(AudioClip audioClip) {
	}
	
	public void Play() {
	}
	
	public void Stop() {
	}
	
	public void Pause() {
	}
}
