/*
 * Loads courier records once. It gives the handler singleton a fresh dictionary, reads the
 * CharacterOrderCourierTypeData list from XML, converts each entry through the data manager, adds
 * it under its ID, then calls Character_Check. Do_Clear resets the flag so the next Do_Load
 * rebuilds the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterOrderCourierInit : MonoBehaviour
{
	private bool inited;

	public void Do_Load()
	{
		if (!inited)
		{
			CharacterOrderCourierHandler.get.characterOrderCouriersData = new Dictionary<string, CharacterOrderCourierData>();

			var xmlManager = new XMLManager<CharacterOrderCourierTypeData>();

			List<CharacterOrderCourierTypeData> vehicleItemTypesData = xmlManager.Load(StaticData.CHARACTER_ORDER_COURIER_DATA_FILE_NAME);

			// If the load returns null, the dictionary stays empty, yet Character_Check still
			// runs.
			if (vehicleItemTypesData != null)
			{
				foreach (CharacterOrderCourierTypeData typeData in vehicleItemTypesData)
				{
					CharacterOrderCourierData data = CharacterOrderCourierHandler.get.data.GetDataFromTypeData(typeData);
					// Add throws on a duplicate ID, which aborts the load with inited still false.
					CharacterOrderCourierHandler.get.characterOrderCouriersData.Add(data.ID, data);
				}
			}

			CharacterOrderCourierHandler.get.Character_Check();

			inited = true;
		}
	}

	public void Do_Save()
	{
	}

	public void Do_Clear()
	{
		if (inited)
		{
			inited = false;
		}
	}
}
