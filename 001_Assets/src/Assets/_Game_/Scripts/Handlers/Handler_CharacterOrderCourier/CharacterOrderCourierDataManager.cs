/*
 * Turns loaded type records into runtime courier records and reads them back from the dictionary
 * held by the linked CharacterOrderCourierHandler. GetDataByID and GetRandomData both read that
 * dictionary, so it must be built first; a null dictionary throws. GetRandomData picks a record
 * with probability proportional to its PercentRandom.
 */
using UnityEngine;
using System.Linq;

public class CharacterOrderCourierDataManager : MonoBehaviour
{
	public CharacterOrderCourierHandler characterOrderCourierHandler;

	/// <summary>
	/// Copies every field except UID, which stays null on the result; list fields share references
	/// with typeData.
	/// </summary>
	public CharacterOrderCourierData GetDataFromTypeData (CharacterOrderCourierTypeData typeData)
	{
		return new CharacterOrderCourierData {
			ID = typeData.ID,
			Name = typeData.Name,
			Description = typeData.Description,
			PercentRandom = typeData.PercentRandom,
			RandomTimeStart = typeData.RandomTimeStart,
			RandomTimeEnd = typeData.RandomTimeEnd,
			CharacterObjectType = typeData.CharacterObjectType,
			CharacterLocalMoveToTime = typeData.CharacterLocalMoveToTime,
			CharacterLocalMoveOutTime = typeData.CharacterLocalMoveOutTime,
			CharacterLocalMoveToWaypoints = typeData.CharacterLocalMoveToWaypoints,
			CharacterLocalMoveOutWaypoints = typeData.CharacterLocalMoveOutWaypoints,
			CharacterWorldMoveToWaypoints = typeData.CharacterWorldMoveToWaypoints,
			CharacterWorldMoveOutWaypoints = typeData.CharacterWorldMoveOutWaypoints,
			CharacterCollisionVectors = typeData.CharacterCollisionVectors
		};
	}

	/// <summary>
	/// An unknown ID returns null instead of throwing; a null ID throws, because Dictionary rejects
	/// null keys.
	/// </summary>
	public CharacterOrderCourierData GetDataByID (string ID)
	{
		var result = default(CharacterOrderCourierData);

		if (characterOrderCourierHandler.characterOrderCouriersData.ContainsKey(ID))
		{
			result = characterOrderCourierHandler.characterOrderCouriersData[ID];
		}

		return result;
	}

	public CharacterOrderCourierData GetRandomData { 
		get { 
			var dictEntryArray = characterOrderCourierHandler.characterOrderCouriersData.Values.ToArray();
			var minPercentsRandom = new int[dictEntryArray.Length];
			var maxPercentsRandom = new int[dictEntryArray.Length];
			var ids = new string[dictEntryArray.Length];

			int totalPercent = 0;

			for (int i = 0; i < dictEntryArray.Length; i++)
			{
				var item = dictEntryArray[i];
				ids[i] = item.ID;
				// Each entry owns the half-open band from the running total up to the total plus
				// its weight. For example, weights 30 and 70 give bands 0–29 and 30–99.
				minPercentsRandom[i] = totalPercent;
				totalPercent += item.PercentRandom;
				maxPercentsRandom[i] = totalPercent;
			}

			// The integer overload of Range excludes its upper bound, so the roll falls in
			// 0..totalPercent-1, matching the half-open bands; with weights 30 and 70, a roll of
			// 30 picks the second entry.
			int random = UnityEngine.Random.Range(0, totalPercent);  

			for (int i = 0; i < minPercentsRandom.Length; i++)
			{
				// An entry with PercentRandom 0 has an empty band and can never be chosen.
				if ((random >= minPercentsRandom[i]) && (random < maxPercentsRandom[i]))
				{
					return GetDataByID(ids[i]);
				}
			}

			// Reached when totalPercent is 0, either from an empty dictionary or all-zero weights:
			// Range(0, 0) returns 0, which lies in no band.
			return null;
		}
	}
}
