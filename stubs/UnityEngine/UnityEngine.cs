// Stand-in for the Unity engine, not Unity itself: a plain host that lets the scripts run here.
// Only what the scripts call, plus the host's part: scene, frame loop, coroutines, triggers, input.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static System.Math;

namespace UnityEngine {

public record struct Vector3(float x, float y, float z) {
	public static Vector3 up => new(0, 1, 0);
	public static Vector3 operator -(Vector3 a) => a * -1;
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
	public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
}
public struct Quaternion { public static Quaternion identity; }
public record struct Rect(float x, float y, float w, float h);
public record struct Color(float r, float g, float b, float a) {
	public static Color white => new(1, 1, 1, 1);
	public static Color black => new(0, 0, 0, 1);
}
public record struct Bounds(Vector3 center, Vector3 size) {
	public Vector3 extents => size * 0.5f;
	// true when p lies inside the box grown by e
	public bool In(Vector3 p, Vector3 e = default) => Abs(p.x - center.x) < extents.x + e.x && Abs(p.y - center.y) < extents.y + e.y && Abs(p.z - center.z) < extents.z + e.z;
}

public class Object {
	public string name;
	public static Object Instantiate(Object o, Vector3 p, Quaternion q) {
		GameObject g = ((Component)o).gameObject.Clone(null);
		g.transform.position = p;
		return g.transform;
	}
	/// <summary>
	/// Removes the object and its children at once, where Unity waits until the end of the frame.
	/// </summary>
	public static void Destroy(Object o) {
		GameObject g = (GameObject)o;
		g.children.ForEach(Destroy);
		Host.objs.Remove(g);
	}
}
public class GameObject : Object {
	public bool active = true;
	public List<Component> comps = new();
	public GameObject(string n, Transform parent = null) {
		name = n;
		AddComponent<Transform>().parent = parent;
		Host.objs.Add(this);
	}
	public T AddComponent<T>() where T : Component, new() {
		T c = new T { gameObject = this, name = name };
		comps.Add(c);
		return c;
	}
	public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
	public Transform transform => GetComponent<Transform>();
	public Renderer renderer => GetComponent<Renderer>();
	internal List<GameObject> children => Host.objs.Where(g => g.transform.parent == transform).ToList();
	internal GameObject Clone(Transform parent) {
		GameObject g = new(name) { active = active };
		g.comps = comps.Select(c => c.Copy(g)).ToList();
		g.transform.parent = parent;
		children.ForEach(c => c.Clone(g.transform));
		return g;
	}
}
public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public Renderer renderer => gameObject.renderer;
	public Collider collider => gameObject.GetComponent<Collider>();
	public Animation animation => gameObject.GetComponent<Animation>();
	public AudioSource audio => gameObject.GetComponent<AudioSource>();
	public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
	public bool active { get => gameObject.active; set => gameObject.active = value; }
	internal Component Copy(GameObject g) {
		Component c = (Component)MemberwiseClone();
		c.gameObject = g;
		return c;
	}
}
public class Transform : Component {
	public Vector3 localPosition, eulerAngles;
	public Transform parent;
	public Vector3 position {
		get => parent == null ? localPosition : parent.position + localPosition;
		// Adds only the parent's position, unlike Unity, which also applies the parent's rotation
		// and scale.
		set => localPosition = parent == null ? value : value - parent.position;
	}
}
public class MonoBehaviour : Component {
	public static void print(object m) => System.Console.WriteLine(m);
}
// a box of the size the scene sets, centred on the object
public class Box : Component {
	public Vector3 size;
	public Bounds bounds => new(transform.position, size);
}
public class Renderer : Box {}
public class Collider : Box {}
public class Rigidbody : Component { public Vector3 velocity; }
public class AnimationState { public float speed = 1; }
public class Animation : Component {
	public string clip;
	Dictionary<string, AnimationState> st = new();
	public AnimationState this[string n] => st.TryGetValue(n, out AnimationState s) ? s : st[n] = new();
	public void Play(string n) => clip = n;
}
public class AudioClip : Object {}
public class Texture2D : Object {}
public class AudioSource : Component {
	public List<AudioClip> played = new();
	public void PlayOneShot(AudioClip c, float v) => played.Add(c);
}
public record WaitForSeconds(float t);

