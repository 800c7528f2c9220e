/*
 * Turns loaded command rows into BGClientData and looks commands up by name in the handler's
 * commandsData.
 */
using UnityEngine;

public class BGClientDataManager : MonoBehaviour
{
    public BGClientHandler bgClientHandler;

    /// <summary>
    /// Copies each field one to one; typeData must not be null.
    /// </summary>
    public BGClientData TypeDataToData(BGClientTypeData typeData)
    {
        return new BGClientData()
        {
            ID = typeData.ID,
            CryptCyfer = typeData.CryptCyfer,
            CommandInt = typeData.CommandInt,
            CommandStr = typeData.CommandStr
        };
    }

    public int GetCommandInt(string commandName)
    {
        BGClientData commandData = GetData(commandName);
        return (commandData == null) ? 0 : commandData.CommandInt;
    }

    public string GetCommandStr(string commandName)
    {
        BGClientData commandData = GetData(commandName);
        return (commandData == null) ? string.Empty : commandData.CommandStr;
    }

    /// <summary>
    /// An unknown name is logged and gives null, so GetCommandInt then returns 0 and GetCommandStr
    /// returns an empty string.
    /// </summary>
    public BGClientData GetData(string commandName)
    {
        if (bgClientHandler.commandsData.ContainsKey(commandName))
            return bgClientHandler.commandsData[commandName];
        Log.get.Set("BGClient: unknown command " + commandName);
        return null;
    }
}
