// Replacement for the Audio Toolkit plug-in: AudioItem, a named sound of a category and its clip.
using UnityEngine;

public class AudioItem
{
	public enum LoopMode { DoNotLoop, LoopSubitem, LoopSequence, PlayGapless = 4 }

	public string Name;
	public LoopMode Loop = LoopMode.DoNotLoop;
	public AudioClip clip;
	public AudioCategory category;

	public void UnloadAudioClip() { if (clip != null) clip.UnloadAudioData(); }
}
