/*
 * Singleton entry point for application-level state: Initialization forwards to
 * ApplicationInit.Do_Load, data returns the attached ApplicationDataManager, and the remaining
 * properties read screen size and device information from Unity afresh on each access.
 */
using UnityEngine;

public class ApplicationHandler: UnityEngine.MonoBehaviour {
	public ApplicationInit applicationInit;
	public ApplicationDataManager applicationDataManager;
	
	public static ApplicationHandler get {
		get {
			return Singleton<ApplicationHandler>.Instance;
		}
	}
	
	// Initialization
	public void Initialization() {
		applicationInit.Do_Load();
	}

    #region Data

        public ApplicationDataManager data {
		    get {
			    return applicationDataManager;
		    }
	    }

    #endregion 
	
	public int GetWidth {
		get {
			return Screen.width;
		}
	}
	
	public int GetHeight {
		get {
			return Screen.height;
		}
	}
	
	/// <summary>
	/// Converted to a string on every read; nothing is cached.
	/// </summary>
	public string GetDeviceModel {
		get {
			return SystemInfo.deviceModel.ToString();
		}
	}
	
	public string GetDeviceType {
		get {
			return SystemInfo.deviceType.ToString();
		}
	}
}
