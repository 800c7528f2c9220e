// Stand-in for NGUI UIPanel, UIRoot, UIStretch: panels keep alpha, depth and clip offset; the root scales its
// transform so one unit is one virtual pixel under a camera of orthographic size 1; a stretch sizes its widget to the camera's view.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public int depth;
	public int sortingOrder;
	public Vector2 clipOffset;
	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public UIPanel parentPanel { get { return transform.parent != null ? NGUITools.FindInParents<UIPanel>(transform.parent.gameObject) : null; } }
	// Panels do not clip here, so every point is inside.
	public bool IsVisible(Vector3 worldPos) { return true; }
	// An unclipped panel covers its camera's view; its size is that view in the panel's units.
	public float width { get { return LocalSize().x; } }
	public float height { get { return LocalSize().y; } }
	Vector2 LocalSize() { Vector3[] c = worldCorners; Vector3 a = transform.InverseTransformPoint(c[0]), b = transform.InverseTransformPoint(c[2]); return new Vector2(Mathf.Abs(b.x - a.x), Mathf.Abs(b.y - a.y)); }
	public override Vector3[] worldCorners { get { return NGUITools.ViewCorners(NGUITools.FindCameraForLayer(gameObject.layer), transform.position.z); } }
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }
	public Scaling scalingStyle = Scaling.Flexible;
	public int manualHeight = 720, manualWidth = 1280;
	public static List<UIRoot> list { get { return FindObjectsOfType<UIRoot>().ToList(); } }
	int activeHeight { get { return scalingStyle == Scaling.Flexible ? Screen.height : manualHeight; } }

	void Update() { float s = 2f / activeHeight; transform.localScale = new Vector3(s, s, s); }

	public static void Broadcast(string funcName) { foreach (UIRoot r in list) r.gameObject.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver); }
}

public class UIStretch : MonoBehaviour
{
	public enum Style { None, Horizontal, Vertical, Both }
	public Style style = Style.None;

	void Update()
	{
		UIWidget w = GetComponent<UIWidget>();
		Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
		if (w == null || cam == null || style == Style.None) return;
		Vector3[] c = NGUITools.ViewCorners(cam, transform.position.z);
		Vector3 a = transform.InverseTransformPoint(c[0]), b = transform.InverseTransformPoint(c[2]);
		if (style != Style.Vertical) w.width = Mathf.RoundToInt(Mathf.Abs(b.x - a.x));
		if (style != Style.Horizontal) w.height = Mathf.RoundToInt(Mathf.Abs(b.y - a.y));
	}
}
