// Stand-in for NGUI UIInput: a text field whose value shows on the label under it; selection is only a flag here.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public bool isSelected;
	string mValue = "";
	public string value
	{
		get { return mValue; }
		set { mValue = value ?? ""; UILabel l = GetComponentInChildren<UILabel>(); if (l != null) l.text = mValue; }
	}
	public void RemoveFocus() { isSelected = false; }
}
