/// Stand-in for the Unity engine (namespace UnityEngine): only what the game's scripts, the example
/// and the tests call. Plain: no rendering, sound or physics. Host is the host's handle on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Registers scene builders by name, loads a scene and steps it one frame at a time: Awake, Start,
	/// FixedUpdate per whole fixed step of scaled time, Update, then due coroutines and Invoke calls.
	/// </summary>
	public static class Host {
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static string pending;
		static float fixedTime;

		public static void Register(string name, Action build) {
			builders[name] = build;
		}

		/// <summary>
		/// Clears the scene and builds it afresh; its scripts wake on the next frame.
		/// </summary>
		public static void Load(string name) {
			objects.Clear();
			routines.Clear();
			Time.timeSinceLevelLoad = 0;
			builders[name]();
		}

		internal static void LoadBeforeNextFrame(string name) {
			pending = name;
		}

		public static T Find<T>() where T : Component {
			return objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		public static void Step(float seconds) {
			if (pending != null) {
				Load(pending);
				pending = null;
			}
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.awoken) {
					b.awoken = true;
					b.Call("Awake");
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.enabled && !b.started) {
					b.started = true;
					b.Call("Start");
				}
			}
			for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime) {
				// During FixedUpdate, Time.deltaTime still holds this frame's scaled step, while
				// Unity returns fixedDeltaTime inside FixedUpdate.
				Each("FixedUpdate");
			}
			Each("Update");
			foreach (Routine r in routines.ToList()) {
				if (routines.Contains(r) && r.at <= Time.timeSinceLevelLoad && !r.Next()) {
					routines.Remove(r);
				}
			}
			Input.EndFrame();
		}

		static List<MonoBehaviour> Behaviours() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		}

		static void Each(string method) {
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.Call(method);
				}
			}
		}
	}

	class Routine {
		internal IEnumerator routine;
		internal float at;

		/// <summary>
		/// Runs up to the next yield and sets when it is due again.
		/// </summary>
		internal bool Next() {
			if (!routine.MoveNext()) {
				return false;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			at = Time.timeSinceLevelLoad + (wait == null ? 0 : wait.seconds);
			return true;
		}
	}

	public class Object {
		public string name;
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public void SetActive(bool value) {
			// Only the flag changes: no OnEnable or OnDisable is called here, unlike Unity, which
			// calls them when an object is switched on or off.
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			// Unity calls Awake, and OnEnable, as soon as a script is added to an active object;
			// here the script is only listed, and Host.Step wakes it on the next frame.
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Routine r = new Routine { routine = routine };
			if (r.Next()) {
				Host.routines.Add(r);
			}
		}

		public void StopCoroutine(IEnumerator routine) {
			Host.routines.RemoveAll(r => r.routine == routine);
		}

		public void Invoke(string method, float time) {
			StartCoroutine(CallLater(method, time));
		}

		IEnumerator CallLater(string method, float time) {
			yield return new WaitForSeconds(time);
			Call(method);
		}

		internal void Call(string method) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}

	/// <summary>
	/// Waits scaled time, so nothing waits out a pause.
	/// </summary>
	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Position is relative to the parent; the parent's rotation and scale are not applied.
	/// </summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);
		public Transform parent;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public void SetParent(Transform newParent) {
			parent = newParent;
			// Unity also takes the child out of its old parent's list and accepts a null parent;
			// here the old parent keeps the child in its list, and a null parent throws.
			newParent.children.Add(this);
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public void Translate(Vector3 translation) {
			// By default Unity moves the object along its own rotated axes; here the rotation is
			// ignored, and the offset is added to localPosition unchanged.
			localPosition += translation;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 forward = new Vector3(0, 0, 1);

		public Vector3(float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude {
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		/// <summary>
		/// Equal when less than 1e-5 apart, as in the engine.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) {
			return (a - b).magnitude < 1e-5f;
		}

		public static bool operator !=(Vector3 a, Vector3 b) {
			return !(a == b);
		}

		/// <summary>
		/// Unity's Equals compares the components exactly; here it uses the approximate ==.
		/// GetHashCode is fixed at 0, unlike Unity's, so vectors that are equal in this sense still
		/// give the same hash.
		/// </summary>
		public override bool Equals(object other) {
			return other is Vector3 && this == (Vector3)other;
		}

		public override int GetHashCode() {
			return 0;
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}

		/// <summary>
		/// Moves at most maxDistanceDelta toward the target and lands exactly on it.
		/// </summary>
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 toTarget = target - current;
			float distance = toTarget.magnitude;
			if (distance <= maxDistanceDelta || distance == 0) {
				return target;
			}
			return current + toTarget * (maxDistanceDelta / distance);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			double half = angle * Math.PI / 360;
			Vector3 v = axis * (float)(Math.Sin(half) / axis.magnitude);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
		}

		/// <summary>
		/// Spherical interpolation along the shorter arc; t is clamped to 0..1.
		/// </summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0, 1);
			double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			double sign = dot < 0 ? -1 : 1;
			double angle = Math.Acos(Math.Min(1, dot * sign));
			double wa = 1 - t, wb = t;
			if (angle > 1e-4) {
				wa = Math.Sin((1 - t) * angle) / Math.Sin(angle);
				wb = Math.Sin(t * angle) / Math.Sin(angle);
			}
			wb *= sign;
			return new Quaternion((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
		}
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Atan2(float y, float x) {
			return (float)Math.Atan2(y, x);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color clear = new Color(0, 0, 0, 0);

		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Bounds {
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}

		/// <summary>
		/// True when the two boxes overlap or touch on every axis.
		/// </summary>
		public bool Intersects(Bounds other) {
			Vector3 apart = center - other.center;
			return Math.Abs(apart.x) * 2 <= size.x + other.size.x && Math.Abs(apart.y) * 2 <= size.y + other.size.y && Math.Abs(apart.z) * 2 <= size.z + other.size.z;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeSinceLevelLoad;
	}

	/// <summary>
	/// The host presses and releases mouse buttons and sets the touches; they count for the next frame
	/// only.
	/// </summary>
	public static class Input {
		static readonly HashSet<int> pressed = new HashSet<int>();
		static readonly HashSet<int> released = new HashSet<int>();
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		public static int touchCount {
			get { return touches.Length; }
		}

		public static void Press(int button) {
			pressed.Add(button);
		}

		public static void Release(int button) {
			released.Add(button);
		}

		public static bool GetMouseButtonDown(int button) {
			return pressed.Contains(button);
		}

		public static bool GetMouseButtonUp(int button) {
			return released.Contains(button);
		}

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		internal static void EndFrame() {
			pressed.Clear();
			released.Clear();
			touches = new Touch[0];
		}
	}

	public struct Touch {
		public TouchPhase phase;
	}

	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public static class Screen {
		public static int width;
		public static int height;
	}

	/// <summary>
	/// Orthographic: orthographicSize is half the screen's height in world units.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			// Unity's Camera.main is the camera tagged MainCamera; here it is the first camera
			// component in the scene, whatever its tag.
			get { return Host.Find<Camera>(); }
		}

		float pixelsPerUnit {
			get { return Screen.height / (2 * orthographicSize); }
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			// The camera's rotation is not applied here, unlike Unity.
			Vector3 p = position - transform.position;
			return new Vector3(p.x * pixelsPerUnit + Screen.width / 2f, p.y * pixelsPerUnit + Screen.height / 2f, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 p = new Vector3((position.x - Screen.width / 2f) / pixelsPerUnit, (position.y - Screen.height / 2f) / pixelsPerUnit, position.z);
			return p + transform.position;
		}
	}

	public static class Application {
		public static int targetFrameRate;

		public static void LoadLevel(string name) {
			Host.LoadBeforeNextFrame(name);
		}
	}

	/// <summary>
	/// Kept in memory for the run of the program.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static int GetInt(string key) {
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static string GetString(string key) {
			object value;
			return values.TryGetValue(key, out value) ? value as string ?? "" : "";
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}

		public static void DeleteAll() {
			values.Clear();
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Plays nothing: keeps the parameters it is given.
	/// </summary>
	public class Animator : Behaviour {
		public readonly Dictionary<string, int> parameters = new Dictionary<string, int>();

		public void SetTrigger(string name) {
			// A trigger stays at 1 here; in Unity a transition that uses a trigger resets it.
			parameters[name] = 1;
		}

		public void SetInteger(string name, int value) {
			parameters[name] = value;
		}
	}

	/// <summary>
	/// Plays nothing: keeps the clips it was asked to play.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip) {
			played.Add(clip);
		}
	}

	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	/// <summary>
	/// Its bounds are centred on the object and localScale across, as for a sprite one unit wide.
	/// </summary>
	public class Renderer : Behaviour {
		public Bounds bounds {
			get { return new Bounds(transform.position, transform.localScale); }
		}
	}

	public class SpriteRenderer : Renderer {
		public Color color = new Color(1, 1, 1);
	}

	public class TrailRenderer : Renderer {
	}

	public class ParticleSystem : Component {
		public bool isPlaying;

		public void Play() {
			// isPlaying stays true from then on; in Unity it turns false once a non-looping system
			// has finished.
			isPlaying = true;
		}
	}

	public class HideInInspector : Attribute {
	}

	public class SerializeField : Attribute {
	}
}

namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color = new Color(1, 1, 1);

		public Transform rectTransform {
			get { return transform; }
		}

		/// <summary>
		/// Nothing is drawn, so the colour is set at once.
		/// </summary>
		public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) {
			// Unity tweens the CanvasRenderer's colour and leaves Graphic.color as it was; here
			// color itself changes.
			color = targetColor;
		}
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Button : Behaviour {
		public Graphic targetGraphic;
	}
}
