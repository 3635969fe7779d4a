// Stand-in for Unity's engine (UnityEngine): one scene of objects and components, run by the host one
// frame at a time (Engine.Frame), with Unity's messages, coroutines, Instantiate and Destroy, sphere
// colliders, input and an immediate-mode GUI. It renders and plays nothing: sounds, log lines, opened
// addresses and resolution changes become lines of text, and the GUI's text is kept per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// Host side: builds nothing itself; the host makes objects, then runs frames.
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static List<(MonoBehaviour owner, IEnumerator routine, float at, int frame)> routines = new();
		static List<(Object target, float at)> doomed = new();
		static HashSet<(Collider, Collider)> touching = new();
		static Dictionary<(Type, string), MethodInfo> methods = new();
		static int frame;

		// Every line printed since the last reset, and the text that the last frame's GUI drew.
		public static List<string> Lines = new List<string>();
		public static List<string> ScreenText = new List<string>();
		public static Action<string> Out = Console.WriteLine;

		public static IReadOnlyList<GameObject> Objects => objects;

		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			touching.Clear();
			Lines.Clear();
			ScreenText.Clear();
			Input.Clear();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Screen.lockCursor = false;
			Screen.showCursor = true;
			UnityEngine.Random.rng = new System.Random(1);
		}

		// One frame of the given real length, with the input that the host has set in Input.
		public static void Frame(float length = 1 / 60f)
		{
			frame++;
			Time.deltaTime = length * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> fresh = All<MonoBehaviour>().Where(b => !b.started).ToList();
			fresh.ForEach(b => b.started = true);
			fresh.ForEach(b => Call(b, "Main"));
			// Every new behaviour gets Main and Start here, enabled or not, and Awake or OnEnable
			// is never sent. Unity calls Awake first and holds Start until the behaviour is
			// enabled.
			fresh.ForEach(b => Call(b, "Start"));
			Each("Update");
			foreach (var r in routines.ToList())
			{
				if (r.owner.destroyed || (r.at < 0 ? frame > r.frame : Time.time + 1e-4f >= r.at))
				{
					routines.Remove(r);
					if (!r.owner.destroyed)
						Step(r.owner, r.routine);
				}
			}
			// Bodies move by velocity once per frame, with no gravity and no fixed step. In Unity
			// a rigidbody falls under gravity by default and moves in physics steps.
			foreach (Rigidbody body in All<Rigidbody>())
				body.transform.position += body.velocity * Time.deltaTime;
			Collider[] colliders = All<Collider>().ToArray();
			for (int i = 0; i < colliders.Length; i++)
			{
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// No Rigidbody is needed here, and only OnTriggerEnter is sent, never Stay or
					// Exit. In Unity one of the pair must have a Rigidbody.
					bool overlap = (a.isTrigger || b.isTrigger)
						&& Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius;
					if (!overlap)
						touching.Remove((a, b));
					else if (touching.Add((a, b)))
					{
						Deliver(a.gameObject, "OnTriggerEnter", b);
						Deliver(b.gameObject, "OnTriggerEnter", a);
					}
				}
			}
			Each("LateUpdate");
			ScreenText.Clear();
			Each("OnGUI");
			foreach (var d in doomed.Where(d => d.at <= Time.time + 1e-4f).ToList())
			{
				doomed.Remove(d);
				Kill(d.target);
			}
			Input.Clear();
		}

		// Runs frames of 1/60 s for that many seconds of real time.
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
				Frame();
		}

		public static GameObject Find(string name) => objects.Find(o => o.name == name);

		internal static IEnumerable<T> All<T>() => objects.SelectMany(o => o.components.OfType<T>()).ToList();

		static void Each(string message)
		{
			foreach (MonoBehaviour b in All<MonoBehaviour>())
			{
				if (b.started && b.enabled && !b.destroyed)
					Call(b, message);
			}
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
				methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			return m;
		}

		static bool Call(MonoBehaviour b, string name, object value = null)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null)
				return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null
				: new[] { value is IConvertible && ps[0].ParameterType.IsPrimitive ? Convert.ChangeType(value, ps[0].ParameterType) : value };
			if (m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator e)
				b.StartCoroutine(e);
			return true;
		}

		// Calls the method on every behaviour of the object that has it; false when none has.
		internal static bool Deliver(GameObject o, string name, object value)
		{
			bool any = false;
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
				any |= Call(b, name, value);
			return any;
		}

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, routine.Current is WaitForSeconds w ? Time.time + w.seconds : -1, frame));
		}

		internal static void Doom(Object target, float t) => doomed.Add((target, Time.time + t));

		static void Kill(Object target)
		{
			target.destroyed = true;
			if (target is GameObject o)
			{
				// Children stay in the scene, unlike Unity, where destroying an object destroys
				// its children too.
				objects.Remove(o);
				o.components.ForEach(c => c.destroyed = true);
			}
			else if (target is Component c)
				c.gameObject.components.Remove(c);
		}

		internal static void Print(string line)
		{
			Lines.Add(line);
			Out(line);
		}
	}

	public class Object
	{
		public string name;

		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		// Copies the object and its components, field values and all; given a component, returns the copy's.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				// This is a shallow copy of the object alone. Fields that point at the original or
				// its components still point there, and children are not copied. Unity copies the
				// hierarchy and remaps such references.
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				k.started = false;
				copy.components.Add(k);
			}
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}

		public static void Destroy(Object obj) => Engine.Doom(obj, 0);

		public static void Destroy(Object obj, float t) => Engine.Doom(obj, t);

		public override string ToString() => name;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";

		internal List<Component> components = new List<Component>();

		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Light light => GetComponent<Light>();
		public Renderer renderer => GetComponent<Renderer>();

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public Component[] GetComponents(Type type) => components.FindAll(type.IsInstanceOfType).ToArray();

		public bool CompareTag(string t) => tag == t;

		public void SendMessage(string name, object value = null)
		{
			if (!Engine.Deliver(this, name, value))
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;

		internal bool started;

		public Transform transform => gameObject.transform;
		public Light light => gameObject.light;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public ParticleEmitter particleEmitter => gameObject.GetComponent<ParticleEmitter>();

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		public bool CompareTag(string t) => gameObject.CompareTag(t);

		public void SendMessage(string name, object value = null) => gameObject.SendMessage(name, value);

		// To this object, then to each parent in turn.
		public void SendMessageUpwards(string name, object value = null)
		{
			bool any = false;
			for (Transform t = transform; t; t = t.parent)
				any |= Engine.Deliver(t.gameObject, name, value);
			if (!any)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// This is only a link for SendMessageUpwards: moving the parent leaves the child in place,
		/// unlike Unity.
		/// </summary>
		public Transform parent;

		// About the object's own axes.
		public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);

		// About a world axis through the point.
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs at once to the first yield; the engine resumes it after a WaitForSeconds, else next frame.
		public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1, fixedDeltaTime = 0.02f;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print("" + message);

		public static void LogError(object message) => Engine.Print("error " + message);
	}

	public static class Application
	{
		public static void OpenURL(string url) => Engine.Print("open " + url);
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool lockCursor, showCursor = true;

		public static void SetResolution(int w, int h, bool fullscreen)
		{
			width = w;
			height = h;
			Engine.Print($"resolution {w}x{h}" + (fullscreen ? " fullscreen" : ""));
		}
	}

	// The host sets a frame's input here before Engine.Frame; it is cleared after the frame.
	public static class Input
	{
		public static HashSet<string> pressed = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector2? click;

		public static bool GetButtonDown(string name) => pressed.Contains(name);
		/// <summary>
		/// This reads the same set as GetButtonDown, so a press and a release look the same. In
		/// Unity they fall on separate frames.
		/// </summary>
		public static bool GetButtonUp(string name) => pressed.Contains(name);
		public static bool GetKey(string name) => pressed.Contains(name);
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;

		internal static void Clear()
		{
			pressed.Clear();
			axes.Clear();
			click = null;
		}
	}
}
