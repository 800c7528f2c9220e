/*
 * Loads network settings from an XML file once and hands the first entry to NetworkHandler.
 * Do_Clear lets the next Do_Load read the file again.
 */
using System.Collections.Generic;
using UnityEngine;

public class NetworkInit : MonoBehaviour
{
	private bool inited;
	
	public void Do_Load()
	{
		if (inited == false)
		{
			XMLManager<NetworkTypeData> XMLManager = new XMLManager<NetworkTypeData>();
			List<NetworkTypeData> datas = XMLManager.Load(StaticData.NETWORK_NETWORK_DATA_FILE_NAME);
			if ((datas != null) && (datas.Count > 0))
			{
				NetworkHandler.get.networkTypeData = datas[0];
			}
			inited = true;
		}
	}
	
	public void Do_Clear()
	{
		if (inited == true)
		{
			inited = false;
		}
	}
}
