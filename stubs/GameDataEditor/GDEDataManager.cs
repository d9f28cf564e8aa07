// Stand-in for the Game Data Editor plug-in's runtime, written from the records' calls: the data
// file's items as defaults, and the saved values over them, kept in a file in persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
	public abstract class IGDEData
	{
		protected string _key;

		public string Key { get { return _key; } }

		protected IGDEData(string key)
		{
			_key = key;
			Dictionary<string, object> dict;
			GDEDataManager.Get(key, out dict);
			LoadFromDict(key, dict);
		}

		/// <summary>
		/// The schema that a record type stands for: GDEUserData stands for "User".
		/// </summary>
		public string SchemaName<T>()
		{
			return GDEDataManager.SchemaOf(typeof(T));
		}

		public abstract Dictionary<string, object> SaveToDict();
		public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);
		public abstract void LoadFromSavedData(string dataKey);

		public virtual void UpdateCustomItems(bool rebuildKeyList)
		{
		}
	}

	public static class GDEDataManager
	{
		static readonly Dictionary<string, Dictionary<string, object>> items = new Dictionary<string, Dictionary<string, object>>();
		static readonly Dictionary<string, List<string>> keysBySchema = new Dictionary<string, List<string>>();
		static Dictionary<string, Dictionary<string, object>> saved = new Dictionary<string, Dictionary<string, object>>();

		static string SavePath { get { return Path.Combine(Application.persistentDataPath, "gde_save.json"); } }

		internal static string SchemaOf(Type type)
		{
			string name = type.Name;
			return name.Substring(3, name.Length - 7);
		}

		/// <summary>
		/// Reads the items of Resources/file (JSON, each with its "_gdeSchema"), then the save.
		/// </summary>
		public static bool Init(string file, bool encrypted)
		{
			items.Clear();
			keysBySchema.Clear();
			// The encrypted argument is ignored and the text is parsed as plain JSON, where the
			// plug-in decrypts an encrypted data file.
			var asset = Resources.Load(file, typeof(TextAsset)) as TextAsset;
			if (asset == null)
				return false;
			foreach (var item in Read(asset.text)) {
				items[item.Key] = item.Value;
				RegisterItem((string)item.Value["_gdeSchema"], item.Key);
			}
			saved = File.Exists(SavePath) ? Read(File.ReadAllText(SavePath)) : new Dictionary<string, Dictionary<string, object>>();
			return true;
		}

		static Dictionary<string, Dictionary<string, object>> Read(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
				return doc.RootElement.EnumerateObject().ToDictionary(item => item.Name,
					item => item.Value.EnumerateObject().ToDictionary(field => field.Name, field => Value(field.Value)));
		}

		static object Value(JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.True:
			case JsonValueKind.False:
				return e.GetBoolean();
			case JsonValueKind.Number:
				// Numbers are read only as Int32, so a fractional value throws here, where the
				// plug-in also has float fields.
				return e.GetInt32();
			case JsonValueKind.Array:
				return e.EnumerateArray().Select(x => x.GetInt32()).ToList();
			default:
				return e.GetString();
			}
		}

		public static bool Get(string key, out Dictionary<string, object> dict)
		{
			return items.TryGetValue(key, out dict);
		}

		public static List<T> GetAllItems<T>() where T : IGDEData
		{
			List<string> keys;
			if (!keysBySchema.TryGetValue(SchemaOf(typeof(T)), out keys))
				return new List<T>();
			return keys.ToList().Select(key => (T)Activator.CreateInstance(typeof(T), key)).ToList();
		}

		public static void RegisterItem(string schema, string key)
		{
			if (!keysBySchema.ContainsKey(schema))
				keysBySchema[schema] = new List<string>();
			if (!keysBySchema[schema].Contains(key))
				keysBySchema[schema].Add(key);
		}

		static void Set(string key, string field, object value)
		{
			if (!saved.ContainsKey(key))
				saved[key] = new Dictionary<string, object>();
			saved[key][field] = value is List<int> list ? new List<int>(list) : value;
		}

		static T Saved<T>(string key, string field, T defaultVal)
		{
			Dictionary<string, object> fields;
			object value;
			if (saved.TryGetValue(key, out fields) && fields.TryGetValue(field, out value))
				return value is List<int> list ? (T)(object)new List<int>(list) : (T)value;
			return defaultVal;
		}

		public static void SetBool(string key, string field, bool value) { Set(key, field, value); }
		public static void SetInt(string key, string field, int value) { Set(key, field, value); }
		public static void SetIntList(string key, string field, List<int> value) { Set(key, field, value); }
		public static bool GetBool(string key, string field, bool defaultVal) { return Saved(key, field, defaultVal); }
		public static int GetInt(string key, string field, int defaultVal) { return Saved(key, field, defaultVal); }
		public static List<int> GetIntList(string key, string field, List<int> defaultVal) { return Saved(key, field, defaultVal); }

		/// <summary>
		/// Drops the saved value, so that the data file's value is read again.
		/// </summary>
		public static void ResetToDefault(string key, string field)
		{
			Dictionary<string, object> fields;
			if (saved.TryGetValue(key, out fields))
				fields.Remove(field);
		}

		/// <summary>
		/// Keeps every value of the record as saved, lists changed in place included.
		/// </summary>
		public static void UpdateItem(IGDEData data, bool isRuntime = false)
		{
			foreach (var field in data.SaveToDict())
				if (field.Key != "_gdeSchema")
					Set(data.Key, field.Key, field.Value);
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(SavePath, JsonSerializer.Serialize(saved));
		}
	}

	public static class GDEExtensionMethods
	{
		public static void Merge(this Dictionary<string, object> dict, bool overwrite, Dictionary<string, object> other)
		{
			foreach (var pair in other)
				if (overwrite || !dict.ContainsKey(pair.Key))
					dict[pair.Key] = pair.Value;
		}

		public static Dictionary<string, object> ToGDEDict(this bool value, string key)
		{
			return new Dictionary<string, object> { { key, value } };
		}

		public static Dictionary<string, object> ToGDEDict(this int value, string key)
		{
			return new Dictionary<string, object> { { key, value } };
		}

		public static Dictionary<string, object> ToGDEDict(this List<int> value, string key)
		{
			return new Dictionary<string, object> { { key, value } };
		}

		public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value)
		{
			object found;
			bool ok = dict.TryGetValue(key, out found) && found is bool;
			value = ok && (bool)found;
			return ok;
		}

		public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
		{
			object found;
			bool ok = dict.TryGetValue(key, out found) && found is int;
			value = ok ? (int)found : 0;
			return ok;
		}

		/// <summary>
		/// Gives a copy, so that changing the record's list leaves the default as it is.
		/// </summary>
		public static bool TryGetIntList(this Dictionary<string, object> dict, string key, out List<int> value)
		{
			object found;
			bool ok = dict.TryGetValue(key, out found) && found is List<int>;
			value = ok ? new List<int>((List<int>)found) : null;
			return ok;
		}
	}
}
