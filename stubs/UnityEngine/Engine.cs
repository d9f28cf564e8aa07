// Stand-in for the Unity engine's player loop (not the engine itself): builds a scene, runs the
// scripts' lifecycle, frames, invokes and coroutines, and reports trigger contacts for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static float time;
		static bool building;
		static readonly HashSet<Component> dying = new HashSet<Component>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// Runs build with no script running, then wakes the active components in creation order,
		/// as a scene load does.
		/// </summary>
		public static void Build(Action build)
		{
			building = true;
			try {
				build();
			} finally {
				building = false;
			}
			foreach (GameObject go in objects.ToList())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToList())
						Activate(c);
		}

		/// <summary>
		/// One frame of the given real time: physics moves, invokes and coroutines that are due,
		/// then Start and Update.
		/// </summary>
		public static void Step(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			foreach (GameObject go in objects.Where(o => o.activeInHierarchy).ToList())
				foreach (Rigidbody body in go.components.OfType<Rigidbody>())
					go.transform.position += body.velocity * Time.deltaTime;
			if (Time.timeScale > 0)
				foreach (MonoBehaviour mb in Behaviours().ToList())
					RunInvokes(mb);
			foreach (MonoBehaviour mb in Behaviours().ToList())
				foreach (Coroutine co in mb.coroutines.ToList())
					if (mb.coroutines.Contains(co) && (co.wait -= Time.deltaTime) <= 0)
						Resume(mb, co);
			var live = Behaviours().ToList();
			foreach (MonoBehaviour mb in live)
				if (!mb.started && Running(mb)) {
					mb.started = true;
					Call(mb, "Start", null);
				}
			foreach (MonoBehaviour mb in live)
				if (mb.started && Running(mb))
					Call(mb, "Update", null);
			Input.NextFrame();
		}

		/// <summary>
		/// Reports a trigger contact to both objects, each getting the other's collider; there is
		/// none unless both have a collider.
		/// </summary>
		public static void Trigger(GameObject a, GameObject b, bool enter)
		{
			string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
			Collider ca = a.GetComponent<Collider>();
			Collider cb = b.GetComponent<Collider>();
			if (ca != null && cb != null && a.activeInHierarchy && b.activeInHierarchy) {
				a.SendMessage(message, cb);
				b.SendMessage(message, ca);
			}
		}

		/// <summary>
		/// The objects at the top of the hierarchy, in creation order.
		/// </summary>
		public static GameObject[] Roots()
		{
			return objects.Where(o => o.transform.parent == null).ToArray();
		}

		/// <summary>
		/// Destroys every object, so that the next Build starts a clean scene.
		/// </summary>
		public static void Unload()
		{
			foreach (GameObject go in Roots())
				Destroy(go);
			objects.Clear();
			Time.timeScale = 1;
			Input.Reset();
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().Where(mb => !mb.destroyed);
		}

		static bool Running(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		static void RunInvokes(MonoBehaviour mb)
		{
			foreach (var inv in mb.invokes.ToList()) {
				inv.time -= Time.deltaTime;
				while (inv.time <= 0 && mb.invokes.Contains(inv) && !mb.destroyed) {
					if (inv.repeat > 0)
						inv.time += inv.repeat;
					else
						mb.invokes.Remove(inv);
					Call(mb, inv.method, null);
				}
			}
		}

		internal static void Resume(MonoBehaviour mb, Coroutine co)
		{
			co.wait = 0;
			bool more;
			try {
				more = co.routine.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (!more)
				mb.coroutines.Remove(co);
			else if (co.routine.Current is WaitForSeconds w)
				co.wait = w.seconds;
		}

		internal static Component Attach(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			return c;
		}

		/// <summary>
		/// Awake at the first activation, then OnEnable; no script runs while a scene is built.
		/// </summary>
		internal static void Activate(Component c)
		{
			if (building || c.destroyed || !c.gameObject.activeInHierarchy)
				return;
			if (c is ParticleSystem ps)
				ps.startTime = time;
			if (c is MonoBehaviour mb) {
				if (!mb.awoken) {
					mb.awoken = true;
					Call(mb, "Awake", null);
				}
				if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
					Call(mb, "OnEnable", null);
			}
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToList()) {
				if (active)
					Activate(c);
				else if (c is MonoBehaviour mb && mb.awoken && !building) {
					mb.coroutines.Clear();
					if (mb.enabled)
						Call(mb, "OnDisable", null);
				}
			}
		}

		/// <summary>
		/// Calls a method of a component by name, private ones too, with no argument or one; an
		/// exception is logged as the engine logs it.
		/// </summary>
		internal static void Call(Component c, string name, object arg)
		{
			if (c.destroyed)
				return;
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null)
				return;
			try {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}

		internal static void Destroy(Object obj)
		{
			if (obj == null)
				return;
			if (obj is Transform t)
				obj = t.gameObject;
			if (obj is GameObject go) {
				foreach (Transform each in go.transform.Walk().Reverse().ToList()) {
					foreach (Component c in each.gameObject.components.ToList())
						DestroyComponent(c);
					each.gameObject.destroyed = true;
					objects.Remove(each.gameObject);
				}
				go.transform.SetParent(null);
			} else if (obj is Component c) {
				DestroyComponent(c);
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed || !dying.Add(c))
				return;
			if (c is MonoBehaviour mb) {
				if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy)
					Call(mb, "OnDisable", null);
				mb.invokes.Clear();
				mb.coroutines.Clear();
				if (mb.awoken)
					Call(mb, "OnDestroy", null);
			}
			c.destroyed = true;
			dying.Remove(c);
		}

		/// <summary>
		/// Copies the hierarchy of original with its components and their serialized fields; a
		/// reference into the copied hierarchy is pointed at its copy.
		/// </summary>
		internal static Object Clone(Object original, Transform parent)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component from)
					CopyFields(from, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			if (parent != null)
				copy.transform.SetParent(parent, false);
			else
				copy.transform.localPosition = source.transform.position;
			if (copy.activeInHierarchy)
				foreach (Transform t in copy.transform.Walk().ToList())
					if (t.gameObject.activeInHierarchy)
						foreach (Component c in t.gameObject.components.ToList())
							Activate(c);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
				map[c] = Attach(copy, c.GetType());
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(to, Map(f.GetValue(from), map));
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			switch (value) {
			case null:
				return null;
			case Object o:
				return map.TryGetValue(o, out Object copy) ? copy : o;
			case Array a:
				var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					array.SetValue(Map(a.GetValue(i), map), i);
				return array;
			case IList list when value.GetType().IsGenericType:
				var copyList = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copyList.Add(Map(item, map));
				return copyList;
			}
			if (value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false) && !(value is string))
				return value.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			return value;
		}
	}
}
