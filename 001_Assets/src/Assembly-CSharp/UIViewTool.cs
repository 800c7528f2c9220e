/*
 * Collects the NGUI widgets under the object once, optionally shifting their depth, then tints
 * them all together and remembers the last colour.
 */
using UnityEngine;

// The UI counterpart of ViewTool: depth and colour of every NGUI widget under the object.
public class UIViewTool : MonoBehaviour
{
	public bool inited = false;
	UIWidget[] mWidgets;
	public Color32 lastSettedCommonColor;

	public void Initialization(bool setDepth, int targetDepth)
	{
		if(inited == false)
		{
			mWidgets = GetComponentsInChildren<UIWidget>(true);
			if(setDepth)
			{
				for(int i = 0; i < mWidgets.Length; i++)
					mWidgets[i].depth += targetDepth;
			}
			// Until SetColor runs, the remembered colour is the first widget's colour, or opaque
			// white when there are no widgets.
			lastSettedCommonColor = mWidgets.Length > 0 ? (Color32)mWidgets[0].color : new Color32(255, 255, 255, 255);
			inited = true;
		}
	}

	public void SetColor(Color32 targetColor)
	{
		Initialization(false, 0);
		for(int i = 0; i < mWidgets.Length; i++)
			mWidgets[i].color = targetColor;
		lastSettedCommonColor = targetColor;
	}

	public Color32 SetColorValue
	{
		get {return lastSettedCommonColor;}
		set {SetColor(value);}
	}
}
