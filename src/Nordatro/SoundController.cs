/*
 * Acts as a static front over SoundManager.Instance for sound effects, voices, system voices and
 * BGM. Each volume setter also writes the value to GameData when save is true. The class tracks
 * BGM itself in three fields: playBgmId for the track requested now, lastBgmId for the last track
 * ever requested, and bgmSound for the player that is sounding. SetVolumeBGM uses these fields to
 * stop the music when the volume drops to zero and to replay it when the volume comes back.
 */
using UnityEngine;
using Nordatro;

namespace Nordatro
{
	public static class SoundController
	{
		/// <summary>
		/// Not cleared by StopBGM, so SetVolumeBGM can replay this track later; 0 means no track
		/// has been played yet.
		/// </summary>
		static int lastBgmId;
		static int playBgmId = -1;
		/// <summary>
		/// Set when SoundManager reports that playback started, and cleared on stop or finish.
		/// </summary>
		static ISoundPlayer bgmSound;

		/// <summary>
		/// The BGM now requested or playing, -1 when stopped; screens keep it to play it again on
		/// closing.
		/// </summary>
		public static int PlayBgmId {
			get { return playBgmId; }
		}


		#region SE
		public static ISoundPlayer PlaySE (Sound.SE se, System.Action<ISoundPlayer> onStart = null, System.Action<ISoundPlayer> onFinish = null)
		{
			return PlaySE ((int) se, onStart, onFinish);
		}
		

		public static ISoundPlayer PlaySE (int id, System.Action<ISoundPlayer> onStart = null, System.Action<ISoundPlayer> onFinish = null)
		{
			return SoundManager.Instance.PlaySE (id, onStart, onFinish);
		}
		

		public static void StopSE (int assetId = -1, int audioId = -1, int fade = 0)
		{
			SoundManager.Instance.StopSE (assetId, audioId, fade);
		}
		

		public static void SetVolumeSE (float value, bool save = true)
		{
			SoundManager.Instance.SEVolume = value;
			if (save) {
				GameData.VolumeSE = value;
			}
		}
		

		public static float GetVolumeSE ()
		{
			return SoundManager.Instance.SEVolume;
		}
		

		public static void LoadSE (System.Action onFinish, params int[] audioIds)
		{
			SoundManager.Instance.LoadSE (onFinish, audioIds);
		}
		#endregion
		

		#region Voice
		public static ISoundPlayer PlayVoice (int assetId, int audioId, bool raise = false, System.Action<ISoundPlayer> onStart = null, System.Action<ISoundPlayer> onFinish = null)
		{
			return SoundManager.Instance.PlayVoice (assetId, audioId, raise, onStart, onFinish);
		}
		

		public static void StopVoice (int assetId = -1, int audioId = -1, float fade = 0)
		{
			SoundManager.Instance.StopVoice (assetId, audioId, fade);
		}
		

		public static void SetVolumeVoice (float value, bool save = true)
		{
			// Voice is stored at a quarter of the setting; a setting of 1 gives 0.25, and
			// GetVolumeVoice divides by 0.25 again, capped at 1.
			SoundManager.Instance.VoiceVolume = value * 0.25f;
			if (save) {
				GameData.VolumeVoice = value;
			}
		}
		

		public static float GetVolumeVoice ()
		{
			return Mathf.Min (1f, SoundManager.Instance.VoiceVolume / 0.25f);
		}
		

		public static void LoadVoice (System.Action onFinish, int assetId, params int[] audioIds)
		{
			SoundManager.Instance.LoadVoice (onFinish, assetId, audioIds);
		}


		/// <summary>
		/// Ridy's system voices (menu voices), played at their own volume.
		/// </summary>
		public static ISoundPlayer PlaySystemVoice (int assetId, int audioId, bool raise = false, System.Action<ISoundPlayer> onFinish = null)
		{
			// No start callback is passed for system voices.
			return SoundManager.Instance.PlaySystemVoice (assetId, audioId, raise, null, onFinish);
		}


		public static void SetVolumeRidyVoice (float value, bool save = true)
		{
			SoundManager.Instance.RidyVolume = value;
			if (save) {
				GameData.VolumeRidy = value;
			}
		}


		public static float GetVolumeRidyVoice ()
		{
			return SoundManager.Instance.RidyVolume;
		}
		#endregion
		

		#region BGM
		public static void PlayBGM (Sound.BGM bgm)
		{
			PlayBGM ((int) bgm);
		}
		

		public static void PlayBGM (int audioId)
		{
			// Returns without restarting if this track is already playing or already requested, so
			// repeated calls with the same id do nothing.
			if (bgmSound != null && bgmSound.AudioId == audioId) {
				return;
			}
			
			if (playBgmId == audioId) {
				return;
			}
			
			playBgmId = audioId;
			lastBgmId = audioId;
			
			
			// When playback starts, the old player is stopped and the new one takes its place;
			// when playback finishes, bgmSound is cleared.
			SoundManager.Instance.PlayBGM (audioId,
			                               sound => ChangeBGM (sound),
			                               sound => bgmSound = null
			                              );
		}
		
		
		static void ChangeBGM (ISoundPlayer sound)
		{
			if (bgmSound != null) {
				bgmSound.Stop ();
			}
			bgmSound = sound;
		}
		
		
		public static void StopBGM (float fade = 0f)
		{
			if (bgmSound != null) {
				bgmSound.Stop (fade);
				bgmSound = null;
			}
			
			// -1 marks the music as stopped even if no player existed, so a later PlayBGM of the
			// same id plays it again.
			playBgmId = -1;
		}
		
		
		public static void SetVolumeBGM (float value, bool save = true)
		{
			SoundManager.Instance.BGMVolume = value;
			if (save) {
				GameData.VolumeBGM = value;
			}
			
			// Example: setting the volume to 0 calls StopBGM; raising it to 0.5 later, with
			// lastBgmId 3 and no player, replays track 3.
			if (0 < SoundManager.Instance.BGMVolume) {
				if (0 < lastBgmId && bgmSound == null) {
					PlayBGM (lastBgmId);
				}
			} else {
				StopBGM ();
			}
		}
		
		
		public static float GetVolumeBGM ()
		{
			return SoundManager.Instance.BGMVolume;
		}
		

		public static void LoadBGM (System.Action onFinish, params int[] audioIds)
		{
			SoundManager.Instance.LoadBGM (onFinish, audioIds);
		}
		#endregion
	}
}
