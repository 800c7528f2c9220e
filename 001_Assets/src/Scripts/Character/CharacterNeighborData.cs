/*
 * Holds the data of one neighbour visitor, and builds, finds and randomly picks these records in
 * the dictionary kept by CharacterNeighborHandler. Type records loaded from XML become
 * CharacterNeighborData here. The handler fills in UID, Type and the order fields later, from the
 * server's reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CharacterNeighborData {
	
	//CHARACTER
	public string UID;
	public string ID;
	public string Name;
	public string Description;
	public string Type;
	/// <summary>
	/// The weight used by GetRandomData; the weights are summed, so they need not add up to 100.
	/// </summary>
	public int PercentRandom;
	public GameObjectType CharacterObjectType;
	public float CharacterLocalMoveToTime;
	public float CharacterLocalMoveOutTime;
	public List<SerializableVector> CharacterLocalMoveToWaypoints;
	public List<SerializableVector> CharacterLocalMoveOutWaypoints;
	public List<SerializableVector> CharacterWorldMoveToWaypoints;
	public List<SerializableVector> CharacterWorldMoveOutWaypoints;
	public List<SerializableVector> CharacterCollisionVectors;
	/// <summary>
	/// When true, GI_Init skips the walk-in.
	/// </summary>
	public bool CharacterArrived;
	//INVENTORY
	public int InventoryCount;
	public int InventoryPriceGold;
	public string InventoryID;

	// A record of its own: the tutorial's neighbour changes its copy, not the type's shared record (its lists are replaced, never changed in place).
	public CharacterNeighborData Copy() { return (CharacterNeighborData)MemberwiseClone(); }
}

public class CharacterNeighborDataManager : MonoBehaviour {
	public CharacterNeighborHandler characterNeighborHandler;

	public CharacterNeighborData GetDataFromTypeData(CharacterNeighborTypeData typeData)
	{
		// UID and Type are left unset, and the waypoint and collision lists are the type record's
		// own instances, shared rather than copied.
		CharacterNeighborData result = new CharacterNeighborData()
		{
			ID = typeData.ID,
			Name = typeData.Name,
			Description = typeData.Description,
			PercentRandom = typeData.PercentRandom,
			CharacterObjectType = typeData.CharacterObjectType,
			CharacterLocalMoveToTime = typeData.CharacterLocalMoveToTime,
			CharacterLocalMoveOutTime = typeData.CharacterLocalMoveOutTime,
			CharacterLocalMoveToWaypoints = typeData.CharacterLocalMoveToWaypoints,
			CharacterLocalMoveOutWaypoints = typeData.CharacterLocalMoveOutWaypoints,
			CharacterWorldMoveToWaypoints = typeData.CharacterWorldMoveToWaypoints,
			CharacterWorldMoveOutWaypoints = typeData.CharacterWorldMoveOutWaypoints,
			CharacterCollisionVectors = typeData.CharacterCollisionVectors,
			CharacterArrived = typeData.CharacterArrived,
			InventoryCount = typeData.InventoryCount,
			InventoryPriceGold = typeData.InventoryPriceGold,
			InventoryID = typeData.InventoryID
		};

		return result;
	}

	public CharacterNeighborData GetDataByID(string ID)
	{
		CharacterNeighborData result = null;
		
		if(this.characterNeighborHandler.characterNeighborsData.ContainsKey(ID))
		{
			// Returns the dictionary's own record, so anything written to it shows up in every
			// later lookup; an unknown ID gives null.
			result = this.characterNeighborHandler.characterNeighborsData[ID];
		}
		
		return result;
	}

	public CharacterNeighborData GetRandomData
	{
		get
		{
			CharacterNeighborData[] dataReps = this.characterNeighborHandler.characterNeighborsData.Values.ToArray();

			// Each record gets the half-open slot from the running total to the running total plus
			// its weight. With weights 30, 50 and 20 the slots are 0–29, 30–79 and 80–99, and a
			// roll of 45 from Random.Range(0, 100) lands in the second. A weight of 0 gives an
			// empty slot that is never picked; if every weight is 0, the roll is 0, no slot
			// matches and null is returned.
			int[] minProb = new int[dataReps.Length];
			int[] maxProb = new int[dataReps.Length];
			string[] ids = new string[dataReps.Length];

			int totalCount  = 0;

			for ( int i = 0 ; i < dataReps.Length ; i++) {
				CharacterNeighborData data = dataReps[i];

				ids[i] = data.ID;
				
				minProb[i] = totalCount;
				totalCount += data.PercentRandom;
				maxProb[i] = totalCount;
			}

			int dataIndex = UnityEngine.Random.Range(0, totalCount);

			for (int j = 0 ; j < minProb.Length ; j++) {
				if(dataIndex >= minProb[j] && dataIndex < maxProb[j])
				{
					return this.GetDataByID(ids[j]);
				}
			}

			return null;
		}
	}

	public CharacterNeighborData GetDataByName(string characterPrefabName)
	{
		CharacterNeighborData result = null;
		
		CharacterNeighborData[] datas = this.characterNeighborHandler.characterNeighborsData.Values.ToArray();

		// Returns the first record, in dictionary order, whose object name matches, or null if
		// there is none.
		var filterDatas = from data in datas
			where data.CharacterObjectType.objectName == characterPrefabName
				select data;
		
		CharacterNeighborData[] datasByName = filterDatas.ToArray();
		
		if(datasByName != null)
		{
			if(datasByName.Length>0)
			{
				result = datasByName[0];
			}
		}
		
		return result;
	}
	
}
