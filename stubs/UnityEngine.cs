// Stand-in for the Unity engine, which no registry serves here: a plain stand-in, not a rebuilt
// engine. It holds only the members that src/ and the iTween replacement call, and Engine, a small
// frame loop that a host (example/, tests/) drives. It draws nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		public static void Destroy(Object _obj)
		{
			Engine.ml_doomed.Add(_obj);
		}

		public override string ToString()
		{
			// Gives only the name; Unity's ToString adds the type in brackets.
			return name;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();
		internal readonly List<Component> ml_components = new List<Component>();

		public GameObject(string _name)
		{
			name = _name;
			transform.gameObject = this;
			transform.name = _name;
			ml_components.Add(transform);
			Engine.ml_objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public GameObject gameObject { get { return this; } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return ml_components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return ml_components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			component.gameObject = this;
			component.name = name;
			ml_components.Add(component);
			if (activeInHierarchy)
			{
				Engine.Wake(component);
			}
			return component;
		}

		public void SetActive(bool _value)
		{
			bool before = activeInHierarchy;
			activeSelf = _value;
			if (before != activeInHierarchy)
			{
				Engine.Activate(this, !before);
			}
		}

		/// <summary>Calls the named method, private ones too, on every script of this object.</summary>
		public void SendMessage(string _method, object _arg = null)
		{
			bool received = false;
			foreach (var script in GetComponents<MonoBehaviour>())
			{
				received |= Engine.Call(script, _method, _arg);
			}
			if (!received)
			{
				// Printed through Debug.Log here; Unity reports a missing receiver as an error.
				Debug.Log("SendMessage " + _method + " has no receiver!");
			}
		}

		public static GameObject FindGameObjectWithTag(string _tag)
		{
			// An unknown tag gives null in this stub, unlike Unity, which throws for a tag not
			// defined in the project.
			return Engine.ml_objects.FirstOrDefault(o => o.tag == _tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		bool mb_enabled = true;
		internal bool mb_awake, mb_started;

		public bool enabled
		{
			get { return mb_enabled; }
			set
			{
				if (mb_enabled == value)
				{
					return;
				}
				mb_enabled = value;
				if (mb_awake && gameObject.activeInHierarchy)
				{
					Engine.Call(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs to the first yield at once; the rest runs in the frame loop.</summary>
		public void StartCoroutine(IEnumerator _routine)
		{
			StartCoroutine(_routine, null);
		}

		/// <summary>Starts the named coroutine with its one argument; StopCoroutine finds it by that name.</summary>
		public void StartCoroutine(string _method, object _value)
		{
			var method = GetType().GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			StartCoroutine((IEnumerator)method.Invoke(this, new[] { _value }), _method);
		}

		public void StopCoroutine(string _method)
		{
			Engine.ml_routines.RemoveAll(r => r.owner == this && r.name == _method);
		}

		void StartCoroutine(IEnumerator _routine, string _name)
		{
			var routine = new Engine.Routine { owner = this, steps = _routine, name = _name };
			Engine.ml_routines.Add(routine);
			Engine.Step(routine);
		}

		public void Invoke(string _method, float _delay)
		{
			StartCoroutine(Later(_method, _delay));
		}

		IEnumerator Later(string _method, float _delay)
		{
			yield return new WaitForSeconds(_delay);
			Engine.Call(this, _method);
		}

		public static void print(object _message)
		{
			Debug.Log(_message);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float mf_seconds;

		public WaitForSeconds(float _seconds)
		{
			mf_seconds = _seconds;
		}
	}

	/// <summary>The host's side of the engine: one frame at a time, and a cleared scene.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> ml_objects = new List<GameObject>();
		internal static readonly List<Object> ml_doomed = new List<Object>();
		internal static readonly List<Routine> ml_routines = new List<Routine>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public string name;
			public float wake;
		}

		/// <summary>Start for new scripts, then Update, coroutines and Invoke timers, OnGUI, and
		/// the frame's destroyed objects go; the host's input lasts this one frame.</summary>
		public static void Frame(float _deltaTime)
		{
			Time.deltaTime = _deltaTime;
			Time.time += _deltaTime;
			foreach (var script in Running().Where(s => !s.mb_started).ToList())
			{
				script.mb_started = true;
				Call(script, "Start");
			}
			foreach (var script in Running())
			{
				Call(script, "Update");
			}
			foreach (var routine in ml_routines.ToList())
			{
				if (!routine.owner.gameObject.activeInHierarchy)
				{
					ml_routines.Remove(routine);
				}
				else if (routine.wake <= Time.time + 0.0001f)
				{
					Step(routine);
				}
			}
			foreach (var script in Running())
			{
				Call(script, "OnGUI");
			}
			foreach (var doomed in ml_doomed.ToList())
			{
				Remove(doomed);
			}
			ml_doomed.Clear();
			Input.touches = new Touch[0];
			Input.mouseButtonUp = false;
		}

		/// <summary>Destroys every object, OnDisable running, so that a scene can be built afresh.</summary>
		public static void Clear()
		{
			foreach (var obj in ml_objects.Where(o => o.transform.parent == null).ToList())
			{
				Remove(obj);
			}
			ml_routines.Clear();
			ml_doomed.Clear();
			Time.time = 0;
		}

		static List<MonoBehaviour> Running()
		{
			return ml_objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(s => s.enabled).ToList();
		}

		internal static void Step(Routine _routine)
		{
			if (!_routine.steps.MoveNext())
			{
				ml_routines.Remove(_routine);
				return;
			}
			var wait = _routine.steps.Current as WaitForSeconds;
			_routine.wake = Time.time + (wait == null ? 0 : wait.mf_seconds);
		}

		static void Remove(Object _obj)
		{
			var obj = _obj as GameObject;
			if (obj != null)
			{
				obj.SetActive(false);
				foreach (var child in obj.transform.ml_children.ToList())
				{
					Remove(child.gameObject);
				}
				obj.transform.parent = null;
				ml_objects.Remove(obj);
				return;
			}
			var component = (Component)_obj;
			if (component is Behaviour)
			{
				((Behaviour)component).enabled = false;
			}
			component.gameObject.ml_components.Remove(component);
		}

		internal static void Activate(GameObject _obj, bool _on)
		{
			foreach (var behaviour in _obj.GetComponents<Behaviour>())
			{
				if (_on)
				{
					Wake(behaviour);
				}
				else if (behaviour.enabled)
				{
					Call(behaviour, "OnDisable");
				}
			}
			foreach (var child in _obj.transform.ml_children.ToList())
			{
				if (child.gameObject.activeSelf)
				{
					Activate(child.gameObject, _on);
				}
			}
		}

		internal static void Wake(Component _component)
		{
			var behaviour = _component as Behaviour;
			if (behaviour == null)
			{
				return;
			}
			if (!behaviour.mb_awake)
			{
				behaviour.mb_awake = true;
				Call(behaviour, "Awake");
			}
			if (behaviour.enabled)
			{
				Call(behaviour, "OnEnable");
			}
		}

		/// <summary>Finds a message by its name, as Unity does, private ones too.</summary>
		internal static bool Call(object _target, string _method, object _arg = null)
		{
			var method = _target.GetType().GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
			{
				return false;
			}
			var parameters = method.GetParameters();
			object[] args = null;
			if (parameters.Length == 1)
			{
				var type = parameters[0].ParameterType;
				args = new[] { _arg == null || type.IsInstanceOfType(_arg) ? _arg : Convert.ChangeType(_arg, type) };
			}
			method.Invoke(_target, args);
			return true;
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain field: moving a parent leaves its children where they are, whereas Unity's
		/// position is in world space and follows the parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform mt_parent;
		internal readonly List<Transform> ml_children = new List<Transform>();

		public Transform parent
		{
			get { return mt_parent; }
			set
			{
				if (mt_parent != null)
				{
					mt_parent.ml_children.Remove(this);
				}
				mt_parent = value;
				if (value != null)
				{
					value.ml_children.Add(this);
				}
			}
		}

		public Transform GetChild(int _index)
		{
			return ml_children[_index];
		}

		public void Rotate(Vector3 _eulers)
		{
			rotation = rotation * Quaternion.Euler(_eulers);
		}

		public void RotateAround(Vector3 _point, Vector3 _axis, float _angle)
		{
			var turn = Quaternion.AngleAxis(_angle, _axis);
			position = _point + turn * (position - _point);
			rotation = turn * rotation;
		}
	}

	public class Collider : Component
	{
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		/// <summary>
		/// isPlaying stays true until Stop; Unity's is read-only and turns false when the clip
		/// ends.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public static void PlayClipAtPoint(AudioClip _clip, Vector3 _position)
		{
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		/// <summary>The position is a viewport point; the inset is in pixels from it.</summary>
		public Rect GetScreenRect()
		{
			var point = transform.position;
			return new Rect(point.x * Screen.width + pixelInset.x, point.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float _r, float _g, float _b, float _a)
		{
			r = _r;
			g = _g;
			b = _b;
			a = _a;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>What the host sets for the next frame.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouseButtonUp;
		public static bool multiTouchEnabled;

		public static bool GetMouseButtonUp(int _button)
		{
			// Only button 0 can be up here; Unity reports every mouse button.
			return _button == 0 && mouseButtonUp;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed size; Unity reports the real window's size.
		/// </summary>
		public const int width = 1280;
		public const int height = 720;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only, so values vanish when the process ends; Unity saves them between
		/// runs.
		/// </summary>
		static readonly Dictionary<string, int> md_ints = new Dictionary<string, int>();

		public static int GetInt(string _key)
		{
			int value;
			return md_ints.TryGetValue(_key, out value) ? value : 0;
		}

		public static void SetInt(string _key, int _value)
		{
			md_ints[_key] = _value;
		}

		public static void DeleteAll()
		{
			md_ints.Clear();
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel(string _name)
		{
			// Only records the name and logs it; Unity unloads this scene and loads the named one.
			loadedLevelName = _name;
			Debug.Log("LoadLevel " + _name);
		}
	}

	public static class Debug
	{
		public static void Log(object _message)
		{
			Console.WriteLine(_message);
		}
	}

	public struct Matrix4x4
	{
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;

		public static void DrawTexture(Rect _position, Texture _image)
		{
		}
	}

	public static class GUIUtility
	{
		/// <summary>
		/// Leaves GUI.matrix unchanged; Unity's rotates it about the pivot.
		/// </summary>
		public static void RotateAroundPivot(float _angle, Vector2 _pivot)
		{
		}
	}

	/// <summary>Sign-in stand-in: it never signs in.</summary>
	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser();
	}

	public class LocalUser
	{
		public bool authenticated { get { return false; } }
	}
}
