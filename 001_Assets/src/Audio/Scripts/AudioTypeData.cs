/*
 * A sound's settings from data: name, volume, looping, autoplay and music or sound kind.
 */
using System;

[Serializable]
public class AudioTypeData
{
	public string id;
	public string name;
	public float volume;
	public bool loop;
	public bool playOnAwake;
	public bool isMusic;
	public bool isSound;
}
