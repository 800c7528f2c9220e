/*
 * Keeps the registry of IUIProvider windows behind a singleton and forwards open, hide and update
 * calls to them. Initialization runs UIInit.Do_Load, which creates the three lists.
 * visibled_ui_providers records windows as they report being shown and hidden. held_providers
 * queues windows asked to show while another is visible, and each hide shows the next queued one.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIHanlder : MonoBehaviour {

	public UIInit uiInit;
	public List<IUIProvider> _providers;
	public bool uiHide;

	public List<IUIProvider> held_providers;
	public List<IUIProvider> visibled_ui_providers;

	public Color32 uiDarkBackgroundColor;

	public static UIHanlder get {
		get {
			return Singleton<UIHanlder>.Instance;
		}
	}
	
	public void Initialization() {
		uiInit.Do_Load();
	}
	
	public void UI_Add(IUIProvider uiProvider) {
		_providers.Add(uiProvider);
	}

	public void UI_Remove(IUIProvider uiProvider) {
		_providers.Remove(uiProvider);
	}

	public void UI_Open(IUIProvider uiProvider) {
		if (_providers.Contains(uiProvider)) {
			uiProvider.UI_DoVisible();
		}
	}

	public void UI_Close(IUIProvider uiProvider) {
		if (_providers.Contains(uiProvider)) {
			uiProvider.UI_DoHide();
		}
	}

	public void CloseAll() {
		for (int i = 0; i < _providers.Count; i++) {
			_providers[i].UI_DoHide();
		}
	}

	public void UI_Close_BesidesThis(IUIProvider uiProvider) {
		for (int i = 0; i < _providers.Count; i++) {
			if (uiProvider != _providers[i]) {
				_providers[i].UI_DoHide();
			}
		}
	}

	/// <summary>
	/// Closes all providers whose name is not in the given list.
	/// </summary>
	/// <param name="uiProvidersName">Ui providers name.</param>
	public void UI_Close_BesidesThis_ByName(List<string> uiProvidersName) {
		for (int i = 0; i < _providers.Count; i++) {
			if (!uiProvidersName.Contains(_providers[i].name)) {
				_providers[i].UI_DoHide();
			}
		}
	}

	public void UI_DoUpdate(IUIProvider uiProvider) {
		for (int i = 0; i < _providers.Count; i++) {
			if (uiProvider == _providers[i]) {
				_providers[i].UI_DoUpdate();
			}
		}
	}

	public void UI_DoUpdate() {
		for (int i = 0; i < _providers.Count; i++) {
			_providers[i].UI_DoUpdate();
		}
	}

	public void UI_HideAll() {
		// Each call flips uiHide, so calls alternate between hiding and showing the UI root
		// object.
		uiHide = !uiHide;
		if (!uiHide) {
			GameObjectHandler.get.UIRootObject.SetActive (true);
		} else {
			GameObjectHandler.get.UIRootObject.SetActive (false);
		}
	}

	public void UI_Delay_DoVisible(IUIProvider uiProvider) {
		if (visibled_ui_providers.Count > 0) {
			// While something is visible, the request is queued unless the provider is already
			// last in the visible list or already held; an empty visible list shows it at once.
			if (visibled_ui_providers[visibled_ui_providers.Count - 1] != uiProvider && !held_providers.Contains(uiProvider)) {
				held_providers.Add(uiProvider);
			}
		} else {
			uiProvider.UI_DoVisible();
		}

	}

	//UI Remove from held during its appearing
	public void UI_Delay_Remove(IUIProvider uiProvider) {
		held_providers.Remove(uiProvider);
	}

	public void UI_Delay_DoVisible() {
		if (held_providers == null) {
			return;
		}
		if (held_providers.Count > 0) {
			IUIProvider ui_provider = held_providers[0];
			ui_provider.UI_DoVisible();
			UI_Delay_Remove(ui_provider);
		}
	}

	//UI_DoVisible In the list
	public void UI_DoVisibled(IUIProvider uiProvider) {
		if (visibled_ui_providers == null) {
			return;
		}
		visibled_ui_providers.Add(uiProvider);
	}

	//UI_DoVisible Out list
	public void UI_Hided(IUIProvider uiProvider) {
		if (visibled_ui_providers == null) {
			return;
		}
		visibled_ui_providers.Remove(uiProvider);
		// After the removal, the first held provider, if any, is shown and taken off the queue.
		UI_Delay_DoVisible();
	}
}
