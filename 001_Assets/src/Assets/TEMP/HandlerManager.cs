using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component has no runtime behavior.
/// </summary>
public class HandlerManager : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
