using UnityEngine;

// The UI is laid out for the development screen (2048 x 1536) and scaled by its height: these give
// the screen in UI units, and scale a UI value by the screen's DPI against the default one.
public static class ResolutionManager {
	public static int HeightForUI {
		get { return StaticData.SCREEN_SIZE_HEIGHT_DEVELOPMENT; }
	}

	public static int WidthForUI {
		get { return Mathf.RoundToInt(WidthForBoxCollider); }
	}

	public static float HeightForBoxCollider {
		get { return StaticData.SCREEN_SIZE_HEIGHT_DEVELOPMENT; }
	}

	public static float WidthForBoxCollider {
		get { return Screen.height > 0 ? HeightForBoxCollider * Screen.width / Screen.height : StaticData.SCREEN_SIZE_WIDTH_DEVELOPMENT; }
	}

	public static float DPIByValueFloat(float value) {
		return Screen.dpi > 0 ? value * Screen.dpi / StaticData.DPI_DEFAULT : value;
	}

	// pixels of the given percent of the screen width
	public static float WidthPercent(float percent) {
		return Screen.width * percent / 100f;
	}
}
