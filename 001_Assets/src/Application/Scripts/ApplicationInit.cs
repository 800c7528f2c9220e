/*
 * Tracks a single loaded flag: Do_Load sets it once, and Do_Clear resets it so a later Do_Load
 * runs again.
 */
using UnityEngine;


public class ApplicationInit: UnityEngine.MonoBehaviour {
	private bool inited = false;
	
		// Load
	public void Do_Load() {
		if (inited == false) {
			inited = true;
		}	
	}
		
	// Save
	public void Do_Save() {

	}
		
	// Clear
	public void Do_Clear() {
		if (inited == true) {
			inited = false;
		}
	}
	
}
