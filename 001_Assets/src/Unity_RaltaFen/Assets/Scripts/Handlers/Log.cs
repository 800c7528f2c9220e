/*
 * A lazily created single instance that passes messages to Debug.Log.
 */
using UnityEngine;

public class Log
{
	private static Log instance;

	public static Log get
	{
		get
		{
			if (instance == null)
				instance = new Log();
			return instance;
		}
	}

	public void Set(string message)
	{
		Debug.Log(message);
	}
}
