/*
 * Handles touches on one silo entry. A press scales the entry up and fills the shared info panel
 * with the item's name, description and time text; a release scales it back and hides the panel.
 * On release or during a drag, the current touch position is compared with the press position to
 * tell a tap from a drag. Every drag delta goes to the UISilo singleton, so the list can be moved
 * from any entry.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class UISiloItem : MonoBehaviour {
	public InventoryData inventory_data;
	public int sortId;

	public GameObject item_object;

	public Vector3 size;
	public Vector3 size_source;
	public Vector3 size_target;

	public Vector3 touch_pos_start;
	public Vector3 touch_pos_end;

	public bool drag_started;
	public static GameObject animatedObject;

	public void OnPress ( bool pressed ) {
		if ( pressed ) {
			touch_pos_start = CameraHandler.get.currentTouch.pos;
			Pressed();
		} else {
			touch_pos_end = CameraHandler.get.currentTouch.pos;
			if ( is_dragged ) {
				Dragged();
			} else {
				Unpressed();
			}
		}
	}

	void Pressed() {
		UI_Button_Pressed_Animation();

		string name = inventory_data.Name;
		string description = inventory_data.Description;
		string time = TimeActionHandler.get.TimeToString(inventory_data.TimeAction.DurationInSeconds);
		// The type-dependent label is placed in front of the formatted duration.
		time = TimeActionHandler.get.GetTimeText(inventory_data.Type, inventory_data.ForType) + time;
		UIInfoPanel.get.DoVisible_ByType(name, description, time, (item_object != null) ? item_object : this.gameObject);
	}

	void Unpressed() {
		UI_Select();
		UIInfoPanel.get.UI_DoHide();
		UI_Button_Unpressed_Animation();
	}

	void Dragged() {
		UIInfoPanel.get.UI_DoHide();
		UI_Button_Unpressed_Animation();
	}

	void UI_Select() {

	}

	void UI_Button_Pressed_Animation() {
		animatedObject = this.gameObject;
		HOTween.To(transform, 0.25f, new TweenParms().Prop("localScale", size_target));
	}

	void UI_Button_Unpressed_Animation() {
		HOTween.To(transform, 0.25f, new TweenParms().Prop("localScale", size_source));
	}

	public bool is_dragged {
		get {
			bool is_dragged = false;
			// A move of more than 5 units on either axis counts as a drag. For example, going from
			// (100,100) to (104,106) is a drag because y changed by 6.
			if ((touch_pos_end.x > touch_pos_start.x + 5) || (touch_pos_end.x < touch_pos_start.x - 5) || (touch_pos_end.y > touch_pos_start.y + 5) || (touch_pos_end.y < touch_pos_start.y - 5)) {
				 is_dragged = true;
			}
			return is_dragged;
		}
	}

	public void OnDragStart () {
		drag_started = false;
		UISilo.get.UI_Move_Start();
	}

	public void OnDrag ( Vector2 delta ) {
		// drag_started makes Dragged run only once per drag, on the first delta that passes the
		// threshold; later deltas just move the silo.
		if (!drag_started) {
			touch_pos_end = CameraHandler.get.currentTouch.pos;
			if (is_dragged) {
				drag_started = true;
				Dragged();
			}
		}
		UISilo.get.UI_Move(delta);
	}

	public void OnDragEnd () {
		UISilo.get.UI_Move_End();
	}
}
