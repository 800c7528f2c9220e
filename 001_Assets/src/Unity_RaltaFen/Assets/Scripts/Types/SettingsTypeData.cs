/*
 * Holds one settings XML entry. Only its Language is used, since sound and music come from
 * PlayerPrefs.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class SettingsTypeData
{
	public bool SoundEnable;
	public bool MusicEnable;
	public string Language;
}
