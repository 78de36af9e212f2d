// Stand-in for Easy Save 2 (the save-data plug-in): typed values (int, float, bool, string) by key
// in one file in the save folder (Application.persistentDataPath), so progress survives a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
	static string FilePath { get { return Path.Combine(Application.persistentDataPath, "es2.json"); } }

	static Dictionary<string, string[]> Read()
	{
		if (!File.Exists(FilePath)) {
			return new Dictionary<string, string[]>();
		}
		return JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath));
	}

	public static bool Exists(string identifier) { return Read().ContainsKey(identifier); }

	public static T Load<T>(string identifier)
	{
		string[] entry = Read()[identifier];
		if (entry[0] != typeof(T).Name) {
			throw new InvalidCastException(identifier + " holds a " + entry[0] + ", not a " + typeof(T).Name);
		}
		return (T)Convert.ChangeType(entry[1], typeof(T), CultureInfo.InvariantCulture);
	}

	public static void Save<T>(T data, string identifier)
	{
		Dictionary<string, string[]> values = Read();
		values[identifier] = new string[] { typeof(T).Name, Convert.ToString(data, CultureInfo.InvariantCulture) };
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
	}
}

public class ES2Settings
{
	public enum SaveLocation { File }
}

public static class ES2GlobalSettings
{
	/// <summary>
	/// Save and Load never read this setting here, so every value goes to the one JSON file; in
	/// Easy Save 2 it picks where saves go by default.
	/// </summary>
	public static ES2Settings.SaveLocation defaultSaveLocation { get; set; }
}
