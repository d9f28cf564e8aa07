// Stand-in for the Unity engine's runtime services (not the engine itself): time, input, random,
// logging, resources, audio, sprites, a body that moves, particles, the camera, attributes and the
// Android bridge, each doing only what the scripts ask of it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// Set by the host for the next frames: a press or a release lasts one frame. On a touch the
	/// mouse position follows the finger, as the engine simulates it.
	/// </summary>
	public static class Input
	{
		public static bool mousePresent = true;
		public static Vector3 mousePosition;
		public static int touchCount;
		static bool down, held, up;
		static Touch touch;

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static Touch GetTouch(int index) { return touch; }

		/// <summary>
		/// The mouse: "down", "drag" or "up" at a point in pixels.
		/// </summary>
		public static void SetMouse(string action, float x, float y)
		{
			mousePresent = true;
			mousePosition = new Vector3(x, y, 0);
			down = action == "down";
			up = action == "up";
			held = action != "up";
		}

		/// <summary>
		/// The finger: "began", "moved" or "ended" at a point in pixels.
		/// </summary>
		public static void SetTouch(string action, float x, float y)
		{
			mousePresent = false;
			mousePosition = new Vector3(x, y, 0);
			touch.position = new Vector2(x, y);
			touch.phase = action == "began" ? TouchPhase.Began : action == "ended" ? TouchPhase.Ended : TouchPhase.Moved;
			touchCount = 1;
		}

		internal static void NextFrame()
		{
			down = up = false;
			if (touch.phase == TouchPhase.Ended)
				touchCount = 0;
			else if (touch.phase == TouchPhase.Began)
				touch.phase = TouchPhase.Stationary;
		}

		internal static void Reset()
		{
			down = held = up = false;
			touchCount = 0;
			mousePresent = true;
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed)
		{
			random = new System.Random(seed);
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message, Object context = null)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception);
		}
	}

	/// <summary>
	/// persistentDataPath comes from the GAME_SAVE_DIR setting, else the folder "save" under the
	/// working folder.
	/// </summary>
	public static class Application
	{
		public static string identifier = "com.DefaultCompany.Game";
		public static string persistentDataPath = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? Path.Combine(Environment.CurrentDirectory, "save");
	}

	/// <summary>
	/// Loads from the Resources folder beside the program: a TextAsset with the file's text, or a
	/// Sprite where a file of that path exists, else null.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

		public static Object Load(string path, Type type)
		{
			if (loaded.TryGetValue((path, type), out Object asset))
				return asset;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null)
				return null;
			string name = Path.GetFileName(path);
			if (type == typeof(TextAsset))
				asset = new TextAsset { name = name, text = File.ReadAllText(file) };
			else if (type == typeof(Sprite))
				asset = new Sprite { name = name };
			return loaded[(path, type)] = asset;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Sprite : Object
	{
	}

	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Plays nothing: which clip is set and whether it is muted can be read.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;

		public void Play()
		{
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	/// <summary>
	/// Moves its object by its velocity every frame.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
	}

	/// <summary>
	/// Alive for its duration after it is activated.
	/// </summary>
	public class ParticleSystem : Component
	{
		public float duration = 1;
		internal float startTime;

		public bool IsAlive()
		{
			return gameObject.activeInHierarchy && Engine.time - startTime < duration;
		}
	}

	/// <summary>
	/// A plain top-down orthographic view: world x to screen x, world z to screen y, the depth kept,
	/// pixelsPerUnit pixels to a world unit and the camera's position at the screen's centre.
	/// </summary>
	public class Camera : Behaviour
	{
		public float pixelsPerUnit = 100;
		public float pixelWidth = 720, pixelHeight = 1280;

		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * pixelsPerUnit + pixelWidth / 2, (p.z - c.z) * pixelsPerUnit + pixelHeight / 2, p.y);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - pixelWidth / 2) / pixelsPerUnit + c.x, p.z, (p.y - pixelHeight / 2) / pixelsPerUnit + c.z);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class HideInInspector : Attribute
	{
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public class SerializeField : Attribute
	{
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	/// <summary>
	/// Stand-in for the Android device: each call is printed and nothing else happens. An object
	/// prints as its class and the values it was made from.
	/// </summary>
	public class AndroidJavaObject
	{
		readonly string description;

		public AndroidJavaObject(string className, params object[] args)
		{
			description = args.Length == 0 ? className : className + "(" + string.Join(", ", args) + ")";
		}

		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("Android: " + description + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Console.WriteLine("Android: " + description + "." + methodName + "(" + string.Join(", ", args) + ")");
			return (T)(object)new AndroidJavaObject(description + "." + methodName, args);
		}

		public T GetStatic<T>(string fieldName)
		{
			string field = description + "." + fieldName;
			return typeof(T) == typeof(string) ? (T)(object)field : (T)(object)new AndroidJavaObject(field);
		}

		public override string ToString()
		{
			return description;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
