/*
 * Converts between DateTime and milliseconds since the Unix epoch. LongToDateTime returns local
 * time, and NowTimeToLong returns the current instant measured in UTC.
 */
using UnityEngine;
using System;

public class TimeConverter : MonoBehaviour {

    public static System.DateTime LongToDateTime (long longTime) {
		 return new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(longTime).ToLocalTime();
	}
	
	public static long NowTimeToLong (){
		return (long) (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
	}
}
