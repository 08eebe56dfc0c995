// Replacement for the Audio Toolkit plug-in: AudioCategory, a named group of audio items with one volume.
using System.Collections.Generic;

public class AudioCategory
{
	public string Name;
	public float Volume = 1f;
	public readonly List<AudioItem> AudioItems = new List<AudioItem>();

	public AudioCategory(string name) { Name = name; }
}
