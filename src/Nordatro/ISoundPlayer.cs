/*
 * Contract for a sound being played. A caller can stop it at once or with a time argument, and
 * read its playing and active flags, its SoundState, audio type, bundle and audio ids, and clip
 * length.
 */
namespace Nordatro
{
	using AssetLoad;

	public interface ISoundPlayer
	{
		void Stop();

		void Stop(float time);
		
		bool IsPlaying { get; }

		bool IsActive { get; }

		SoundState State { get; }

		AudioType Type { get; }

		int BundleId { get; }

		int AudioId { get; }

		float ClipLength { get; }
	}

	public enum SoundState
	{
		Free,
		Load,
		Play,
		Stop,
	}
}
