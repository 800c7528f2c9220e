/*
 * The timer of an inventory data row: duration, start, end, and state as text.
 */
using System;

[Serializable]
public class TimeActionTypeData
{
	public int DurationInSeconds;
	public DateTime StartTime;
	public DateTime EndTime;
	public string State;
}
