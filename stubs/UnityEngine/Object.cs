// Stand-in for the Unity engine (not the engine itself): the objects, components and hierarchy that
// the scripts use, run by Engine. No physics and no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool destroyed;

		public string name {
			get { return this is Component c ? c.gameObject.name : _name; }
			set {
				if (this is Component c)
					c.gameObject.name = value;
				else
					_name = value;
			}
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && destroyed;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Gives the bare name, where Unity appends the type, as in "Cube
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString()
		{
			return name;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Clone(original, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Engine.Clone(original, parent);
		}

		public static void Destroy(Object obj)
		{
			// Destroys at once, where Unity defers destruction to the end of the current frame.
			Engine.Destroy(obj);
		}

		/// <summary>
		/// There is one scene and no scene loads here, so every object already lives until it is
		/// destroyed or Engine.Unload runs.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components)
				.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Engine.Attach(this, typeof(Transform));
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			var before = transform.Walk().Select(t => t.gameObject.activeInHierarchy).ToList();
			active = value;
			var all = transform.Walk().ToList();
			for (int i = 0; i < all.Count; i++) {
				bool now = all[i].gameObject.activeInHierarchy;
				if (now != before[i])
					Engine.ActiveChanged(all[i].gameObject, now);
			}
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public T GetComponent<T>()
		{
			return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = Engine.Attach(this, type);
			if (activeInHierarchy)
				Engine.Activate(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A method that no component has is skipped silently, where Unity's default
			// SendMessage logs a no-receiver error.
			foreach (Component c in components.ToList())
				Engine.Call(c, methodName, value);
		}

		public void BroadcastMessage(string methodName, object value = null)
		{
			foreach (Transform t in transform.Walk().ToList())
				t.gameObject.SendMessage(methodName, value);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An unknown tag gives an empty array here, where Unity throws for a tag that is not
			// defined.
			return Engine.objects.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public bool CompareTag(string tag)
		{
			return owner.CompareTag(tag);
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

	}

	public class Behaviour : Component
	{
		[SerializeField]
		private bool _enabled = true;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value)
					return;
				_enabled = value;
				if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy)
					Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal float wait;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Invocation> invokes = new List<Invocation>();
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		internal class Invocation
		{
			public string method;
			public float time, repeat;
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new Invocation { method = methodName, time = time });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Invocation { method = methodName, time = time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			invokes.RemoveAll(i => i.method == methodName);
		}

		/// <summary>
		/// Runs the routine to its first yield now, then on the frames as the engine does.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// Starts even on an inactive object, where Unity logs an error and does not start it.
			var co = new Coroutine { routine = routine };
			coroutines.Add(co);
			Engine.Resume(this, co);
			return co;
		}
	}

	public class Transform : Component, IEnumerable
	{
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		/// <summary>
		/// A plain field, not combined with the parent's rotation as Unity's world rotation is.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return _parent; } }

		public Vector3 position {
			// Adds only the parent's position, ignoring the parent's rotation and scale, which
			// Unity applies.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			Vector3 world = position;
			if (_parent != null)
				_parent.children.Remove(this);
			_parent = parent;
			if (parent != null)
				parent.children.Add(this);
			if (worldPositionStays)
				position = world;
		}

		/// <summary>
		/// Finds a child by name, or a descendant by a path of names such as "a/b".
		/// </summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		/// <summary>
		/// This transform and every descendant, parents before children.
		/// </summary>
		internal IEnumerable<Transform> Walk()
		{
			yield return this;
			foreach (Transform child in children.ToList())
				foreach (Transform t in child.Walk())
					yield return t;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}
}
