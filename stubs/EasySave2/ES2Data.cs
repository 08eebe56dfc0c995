// Stands in for Easy Save 2's ES2Data: every tag of one file, read at once.
using System.Linq;
using System.Text.Json.Nodes;

public class ES2Data
{
	readonly string path;
	readonly JsonObject entries;

	internal ES2Data(string path, JsonObject entries)
	{
		this.path = path;
		this.entries = entries;
	}

	public string[] GetTags()
	{
		return entries.Select(entry => entry.Key).ToArray();
	}

	public bool TagExists(string tag)
	{
		return entries.ContainsKey(tag);
	}

	public T Load<T>(string tag)
	{
		return ES2.Read<T>(entries, tag, path);
	}
}
