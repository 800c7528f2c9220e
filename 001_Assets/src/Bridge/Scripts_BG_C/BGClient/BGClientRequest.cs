/*
 * Entry type of BGClientHandler.request_register: a request uid plus its time.
 */
using UnityEngine;
using System;

using Facebook.MiniJSON;

public class BGClientRequest
{
    public string request_uid;
    public DateTime request_time;
}
