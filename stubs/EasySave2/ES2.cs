// Stands in for Easy Save 2's ES2: a save file of tagged values (a JSON object, tag -> value); encryption settings are accepted and ignored.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

public static class ES2
{
	internal static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true };

	/// <summary>A relative path is taken under Application.persistentDataPath.</summary>
	internal static string FullPath(string path)
	{
		return Path.IsPathRooted(path) ? path : Path.Combine(UnityEngine.Application.persistentDataPath, path);
	}

	/// <summary>The file's tags and values; an empty set when there is no file.</summary>
	internal static JsonObject ReadFile(string path)
	{
		var full = FullPath(path);
		if (!File.Exists(full)) return new JsonObject();
		return JsonNode.Parse(File.ReadAllText(full)) as JsonObject ?? new JsonObject();
	}

	internal static void WriteFile(string path, JsonObject entries)
	{
		var full = FullPath(path);
		var folder = Path.GetDirectoryName(full);
		if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
		File.WriteAllText(full, entries.ToJsonString());
	}

	internal static T Read<T>(JsonObject entries, string tag, string path)
	{
		JsonNode node;
		if (tag == null || !entries.TryGetPropertyValue(tag, out node))
			throw new KeyNotFoundException("Tag '" + tag + "' was not found in " + path);
		return node == null ? default(T) : node.Deserialize<T>(Json);
	}

	static string Tag(ES2Settings settings)
	{
		return settings != null ? settings.tag : null;
	}

	public static bool Exists(string path)
	{
		return File.Exists(FullPath(path));
	}

	/// <summary>Without a tag: does the file exist; with one: does the file hold that tag.</summary>
	public static bool Exists(string path, ES2Settings settings)
	{
		var tag = Tag(settings);
		if (tag == null) return Exists(path);
		return Exists(path) && ReadFile(path).ContainsKey(tag);
	}

	/// <summary>Adds or replaces the settings' tag, keeping the file's other tags.</summary>
	public static void Save<T>(T value, string path, ES2Settings settings)
	{
		var entries = ReadFile(path);
		entries[Tag(settings) ?? string.Empty] = JsonSerializer.SerializeToNode(value, Json);
		WriteFile(path, entries);
	}

	public static T Load<T>(string path, ES2Settings settings)
	{
		return Read<T>(ReadFile(path), Tag(settings), path);
	}

	public static T[] LoadArray<T>(string path, ES2Settings settings)
	{
		return Load<T[]>(path, settings);
	}

	public static Dictionary<K, V> LoadDictionary<K, V>(string path, ES2Settings settings)
	{
		return Load<Dictionary<K, V>>(path, settings);
	}

	public static void Delete(string path)
	{
		var full = FullPath(path);
		if (File.Exists(full)) File.Delete(full);
	}

	/// <summary>Without a tag the whole file goes; with one, only that tag.</summary>
	public static void Delete(string path, ES2Settings settings)
	{
		var tag = Tag(settings);
		if (tag == null) { Delete(path); return; }
		var entries = ReadFile(path);
		if (entries.Remove(tag)) WriteFile(path, entries);
	}

	public static string[] GetTags(string path, ES2Settings settings)
	{
		return ReadFile(path).Select(entry => entry.Key).ToArray();
	}

	public static ES2Data LoadAll(string path, ES2Settings settings)
	{
		return new ES2Data(path, ReadFile(path));
	}
}
