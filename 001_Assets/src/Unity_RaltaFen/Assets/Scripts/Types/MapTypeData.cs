/*
 * Serializable map record; MapHandler keys it by Name and spawns its MapObjectType.
 */
using System;

[Serializable]
public class MapTypeData
{
	public string ID;
	public string Name;
	public GameObjectType MapObjectType;
}
