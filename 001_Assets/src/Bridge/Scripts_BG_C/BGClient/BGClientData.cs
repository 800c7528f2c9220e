/// <summary>
/// A client command's ID, CryptCyfer value, and integer and string command values.
/// </summary>
public class BGClientData
{
    public string ID;
    public int CryptCyfer;
    public int CommandInt;
    public string CommandStr;
}
