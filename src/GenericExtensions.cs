using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Null-tolerant lookups over arrays and lists.
/// </summary>
public static class GenericExtensions
{
	/// <summary>
	/// A null source counts as empty.
	/// </summary>
	public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
	{
		return source == null || !source.Any();
	}

	/// <summary>
	/// The first element that matches, or default when none does or the source is null.
	/// </summary>
	public static T FindData<T>(this IEnumerable<T> source, Func<T, bool> match)
	{
		return source == null ? default(T) : source.FirstOrDefault(match);
	}

	/// <summary>
	/// The index of the first element that matches, or -1.
	/// </summary>
	public static int FindDataIndex<T>(this IEnumerable<T> source, Func<T, bool> match)
	{
		if (source == null) return -1;
		int index = 0;
		foreach (var item in source)
		{
			if (match(item)) return index;
			index++;
		}
		return -1;
	}

	/// <summary>
	/// The element at index, or default when the source is null or the index is out of range.
	/// </summary>
	public static T TryFindIndex<T>(this IList<T> source, int index)
	{
		return source != null && 0 <= index && index < source.Count ? source[index] : default(T);
	}

	/// <summary>
	/// The number of elements; a null source counts 0.
	/// </summary>
	public static int TryCount<T>(this ICollection<T> source)
	{
		return source == null ? 0 : source.Count;
	}

	public static bool AnyData<T>(this IEnumerable<T> source, Func<T, bool> match)
	{
		return source != null && source.Any(match);
	}

	/// <summary>
	/// True when every element matches; a null source counts as empty.
	/// </summary>
	public static bool AllData<T>(this IEnumerable<T> source, Func<T, bool> match)
	{
		return source == null || source.All(match);
	}

	/// <summary>
	/// The number of elements that match; a null match counts every element, a null source 0.
	/// </summary>
	public static int CountData<T>(this IEnumerable<T> source, Func<T, bool> match)
	{
		if (source == null) return 0;
		return match == null ? source.Count() : source.Count(match);
	}

	/// <summary>
	/// The element with the smallest key (the first of equals), or default when there is none.
	/// </summary>
	public static T FindMin<T, K>(this IEnumerable<T> source, Func<T, K> key) where K : IComparable<K>
	{
		return source == null ? default(T) : source.OrderBy(key).FirstOrDefault();
	}

	/// <summary>
	/// The element with the largest key (the first of equals), or default when there is none.
	/// </summary>
	public static T FindMax<T, K>(this IEnumerable<T> source, Func<T, K> key) where K : IComparable<K>
	{
		return source == null ? default(T) : source.OrderByDescending(key).FirstOrDefault();
	}

	/// <summary>
	/// The value under key, or default when the key is missing.
	/// </summary>
	public static V TryGetValue<K, V>(this Dictionary<K, V> dictionary, K key)
	{
		V value;
		return dictionary.TryGetValue(key, out value) ? value : default(V);
	}
}
