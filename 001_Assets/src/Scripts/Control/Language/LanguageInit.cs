/*
 * Fills the shared language dictionary from each configured source file, keying entries by ID plus
 * language so one table holds every language.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageInit : MonoBehaviour
{
    private bool inited = false;

    public void Do_Load()
    {
        if (!inited)
        {
            LanguageHandler.get.languageData = new Dictionary<string, LanguageData>();
            // Reset to "en" on every load.
            LanguageHandler.get.Language = "en";
            
            if (StaticData.LANGUAGE_DATA_FILE_NAME != null)
            {
				foreach (string languageDataSourceFileName in StaticData.LANGUAGE_DATA_FILE_NAME)
				{
			        XMLManager<LanguageTypeData> xmlMan = new XMLManager<LanguageTypeData>();
			        List<LanguageTypeData> dataObjList = xmlMan.Load(languageDataSourceFileName);
					if (dataObjList != null && dataObjList.Count > 0)
					{
				        foreach (LanguageTypeData dataObj in dataObjList)
				        {
				            LanguageData language = LanguageHandler.get.data.GetDataFromTypeData(dataObj);
				            // The key must be built the same way as in GetText; a repeated ID and
				            // language pair makes Add throw.
				            LanguageHandler.get.languageData.Add(language.ID + language.Language, language);
				        }
					}
				}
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
            // Clearing the flag lets the next Do_Load replace the dictionary.
            inited = false;
        }
    }
}
