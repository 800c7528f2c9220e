using UnityEngine;

public class ApplicationData : MonoBehaviour {
	/// <summary>
	/// Unity creates components itself, so this constructor must not hold setup.
	/// </summary>
	public ApplicationData() {

	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
