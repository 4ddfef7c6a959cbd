// Stand-in for Easy Save 2 (ES2, ES2Settings, ES2Init), written from the game's callers: a real
// key-value store, one JSON file per save location under Application.persistentDataPath, each key
// holding {type, value}. Save writes at once; Load throws for a missing key or a value stored as
// another type (a nullable type counts as its underlying type).
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public class ES2Settings
{
	public enum SaveLocation { File }

	public SaveLocation saveLocation = SaveLocation.File;

	public ES2Settings() { }
	public ES2Settings(SaveLocation saveLocation) { this.saveLocation = saveLocation; }
}

public class ES2Init
{
	/// <summary>Easy Save's start-up; the store here needs none.</summary>
	public void Awake() { }
}

public static class ES2
{
	static readonly JsonSerializerOptions Indented = new JsonSerializerOptions { WriteIndented = true };

	public static bool Exists(string key, ES2Settings settings)
	{
		return Read(settings).ContainsKey(key);
	}

	public static void Save<T>(T value, string key, ES2Settings settings)
	{
		Type type = Stored(typeof(T));
		JsonObject store = Read(settings);
		store[key] = new JsonObject { ["type"] = type.FullName, ["value"] = JsonSerializer.SerializeToNode(value, type) };
		Write(store, settings);
	}

	public static T Load<T>(string key, ES2Settings settings)
	{
		JsonObject store = Read(settings);
		if (!store.ContainsKey(key))
			throw new InvalidOperationException("ES2: no data saved with the key \"" + key + "\"");
		Type type = Stored(typeof(T));
		string savedType = (string)store[key]["type"];
		if (savedType != type.FullName)
			throw new InvalidOperationException("ES2: \"" + key + "\" holds a " + savedType + ", not a " + type.FullName);
		return (T)store[key]["value"].Deserialize(type);
	}

	public static void Delete(string key, ES2Settings settings)
	{
		JsonObject store = Read(settings);
		if (store.Remove(key))
			Write(store, settings);
	}

	static void Write(JsonObject store, ES2Settings settings)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(PathOf(settings), store.ToJsonString(Indented));
	}

	static Type Stored(Type t) { return Nullable.GetUnderlyingType(t) ?? t; }

	static string PathOf(ES2Settings settings)
	{
		return Path.Combine(Application.persistentDataPath, "ES2-" + settings.saveLocation + ".json");
	}

	static JsonObject Read(ES2Settings settings)
	{
		string path = PathOf(settings);
		return File.Exists(path) ? (JsonObject)JsonNode.Parse(File.ReadAllText(path)) : new JsonObject();
	}
}
