/*
 * Serializable record for a tutorial entry with no logic of its own: id, type, level and priority,
 * an event with count and counter, target id lists, and UI fields.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TutorialData
{
	public string ID;
	public string Name;
	public string Type;
	public int RequireLevel;
	public int Priority;
	public bool Disabled;
	public string StartEvent;
	public string EventGame;
	public int EventCount;
	public int EventCounter;
	public string TargetType;
	public List<string> TargetID;
	public List<string> TargetUID;
	public string UIType;
	public string UIEvent;
	public string UIEventTarget;
	public string UIName;
	public string UIMessage;
	public string UITarget;
	public string UITargetValue;
}
