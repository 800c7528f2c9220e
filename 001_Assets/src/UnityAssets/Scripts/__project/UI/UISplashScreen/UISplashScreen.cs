/*
 * Shows and hides the splash screen for the UI handler. The inited and visible flags turn repeated
 * calls into no-ops, and each real change is reported to UIHanlder. Hiding also destroys the
 * splash object, so showing it again only reactivates the panel.
 */
using UnityEngine;

public class UISplashScreen : MonoBehaviour, IUIProvider {


	public GameObject panel;
	public bool uiResizableByScreenSize;
	public GameObject splashScreenObject;

	public static UISplashScreen get {
		get {
			return Singleton<UISplashScreen>.Instance;
		}
	}

	public bool inited { get; set; }

	public bool visible { get; set; }

	public bool resizable { get { return uiResizableByScreenSize; } set { uiResizableByScreenSize = value; } }

	public string name { get { return transform.name; } set { transform.name = value; } }

	public void UI_DoInit () {
		if (!inited) {
			inited = true;
		}
	}

	public void UI_DoVisible () {
		if (!visible) {
			panel.SetActive(true);
			visible = true;
			UIHanlder.get.UI_DoVisibled(this);
		}
	}

	public void UI_DoHide () {
		if (visible) {
			panel.SetActive(false);
			Destroy(splashScreenObject);
			visible = false;
			UIHanlder.get.UI_Hided(this);
		}

	}

	public void UI_DoUpdate () {

	}

	public void UI_DoResizeByScreenSize () {

	}
}
