// Stand-in for Unity's Camera: orthographic screen/viewport/world conversions for a camera looking along its
// transform's forward (position and rotation, not scale); Camera.main = the first live enabled camera tagged "MainCamera".
// Unlike Unity a new camera is orthographic; the view's half height is orthographicSize.
namespace UnityEngine {
public class Camera : Behaviour {
	float? aspectSet;
	public bool orthographic = true;
	public float orthographicSize = 5, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
	public int cullingMask = -1;
	public Rect rect = new Rect(0, 0, 1, 1);
	public static Camera main { get { foreach (var o in FindObjectsOfType(typeof(Camera))) if (o is Camera c && c.enabled && c.CompareTag("MainCamera")) return c; return null; } }
	public static Camera[] allCameras => System.Array.FindAll((Camera[])FindObjectsOfType(typeof(Camera)), c => c.enabled);
	public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
	public int pixelWidth => (int)pixelRect.width;
	public int pixelHeight => (int)pixelRect.height;
	public float aspect { get => aspectSet ?? (pixelHeight > 0 ? pixelRect.width / pixelRect.height : 1); set => aspectSet = value; }
	public Vector3 ScreenToViewportPoint(Vector3 p) { var r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
	public Vector3 ViewportToScreenPoint(Vector3 p) { var r = pixelRect; return new Vector3(p.x * r.width + r.x, p.y * r.height + r.y, p.z); }
	// viewport (0..1, 0..1, distance along forward) <-> world
	public Vector3 ViewportToWorldPoint(Vector3 p) {
		float h = orthographicSize, w = h * aspect;
		return transform.position + transform.rotation * new Vector3((p.x * 2 - 1) * w, (p.y * 2 - 1) * h, p.z);
	}
	public Vector3 WorldToViewportPoint(Vector3 world) {
		var l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
		float h = orthographicSize, w = h * aspect;
		return new Vector3(w == 0 ? 0.5f : l.x / w / 2 + 0.5f, h == 0 ? 0.5f : l.y / h / 2 + 0.5f, l.z);
	}
	public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));
	public Vector3 WorldToScreenPoint(Vector3 w) => ViewportToScreenPoint(WorldToViewportPoint(w));
	public Ray ScreenPointToRay(Vector3 p) { var v = ScreenToViewportPoint(p); return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), transform.rotation * Vector3.forward); }
}
}
