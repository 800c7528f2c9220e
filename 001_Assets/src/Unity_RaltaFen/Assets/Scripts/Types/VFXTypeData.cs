/*
 * Serializable effect record: object, waypoint path, per-loop move time and start delay, keyed by
 * ID.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class VFXTypeData
{
	public string ID;
	public string Type;
	public GameObjectType VFXObjectType;
	public List<SerializableVector> Waypoints;
	public float MoveTime;
	public float Delay;
}
