/*
 * Runs a button's press and release effects from the inspector-set Param list. OnPress sends a
 * press to OnClickTrue and a release to OnClickFalse. Each method walks every entry and, by its
 * ButtonEvents value, starts HOTween tweens, plays audio, toggles objects or sends a message to a
 * target. Entries keep state between calls: source caches the resting value on the first press,
 * and reverse holds toggle state. Dragging off the button runs the release early and sets
 * drag_started, which blocks call_method messages until the next press.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Inspector settings with the same shape as Param, apart from the target name string and the
/// Action field.
/// </summary>
[System.Serializable]
public class Params {
	public ButtonsItem.ButtonEvents buttonsEvent;
	public GameObject source_object;
	public GameObject target_object;

	public bool reverse;
	public Vector3 source;
	public Vector3 target;

	public string nameCallMethod;
	public int valueCallMethod;
	public string valueCallMethodString;

	public float value = 0.75f;	
	public float time = 0.075f;
}

/// <summary>
/// One configured effect. buttonsEvent picks the branch in OnClickTrue and OnClickFalse, and each
/// branch reads only the fields it needs.
/// </summary>
[System.Serializable]
public class Param {
	public ButtonsItem.ButtonEvents buttonsEvent;
	public GameObject source_object;
	public GameObject target_object;

	/// <summary>
	/// Toggle state. position flips it on every press to alternate between target and source,
	/// bubble sets it so its endless loop starts once per press-release cycle, and OnClickReverse
	/// clears it.
	/// </summary>
	public bool reverse;
	/// <summary>
	/// Resting value, where Vector3.zero means unset, so a press fills it from the object's current
	/// local scale or position before tweening.
	/// </summary>
	public Vector3 source;
	public Vector3 target;

	/// <summary>
	/// Name passed to GameObject.Find when target_object is null. A null here or in nameCallMethod
	/// returns from OnClickTrue or OnClickFalse at once, skipping later entries and the is_pressed
	/// update.
	/// </summary>
	public string gameObjectNameCallMethod;
	public string nameCallMethod;
	public int valueCallMethod;
	/// <summary>
	/// When non-empty this string is sent as the message argument, otherwise valueCallMethod is
	/// sent.
	/// </summary>
	public string valueCallMethodString;

	public Action actionl;

	public float value = 0.75f;	
	public float time = 0.075f;
}

public class ButtonsHandler : MonoBehaviour {

	[HideInInspector] public Vector3 touch_pos_start;

	[HideInInspector] public Vector3 touch_pos_end;
	
	[HideInInspector]
	public bool drag_started;

	[HideInInspector]
	public bool is_pressed;

	public Param[] param = new Param[0];

	public void OnPress(bool pressed) {
		touch_pos_start = CameraHandler.get.currentTouch.pos;
		if (pressed) {
			OnClickTrue();
		} else {
			OnClickFalse();
		}
	}
	
	public void OnDragStart() {
	}
	
	public void OnDrag(Vector2 delta) {
		// Fires only on the first drag event after the touch leaves the button or a second finger
		// lands, running the release effects once; drag_started then stays true until the next
		// press, so the real release skips call_method too.
		if (!drag_started && is_touch_out) {
			drag_started = true;
			OnClickFalse();
		}
	}

	public void OnDragEnd() {
		is_pressed = false;
	}

	/// <summary>
	/// True when the camera's hovered object is not this button or more than one touch is active.
	/// </summary>
	public bool is_touch_out {
		get {
			if (CameraHandler.get.hoveredObject != transform.gameObject ||
			    Input.touchCount > 1) {
				return true;
			} else {
				return false;
			}
		}
	}

	public void OnClickTrue() {
		if (drag_started) {
			drag_started = false;
		}

		// Entries run in array order, and the shared click sound at the end of the loop plays once
		// per entry, so three entries give three clicks.
		foreach (Param p in param) {
			if (p.buttonsEvent == ButtonsItem.ButtonEvents.scale) {
				if (p.source == Vector3.zero) {
					p.source = p.source_object.transform.localScale;
				}
				HOTween.Punch(p.source_object.transform, p.time, new TweenParms().Prop("localScale", p.target), 1, 1);
			} else if (p.buttonsEvent == ButtonsItem.ButtonEvents.position) {
				if (p.source == Vector3.zero) {
					p.source = p.source_object.transform.localPosition;
				}
				// The first press tweens to target and the next back to source, e.g. source
				// (0,10,0) and target (0,40,0) give y 40, 10, 40 on successive presses.
				if (!p.reverse) {
					HOTween.To(p.source_object.transform, p.time, new TweenParms().Prop("localPosition", p.target));
				} else {
					HOTween.To(p.source_object.transform, p.time, new TweenParms().Prop("localPosition", p.source));
				}
				p.reverse = !p.reverse;
			} else if (p.buttonsEvent == ButtonsItem.ButtonEvents.audio_press_down) {
				AudioHandler.get.AudioPlay(p.nameCallMethod, false, p.value, p.target_object);
			} else if (p.buttonsEvent == ButtonsItem.ButtonEvents.bubble) {		
				// Starts an endless yoyo toward target; later presses add nothing until
				// OnClickFalse clears reverse.
				if (!p.reverse) {
					HOTween.To(p.source_object.transform, p.time,
					       new TweenParms().Prop("localScale", p.target).Loops(-1, LoopType.Yoyo));
					p.reverse = true;
				}
			} else if (p.buttonsEvent == ButtonsItem.ButtonEvents.position_drag) {
				if (p.source == Vector3.zero) {
					p.source = p.source_object.transform.localPosition;
				}
				// Here target is an offset: source (5,0,0) with target (0,2,0) tweens to (5,2,0).
				HOTween.To(p.source_object.transform, p.time, new TweenParms().Prop("localPosition", p.source + p.target));
			} else if (p.buttonsEvent == ButtonsItem.ButtonEvents.scale_ping_pong) {
				if (p.source == Vector3.zero) {
					p.source = p.source_object.transform.localScale;
				}
				if (p.target == Vector3.zero) {
					// A zero target defaults to 0.75 scale in x and y.
					p.target = new Vector3(0.75f, 0.75f, 1f);
				}
				HOTween.To(p.source_object.transform, p.time, new TweenParms().Prop("localScale", p.target));
			} else if (p.buttonsEvent == ButtonsItem.ButtonEvents.active) {
				if (p.target_object != null) {
					p.target_object.SetActive(true);
				}
			} else if (p.buttonsEvent == ButtonsItem.ButtonEvents.call_method_down) {
				if (p.gameObjectNameCallMethod == null ||
				    p.nameCallMethod == null) {
					return;
				}
				// A set target_object is used ahead of the name lookup, and DontRequireReceiver
				// lets the message go unanswered without an error.
				if(!string.IsNullOrEmpty(p.valueCallMethodString)) {
					if (p.target_object == null) {
						if (GameObject.Find(p.gameObjectNameCallMethod) != null) {
							GameObject.Find(p.gameObjectNameCallMethod).SendMessage(p.nameCallMethod, p.valueCallMethodString,
							                                                        SendMessageOptions.DontRequireReceiver);
						}
					} else {
						p.target_object.SendMessage(p.nameCallMethod, p.valueCallMethodString,
						                            SendMessageOptions.DontRequireReceiver);
					}
				} else {
					if (p.target_object == null) {
						if (GameObject.Find(p.gameObjectNameCallMethod) != null) {
							GameObject.Find(p.gameObjectNameCallMethod).SendMessage(p.nameCallMethod, p.valueCallMethod,
							                                                        SendMessageOptions.DontRequireReceiver);
						}
					} else {
						p.target_object.SendMessage(p.nameCallMethod, p.valueCallMethod,
						                            SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			AudioHandler.get.AudioPlay("ui_menu_item_click", "1", AudioHandler.get.gameObject);
		}
		is_pressed = true;
	}

	public void OnClickFalse() {
		foreach (Param p in param) {
			if (p.buttonsEvent == ButtonsItem.ButtonEvents.scale) {
				HOTween.Punch(p.source_object.transform, p.time, new TweenParms().Prop("localScale", p.source), 1, 1);
			} else if (p.buttonsEvent == ButtonsItem.ButtonEvents.call_method) {
				// Skipped when the release came from dragging off the button.
				if (!drag_started) {   
					if (p.gameObjectNameCallMethod == null ||
					    p.nameCallMethod == null) {
						return;
					}
					if(!string.IsNullOrEmpty(p.valueCallMethodString)) {
						if (p.target_object == null) {
							if (GameObject.Find(p.gameObjectNameCallMethod) != null) {
								GameObject.Find(p.gameObjectNameCallMethod).SendMessage(p.nameCallMethod, p.valueCallMethodString,
							    	SendMessageOptions.DontRequireReceiver);
							}
						} else {					
							p.target_object.SendMessage(p.nameCallMethod, p.valueCallMethodString,
								SendMessageOptions.DontRequireReceiver);
						}
					} else {
						if (p.target_object == null) {
							if (GameObject.Find(p.gameObjectNameCallMethod) != null) {
								GameObject.Find(p.gameObjectNameCallMethod).SendMessage(p.nameCallMethod, p.valueCallMethod,
							    	SendMessageOptions.DontRequireReceiver);
							}
						} else {					
							p.target_object.SendMessage(p.nameCallMethod, p.valueCallMethod,
								SendMessageOptions.DontRequireReceiver);
						}
					}
					// The click sound is skipped for targets whose name starts with UINewspaper.
					if (p.target_object == null || !p.target_object.name.StartsWith("UINewspaper")) {
						AudioHandler.get.AudioPlay("ui_menu_item_click", this.gameObject);
					}
				}
			} else if (p.buttonsEvent == ButtonsItem.ButtonEvents.put_on_sale_method) {   
				if (p.gameObjectNameCallMethod == null ||
					p.nameCallMethod == null) {
					return;
				}
				if(!string.IsNullOrEmpty(p.valueCallMethodString)) {
					if (p.target_object == null) {
						if (GameObject.Find(p.gameObjectNameCallMethod) != null) {
							GameObject.Find(p.gameObjectNameCallMethod).SendMessage(p.nameCallMethod, p.valueCallMethodString,
							                                                        SendMessageOptions.DontRequireReceiver);
						}
					} else {					
						p.target_object.SendMessage(p.nameCallMethod, p.valueCallMethodString,
						                            SendMessageOptions.DontRequireReceiver);
					}
				} else {
					if (p.target_object == null) {
						if (GameObject.Find(p.gameObjectNameCallMethod) != null) {
							GameObject.Find(p.gameObjectNameCallMethod).SendMessage(p.nameCallMethod, p.valueCallMethod,
							                                                        SendMessageOptions.DontRequireReceiver);
						}
					} else {					
						p.target_object.SendMessage(p.nameCallMethod, p.valueCallMethod,
						                            SendMessageOptions.DontRequireReceiver);
					}
				}
				if (p.target_object == null || !p.target_object.name.StartsWith("UINewspaper")) {
					AudioHandler.get.AudioPlay("ui_menu_item_click", this.gameObject);
				}
			} else if (p.buttonsEvent == ButtonsItem.ButtonEvents.audio) {
				AudioHandler.get.AudioPlay(p.nameCallMethod, false, 1f, p.target_object);
			} else if (p.buttonsEvent == ButtonsItem.ButtonEvents.bubble) {
				p.reverse = false;
			} else if (p.buttonsEvent == ButtonsItem.ButtonEvents.position_drag) {
				p.source_object.transform.localPosition = p.source;
			} else if (p.buttonsEvent == ButtonsItem.ButtonEvents.boolean) {
				continue;
			} else if (p.buttonsEvent == ButtonsItem.ButtonEvents.scale_ping_pong) {
				HOTween.To(p.source_object.transform, p.time, new TweenParms().Prop("localScale", p.source).Ease(EaseType.EaseInOutElastic));
			} else if (p.buttonsEvent == ButtonsItem.ButtonEvents.active) {
				if (p.target_object!= null) {
					p.target_object.SetActive(false);
				}
			} else if (p.buttonsEvent == ButtonsItem.ButtonEvents.position) {
				// position acts only on press, so a release leaves its toggle as it is.
				continue;
			}
		}
		is_pressed = false;
	}

	/// <summary>
	/// Clears the toggle on position and scale entries, so the next press of a position entry
	/// tweens to target again.
	/// </summary>
	public void OnClickReverse() {
		foreach (Param p in param) {
			if (p.buttonsEvent == ButtonsItem.ButtonEvents.position) {
				if (p.reverse) {
					p.reverse = false;
				}
			} else if (p.buttonsEvent == ButtonsItem.ButtonEvents.scale) {
				if (p.reverse) {
					p.reverse = false;
				}
			}
			
		}
	}
}
