using System;

public class TimeAction
{
	public string Type;
	public string ID;
	public int DurationInSeconds;
	public DateTime StartTime;
	public DateTime EndTime;
	public bool SpeedUp;

	public TimeAction()
	{
	}

	public TimeAction(string type, int durationInSeconds, DateTime startTime, string id)
	{
		Type = type;
		DurationInSeconds = durationInSeconds;
		StartTime = startTime;
		EndTime = startTime.AddSeconds(durationInSeconds);
		ID = id;
	}

	// The end always follows from the start and the duration: callers set EndTime only where the data has it.
	public TimeSpan RemainingTime
	{
		get
		{
			TimeSpan remaining = StartTime.AddSeconds(DurationInSeconds) - DateTime.Now;
			return (SpeedUp || remaining < TimeSpan.Zero) ? TimeSpan.Zero : remaining;
		}
	}

	// 0..1
	public float PercentageComplete
	{
		get
		{
			if (SpeedUp || DurationInSeconds <= 0)
				return 1f;
			float done = (float)((DateTime.Now - StartTime).TotalSeconds / DurationInSeconds);
			return done < 0f ? 0f : (done > 1f ? 1f : done);
		}
	}
}
