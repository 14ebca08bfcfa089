// Stand-in for the Unity engine's PlayerPrefs (not the engine's code): saved values kept in a JSON file, so
// that a saved game survives a restart of the program.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		/// <summary>The file the values are kept in; a setting, so that tests can use their own.</summary>
		public static string path = "PlayerPrefs.json";
		static Store store;
		static string storePath;

		static Store Values
		{
			get
			{
				if (store == null || storePath != path)
				{
					storePath = path;
					store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
				}
				return store;
			}
		}

		static void Save()
		{
			File.WriteAllText(path, JsonSerializer.Serialize(Values));
		}

		public static int GetInt(string key)
		{
			int value;
			return Values.ints.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Values.strings.Remove(key);
			Values.ints[key] = value;
			Save();
		}

		public static string GetString(string key)
		{
			string value;
			return Values.strings.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Values.ints.Remove(key);
			Values.strings[key] = value;
			Save();
		}

		public static bool HasKey(string key)
		{
			return Values.ints.ContainsKey(key) || Values.strings.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			store = new Store();
			storePath = path;
			Save();
		}
	}
}
