/*
 * Pairs a message object with a callback and a UID.
 */
using System;

public class BGClientCallback
{
    public object msgObject;
    public Action<object> msgCallback;
    public string UID;
}
