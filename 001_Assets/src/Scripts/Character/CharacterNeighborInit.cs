/*
 * Loads the neighbour type records from XML into CharacterNeighborHandler once, keyed by ID, and
 * resets the handler's visitor lists and flags. Do_Clear lets the next Do_Load run again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterNeighborInit : MonoBehaviour {
	
	/// <summary>
	/// Guards Do_Load against running twice, and only Do_Clear resets it.
	/// </summary>
	private bool inited = false;

	public void Do_Load()
	{
		if(!this.inited)
		{
			CharacterNeighborHandler.@get.characterNeighborsData = new Dictionary<string, CharacterNeighborData>();

			XMLManager<CharacterNeighborTypeData> xmlManager = new XMLManager<CharacterNeighborTypeData>();
			// A null result leaves the dictionary empty, and a repeated ID makes Dictionary.Add
			// throw.
			List<CharacterNeighborTypeData> datas = xmlManager.Load(StaticData.CHARACTER_NEIGHBOR_DATA_FILE_NAME );

			if(datas!=null)
			{
				foreach(CharacterNeighborTypeData typeData in datas)
				{
					CharacterNeighborData data = CharacterNeighborHandler.@get.data.GetDataFromTypeData(typeData);
					
					CharacterNeighborHandler.@get.characterNeighborsData.Add(data.ID, data);
				}
			}
			CharacterNeighborHandler.@get.arrived = new List<bool>();
			CharacterNeighborHandler.@get.count = new List<int>();
			CharacterNeighborHandler.@get.gold = new List<int>();
			CharacterNeighborHandler.@get.id_customer = new List<int>();
			CharacterNeighborHandler.@get.id_obj = new List<string>();
			CharacterNeighborHandler.@get.id_type = new List<string>();
			CharacterNeighborHandler.@get.isMainUser = true;
			CharacterNeighborHandler.@get.firstCharacter = true;
			this.inited = true;
		}
	}

	public void Do_Save()
	{
	}

	public void Do_Clear()
	{
		if(this.inited)
		{
			this.inited = false;
		}
	}
}
