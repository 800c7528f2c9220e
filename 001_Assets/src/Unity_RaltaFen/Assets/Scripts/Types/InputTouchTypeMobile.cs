/*
 * An IInputTouchProvider whose Process is empty. Its touch_data property returns the private
 * current_touch_data field.
 */
using UnityEngine;

public class InputTouchTypeMobile : IInputTouchProvider
{
	private InputTouchData current_touch_data;

	public InputTouchTypeMobile()
	{
	}

	public InputTouchData touch_data {
		get {
			return current_touch_data;
		}
	}

	public void Process()
	{
		
	}
}
