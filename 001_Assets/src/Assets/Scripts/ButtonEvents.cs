using UnityEngine;

/// <summary>
/// Button events.
/// </summary>
public class ButtonEvents : MonoBehaviour {
	/// <summary>
	/// Unity creates MonoBehaviour instances itself, so nothing is set up here.
	/// </summary>
	public ButtonEvents() {

	}
}
