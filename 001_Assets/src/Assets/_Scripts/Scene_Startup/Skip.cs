/*
 * Skips the current subtitle on press, ignoring presses within 0.5 s of the last accepted one.
 */
using UnityEngine;

public class Skip : MonoBehaviour {

	public BGSubtitle subtitleComponent;
	public GameObject subtitleObject;
	private float lastClickedTime;
	private float timeThreshold = 0.5f;

	// Use this for initialization
	void Start () {
		// Overwrites any subtitle component set in the Inspector with the one found on
		// subtitleObject.
		subtitleComponent = subtitleObject.GetComponent<BGSubtitle>();
	}

	void OnPress() {
		if (lastClickedTime + timeThreshold < Time.time) {
			subtitleComponent.Skip ();
			lastClickedTime = Time.time;
		}
	}
}
