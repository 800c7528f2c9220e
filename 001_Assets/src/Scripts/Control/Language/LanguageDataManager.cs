/*
 * Looks up localized strings in the handler's dictionary, whose keys are an entry ID with the
 * language code appended.
 */
using UnityEngine;
 
public class LanguageDataManager : MonoBehaviour
{
	public LanguageHandler languageHandler;
	
    public LanguageData GetDataFromTypeData(LanguageTypeData languageTypeData)
    {
        LanguageData cacheData = new LanguageData()
        {
            ID = languageTypeData.ID,
            Language = languageTypeData.Language,
            Text = languageTypeData.Text
        };
        return cacheData;
    }

    /// <summary>
    /// Builds the key from the ID and the current language, so ID "title" with Language "en" looks
    /// up "titleen"; a missing entry yields "[language]" instead of null.
    /// </summary>
    public string GetText(string laguageID)
    {
        string result = string.Empty;
        LanguageData a_languageData = GetData(laguageID + languageHandler.Language);
        result = (a_languageData == null) ? "[language]" : a_languageData.Text;
        return result;
    }

    public LanguageData GetData(string laguageDataID)
    {
        if (languageHandler.languageData.ContainsKey(laguageDataID))
            return languageHandler.languageData[laguageDataID];
        return null;
    }
}
