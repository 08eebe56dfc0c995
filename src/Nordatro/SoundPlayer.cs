using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using DG.Tweening;

namespace Nordatro
{
	/// <summary>
	/// サウンド再生クラス
	/// </summary>
	public class SoundPlayer : MonoBehaviour, ISoundPlayer
	{
		/// <summary>
		/// 音声再生コンポーネント
		/// </summary>
		[SerializeField]
		private AudioSource audioSource;

		/// <summary>
		/// 状態
		/// </summary>
		public SoundState State { get; private set; }

		/// <summary>
		/// 種類
		/// </summary>
		public AssetLoad.AudioType Type { get; private set; }

		/// <summary>
		/// バンドルID
		/// </summary>
		public int BundleId { get; private set; }

		/// <summary>
		/// オーディオID
		/// </summary>
		public int AudioId { get; private set; }

		/// <summary>
		/// 開始時に呼ばれるメソッド
		/// </summary>
		public System.Action<ISoundPlayer> OnStart { get; set; }

		/// <summary>
		/// 終了時に呼ばれるメソッド
		/// </summary>
		public System.Action<ISoundPlayer> OnFinish { get; set; }

		/// <summary>
		/// 音声再生フラグの取得
		/// </summary>
		public bool IsPlaying
		{
			get { return this.audioSource.isPlaying; }
		}
		/// <summary>
		/// 使用中かどうか
		/// </summary>
		public bool IsActive
		{
			// Load and Play count as in use; Stop and Free do not, so Stop and StopAll leave
			// stopped players alone.
			get { return this.State == SoundState.Load || this.State == SoundState.Play; }
		}

		/// <summary>
		/// 音声の再生時間
		/// </summary>
		public float ClipLength
		{
			get
			{
				return this.audioSource.clip != null ? this.audioSource.clip.length : 0f;
			}
		}

		/// <summary>
		/// アクティブ化
		/// </summary>
		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		/// <summary>
		/// セットアップ
		/// </summary>
		/// <param name="audioType">オーディオタイプ</param>
		public void Setup(AssetLoad.AudioType audioType, int bundleId, int audioId)
		{
			this.State = SoundState.Load;
			this.Type = audioType;
			this.BundleId = bundleId;
			this.AudioId = audioId;
		}

		/// <summary>
		/// 再生
		/// </summary>
		/// <param name="clip">オーディオ</param>
		/// <param name="output">出力先の識別子</param>
		/// <param name="loop">ループ再生か</param>
		public void Play(AudioClip clip, AudioMixerGroup output, bool loop = false)
		{
			this.State = SoundState.Play;

			// Resets volume because a fade or Clear may have left it at 0.
			this.audioSource.volume = 1f;
			this.audioSource.clip = clip;
			this.audioSource.outputAudioMixerGroup = output;
			this.audioSource.loop = loop;
			this.audioSource.Play();
			this.CallStart();
		}

		/// <summary>
		/// 開始時に呼ばれるメソッドがあれば呼ぶ
		/// </summary>
		public void CallStart()
		{
			if (OnStart != null)
			{
				OnStart(this);
				// Each callback is cleared after it is invoked, so it runs at most once even when
				// several paths call CallStart or CallFinish.
				OnStart = null;
			}
		}

		/// <summary>
		/// 停止
		/// </summary>
		/// <param name="time">フェード時間</param>
		public void Stop(float time)
		{
			// A zero fade stops at once and kills any running fade tween; a
			// nonzero fade while one is already running is ignored.
			if (time == 0f)
			{
				if (this.stopFade != null)
				{
					this.stopFade.Kill();
				}
				this.stopFade = null;
				Stop();
				return;
			}

			if (this.stopFade == null)
			{
				stopFade = this.audioSource.DOFade(0f, time);
				this.stopFade.OnComplete(() =>
				{
					this.stopFade = null;
					Stop();
				});
			}
		}

		// 停止演出の再生ハンドル
		private DG.Tweening.Tween stopFade = null;

		/// <summary>
		/// 停止
		/// </summary>
		public void Stop()
		{
			// Relies on the order of the SoundState values: Stop and every later state make this a
			// no-op, so OnFinish does not fire twice.
			if (this.State >= SoundState.Stop)
			{
				return;
			}

			this.State = SoundState.Stop;

			// フェードしてたら止める
			if (this.stopFade != null)
			{
				this.stopFade.Kill();
				this.stopFade = null;
			}
			
			// 再生中なら止める
			if (this.IsPlaying)
			{
				this.audioSource.Stop();
			}

			this.CallFinish();
		}

		/// <summary>
		/// 終了時に呼ばれるメソッドがあれば呼ぶ
		/// </summary>
		public void CallFinish()
		{
			if (OnFinish != null)
			{
				OnFinish(this);
				OnFinish = null;
			}
		}

		/// <summary>
		/// クリア
		/// </summary>
		public void Clear()
		{
			this.State = SoundState.Free;
			// Volume 0 keeps a reused source silent until Play sets it back to 1.
			this.audioSource.volume = 0f;
			this.audioSource.clip = null;
			this.audioSource.outputAudioMixerGroup = null;
			this.OnStart = null;
			this.OnFinish = null;
		}
	}
}
