// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only the members that src/ uses,
// behaving as Unity does where src/ relies on it, and EngineHost, through which a host builds a
// scene's frames as the engine would run them. It draws, plays and loads nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object equals null and is false, as in Unity.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a || b ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other && this == other;
		public override int GetHashCode() => base.GetHashCode();

		public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = original.Copy();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(original.activeSelf);
			return copy;
		}

		public static T[] FindObjectsOfType<T>() where T : Component =>
			EngineHost.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

		/// <summary>
		/// Destroy acts at once here, sending OnDisable but no OnDestroy; Unity destroys at the end
		/// of the frame and sends OnDestroy.
		/// </summary>
		public static void Destroy(GameObject obj)
		{
			foreach (Transform child in obj.transform.children.ToList())
			{
				Destroy(child.gameObject);
			}
			obj.destroyed = true;
			EngineHost.Refresh(obj);
			EngineHost.objects.Remove(obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = Attach(new Transform());
			EngineHost.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			EngineHost.Refresh(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = Attach(new T());
			// The inspector hands a script empty arrays, never null ones, for its public array fields.
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType.IsSZArray && f.GetValue(c) == null))
			{
				f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			}
			EngineHost.Refresh(this);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public static GameObject FindWithTag(string tag) => EngineHost.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);

		public void SendMessage(string methodName, object value)
		{
			if (activeInHierarchy)
			{
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				{
					b.Call(methodName, value);
				}
			}
		}

		private T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b)
			{
				EngineHost.behaviours.Add(b);
			}
			return c;
		}

		// Builds an inactive copy with copies of the components' fields and of the children.
		internal GameObject Copy()
		{
			GameObject copy = new GameObject(name + "(Clone)") { tag = tag, active = false };
			foreach (Component c in components.Where(c => c is not Transform))
			{
				Component n = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Every field, private ones too, is copied as it stands, so arrays stay
						// shared and references to the original's children are kept; Unity copies
						// only serialized fields, copies their arrays, and remaps references
						// inside the copied hierarchy to the clone.
						f.SetValue(n, f.GetValue(c));
					}
				}
			}
			foreach (Transform child in transform.children)
			{
				GameObject childCopy = child.gameObject.Copy();
				childCopy.active = child.gameObject.active;
				childCopy.transform.position = child.position;
				childCopy.transform.rotation = child.rotation;
				childCopy.transform.SetParent(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started, live;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	/// <summary>
	/// Holds a world position and rotation; moving a parent leaves its children where they are.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }
		public Vector3 eulerAngles => rotation.eulerAngles;

		public void Rotate(Vector3 axis, float angle)
		{
			rotation = rotation * Quaternion.AngleAxis(angle, axis);
		}

		public void SetParent(Transform p)
		{
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			EngineHost.Refresh(gameObject);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled sends nothing here, where Unity sends OnEnable or OnDisable; no script
		/// in this stub ever gets OnEnable.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

		public void StopCoroutine(IEnumerator routine)
		{
			EngineHost.coroutines.Where(c => c.routine == routine).ToList().ForEach(c => c.stopped = true);
		}

		public void StopAllCoroutines() => EngineHost.StopCoroutines(this);

		// Calls the message method of that name, private ones too, where this script has one.
		internal void Call(string method, params object[] args)
		{
			if (!messages.TryGetValue((GetType(), method), out MethodInfo m))
			{
				m = messages[(GetType(), method)] = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool stopped;
		internal int frame;
		internal double wake;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The engine's part: a host builds GameObjects, then runs frames with a time step.
	/// </summary>
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static KeyCode[] keys = new KeyCode[0];
		private static int frame;
		private static double now;

		/// <summary>
		/// Empties the scene and sets the clock back to 0.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			frame = 0;
			now = 0;
			Time.time = 0;
		}

		/// <summary>
		/// Runs one frame of dt seconds with the given keys pressed: Starts, Updates, coroutines.
		/// </summary>
		public static void Frame(float dt, params KeyCode[] pressed)
		{
			frame++;
			now += dt;
			Time.deltaTime = dt;
			Time.time = (float)now;
			keys = pressed;
			foreach (MonoBehaviour b in behaviours.ToList().Where(b => b.live && b.enabled && !b.started))
			{
				b.started = true;
				b.Call("Start");
			}
			foreach (MonoBehaviour b in behaviours.ToList())
			{
				if (b.live && b.enabled && b.started)
				{
					b.Call("Update");
				}
			}
			foreach (Coroutine c in coroutines.ToList())
			{
				if (!c.stopped && c.frame < frame && now >= c.wake - 1e-6)
				{
					Step(c);
				}
			}
			coroutines.RemoveAll(c => c.stopped);
		}

		// Sends Awake to scripts newly in the active hierarchy and OnDisable to those that left it.
		internal static void Refresh(GameObject go)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (go.activeInHierarchy && !b.awoken)
				{
					b.awoken = true;
					b.Call("Awake");
				}
				bool on = go.activeInHierarchy && b.awoken;
				if (b.live && !on)
				{
					b.live = false;
					b.Call("OnDisable");
					StopCoroutines(b);
				}
				b.live = on;
			}
			foreach (Transform child in go.transform.children.ToList())
			{
				Refresh(child.gameObject);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToList().ForEach(c => c.stopped = true);
		}

		private static void Step(Coroutine c)
		{
			if (!c.routine.MoveNext())
			{
				c.stopped = true;
				return;
			}
			c.frame = frame;
			// Any yielded value but WaitForSeconds waits one frame here; Unity waits until a
			// yielded Coroutine finishes.
			c.wake = c.routine.Current is WaitForSeconds w ? now + w.seconds : 0;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode
	{
		None = 0,
		R = 114
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => EngineHost.keys.Contains(key);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}

	public class Collider : Component
	{
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component
	{
		/// <summary>
		/// Reading this field gives the very Material that was set, whereas Unity's material getter
		/// gives the renderer its own copy.
		/// </summary>
		public Material material;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class ParticleSystemRenderer : Renderer
	{
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Animator : Behaviour
	{
	}

	/// <summary>
	/// A blank placeholder for a sound.
	/// </summary>
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop here; Unity's turns false when the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}
}
