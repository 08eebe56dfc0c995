// Stands in for Easy Save 2's ES2Reader: reads tagged values of one file, which is read once when the reader is made.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

public class ES2Reader : IDisposable
{
	readonly string path;
	readonly JsonObject entries;

	ES2Reader(string path)
	{
		this.path = path;
		entries = ES2.ReadFile(path);
	}

	public static ES2Reader Create(string path, ES2Settings settings)
	{
		return new ES2Reader(path);
	}

	public T Read<T>(string tag)
	{
		return ES2.Read<T>(entries, tag, path);
	}

	public T[] ReadArray<T>(string tag)
	{
		return ES2.Read<T[]>(entries, tag, path);
	}

	public List<T> ReadList<T>(string tag)
	{
		return ES2.Read<List<T>>(entries, tag, path);
	}

	public void Dispose() { }
}
