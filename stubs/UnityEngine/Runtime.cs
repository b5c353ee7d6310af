// Stand-in for Unity's runtime services (UnityEngine): time, input, saved settings, the
// application, plain 2D physics without collision detection, and media that keep state and draw
// or play nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Clocks, input, saved settings and media without a device: time moves only in Engine.Frame,
	/// buttons change only through the host's calls, and sound and animation timing count the same
	/// game time.
	/// </summary>
	public static class Time
	{
		/// <summary>
		/// Inside FixedUpdate this still gives the frame's time; there Unity returns fixedTime.
		/// </summary>
		public static float time { get { return (float)Engine._time; } }
		public static float deltaTime { get { return Engine._inFixed ? fixedDeltaTime : Engine.FrameSeconds * timeScale; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
	}

	// The device: buttons, axes and mouse buttons set by the host. Down and up hold for the one
	// frame after the host changes a button.
	public static class Input
	{
		static HashSet<string> _held = new HashSet<string>(), _down = new HashSet<string>(), _up = new HashSet<string>();
		static HashSet<string> _nextDown = new HashSet<string>(), _nextUp = new HashSet<string>();
		internal static Dictionary<string, float> _axes = new Dictionary<string, float>();
		internal static Touch[] _touches = new Touch[0];

		public static Touch[] touches { get { return _touches; } }
		/// <summary>
		/// An unknown button or axis name gives false or 0 here; Unity throws an ArgumentException
		/// for a name not set up in its input manager.
		/// </summary>
		public static bool GetButton(string buttonName) { return _held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return _down.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return _up.Contains(buttonName); }
		public static bool GetMouseButtonDown(int button) { return _down.Contains("mouse" + button); }
		public static float GetAxis(string axisName) { return _axes.TryGetValue(axisName, out float v) ? v : 0; }

		internal static void Set(string name, bool down)
		{
			if (down == _held.Contains(name)) return;
			if (down) { _held.Add(name); _nextDown.Add(name); }
			else { _held.Remove(name); _nextUp.Add(name); }
		}
		internal static void NextFrame()
		{
			_down = _nextDown;
			_up = _nextUp;
			_nextDown = new HashSet<string>();
			_nextUp = new HashSet<string>();
		}
		internal static void Clear()
		{
			_held.Clear(); _down.Clear(); _up.Clear(); _nextDown.Clear(); _nextUp.Clear(); _axes.Clear();
			_touches = new Touch[0];
		}
	}

	// Ints and strings kept in a file beside the running program, so they last from one start to the next.
	public static class PlayerPrefs
	{
		static readonly string _path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, object> _values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (_values != null) return _values;
				_values = new Dictionary<string, object>();
				if (File.Exists(_path))
				{
					foreach (string[] p in File.ReadAllLines(_path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
					{
						_values[p[1]] = p[0] == "i" ? int.Parse(p[2]) : (object)p[2];
					}
				}
				return _values;
			}
		}

		static void Save()
		{
			File.WriteAllLines(_path, Values.Select(kv => (kv.Value is int ? "i" : "s") + "\t" + kv.Key + "\t" + kv.Value));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		/// <summary>
		/// Each set rewrites the file at once; Unity writes its preferences on quit or on
		/// PlayerPrefs.Save.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	public enum SystemLanguage { English, Russian }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static SystemLanguage systemLanguage { get { return Engine.SystemLanguage; } }
		public static void Quit() { Engine.QuitRequested = true; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	// Text files copied beside the program under Resources/.
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			// Only text files load here, as TextAsset; any other type gives null, where Unity
			// would load the asset.
			if (typeof(T) != typeof(TextAsset) || !File.Exists(file)) return null;
			return (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
	}

	public static class Physics2D
	{
		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) { }
	}

	// Plain physics: no gravity and no collision detection.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public float mass { get; set; } = 1;
		public bool isKinematic { get; set; }
		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
		public void AddForce(Vector2 force)
		{
			if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime;
		}
		/// <summary>
		/// The body moves at once here; Unity moves it during the next physics step.
		/// </summary>
		public void MovePosition(Vector2 position) { this.position = position; }

		internal static void Step()
		{
			// Kinematic bodies stay still here; in Unity a kinematic Rigidbody2D still moves by
			// its velocity.
			foreach (Rigidbody2D rb in FindObjectsOfType(typeof(Rigidbody2D)).Cast<Rigidbody2D>().Where(b => !b.isKinematic))
			{
				ConstantForce2D f = rb.GetComponent<ConstantForce2D>();
				if (f != null && f.enabled) rb.velocity += f.force / rb.mass * Time.fixedDeltaTime;
				rb.position += rb.velocity * Time.fixedDeltaTime;
			}
		}
	}

	public class ConstantForce2D : Behaviour
	{
		public Vector2 force { get; set; }
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }
	public class CircleCollider2D : Collider2D { }
	public class PolygonCollider2D : Collider2D { }

	public struct ContactPoint2D
	{
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
	}

	public class Collision2D
	{
		public GameObject gameObject { get; private set; }
		public ContactPoint2D[] contacts { get; private set; }
		// Host-side: a contact with the other object, at one point.
		public Collision2D(GameObject other, Vector2 normal, Vector2 point)
		{
			gameObject = other;
			contacts = new[] { new ContactPoint2D { normal = normal, point = point } };
		}
	}

	public struct JointAngleLimits2D { public float min { get; set; } public float max { get; set; } }
	public struct JointTranslationLimits2D { public float min { get; set; } public float max { get; set; } }
	public struct JointMotor2D { public float motorSpeed { get; set; } public float maxMotorTorque { get; set; } }

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody { get; set; }
	}
	public class HingeJoint2D : Joint2D { public JointAngleLimits2D limits { get; set; } }
	public class FixedJoint2D : Joint2D { }
	public class DistanceJoint2D : Joint2D { }
	public class WheelJoint2D : Joint2D { public JointMotor2D motor { get; set; } }
	public class SliderJoint2D : Joint2D
	{
		public JointTranslationLimits2D limits { get; set; }
		public bool useMotor { get; set; }
	}

	public enum CollisionFlags { None = 0 }

	public class CharacterController : Component
	{
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			return CollisionFlags.None;
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public int sortingOrder { get; set; }
	}

	public class Sprite : Object { }

	public class AudioClip : Object
	{
		internal float _length;
		public float length { get { return _length; } }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}

	// Plays nothing: a clip counts as playing for its length in game time.
	public class AudioSource : Behaviour
	{
		double _until;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		/// <summary>
		/// No clip starts on its own here, because playOnAwake is only stored; Unity plays the clip
		/// when the source awakes.
		/// </summary>
		public bool playOnAwake { get; set; } = true;
		public bool mute { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public bool isPlaying { get { return Engine._time < _until; } }
		public void Play() { _until = loop ? double.MaxValue : Engine._time + (clip == null ? 0 : clip.length); }
		public void PlayOneShot(AudioClip clip) { _until = Math.Max(_until, Engine._time + (clip == null ? 0 : clip.length)); }
	}

	// Keeps its parameters; a clip is a list of timed events, sent as game time passes from its enabling.
	public class Animator : Behaviour
	{
		internal class Event { public float time; public string method; public int argument; }
		internal List<Event> _events = new List<Event>();
		internal int _fired;
		double _start;
		Dictionary<string, int> _ints = new Dictionary<string, int>();

		public void SetInteger(string name, int value) { _ints[name] = value; }

		internal override void Live(bool on)
		{
			_start = Engine._time;
			_fired = 0;
		}
		internal void Tick()
		{
			while (_live && _fired < _events.Count && _events[_fired].time <= Engine._time - _start + 1e-6)
			{
				Event e = _events[_fired++];
				gameObject.SendMessage(e.method, e.argument);
			}
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;
		public static Camera main
		{
			get { return (Camera)Object.FindObjectsOfType(typeof(Camera)).FirstOrDefault(c => ((Camera)c).enabled && ((Camera)c).tag == "MainCamera"); }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Loads at the end of the frame.
		public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }
	}
}