public static class Mathf {
	public static int RoundToInt(float f) => (int)Round(f);
	public static float Round(float f) => (float)System.Math.Round(f);
}
public static class Random {
	public static System.Random rnd = new();
	public static int Range(int a, int b) => rnd.Next(a, b);
}
public static class Time {
	public static float timeScale = 1;
	/// <summary>
	/// A fixed 0.02 s per frame scaled by timeScale, where Unity's deltaTime in Update is the
	/// measured frame time.
	/// </summary>
	public static float deltaTime => 0.02f * timeScale;
}
public static class Screen { public static int width = 1920, height = 1080; }
public enum TouchPhase { Began, Ended, Canceled }
public struct Touch { public TouchPhase phase; }
public static class Input {
	public static Touch[] touches = new Touch[0];
	public static bool mouse;
	public static Vector3 mousePosition;
	/// <summary>
	/// Ignores the button number, unlike Unity, which tracks each button apart.
	/// </summary>
	public static bool GetMouseButton(int b) => mouse;
}
public static class Physics {
	public static Vector3 gravity;
	// true when a point of the ray, in steps of dist / 1000, lies in a box that does not hold its start
	public static bool Raycast(Vector3 o, Vector3 d, float dist) => Host.all<Collider>().Select(c => c.bounds)
		.Any(b => !b.In(o) && Enumerable.Range(0, 1001).Any(i => b.In(o + d * (dist * i / 1000))));
}
public static class PlayerPrefs {
	/// <summary>
	/// Kept in memory only and cleared by Host.Reset, where Unity stores these values between runs.
	/// </summary>
	public static Dictionary<string, int> ints = new();
	public static int GetInt(string k) => ints.GetValueOrDefault(k);
	public static void SetInt(string k, int v) => ints[k] = v;
}
public static class Application {
	public static string url;
	public static void OpenURL(string u) => url = u;
}
public class GUIStyleState { public Texture2D background; }
public class GUIStyle {
	public int fontSize;
	public GUIStyleState normal = new();
	public GUIStyle(GUIStyle o = null) { fontSize = o?.fontSize ?? 0; }
}
public enum EventType { Layout, Repaint }
public class Event { public static Event current = new(); public EventType type; }
public class GUISkin { public GUIStyle button = new(); }
public static class GUI {
	public static GUISkin skin = new();
	public static Color color;
	// what was drawn this frame, as text
	public static List<string> drawn = new();
	/// <summary>
	/// Returns true on every OnGUI pass, Layout and Repaint alike, while the mouse is held over the
	/// rect; Unity's returns true once, when a click is released over it.
	/// </summary>
	public static bool Button(Rect r, string t, GUIStyle s) {
		drawn.Add(t);
		float x = Input.mousePosition.x - r.x, y = Screen.height - Input.mousePosition.y - r.y;
		return Input.mouse && x >= 0 && x <= r.w && y >= 0 && y <= r.h;
	}
	public static void Label(Rect r, string t, GUIStyle s) => drawn.Add(t);
	public static void Label(Rect r, Texture2D t) { if (t != null) drawn.Add(t.name); }
}

// the host's part: the scene, the frame loop, coroutines and triggers
public static class Host {
	public static List<GameObject> objs = new();
	public static float time;
	static Dictionary<IEnumerator, float> cos = new();
	static HashSet<(Collider, Collider)> hits = new();

	public static void Reset() {
		objs.Clear(); cos.Clear(); hits.Clear(); PlayerPrefs.ints.Clear();
		time = 0; Time.timeScale = 1; Physics.gravity = new(0, -9.81f, 0);
		Input.mouse = false; Input.touches = new Touch[0]; Application.url = null;
	}
	// the components T on the active objects gs, or on all
	internal static List<T> all<T>(params GameObject[] gs) => (gs.Length > 0 ? gs : objs.ToArray()).Where(g => g.active).SelectMany(g => g.comps.OfType<T>()).ToList();
	// message n to the scripts; one that returns IEnumerator runs on as a coroutine
	static void Send(string n, List<MonoBehaviour> ms, params object[] a) {
		foreach (MonoBehaviour m in ms) if (m.GetType().GetMethod(n)?.Invoke(m, a) is IEnumerator e) Step(e);
	}
	static void Step(IEnumerator e) {
		if (e.MoveNext()) cos[e] = time + ((e.Current as WaitForSeconds)?.t ?? 0);
		else cos.Remove(e);
	}
	public static void Start() { Send("Start", all<MonoBehaviour>()); }
	public static void Frame() {
		if (Time.timeScale > 0) {
			time += Time.deltaTime;
			Send("FixedUpdate", all<MonoBehaviour>());
			List<Collider> cs = all<Collider>();
			HashSet<(Collider, Collider)> now = new();
			// Any two overlapping active colliders trigger here; Unity sends OnTriggerEnter only
			// when one collider is a trigger and a Rigidbody is involved.
			foreach (Collider a in cs)
				foreach (Collider b in cs)
					if (a != b && a.bounds.In(b.bounds.center, b.bounds.extents) && now.Add((a, b)) && !hits.Contains((a, b)))
						Send("OnTriggerEnter", all<MonoBehaviour>(a.gameObject), b);
			hits = now;
		}
		Send("Update", all<MonoBehaviour>());
		// OnGUI runs once per event: layout, then repaint
		foreach (EventType t in new[] { EventType.Layout, EventType.Repaint }) {
			Event.current.type = t;
			GUI.drawn.Clear();
			Send("OnGUI", all<MonoBehaviour>());
		}
		foreach (IEnumerator e in cos.Where(c => time >= c.Value - 1e-4f).Select(c => c.Key).ToList()) Step(e);
	}
}
}
