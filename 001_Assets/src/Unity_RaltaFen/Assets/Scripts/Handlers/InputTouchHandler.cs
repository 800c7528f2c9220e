/*
 * Acts as the input singleton: Initialization runs InputTouchInit's load, and mUpdate forwards
 * each call to the assigned provider's Process.
 */
using UnityEngine;

public class InputTouchHandler : MonoBehaviour {
	public InputTouchInit inputTouchInit;
	public InputTouchDataManager inputTouchDataManager;

	/// <summary>
	/// Unity does not serialize interface fields, so this must be set from code before mUpdate
	/// runs.
	/// </summary>
	public IInputTouchProvider touch_processor;

	public static InputTouchHandler get{
		get{
			return Singleton<InputTouchHandler>.Instance;
		}
	}

	public void Initialization () {
		inputTouchInit.Do_Load();
	}
	
	public InputTouchDataManager data {
		get {
			return inputTouchDataManager;
		}
	}

    public void mUpdate() {
        Procces();
    }

	public void Procces () {
		touch_processor.Process();
	}
}
