// Plain stand-in for the Unity engine, not Unity itself: only the types and members that src/, the
// other stand-ins and example/ call. It sends the scripts' messages, runs frames, coroutines, legacy
// animation and sphere physics, loads the scenes that the host registers, and keeps PlayerPrefs in a file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 0 ? this / m : zero; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 ClampMagnitude(Vector3 v, float max) { return v.magnitude > max ? v.normalized * max : v; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
		public static Vector3 MoveTowards(Vector3 a, Vector3 b, float step)
		{
			float left = Distance(a, b);
			return left <= step ? b : a + (b - a) / left * step;
		}
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct Plane
	{
		Vector3 normal;
		float distance;
		public void SetNormalAndPosition(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }
		public bool Raycast(Ray ray, out float enter)
		{
			float along = Vector3.Dot(ray.direction, normal);
			enter = along == 0 ? 0 : (-Vector3.Dot(ray.origin, normal) - distance) / along;
			return enter > 0;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		/// <summary>
		/// Each frame is a fixed 1/60 second scaled by timeScale, unlike Unity, where deltaTime is
		/// the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { Escape }
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	/// <summary>The engine's input devices; the host sets what they hold for the next frame.</summary>
	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> buttonsDown = new HashSet<string>();
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static List<Touch> touches = new List<Touch>();
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseHeld, mouseUp;
		public static float GetAxis(string axisName) { float value; axes.TryGetValue(axisName, out value); return value; }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// These mouse calls ignore the button number, unlike Unity, where buttons 0, 1 and 2 have
		/// separate states.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return mouseDown; }
		public static bool GetMouseButton(int button) { return mouseDown || mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return mouseUp; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		internal static void EndFrame()
		{
			buttonsDown.Clear();
			keysDown.Clear();
			touches.Clear();
			mouseDown = mouseHeld = mouseUp = false;
		}
	}

	/// <summary>Integer preferences, written to the host's file by Save and read back by Open.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;
		public static void Open(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] pair = line.Split('=');
				values[pair[0]] = int.Parse(pair[1]);
			}
		}
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int value; return values.TryGetValue(key, out value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void Save() { if (file != null) File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value)); }
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string identifier = "", companyName = "";
		public static bool isQuitting { get; private set; }
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get { return scenes[loadedLevel].Key; } }
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static int pending = -1;
		internal static bool building;

		/// <summary>The host registers the scenes in build order, each with the code that builds it.</summary>
		public static void AddScene(string name, Action build)
		{
			scenes.RemoveAll(scene => scene.Key == name);
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}
		/// <summary>
		/// An unknown name gives index -1, which leaves nothing pending, so the call does nothing;
		/// Unity logs an error instead.
		/// </summary>
		public static void LoadLevel(string name) { pending = scenes.FindIndex(scene => scene.Key == name); }
		public static void LoadLevel(int index) { pending = index; }
		public static void Quit() { isQuitting = true; }
		/// <summary>
		/// This only prints the URL, unlike Unity, which asks the system to open it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		/// <summary>Runs a coroutine to its next yield and keeps it until that yield's wait is over.</summary>
		internal static void Resume(Coroutine routine)
		{
			if (!routine.body.MoveNext()) return;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.until = Time.time + (wait == null ? 0 : wait.seconds) - 0.0001f;
			routine.frame = Time.frameCount;
			coroutines.Add(routine);
		}

		/// <summary>One frame: Start, Update, coroutines, animation, physics events, then a pending scene load.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			Time.time += Time.deltaTime;
			MonoBehaviour[] scripts = GameObject.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour script in scripts)
			{
				if (script.isActiveAndEnabled && !script.started) { script.started = true; script.Send("Start"); }
			}
			foreach (MonoBehaviour script in scripts)
			{
				if (script.isActiveAndEnabled && script.started) script.Send("Update");
			}
			foreach (Coroutine routine in coroutines.ToArray())
			{
				if (!routine.owner.gameObject.activeInHierarchy) coroutines.Remove(routine);
				else if (routine.frame < Time.frameCount && Time.time >= routine.until) { coroutines.Remove(routine); Resume(routine); }
			}
			foreach (Animation animation in GameObject.FindObjectsOfType<Animation>()) if (animation.enabled) animation.Advance();
			Physics.Step();
			Input.EndFrame();
			if (pending < 0) return;
			int index = pending;
			pending = -1;
			// Unloading sends only OnDisable, while Unity also sends OnDestroy to the old scene's
			// scripts.
			foreach (GameObject gameObject in GameObject.all.ToArray()) if (gameObject.activeInHierarchy) gameObject.Sleep();
			GameObject.all.Clear();
			coroutines.Clear();
			loadedLevel = index;
			building = true;
			scenes[index].Value();
			building = false;
			foreach (GameObject gameObject in GameObject.all.ToArray()) if (gameObject.activeInHierarchy) gameObject.Wake();
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal float until;
		internal int frame;
	}

	public class GameObject
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		bool active = true;
		public string name;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		/// <summary>The components of every object of the scene that is active in the hierarchy.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		public static GameObject Find(string name) { return all.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (Application.building) return;
			if (value) Wake();
			else Sleep();
		}

		internal void Wake() { foreach (Component component in components.ToArray()) component.Wake(); }

		internal void Sleep()
		{
			foreach (Behaviour behaviour in components.OfType<Behaviour>().ToArray()) if (behaviour.enabled && behaviour.awoken) behaviour.Send("OnDisable");
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.type) == null) AddComponent(required.type);
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (!Application.building && activeInHierarchy) component.Wake();
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray()) script.Send(methodName, value);
		}
	}

	public class Component
	{
		internal bool awoken;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = gameObject.components.Where(type.IsInstanceOfType).ToList();
			for (int i = 0; i < transform.childCount; i++) found.AddRange(transform.GetChild(i).GetComponentsInChildren(type));
			return found.ToArray();
		}

		internal void Wake()
		{
			if (!awoken) { awoken = true; Send("Awake"); }
			Behaviour behaviour = this as Behaviour;
			if (behaviour != null && behaviour.enabled) Send("OnEnable");
		}

		/// <summary>Calls a message method by name, private ones too, as the engine does; an exception is logged.</summary>
		internal void Send(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return;
			try { method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy) Send(value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		/// <summary>
		/// This returns nothing, unlike Unity, which returns the started Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Application.Resume(new Coroutine { owner = this, body = routine }); }
		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Position relative to the parent, and a rotation about y alone.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		float localYaw;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		float yaw { get { return localYaw + (parent == null ? 0 : parent.yaw); } }
		public Vector3 eulerAngles { get { return new Vector3(0, (yaw % 360 + 360) % 360, 0); } }

		public Vector3 position
		{
			// Parent scale is ignored here, unlike Unity, where a child's position is scaled by
			// its parents' localScale.
			get { return parent == null ? localPosition : parent.position + parent.TransformDirection(localPosition); }
			set { localPosition = parent == null ? value : Turn(value - parent.position, -parent.yaw); }
		}
		public Vector3 forward { get { return TransformDirection(Vector3.forward); } }
		/// <summary>
		/// Only the y angle is kept and x and z are dropped, unlike Unity, which rotates about all
		/// three axes.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) { localYaw += yAngle; }
		public Vector3 TransformDirection(Vector3 direction) { return Turn(direction, yaw); }
		public Vector3 TransformDirection(float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }

		static Vector3 Turn(Vector3 v, float degrees)
		{
			double r = degrees * Math.PI / 180;
			float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
			return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
		}
	}

	/// <summary>A sphere of radius around its transform.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
		public bool enabled = true;
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		static Collider[] Live() { return GameObject.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray(); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }

		/// <summary>The nearest collider along the ray, skipping those that hold the origin.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			direction = direction.normalized;
			foreach (Collider collider in Live())
			{
				Vector3 away = origin - collider.transform.position;
				float b = Vector3.Dot(away, direction), c = Vector3.Dot(away, away) - collider.radius * collider.radius;
				if (c <= 0 || b * b - c < 0) continue;
				float t = -b - (float)Math.Sqrt(b * b - c);
				if (t < 0 || t > maxDistance || t >= hitInfo.distance) continue;
				hitInfo = new RaycastHit { collider = collider, point = origin + direction * t, distance = t };
			}
			return hitInfo.collider != null;
		}

		/// <summary>Sends OnTriggerEnter or OnCollisionEnter to both objects of each pair that begins to overlap.</summary>
		internal static void Step()
		{
			Collider[] colliders = Live();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Length; i++)
			{
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					// Events go out whether or not a Rigidbody is present, and only when overlap
					// begins. Unity needs a Rigidbody in the pair and also sends Stay and Exit
					// messages.
					if (a.isTrigger || b.isTrigger)
					{
						a.gameObject.SendMessage("OnTriggerEnter", b);
						b.gameObject.SendMessage("OnTriggerEnter", a);
					}
					else
					{
						a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b });
						b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a });
					}
				}
			}
			touching = now;
		}
	}

	public class CharacterController : Component
	{
		public bool SimpleMove(Vector3 speed)
		{
			// This moves by the given speed alone and returns true every time. Unity also applies
			// gravity, stops at colliders and returns whether the controller is grounded.
			transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		/// <summary>
		/// The force is added straight to velocity, and nothing here moves the object by its
		/// velocity. Unity scales the force by mass and time step and integrates velocity into
		/// position.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force; }
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip
	{
		public string name;
		public float length = 1;
		public bool loop;
		public AnimationEvent[] events = new AnimationEvent[0];
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float speed = 1;
		public float time;
	}

	/// <summary>Legacy animation: one clip plays at a time; its events go to the object's scripts.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;
		public string clip { get { return playing == null ? null : playing.clip.name; } }
		public AnimationState this[string name] { get { return states[name]; } }
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip }; }
		public bool Play(string animation)
		{
			// An unregistered name throws KeyNotFoundException here, whereas Unity returns false.
			playing = states[animation];
			playing.time = 0;
			return true;
		}
		/// <summary>
		/// The clip switches at once with no blend, unlike Unity, which fades between clips.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void Stop(string name) { if (IsPlaying(name)) playing = null; }
		public bool IsPlaying(string name) { return playing != null && playing.clip.name == name; }

		internal void Advance()
		{
			AnimationState state = playing;
			if (state == null) return;
			float before = state.time;
			state.time += Time.deltaTime * state.speed;
			foreach (AnimationEvent e in state.clip.events)
			{
				if (e.time > before && e.time <= state.time) gameObject.SendMessage(e.functionName);
			}
			if (state.clip.loop) state.time = (state.time % state.clip.length + state.clip.length) % state.clip.length;
			else if ((state.time >= state.clip.length || state.time < 0) && playing == state) playing = null;
		}
	}

	public class Animator : Behaviour
	{
		public string state;
		public void Play(string stateName) { state = stateName; }
	}

	/// <summary>Orthographic: a fixed number of world units a pixel, rays along its forward; pixel 0 0 is its centre.</summary>
	public class Camera : Behaviour
	{
		public float unitsPerPixel = 0.01f;
		public static Camera main { get { return GameObject.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 right = transform.TransformDirection(1, 0, 0) * (position.x * unitsPerPixel);
			// Unity measures screen positions from the bottom-left corner rather than the centre.
			return new Ray(transform.position + right + Vector3.up * (position.y * unitsPerPixel), transform.forward);
		}
	}

	public class AudioClip
	{
		public string name;
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound " + clip.name); }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
		public bool enableEmission;
	}

	public class Sprite
	{
		public string name;
	}

	public class HideInInspector : Attribute { }

	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
