/*
 * Turns left-mouse input into a per-frame movement delta for the main camera and into drag and
 * click event calls for pointer targets. Process passes the held state and cursor position to
 * ProcessTouch. ProcessTouch tracks the movement since the previous call, pushes that delta to
 * CameraViewHandler and then calls ProcessTouchSend. ProcessTouchSend keeps its progress in
 * current_touch_data, so a press and its later release are handled across separate calls.
 */
using UnityEngine;

public class InputTouchTypeStandalone : IInputTouchProvider
{
	private InputTouchData current_touch_data;
	public InputTouchData touch_data
	{
		get
		{
			return current_touch_data;
		}
	}

	/// <summary>
	/// On release this is compared squared against the accumulated total_delta: 4 gives 16, so a
	/// total drag of (3,3), with squared length 18, no longer counts as a small move.
	/// </summary>
	public float drag_threshold = 4f;

	public float click_threshold = 10f;

	public bool is_dragged = false;

	public bool pressed = false;

	public bool move_start = false;

	public bool pos_changed = false;

	public bool drag_is_canceled = false;


	public Vector2 move_touch_position = Vector2.zero;

	public Vector2 move_touch_position_last = Vector2.zero;

	public Vector2 move_touch_delta = Vector2.zero;

	public Vector2 move_delta = Vector2.zero;

	public void Process()
	{
		bool pressed = Input.GetMouseButton(0);
		bool unpressed = Input.GetMouseButtonUp(0);

		ProcessTouch(pressed, Input.mousePosition);
	}

	/// <summary>
	/// While the button is held, the first call only records the start position. Later calls set
	/// the delta to the current position minus the previous one, so (100,50) then (104,53) gives
	/// (4,3). Releasing clears the delta, so the camera gets zero on the first held frame and on
	/// released frames.
	/// </summary>
	public void ProcessTouch(bool _pressed, Vector3 _input_touch_position)
	{
		if(_pressed)
		{
			pressed = true;

			if(move_start == false)
			{
				move_start = true;
				move_touch_position = _input_touch_position;
				move_touch_delta = Vector2.zero;
			}
			else
			{
				move_touch_position_last = _input_touch_position;
				move_touch_delta = move_touch_position_last - move_touch_position;
				move_touch_position = _input_touch_position;
			}
		}
		else
		{
			pressed = false;
			move_start = false;
			move_touch_delta = Vector2.zero;
		}

		CameraViewHandler.@get.MainCamera_MoveTouchDelta(move_touch_delta);

		// A squared length above 0.001 means a move of more than about 0.03 units.
		pos_changed = move_touch_delta.sqrMagnitude > 0.001f;

		ProcessTouchSend(pressed, !pressed);
	}

	/// <summary>
	/// On release, a started drag gets OnDragOut and OnDragEnd. OnClick follows only when the press
	/// ends on the object where it began and the drag is not canceled. The drag must also have
	/// stayed under the threshold or ended over the dragged object.
	/// </summary>
	public void ProcessTouchSend(bool _pressed, bool _unpressed)
	{
		float drag_threshold_sqr = drag_threshold * drag_threshold;

		if (_pressed)
		{
			current_touch_data.total_delta += current_touch_data.delta;
			var magnitude = current_touch_data.total_delta.sqrMagnitude;

			bool first_drag = false;

			if (!current_touch_data.drag_started && current_touch_data.object_last != current_touch_data.object_current)
			{
				first_drag = true;
				current_touch_data.drag_started = true;
				current_touch_data.delta = current_touch_data.total_delta;
				Send(current_touch_data.object_dragged, "OnDragStart", null);
			}
			else if (!current_touch_data.drag_started)
			{
				first_drag = true;
				current_touch_data.drag_started = true;
				current_touch_data.delta = current_touch_data.total_delta;
			}

			if (current_touch_data.drag_started)
			{
				if (first_drag)
				{
					Send(current_touch_data.object_dragged, "OnDragStart", null);
				}
				else if (current_touch_data.object_last != current_touch_data.object_current)
				{
					Send(current_touch_data.object_last, "OnDragOut", current_touch_data.object_dragged);
				}

				Send(current_touch_data.object_dragged, "OnDrag", current_touch_data.position_current);
				current_touch_data.object_last = current_touch_data.object_current;
			}
		}

		if (_unpressed)
		{
			current_touch_data.press_started = false;
			if(current_touch_data.object_pressed != null)
			{
				if (current_touch_data.drag_started)
				{
					Send(current_touch_data.object_last, "OnDragOut", current_touch_data.object_dragged);
					Send(current_touch_data.object_dragged, "OnDragEnd", null);
				}
				if (current_touch_data.object_dragged == current_touch_data.object_current || current_touch_data.total_delta.sqrMagnitude < drag_threshold_sqr)
				{
					if (current_touch_data.object_pressed == current_touch_data.object_current && !drag_is_canceled)
					{
						float time = RealTime.time;
						Send(current_touch_data.object_pressed, "OnClick", null);
						// A second click within 0.35 seconds of the previous one also sends
						// OnDoubleClick.
						if (current_touch_data.click_time + 0.35f > time)
							Send(current_touch_data.object_pressed, "OnDoubleClick", null);
						current_touch_data.click_time = time;
					}
				}
			}

			// Clearing drag_started lets the next press begin a fresh drag.
			current_touch_data.drag_started = false;
			current_touch_data.object_pressed = null;
			current_touch_data.object_dragged = null;
		}
	}

	public void Send(GameObject _object, string _method_name, object _value)
	{
	}
}
