// Stand-in for OneSignal (push): this machine's push id is a GUID made once per process and handed to the id callback.
using System;
using UnityEngine;

public static class OneSignal
{
	public delegate void IdsAvailableCallback(string playerID, string pushToken);
	static readonly string playerId = Guid.NewGuid().ToString();

	public static void GetIdsAvailable(IdsAvailableCallback inIdsAvailableDelegate)
	{
		Debug.Log("[OneSignal] push id " + playerId);
		// Calls back at once and with no push token; OneSignal calls back once the device has
		// registered.
		inIdsAvailableDelegate(playerId, null);
	}
}
