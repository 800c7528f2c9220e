/*
 * Forwards drag start, movement and end on this panel to the UISilo singleton, and exposes the
 * transform's world and local position as read-write properties.
 */
using UnityEngine;

public class UISiloPanel : MonoBehaviour {
	public Vector3 size;
	public bool locked;

	public void UI_DoInit () {

	}

	public void OnDragStart () {
		UISilo.get.UI_Move_Start();
	}

	public void OnDrag ( Vector2 delta ) {
		UISilo.get.UI_Move(delta);
	}

	public void OnDragEnd () {
		UISilo.get.UI_Move_End();
	}

	public Vector3 GetWorldPosition {
		get {
			return transform.position;
		} set {
			transform.position = value;
		}
	}

	public Vector3 GetLocalPosition {
		get {
			return transform.localPosition;
		} set {
			transform.localPosition = value;
		}
	}
}
