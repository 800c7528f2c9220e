// Stand-in for Unity's Transform: parent/children hierarchy, local TRS with world position/rotation/scale composed up the
// parents, Find/FindChild by name or "a/b" path, TransformPoint/InverseTransformPoint, Translate, Rotate.
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine {
public enum Space { World, Self }
public class Transform : Component, IEnumerable {
	Vector3 lp, ls = Vector3.one;
	Quaternion lr = Quaternion.identity;
	Transform par;
	readonly List<Transform> kids = new List<Transform>();
	internal Transform() { }

	public Vector3 localPosition { get => lp; set => lp = value; }
	public Quaternion localRotation { get => lr; set => lr = value; }
	public Vector3 localScale { get => ls; set => ls = value; }
	public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
	public Vector3 position { get => par == null ? lp : par.TransformPoint(lp); set => lp = par == null ? value : par.InverseTransformPoint(value); }
	public Quaternion rotation { get => par == null ? lr : par.rotation * lr; set => lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
	public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
	public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);

	// point: scale, rotate, move by the local TRS, then the same up the parents.
	public Vector3 TransformPoint(Vector3 p) { var v = lr * Vector3.Scale(p, ls) + lp; return par == null ? v : par.TransformPoint(v); }
	public Vector3 InverseTransformPoint(Vector3 p) {
		var v = Quaternion.Inverse(lr) * ((par == null ? p : par.InverseTransformPoint(p)) - lp);
		return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
	}
	public Vector3 TransformDirection(Vector3 d) => rotation * d;
	static float Div(float a, float b) => b == 0 ? 0 : a / b;

	public void Translate(Vector3 v) => Translate(v, Space.Self);
	public void Translate(Vector3 v, Space space) => position += space == Space.World ? v : TransformDirection(v);
	public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
	public void Translate(float x, float y, float z, Space space) => Translate(new Vector3(x, y, z), space);
	public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
	public void Rotate(Vector3 euler, Space space) { if (space == Space.Self) lr = lr * Quaternion.Euler(euler); else rotation = Quaternion.Euler(euler) * rotation; }
	public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
	public void Rotate(float x, float y, float z, Space space) => Rotate(new Vector3(x, y, z), space);

	public Transform parent { get => par; set => SetParent(value, true); }
	public void SetParent(Transform p) => SetParent(p, true);
	public void SetParent(Transform p, bool worldPositionStays) {
		if (ReferenceEquals(p, par)) return;
		if (p != null && p.IsChildOf(this)) { Debug.LogError("Cannot make '" + name + "' a child of itself or of its children."); return; }
		Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
		Scene.ChangeActivation(go, () => {
			par?.kids.Remove(this);
			par = p; p?.kids.Add(this);
			if (!worldPositionStays) return;
			position = wp; rotation = wr;
			if (p != null) { var s = p.lossyScale; ls = new Vector3(Div(ws.x, s.x), Div(ws.y, s.y), Div(ws.z, s.z)); } else ls = ws;
		});
	}
	internal void Attach(Transform p) { par = p; p.kids.Add(this); }
	internal void Unlink() { par?.kids.Remove(this); par = null; }
	internal Transform[] ChildrenSnapshot() => kids.ToArray();
	internal List<GameObject> Subtree() { var r = new List<GameObject>(); Collect(r); return r; }
	void Collect(List<GameObject> r) { r.Add(go); foreach (var k in kids.ToArray()) k.Collect(r); }

	public Transform root { get { var t = this; while (t.par != null) t = t.par; return t; } }
	public int childCount => kids.Count;
	/// <summary>
	/// An index out of range throws the list's ArgumentOutOfRangeException; Unity throws a
	/// UnityException instead.
	/// </summary>
	public Transform GetChild(int index) => kids[index];
	public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
	public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.par) if (ReferenceEquals(t, p)) return true; return false; }
	// Find: a direct child by name (inactive ones too); "a/b" walks down a path.
	public Transform Find(string n) {
		var t = this;
		foreach (var part in n.Split('/')) {
			if (part.Length == 0) continue;
			Transform next = null;
			foreach (var k in t.kids) if (k.name == part && !k.destroyed) { next = k; break; }
			if (next == null) return null;
			t = next;
		}
		return t;
	}
	public Transform FindChild(string n) => Find(n);
}
}
