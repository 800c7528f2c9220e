/*
 * Runtime record for one courier type. GetDataFromTypeData builds it field by field from
 * CharacterOrderCourierTypeData, and CharacterOrderCourierInit stores it in the handler's
 * dictionary under its ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterOrderCourierData
{
	public string UID;
	public string ID;
	public string Name;
	public string Description;
	public int PercentRandom;
	public float RandomTimeStart;
	public float RandomTimeEnd;
	public GameObjectType CharacterObjectType;
	public float CharacterLocalMoveToTime;
	public float CharacterLocalMoveOutTime;
	/// <summary>
	/// The list fields hold the same list objects as the source type data, because they are
	/// assigned as references and not copied.
	/// </summary>
	public List<SerializableVector> CharacterLocalMoveToWaypoints;
	public List<SerializableVector> CharacterLocalMoveOutWaypoints;
	public List<SerializableVector> CharacterWorldMoveToWaypoints;
	public List<SerializableVector> CharacterWorldMoveOutWaypoints;
	public List<SerializableVector> CharacterCollisionVectors;
}
