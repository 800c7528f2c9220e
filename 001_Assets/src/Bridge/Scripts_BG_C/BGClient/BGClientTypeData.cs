/*
 * XML-loaded command definition, converted to BGClientData and keyed by ID in BGClientInit.
 */
using UnityEngine;
using System;

[Serializable]
public class BGClientTypeData
{
    public string ID;
    public int CryptCyfer;
    public int CommandInt;
    public string CommandStr;
}
