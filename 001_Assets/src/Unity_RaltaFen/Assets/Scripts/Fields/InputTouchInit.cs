/*
 * Only tracks an inited flag: Do_Load sets it once, and Do_Clear changes nothing.
 */
using UnityEngine;

public class InputTouchInit : MonoBehaviour {
	bool inited;
	public void Do_Load () {
		if(!inited){
			inited = true;
		}
	}
	
	public void Do_Clear () {
		if(inited){
		}
	}
}
