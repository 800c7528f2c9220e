/*
 * Plain serializable record of the remote and local server addresses and ports, all kept as
 * strings.
 */
using System;

[Serializable]
public class NetworkTypeData
{
    public virtual string ServerIP
    {
        get;
        set;
    }
    
    public virtual string ServerPort
    {
        get;
        set;
    }
    
    public virtual string LocalServerIP
    {
        get;
        set;
    }
    
    public virtual string LocalServerPort
    {
        get;
        set;
    }
}
