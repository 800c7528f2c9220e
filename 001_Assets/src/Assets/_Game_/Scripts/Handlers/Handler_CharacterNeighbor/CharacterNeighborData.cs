/*
 * Serializable record for one neighbor character type. It holds a random-pick weight, an object
 * type, move-in and move-out timings, local and world waypoint lists and collision vectors, plus
 * an arrival flag and an inventory offer made of a count, a gold price and an item ID.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class CharacterNeighborTypeData
{
	public string UID;
	public string ID;
	public string Name;
	public string Description;
	public int PercentRandom;
	public GameObjectType CharacterObjectType;
	public float CharacterLocalMoveToTime;
	public float CharacterLocalMoveOutTime;
	public List<SerializableVector> CharacterLocalMoveToWaypoints;
	public List<SerializableVector> CharacterLocalMoveOutWaypoints;
	public List<SerializableVector> CharacterWorldMoveToWaypoints;
	public List<SerializableVector> CharacterWorldMoveOutWaypoints;
	public List<SerializableVector> CharacterCollisionVectors;

	public bool CharacterArrived;

	public int InventoryCount;
	public int InventoryPriceGold;
	public string InventoryID;
}
