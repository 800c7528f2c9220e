// Stand-in for NGUI UIInput: a text field whose value shows on the label under it; as in NGUI one field at a time is
// selected (takes the typed text): the one the camera's OnSelect(true) picked or the code set, until deselected.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	static UIInput selection;
	public bool isSelected { get { return selection == this; } set { if (value) selection = this; else if (selection == this) selection = null; } }
	void OnSelect(bool selected) { isSelected = selected; }
	string mValue = "";
	public string value
	{
		get { return mValue; }
		set { mValue = value ?? ""; UILabel l = GetComponentInChildren<UILabel>(); if (l != null) l.text = mValue; }
	}
	public void RemoveFocus() { isSelected = false; }
}
