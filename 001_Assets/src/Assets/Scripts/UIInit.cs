using UnityEngine;
using System.Collections.Generic;

public class UIInit : MonoBehaviour {
	private bool inited;

	public UIInit() {

	}

	/// <summary>
	/// Do_s the load.
	/// </summary>
	public void Do_Load() {
		if (!inited) {
			// These lists must exist before any window registers or is shown.
			UIHanlder.get._providers = new List<IUIProvider>();
			UIHanlder.get.held_providers = new List<IUIProvider>();
			UIHanlder.get.visibled_ui_providers = new List<IUIProvider>();

			UIStore.get.UI_DoInit();
			// Shown and hidden at once, so UIOrders runs its show-time setup during init and ends
			// up hidden.
			UIOrders.get.UI_DoVisible();
			UIOrders.get.UI_DoHide();
			inited = true;
		}
	}

	/// <summary>
	/// Do_s the save.
	/// </summary>
	public void Do_Save() {
	}

	/// <summary>
	/// Do_s the clear.
	/// </summary>
	public void Do_Clear() {
		if (inited) {
			inited = false;
		}
	}
}
