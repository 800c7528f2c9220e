// Stand-in for Unity's art, animation and audio objects (sprites, textures, materials, shaders, renderers, Animation,
// Animator, AudioSource/AudioClip, TextMesh), GUILayout, TouchScreenKeyboard, Unity Analytics, and the SocialPlatforms
// and UI namespaces: blank placeholders that keep what is set on them. Animation/AudioSource play for the clip's length.
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine {
public class Texture : Object { public int width, height; }
public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }
public class Sprite : Object {
	public Rect rect { get; private set; }
	public Vector2 pivot { get; private set; }
	public float pixelsPerUnit { get; private set; } = 100;
	public Texture2D texture { get; private set; }
	public Bounds bounds { get { var s = rect.size / pixelsPerUnit; return new Bounds(new Vector3(s.x * 0.5f - pivot.x / pixelsPerUnit, s.y * 0.5f - pivot.y / pixelsPerUnit, 0), new Vector3(s.x, s.y, 0.2f)); } }
	// pivot is given relative (0..1) as in Unity; kept in pixels
	public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) =>
		new Sprite { texture = texture ?? new Texture2D((int)rect.width, (int)rect.height), rect = rect, pivot = Vector2.Scale(pivot, rect.size), pixelsPerUnit = pixelsPerUnit };
}
public class Shader : Object {
	static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
	/// <summary>
	/// Any name gives a shader in this stub, and the same name gives the same object; Unity returns
	/// null when no shader of that name exists.
	/// </summary>
	public static Shader Find(string name) { lock (shaders) { if (!shaders.TryGetValue(name, out var s)) shaders[name] = s = new Shader { name = name }; return s; } }
}
public class Material : Object {
	readonly Dictionary<string, Object> textures = new Dictionary<string, Object>();
	readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
	public Shader shader;
	public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
	public Material(Material source) { shader = source.shader; name = source.name; textures = new Dictionary<string, Object>(source.textures); colors = new Dictionary<string, Color>(source.colors); }
	public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
	public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
	public void SetTexture(string propertyName, Texture texture) => textures[propertyName] = texture;
	public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out var t) ? (Texture)t : null;
	public void SetColor(string propertyName, Color c) => colors[propertyName] = c;
	public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : Color.white;
}
public class Renderer : Component {
	Material[] mats = new Material[0];
	public bool enabled { get; set; } = true;
	public int sortingOrder;
	public Material sharedMaterial { get => mats.Length > 0 ? mats[0] : null; set => mats = value == null ? new Material[0] : new[] { value }; }
	public Material[] sharedMaterials { get => (Material[])mats.Clone(); set => mats = (Material[])(value ?? new Material[0]).Clone(); }
	/// <summary>
	/// This gives the shared material itself, and makes a blank one only when there is none; Unity
	/// instead gives the renderer its own copy of the shared material.
	/// </summary>
	public Material material { get => sharedMaterial ?? (sharedMaterial = new Material((Shader)null)); set => sharedMaterial = value; }
	public Material[] materials { get => sharedMaterials; set => sharedMaterials = value; }
	public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
}
public class MeshRenderer : Renderer { }
public class SkinnedMeshRenderer : Renderer { }
public class SpriteRenderer : Renderer {
	public Sprite sprite;
	public Color color = Color.white;
	public override Bounds bounds { get {
		if (sprite == null) return base.bounds;
		var b = sprite.bounds; var s = transform.lossyScale;
		return new Bounds(transform.TransformPoint(b.center), Vector3.Scale(b.size, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z))));
	} }
}
public class TextMesh : Component {
	public string text = "";
	public Color color = Color.white;
}

