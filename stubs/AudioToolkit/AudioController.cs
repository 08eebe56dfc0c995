// Replacement for the Audio Toolkit plug-in: AudioController, the categories and items by name, and the playing audio objects.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	static readonly Dictionary<string, AudioCategory> categories = new Dictionary<string, AudioCategory>();
	static readonly Dictionary<string, AudioItem> items = new Dictionary<string, AudioItem>();
	static readonly List<AudioObject> playing = new List<AudioObject>();
	static AudioObject music;

	// A category is made the first time it is asked for, as the scene's controller would have it set up.
	public static AudioCategory GetCategory(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		if (!categories.TryGetValue(name, out AudioCategory c)) categories[name] = c = new AudioCategory(name);
		return c;
	}

	public static AudioItem AddToCategory(AudioCategory category, AudioClip audioClip, string audioID)
	{
		AudioItem item = new AudioItem { Name = audioID, clip = audioClip, category = category };
		category.AudioItems.Add(item);
		items[audioID] = item;
		return item;
	}
	public static AudioItem GetAudioItem(string audioID)
	{
		return audioID != null && items.TryGetValue(audioID, out AudioItem i) ? i : null;
	}
	public static bool IsValidAudioID(string audioID) { return GetAudioItem(audioID) != null; }
	public static bool RemoveAudioItem(string audioID)
	{
		AudioItem item = GetAudioItem(audioID);
		if (item == null) return false;
		items.Remove(audioID);
		if (item.category != null) item.category.AudioItems.Remove(item);
		return true;
	}

	/// <summary>
	/// No AudioSource is made here, so nothing is heard, unlike Audio Toolkit, which plays the item
	/// through an AudioSource; the object only counts down the clip's length.
	/// </summary>
	public static AudioObject Play(string audioID, Vector3 worldPosition, Transform parentObj = null)
	{
		AudioItem item = GetAudioItem(audioID);
		if (item == null) { Debug.LogWarning("Audio item with name '" + audioID + "' does not exist"); return null; }
		GameObject go = new GameObject("AudioObject:" + audioID);
		if (parentObj != null) go.transform.SetParent(parentObj, false);
		go.transform.position = worldPosition;
		AudioObject o = go.AddComponent<AudioObject>();
		o.audioID = audioID;
		o.audioItem = item;
		o.Begin();
		playing.Add(o);
		return o;
	}
	public static AudioObject PlayMusic(string audioID, Vector3 worldPosition, Transform parentObj = null)
	{
		StopMusic(0f);
		music = Play(audioID, worldPosition, parentObj);
		return music;
	}

	public static bool StopMusic(float fadeOut)
	{
		if (music == null) return false;
		music.Stop(fadeOut);
		music = null;
		return true;
	}
	public static bool Stop(string audioID, float fadeOutLength)
	{
		bool any = false;
		foreach (AudioObject o in playing.ToArray()) if (o != null && o.audioID == audioID) { o.Stop(fadeOutLength); any = true; }
		return any;
	}
	public static void StopCategory(string categoryName, float fadeOut)
	{
		foreach (AudioObject o in playing.ToArray())
			if (o != null && o.category != null && o.category.Name == categoryName) o.Stop(fadeOut);
	}

	public static bool IsPlaying(string audioID)
	{
		foreach (AudioObject o in playing) if (o != null && o.audioID == audioID && o.IsPlaying()) return true;
		return false;
	}

	public static void SetCategoryVolume(string name, float volume) { GetCategory(name).Volume = volume; }

	internal static void Forget(AudioObject o)
	{
		playing.Remove(o);
		if (music == o) music = null;
	}
}
