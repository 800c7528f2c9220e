/*
 * InputTouchData holds one pointer's press, drag, position, delta and object state.
 * InputTouchDataManager is an empty component that InputTouchHandler exposes through its data
 * property.
 */
using UnityEngine;

public class InputTouchData {
	public bool pressed;
	public bool press_started;
	public bool drag_started;
	public Vector2 position_current;
	public Vector2 position_last;
	public Vector2 delta;
	public Vector2 total_delta;
	public GameObject object_last;
	public GameObject object_current;
	public GameObject object_pressed;
	public GameObject object_dragged;
	public Camera pressed_camera;
	public float click_time;
}

public class InputTouchDataManager : MonoBehaviour {

}
