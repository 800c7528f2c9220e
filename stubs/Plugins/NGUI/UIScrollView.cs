// Stand-in for NGUI UIScrollView, UIDragScrollView, UICenterOnChild, SpringPanel: a scroll view is its panel;
// centring springs the panel so the child sits at the panel's centre, and the spring keeps the clip offset opposite the movement.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public UIPanel panel { get { return GetComponent<UIPanel>(); } }
}

public class UIDragScrollView : MonoBehaviour {}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);
	public OnCenterCallback onCenter;
	public SpringPanel.OnFinished onFinished;
	public float springStrength = 8f;
	public GameObject centeredObject { get; private set; }

	public void CenterOn(Transform target)
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		UIPanel panel = sv != null ? sv.panel : null;
		if (panel == null || target == null) return;
		Transform pt = panel.transform;
		Vector3 cp = pt.InverseTransformPoint(target.position), lp = pt.localPosition;
		centeredObject = target.gameObject;
		if (onCenter != null) onCenter(centeredObject);
		SpringPanel.Begin(panel.gameObject, lp - (cp - (Vector3)panel.clipOffset), springStrength).onFinished = onFinished;
	}
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();
	public Vector3 target;
	public float strength = 10f;
	public OnFinished onFinished;

	// Starts (or restarts) a spring moving the object's local position to the target.
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos; sp.strength = strength; sp.onFinished = null; sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Vector3 before = transform.localPosition;
		float f = 1f - (float)System.Math.Exp(-strength * RealTime.deltaTime);
		Vector3 after = Vector3.Lerp(before, target, f);
		bool done = (target - after).sqrMagnitude < 1e-4f;
		if (done) { after = target; enabled = false; }
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset -= (Vector2)(after - before);
		if (done && onFinished != null) onFinished();
	}
}
