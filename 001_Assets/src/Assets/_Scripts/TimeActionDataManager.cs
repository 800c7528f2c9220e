/*
 * Copies a timer's duration, start, end and state into a new TimeActionTypeData. A null source
 * yields a fresh empty one.
 */
using UnityEngine;

public class TimeActionDataManager : MonoBehaviour
{
	public TimeActionTypeData GetTypeDataClone(TimeActionTypeData timeActionTypeData)
	{
		TimeActionTypeData clone = new TimeActionTypeData();
		if (timeActionTypeData != null)
		{
			clone.DurationInSeconds = timeActionTypeData.DurationInSeconds;
			clone.StartTime = timeActionTypeData.StartTime;
			clone.EndTime = timeActionTypeData.EndTime;
			clone.State = timeActionTypeData.State;
		}
		return clone;
	}
}
