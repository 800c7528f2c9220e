/*
 * Builds the shared hint dictionary once by loading serialized hint records from a file and
 * converting each one through the handler's data manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class HintInit : MonoBehaviour
{
    private bool inited = false;

    public void Do_Load()
    {
        if (!inited)
        {
            HintHandler.get.HintsData = new Dictionary<string, HintData>();
            
            XMLManager<HintTypeData> xmlMan = new XMLManager<HintTypeData>();
            List<HintTypeData> dataObjList = xmlMan.Load(StaticData.UI_HINTS_DATA_FILE_NAME);
            for (int i = 0; i < dataObjList.Count; i++)
            {
                HintData dataObj = HintHandler.get.data.TypeDataToData(dataObjList[i]);
                // Dictionary.Add throws on a repeated ID, which stops the load before inited is
                // set, so a later call starts over.
                HintHandler.get.HintsData.Add(dataObj.ID, dataObj);
            }
            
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
        }
    }
}
