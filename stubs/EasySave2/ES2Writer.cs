// Stands in for Easy Save 2's ES2Writer: gathers tagged values and writes them into the file on Save, keeping its other tags.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

public class ES2Writer : IDisposable
{
	readonly string path;
	readonly Dictionary<string, JsonNode> written = new Dictionary<string, JsonNode>();

	ES2Writer(string path)
	{
		this.path = path;
	}

	public static ES2Writer Create(string path, ES2Settings settings)
	{
		return new ES2Writer(path);
	}

	public void Write<T>(T value, string tag)
	{
		written[tag] = JsonSerializer.SerializeToNode(value, ES2.Json);
	}

	/// <summary>Tags written here replace the same tags in the file; the others stay.</summary>
	public void Save()
	{
		var entries = ES2.ReadFile(path);
		foreach (var entry in written) entries[entry.Key] = entry.Value;
		ES2.WriteFile(path, entries);
	}

	public void Dispose() { }
}
