// Stand-in for the Unity player loop: the host-side members (scene builders, frames, prefabs, input,
// reset) and what the engine does between the scripts' messages. Nothing is rendered and no
// collision is detected: contacts and triggers come from the host as messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Holds every scene object, behaviour, coroutine and pending destroy in static lists and
	/// advances them by Frame, a fixed 0.02 seconds times timeScale each; while a scene or prefab
	/// builder runs, Awake and OnEnable wait, and Refresh sends them afterwards.
	/// </summary>
	public static class Engine
	{
		public const float FrameSeconds = 0.02f;
		public static bool QuitRequested;
		public static SystemLanguage SystemLanguage = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;
		// The object under the mouse: it gets OnMouseOver each frame, as over a collider.
		public static GameObject MouseOver;
		public static readonly List<Exception> Errors = new List<Exception>();

		static readonly Dictionary<int, Action> _scenes = new Dictionary<int, Action>();
		static List<GameObject> _objects = new List<GameObject>();
		static List<Behaviour> _behaviours = new List<Behaviour>();
		static List<Coroutine> _coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, double>> _destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();
		static bool _building;
		static int _frame, _pendingScene = -1;
		internal static double _time, _owed;
		internal static bool _inFixed;

		public static void RegisterScene(int index, Action builder) { _scenes[index] = builder; }

		// Forgets every object, coroutine, input and time setting; scene builders stay.
		public static void Reset()
		{
			foreach (GameObject g in _objects.ToArray()) Kill(g);
			_objects = new List<GameObject>();
			_behaviours = new List<Behaviour>();
			_coroutines = new List<Coroutine>();
			_destroys = new List<KeyValuePair<Object, double>>();
			_time = _owed = 0;
			_frame = 0;
			_pendingScene = -1;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Input.Clear();
			QuitRequested = false;
			MouseOver = null;
			Errors.Clear();
			AudioListener.volume = 1;
			AppodealAds.Unity.Api.Appodeal.Clear();
		}

		// Loads a scene at once: every scene object not kept by DontDestroyOnLoad goes, then its builder runs.
		public static void LoadScene(int index)
		{
			foreach (GameObject g in SceneObjects().Where(g => g.transform.parent == null && !g._keep).ToArray()) Kill(g);
			Application.loadedLevel = index;
			Build(_scenes[index]);
		}

		// Makes an asset: outside the scene, given no messages, kept across loads.
		public static GameObject Prefab(Func<GameObject> build)
		{
			GameObject go = null;
			Build(() => go = build());
			foreach (GameObject g in Tree(go)) g._asset = true;
			return go;
		}

		// Awake and OnEnable wait until the builder returns, then run in creation order.
		static void Build(Action builder)
		{
			bool was = _building;
			_building = true;
			builder();
			_building = was;
			if (!was) foreach (Behaviour b in _behaviours.ToArray()) Refresh(b);
		}

		public static void SetButton(string name, bool down) { Input.Set(name, down); }
		public static void SetAxis(string name, float value) { Input._axes[name] = value; }
		public static void SetMouseButton(int button, bool down) { Input.Set("mouse" + button, down); }
		public static void SetTouches(params Touch[] touches) { Input._touches = touches; }
		public static Sprite NewSprite(string name) { return new Sprite { name = name }; }
		public static AudioClip NewClip(string name, float length) { return new AudioClip { name = name, _length = length }; }
		public static void AddAnimationEvent(Animator animator, float time, string method, int argument)
		{
			animator._events.Add(new Animator.Event { time = time, method = method, argument = argument });
		}

		public static void Run(float seconds)
		{
			for (int i = 0, n = Mathf.Max(1, (int)Math.Round(seconds / FrameSeconds)); i < n && !QuitRequested; i++) Frame();
		}

		// One frame: input edges, Start, the fixed steps, Update, coroutines, animation events,
		// due destroys, then a pending scene load.
		public static void Frame()
		{
			_frame++;
			Input.NextFrame();
			double dt = FrameSeconds * Time.timeScale;
			_time += dt;
			foreach (MonoBehaviour m in Running(false))
			{
				if (!m._started) { m._started = true; Message(m, "Start"); }
			}
			if (MouseOver != null) MouseOver.SendMessage("OnMouseOver");
			for (_owed += dt; Time.fixedDeltaTime > 0 && _owed >= Time.fixedDeltaTime - 1e-7; _owed -= Time.fixedDeltaTime)
			{
				_inFixed = true;
				foreach (MonoBehaviour m in Running(true)) Message(m, "FixedUpdate");
				Rigidbody2D.Step();
				_inFixed = false;
			}
			// No LateUpdate is sent here; Unity calls it after Update and the coroutines on every
			// frame.
			foreach (MonoBehaviour m in Running(true)) Message(m, "Update");
			foreach (Coroutine c in _coroutines.ToArray())
			{
				if (!c._done && c._frame <= _frame && _time + 1e-6 >= c._until && (c._wait == null || c._wait._done)) Step(c);
			}
			_coroutines.RemoveAll(c => c._done);
			foreach (Animator a in _behaviours.OfType<Animator>().Where(a => a._live).ToArray()) a.Tick();
			foreach (var d in _destroys.Where(d => d.Value <= _time + 1e-6).ToArray())
			{
				_destroys.Remove(d);
				Kill(d.Key);
			}
			if (_pendingScene >= 0)
			{
				int index = _pendingScene;
				_pendingScene = -1;
				LoadScene(index);
			}
		}

		static IEnumerable<MonoBehaviour> Running(bool started)
		{
			return _behaviours.OfType<MonoBehaviour>().Where(m => m._live && (m._started || !started)).ToArray()
				.Where(m => m._live && !m._destroyed);
		}

		internal static void RequestScene(int index) { _pendingScene = index; }

		internal static void Register(GameObject go) { _objects.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() { return _objects.Where(g => !g._asset && !g._destroyed); }
		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform t in go.transform._children.ToArray())
			{
				foreach (GameObject g in Tree(t.gameObject)) yield return g;
			}
		}

		internal static void Added(Component c)
		{
			if (c is Behaviour b)
			{
				_behaviours.Add(b);
				Refresh(b);
			}
		}

		internal static void Refresh(GameObject go)
		{
			foreach (Behaviour b in Tree(go).SelectMany(g => g._components).OfType<Behaviour>().ToArray()) Refresh(b);
		}

		// Awake on an object's first activation; OnEnable and OnDisable as the component starts or stops running.
		internal static void Refresh(Behaviour b)
		{
			if (_building || b._go._asset || b._destroyed) return;
			if (b is MonoBehaviour m && !m._awoken && b._go.activeInHierarchy)
			{
				m._awoken = true;
				Message(m, "Awake");
			}
			bool active = b._go.activeInHierarchy, live = active && b.enabled && !b._destroyed;
			if (live == b._live) return;
			b._live = live;
			b.Live(live);
			if (!active && b is MonoBehaviour mb) StopCoroutines(mb);
		}

		// Calls a message on a MonoBehaviour, whatever its access; an exception is logged, as Unity does.
		internal static void Message(MonoBehaviour m, string name, object argument = null)
		{
			MethodInfo method = FindMethod(m.GetType(), name);
			if (method == null) return;
			try
			{
				object result = method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { argument });
				if (result is IEnumerator routine) m.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Console.WriteLine(e.InnerException);
			}
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (_methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1);
			}
			return _methods[key] = found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { _owner = owner };
			c._stack.Push(routine);
			_coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in _coroutines.Where(c => ReferenceEquals(c._owner, owner))) c._done = true;
		}

		static void Step(Coroutine c)
		{
			while (c._stack.Count > 0 && !c._done)
			{
				IEnumerator top = c._stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Errors.Add(e);
					Console.WriteLine(e);
					break;
				}
				if (!moved) { c._stack.Pop(); continue; }
				if (top.Current is IEnumerator nested) { c._stack.Push(nested); continue; }
				c._frame = _frame + 1;
				c._until = top.Current is WaitForSeconds w ? _time + w._seconds : 0;
				c._wait = top.Current as Coroutine;
				return;
			}
			c._done = true;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj != null) _destroys.Add(new KeyValuePair<Object, double>(obj, _time + t));
		}

		static void Kill(Object obj)
		{
			if (obj is GameObject go)
			{
				if (go._destroyed) return;
				foreach (GameObject g in Tree(go).Reverse().ToArray())
				{
					foreach (Component c in g._components.ToArray()) Kill(c);
					g._destroyed = true;
				}
				go.transform._parent?._children.Remove(go.transform);
				_objects.RemoveAll(g => g._destroyed);
			}
			else if (obj is Component c && !c._destroyed)
			{
				// No OnDestroy is sent when a component or object is destroyed here; Unity sends
				// it to each MonoBehaviour that has been awoken.
				if (c is Behaviour b && b._live)
				{
					b._live = false;
					b.Live(false);
				}
				if (c is MonoBehaviour m) StopCoroutines(m);
				c._destroyed = true;
				if (!(c is Transform)) c._go._components.Remove(c);
				_behaviours.Remove(c as Behaviour);
			}
		}

		// Clones a GameObject with its children and components; every field of the clones that
		// referred into the original's hierarchy points at the matching clone.
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(original, map);
			clone._name = original._name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>())
			{
				foreach (FieldInfo f in Fields(c.GetType()))
				{
					object value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
					else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
						{
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
						}
						f.SetValue(c, copy);
					}
				}
			}
			if (!_building) foreach (Behaviour b in map.Values.OfType<Behaviour>().ToArray()) Refresh(b);
			return clone;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = (GameObject)source.Copy();
			go._components = new List<Component>();
			go._asset = go._keep = false;
			map[source] = go;
			_objects.Add(go);
			foreach (Component c in source._components)
			{
				// MemberwiseClone copies every field, private and unserialized ones too, and lists
				// and other reference-type values stay shared with the original, except arrays of
				// Objects, which the loop in Clone copies; Unity's Instantiate copies only
				// serialized fields, into new lists, and leaves the rest at their initial values.
				Component copy = (Component)c.Copy();
				copy._go = go;
				if (copy is Transform t)
				{
					t._parent = null;
					t._children = new List<Transform>();
				}
				if (copy is Behaviour b) b._live = false;
				if (copy is MonoBehaviour m) m._awoken = m._started = false;
				if (copy is Animator a) a._fired = 0;
				go._components.Add(copy);
				if (copy is Behaviour cb) _behaviours.Add(cb);
				map[c] = copy;
			}
			foreach (Transform child in source.transform._children)
			{
				CloneTree(child.gameObject, map).transform.SetParentLocal(go.transform);
			}
			return go;
		}

		static FieldInfo[] Fields(Type type)
		{
			if (_fields.TryGetValue(type, out FieldInfo[] found)) return found;
			var list = new List<FieldInfo>();
			for (Type t = type; t != typeof(Component); t = t.BaseType)
			{
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			}
			return _fields[type] = list.ToArray();
		}
	}
}
