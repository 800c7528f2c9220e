/*
 * Saves and restores the game's persistent state as a single XML string stored in PlayerPrefs
 * under one key. Data_Save gathers the current state from the user, tutorial, achievement and
 * settings handlers into a LocalStorageData object, serializes it and stores it; Data_Get parses
 * the stored string back, and Data_Clear removes it.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

public class LocalStorageDataManager : MonoBehaviour
{
    public LocalStorageHandler localStorageHandler;
    protected XmlSerializer serializer;
    /// <summary>
    /// Extra types passed to XmlSerializer so values whose runtime type is not declared in
    /// LocalStorageData can be written and read; saving and loading must use the same list.
    /// </summary>
    public Type[] localStorageDataTypes;

    #region Save-Delete
    public void Data_Save()
    {
        if (serializer == null)
        {
            serializer = new XmlSerializer(typeof(LocalStorageData), localStorageDataTypes);
        }

        LocalStorageData localStorageData = Data_Load();
        if (localStorageData != null)
        {
            using (var sww = new StringWriter())
            {
                serializer.Serialize(sww, localStorageData);
                PlayerPrefs.SetString(StaticData.LOCAL_STORAGE_MAIN_PREF_FILE_NAME, sww.ToString());
            }
        }
    }

    private LocalStorageData Data_Load()
    {
        // The achievement dictionary's values are turned into a list because XmlSerializer does
        // not serialize dictionaries.
        LocalStorageData localStorageData = new LocalStorageData()
        {
            userData = UserHandler.get.userTypeData,
            tutorialData = TutorialHandler.get.tutorialsData,
            achievementData = AchievementHandler.get._achievementsData.Values.ToList<AchievementData>(),
            settingsData = SettingsHandler.get.settingsData,
            achievementsActionData = AchievementHandler.get.achievementsActionData
        };

        return localStorageData;
    }

    public LocalStorageData Data_Get()
    {
        LocalStorageData localStorageData;
        XmlSerializer serializer = new XmlSerializer(typeof(LocalStorageData), localStorageDataTypes);
        string localStorageDataStr = PlayerPrefs.GetString(StaticData.LOCAL_STORAGE_MAIN_PREF_FILE_NAME, string.Empty);
        // A missing or empty stored string means nothing was saved, so null is returned instead of
        // parsing.
        if (localStorageDataStr.Length < 1)
            return null;

        using (StringReader reader = new StringReader(localStorageDataStr))
        {
            localStorageData = (LocalStorageData) serializer.Deserialize(reader);
        }
        return localStorageData;
    }

    public void Data_Clear()
    {
        PlayerPrefs.DeleteKey(StaticData.LOCAL_STORAGE_MAIN_PREF_FILE_NAME);
    }

    public void Data_Saved_Debug()
    {
        Log.get.Set(PlayerPrefs.GetString(StaticData.LOCAL_STORAGE_MAIN_PREF_FILE_NAME, "Save data empty!"));
    }

    public bool Data_GetExist()
    {
        if (PlayerPrefs.GetString(StaticData.LOCAL_STORAGE_MAIN_PREF_FILE_NAME, string.Empty).Length > 0)
            return true;
        else return false;
    }
    #endregion

}