public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers, BasedOnClipBounds, BasedOnUserBounds }
public enum QueueMode { CompleteOthers, PlayNow }
public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
public class AnimationClip : Object { public float length; public WrapMode wrapMode; }
public class AnimationState {
	public string name; public AnimationClip clip; public bool enabled; public float speed = 1, time; public WrapMode wrapMode;
	public float length => clip != null ? clip.length : 0;
	public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
}
// Plays one clip at a time (queued clips follow); isPlaying while the playing clip's length has not yet passed in game time.
public class Animation : Behaviour, IEnumerable {
	readonly List<AnimationState> states = new List<AnimationState>();
	readonly Queue<string> queued = new Queue<string>();
	AnimationState playing; float started;
	public AnimationClip clip;
	public bool playAutomatically = true;
	public WrapMode wrapMode;
	public AnimationCullingType cullingType;
	public AnimationState this[string name] => states.Find(s => s.name == name);
	public void AddClip(AnimationClip c, string newName) { RemoveClip(newName); states.Add(new AnimationState { name = newName, clip = c, wrapMode = c.wrapMode }); if (clip == null) clip = c; }
	public void RemoveClip(string clipName) => states.RemoveAll(s => s.name == clipName);
	public AnimationClip GetClip(string name) => this[name]?.clip;
	public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();
	void Advance() {
		while (playing != null && (playing.wrapMode & (WrapMode.Loop | WrapMode.PingPong | WrapMode.ClampForever)) == 0 && Time.time - started >= playing.length) {
			float end = started + playing.length; playing.enabled = false; playing = null;
			if (queued.Count > 0) { var n = this[queued.Dequeue()]; if (n != null) Begin(n, end); }
		}
	}
	void Begin(AnimationState s, float at) { playing = s; s.enabled = true; started = at - s.time; s.time = 0; }
	public bool isPlaying { get { Advance(); return playing != null; } }
	public bool IsPlaying(string name) { Advance(); return playing != null && playing.name == name; }
	public bool Play() => clip != null && Play(states.Find(s => s.clip == clip)?.name ?? clip.name);
	public bool Play(string animation) { var s = this[animation]; if (s == null) return false; queued.Clear(); if (playing != null) playing.enabled = false; Begin(s, Time.time); return true; }
	/// <summary>
	/// Switches at once, exactly like Play; Unity blends from the current clip over a fade time.
	/// </summary>
	public void CrossFade(string animation) => Play(animation);
	public AnimationState CrossFadeQueued(string animation) => PlayQueued(animation);
	public AnimationState PlayQueued(string animation, QueueMode mode = QueueMode.CompleteOthers) {
		var s = this[animation]; if (s == null) return null;
		if (mode == QueueMode.PlayNow || !isPlaying) Play(animation); else queued.Enqueue(animation);
		return s;
	}
	public void Stop() { if (playing != null) playing.enabled = false; playing = null; queued.Clear(); foreach (var s in states) s.time = 0; }
	public void Stop(string name) { if (playing != null && playing.name == name) Stop(); }
}
public class Animator : Behaviour {
	readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
	public void SetBool(string name, bool value) => bools[name] = value;
	public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
}
public class AudioClip : Object { public float length; }
public class AudioSource : Behaviour {
	float started = float.NegativeInfinity; bool stopped = true;
	public AudioClip clip;
	public bool mute, loop;
	public float volume = 1;
	public bool isPlaying => !stopped && clip != null && (loop || Time.time - started < clip.length);
	public void Play() { stopped = false; started = Time.time; }
	/// <summary>
	/// Plays nothing in this stub; Unity plays the clip once at the scaled volume.
	/// </summary>
	public void PlayOneShot(AudioClip c, float volumeScale = 1) { }
	public void Stop() => stopped = true;
}

public sealed class GUILayoutOption { }
/// <summary>
/// Draws nothing in this stub; Unity draws the text as a label in the current layout.
/// </summary>
public static class GUILayout { public static void Label(string text, params GUILayoutOption[] options) { } }
public class TouchScreenKeyboard { public string text = ""; public bool active; }
}
namespace UnityEngine.Cloud.Analytics {
public enum Gender { Male, Female, Unknown }
// Events are written to the log.
public static class UnityAnalytics {
	static void Log(string what) => Debug.Log("UnityAnalytics " + what);
	public static void StartSDK(string appId) => Log("StartSDK " + appId);
	public static void SetUserGender(Gender gender) => Log("SetUserGender " + gender);
	public static void SetUserBirthYear(int birthYear) => Log("SetUserBirthYear " + birthYear);
	public static void Transaction(string productId, decimal amount, string currency, string receipt, string signature) => Log("Transaction " + productId + " " + amount + " " + currency);
	public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
		var parts = new List<string>(); if (eventData != null) foreach (var kv in eventData) parts.Add(kv.Key + "=" + kv.Value);
		Log("CustomEvent " + customEventName + " {" + string.Join(", ", parts) + "}");
	}
}
}
namespace UnityEngine.SocialPlatforms { public interface ILocalUser { string id { get; } bool authenticated { get; } } }
namespace UnityEngine.UI { public class Graphic : Behaviour { public Color color = Color.white; } }
