/// <summary>
/// What every UI window offers: state flags plus init, show, hide and update.
/// </summary>
public interface IUIProvider {
	bool inited { get; set; }
	bool visible { get; set; }
	bool resizable { get; set; }
	string name { get; set; }
	void UI_DoInit();
	void UI_DoVisible();
	void UI_DoHide();
	void UI_DoUpdate();
}
