// Stand-in for Unity's Camera: screen/viewport/world conversions for orthographic (and perspective) cameras looking
// along their transform's forward; Camera.main = the first live enabled camera tagged "MainCamera".
namespace UnityEngine {
public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
public class Camera : Behaviour {
	float? aspectSet;
	public bool orthographic = true;
	public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
	public int cullingMask = -1;
	public Rect rect = new Rect(0, 0, 1, 1);
	public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
	public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
	public static Camera main { get { foreach (var o in FindObjectsOfType(typeof(Camera))) if (o is Camera c && c.enabled && c.CompareTag("MainCamera")) return c; return null; } }
	public static Camera current => main;
	public static Camera[] allCameras { get { var a = (Camera[])FindObjectsOfType(typeof(Camera)); return System.Array.FindAll(a, c => c.enabled); } }
	public static int allCamerasCount => allCameras.Length;
	public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
	public int pixelWidth => (int)pixelRect.width;
	public int pixelHeight => (int)pixelRect.height;
	public float aspect { get => aspectSet ?? (pixelHeight > 0 ? pixelRect.width / pixelRect.height : 1); set => aspectSet = value; }
	public void ResetAspect() => aspectSet = null;
	// half extents of the view at a distance along forward
	Vector2 Half(float z) { float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); return new Vector2(h * aspect, h); }
	public Vector3 ScreenToViewportPoint(Vector3 p) { var r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
	public Vector3 ViewportToScreenPoint(Vector3 p) { var r = pixelRect; return new Vector3(p.x * r.width + r.x, p.y * r.height + r.y, p.z); }
	public Vector3 ViewportToWorldPoint(Vector3 p) {
		var h = Half(p.z);
		return transform.position + transform.rotation * new Vector3((p.x * 2 - 1) * h.x, (p.y * 2 - 1) * h.y, p.z);
	}
	public Vector3 WorldToViewportPoint(Vector3 w) {
		var l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
		var h = Half(l.z);
		return new Vector3(h.x == 0 ? 0.5f : l.x / h.x / 2 + 0.5f, h.y == 0 ? 0.5f : l.y / h.y / 2 + 0.5f, l.z);
	}
	public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));
	public Vector3 WorldToScreenPoint(Vector3 w) => ViewportToScreenPoint(WorldToViewportPoint(w));
	public Ray ViewportPointToRay(Vector3 p) {
		if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
		var o = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
		return new Ray(o, o - transform.position);
	}
	public Ray ScreenPointToRay(Vector3 p) => ViewportPointToRay(ScreenToViewportPoint(p));
}
}
