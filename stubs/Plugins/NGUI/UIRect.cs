// Stand-in for NGUI UIRect: the base of widgets and panels; keeps an alpha and multiplies it down the hierarchy.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
	// The alpha seen on screen: own alpha times that of the nearest UIRect above.
	public float finalAlpha { get { UIRect p = transform.parent != null ? NGUITools.FindInParents<UIRect>(transform.parent.gameObject) : null; return alpha * (p != null ? p.finalAlpha : 1f); } }
	// Corners in world space: bottom-left, top-left, top-right, bottom-right.
	public abstract Vector3[] worldCorners { get; }
	public Vector3 worldCenter { get { Vector3[] c = worldCorners; return (c[0] + c[2]) * 0.5f; } }
}
