/*
 * Drives the game from a script of text commands: Scene.Build makes the objects, one Engine.Step
 * runs the first frame, and Main then hands each remaining input line, split on spaces, to Run.
 * Run reaches the scene through Find, which resolves a slash path of names. It also uses
 * reflection helpers (Type, Component, Convert, Value) that look types up in GameController's
 * assembly and turn word arguments into typed values. Show formats any value that is returned or
 * read, and List prints the active part of the hierarchy in the same path form that Find accepts.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: builds the scene, runs its first frame, then turns each line of standard input into
/// what the engine would deliver (frames, clicks, drags, touches, trigger contacts) and prints what
/// it reads. It holds no game logic.
/// </summary>
public static class Program
{
	/// <summary>
	/// The time of one frame, in seconds.
	/// </summary>
	public const float FrameTime = 0.05f;

	public static void Main()
	{
		Scene.Build();
		Engine.Step(FrameTime);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			// Only a # in the first column marks a comment, because the test runs on the untrimmed
			// line, so an indented # line is run as a command; skipped lines are not echoed.
			if (line.Trim().Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			try {
				Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
			} catch (TargetInvocationException e) {
				Console.WriteLine("Exception: " + e.InnerException.Message);
			} catch (Exception e) {
				Console.WriteLine("Error: " + e.Message);
			}
		}
	}

	static void Run(string[] w)
	{
		switch (w[0]) {
		case "frames":
			// frames N steps N times at FrameTime each, so frames 20 advances 20 × 0.05 = 1
			// second; zero or a negative count steps nothing.
			for (int i = int.Parse(w[1]); i > 0; i--)
				Engine.Step(FrameTime);
			break;
		case "call":
			MethodInfo method = Type(w[2]).GetMethod(w[3], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
			// Every parameter is converted from the same word w[4], so this works only for methods
			// with no parameter or whose parameters all accept that one value.
			object[] args = method.GetParameters().Select(p => Convert(w[4], p.ParameterType)).ToArray();
			// Static methods get a null target, so PATH is not resolved for them but must still
			// fill w[1].
			object result = method.Invoke(method.IsStatic ? null : Component(w[1], w[2]), args);
			if (method.ReturnType != typeof(void))
				Console.WriteLine(Show(result));
			break;
		case "click":
			Find(w[1]).SendMessage("OnClick");
			break;
		case "set":
		case "get":
			// get/set PATH TYPE A.B.C [VALUE]: target and member advance together, and after the
			// loop member is the last segment and target the object that holds it.
			object target = null;
			MemberInfo member = null;
			Type type = Type(w[2]);
			string[] path = w[3].Split('.');
			for (int i = 0; i < path.Length; i++) {
				if (i > 0) {
					// From the second segment on, the previous value becomes the target and its
					// runtime type, not the declared one, is searched; a null value throws at
					// GetType.
					target = Value(member, target);
					type = target.GetType();
				}
				member = type.GetMember(path[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy)
					.First(m => m is FieldInfo || m is PropertyInfo);
				// Only the first segment needs the component at PATH; for a static first member
				// target stays null and PATH is never looked up.
				if (i == 0 && !IsStatic(member))
					target = Component(w[1], w[2]);
			}
			if (w[0] == "get") {
				Console.WriteLine(w[3] + " = " + Show(Value(member, target)));
			} else if (member is FieldInfo f) {
				f.SetValue(target, Convert(w[4], f.FieldType));
			} else {
				var p = (PropertyInfo)member;
				p.SetValue(target, Convert(w[4], p.PropertyType));
			}
			break;
		case "mouse":
			// Coordinates parse with the invariant culture, so the decimal point is always '.',
			// whatever the machine's locale.
			Input.SetMouse(w[1], float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture));
			break;
		case "touch":
			Input.SetTouch(w[1], float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture));
			break;
		case "hit":
		case "leave":
			Engine.Trigger(Find(w[1]), Find(w[2]), w[0] == "hit");
			break;
		case "list":
			// With a path, only that subtree is listed, labelled with the path as typed; without
			// one, each root is listed under the name Name gives it.
			var tops = w.Length > 1 ? new[] { Find(w[1]).transform } : Engine.Roots().Select(g => g.transform);
			foreach (Transform top in tops)
				List(top, w.Length > 1 ? w[1] : Name(top));
			break;
		case "seed":
			UnityEngine.Random.InitState(int.Parse(w[1]));
			break;
		default:
			Console.WriteLine("unknown command: " + w[0]);
			break;
		}
	}

	static bool IsStatic(MemberInfo m)
	{
		return m is FieldInfo f ? f.IsStatic : ((PropertyInfo)m).GetMethod.IsStatic;
	}

	static object Value(MemberInfo m, object target)
	{
		return m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target);
	}

	static Type Type(string name)
	{
		// Types match by simple name, and the first match wins; an unknown name makes First throw
		// InvalidOperationException.
		return typeof(GameController).Assembly.GetTypes().First(t => t.Name == name);
	}

	static object Component(string path, string type)
	{
		// The type word GameObject selects the object itself; any other name selects that
		// component on it, which GetComponent returns as null when the object has none.
		return type == "GameObject" ? Find(path) : (object)Find(path).GetComponent(Type(type));
	}

	static object Convert(string text, Type type)
	{
		if (type == typeof(GameObject))
			return Find(text);
		if (typeof(Component).IsAssignableFrom(type))
			return Find(text).GetComponent(type);
		if (type.IsEnum)
			return Enum.Parse(type, text);
		return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static string Show(object value)
	{
		// UnityEngine.Object's own == also reports a destroyed object as null, so such an object
		// prints as null instead of through ToString.
		if (value == null || value is UnityEngine.Object o && o == null)
			return "null";
		// This check comes before the IEnumerable test because Transform enumerates its children;
		// otherwise a Transform would print as a list of child transforms.
		if (value is UnityEngine.Object)
			return value.ToString();
		// Strings are excluded because they enumerate as chars; other collections print as [a, b,
		// c], with each element passed through Show again.
		if (value is IEnumerable list && !(value is string))
			return "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]";
		return System.Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A child's name, with #N where siblings share it: the Nth of them, from 1.
	/// </summary>
	static string Name(Transform t)
	{
		// Siblings are the roots for a top object and the parent's children otherwise, in
		// enumeration order; for example, two children named Dot give Dot#1 and Dot#2, while a
		// unique name gets no suffix.
		var same = (t.parent == null ? Engine.Roots().Select(g => g.transform) : t.parent.Cast<Transform>()).Where(s => s.gameObject.name == t.gameObject.name).ToList();
		return same.Count > 1 ? t.gameObject.name + "#" + (same.IndexOf(t) + 1) : t.gameObject.name;
	}

	static void List(Transform t, string path)
	{
		if (!t.gameObject.activeInHierarchy)
			return;
		Console.WriteLine(path + " " + t.position);
		foreach (Transform child in t)
			List(child, path + "/" + Name(child));
	}

	/// <summary>
	/// The object at a path of names from the top, such as "UI/MainPanel/Characters/2"; NAME#N
	/// picks the Nth of the siblings that share a name.
	/// </summary>
	public static GameObject Find(string path)
	{
		// Each part is matched by name among the children of the previous match, starting at the
		// roots; active state is not checked, so objects under the inactive Prefabs root are found
		// too.
		var level = Engine.Roots().Select(g => g.transform);
		Transform found = null;
		foreach (string part in path.Split('/')) {
			string[] pick = part.Split('#');
			var same = level.Where(t => t.gameObject.name == pick[0]).ToList();
			// Without #N the first match is taken; for example, Count#2 with three siblings named
			// Count takes same[1], the second, while with only one such sibling the path throws.
			int n = pick.Length > 1 ? int.Parse(pick[1]) : 1;
			if (same.Count < n)
				throw new ArgumentException("no object at " + path);
			found = same[n - 1];
			level = found.Cast<Transform>();
		}
		return found.gameObject;
	}
}
