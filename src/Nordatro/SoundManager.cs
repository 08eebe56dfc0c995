/*
 * Plays BGM, SE and voice clips through an AudioMixer, using pooled players and a shared cache of
 * clips loaded from asset bundles. Each Play or Load call builds an enumerator, steps it once at
 * once and, if it has not finished, queues it in playList, which Update advances every frame
 * instead of using Unity coroutines. Cached clips use keys of the form type-bundle-audio. loadKeys
 * holds type-bundle keys so that only one routine at a time opens a given bundle. Players return
 * to the pool when their routine calls Clear, and a check run about once a second unloads clips
 * unused for five minutes that have no references. Volumes are stored as decibel mixer parameters
 * and read back as linear 0 to 1 values.
 */
using UnityEngine;
using UnityEngine.Audio;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using AssetLoad;
using TORVOLIN;
using AudioType = AssetLoad.AudioType;

namespace Nordatro
{
    /// <summary>
    /// サウンドマネージャクラス
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        /// <summary>
        /// サウンドマネージャインスタンス
        /// </summary>
        private static SoundManager instance = null;

        /// <summary>
        /// サウンドプレイヤーのプレハブ
        /// </summary>
        [SerializeField]
        private Prefab soundPlayerPrefab;

        /// <summary>
        /// オーディオミキサー制御
        /// </summary>
        [SerializeField, Space(10)]
        private AudioMixer audioMixer;

        /// <summary>
        /// ミキサーグループ
        /// </summary>
        [System.Serializable]
        private class MixerGroup
        {
            /// <summary>
            /// マスター
            /// </summary>
            [SerializeField]
            public AudioMixerGroup master;

            /// <summary>
            /// BGM音量
            /// </summary>
            [SerializeField]
            public AudioMixerGroup bgmVolume;

            /// <summary>
            /// BGM
            /// </summary>
            [SerializeField]
            public AudioMixerGroup bgm;

            /// <summary>
            /// SE音量
            /// </summary>
            [SerializeField]
            public AudioMixerGroup seVolume;

            /// <summary>
            /// SE
            /// </summary>
            [SerializeField]
            public AudioMixerGroup se;

            /// <summary>
            /// ボイス音量
            /// </summary>
            [SerializeField]
            public AudioMixerGroup voiceVolume;

            /// <summary>
            /// ボイス
            /// </summary>
            [SerializeField]
            public AudioMixerGroup voice;

            /// <summary>
            /// レイズボイス
            /// </summary>
            [SerializeField]
            public AudioMixerGroup raiseVoice;

            /// <summary>
            /// システムボイス (リディ)
            /// </summary>
            [SerializeField]
            public AudioMixerGroup systemVoice;
        }

        /// <summary>
        /// ミキサーグループ
        /// </summary>
        [SerializeField]
        private MixerGroup mixerGroup;

        /// <summary>
        /// サウンドプールリスト
        /// </summary>
        private List<SoundPlayer> soundPool = new List<SoundPlayer>();

        /// <summary>
        /// オーディオキャッシュ
        /// </summary>
        private Dictionary<string, SoundCache> audioCache = new Dictionary<string, SoundCache>();

        /// <summary>
        /// 再生リスト
        /// </summary>
        private List<System.Collections.IEnumerator> playList = new List<System.Collections.IEnumerator>();

        /// <summary>
        /// 同時回避リスト
        /// </summary>
        private HashSet<string> loadKeys = new HashSet<string>();

        // キャッシュ削除タイマー
        private float cacheTimer = 0f;

        /// <summary>
        /// インスタンス取得
        /// </summary>
        public static SoundManager Instance
        {
            get
            {
                // Returns the cached instance, otherwise one found among loaded objects, otherwise
                // a new copy of the prefab loaded from Resources; whichever is found is kept in
                // the static field.
                if (instance == null)
                {
                    instance = FindObjectOfType<SoundManager>();

                    if (instance == null)
                    {
                        var source = Resources.Load<GameObject>("Prefabs/SoundManager");
                        var obj = Instantiate(source);
                        obj.name = "~SoundManager";
                        instance = obj.GetComponent<SoundManager>();
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// BGM音量
        /// </summary>
        public float BGMVolume
        {
            // Reads and writes the exposed mixer parameter BGM_Volume as a linear 0 to 1 value;
            // see SetVolume and GetVolume for the decibel conversion.
            get { return GetVolume("BGM_Volume"); }
            set { SetVolume(value, "BGM_Volume"); }
        }

        /// <summary>
        /// SE音量
        /// </summary>
        public float SEVolume
        {
            get { return GetVolume("SE_Volume"); }
            set { SetVolume(value, "SE_Volume"); }
        }

        /// <summary>
        /// Voice音量
        /// </summary>
        public float VoiceVolume
        {
            get { return GetVolume("Voice_Volume"); }
            set { SetVolume(value, "Voice_Volume"); }
        }

        /// <summary>
        /// リディボイス音量
        /// </summary>
        public float RidyVolume
        {
            // RidyVolume gates only PlaySystemVoice, while VoiceVolume gates PlayVoice, so each
            // can be muted without the other.
            get { return GetVolume("Ridy_Volume"); }
            set { SetVolume(value, "Ridy_Volume"); }
        }

        /// <summary>
        /// アウェイク
        /// </summary>
        void Awake()
        {
            // Reading Instance here fills the static field when it is empty, so the object
            // Instance resolves to survives scene loads and any other copy destroys itself.
            if (Instance == this)
            {
                DontDestroyOnLoad(gameObject);
                // Pooled players are placed at local zero under this transform, so keeping the
                // manager at the origin keeps them there too.
                transform.position = Vector3.zero;
            }
            else
            {
                Destroy(gameObject);
			}
		}

        /// <summary>
        /// 更新
        /// </summary>
        void Update()
        {
            // 再生終了コルーチン削除
            playList.RemoveAll(player => !player.MoveNext());

            // キャッシュ削除
            if (this.cacheTimer <= 0f)
            {
                // The timer is reset to 1 and counted down by frame time, so the cache check runs
                // about once a second rather than every frame.
                CleanAudoCache();
                this.cacheTimer = 1f;
            }
            else
            {
                this.cacheTimer -= Time.deltaTime;
			}
        }

        /// <summary>
        /// 古い情報のクリアする
        /// </summary>
        private void CleanAudoCache()
        {
            // Entries whose LastTime is 300 s or more before now are candidates: at realtime 1000
            // the cutoff is 700, so an entry last used at 650 is removed and one used at 750
            // stays.
            var expire = Time.realtimeSinceStartup - (60 * 5);

            // Keys are copied to an array first because RemoveCache may remove entries from the
            // dictionary being walked.
            foreach (var key in this.audioCache.Keys.ToArray())
            {
                if (expire < this.audioCache[key].LastTime)
                {
                    continue;
                }

                // An expired entry that still has references is kept by RemoveCache and checked
                // again on the next pass.
                RemoveCache(key);
            }
        }

        /// <summary>
        /// キャッシュを削除
        /// </summary>
        /// <param name="key"></param>
        private void RemoveCache(string key)
        {
            // The key must be in audioCache, because the indexer throws otherwise; an entry that
            // still has references is left in place.
            if (this.audioCache[key].NoReference)
            {
                this.audioCache[key].Unload();
                this.audioCache.Remove(key);
            }
        }

        /// <summary>
        /// BGMの再生
        /// </summary>
        /// <param name="audioId">audioId</param>
        /// <param name="onStart">再生開始時に呼ばれるメソッド</param>
        /// <param name="onFinish">再生終了時に呼ばれるメソッド</param>
        public ISoundPlayer PlayBGM(int audioId, System.Action<ISoundPlayer> onStart, System.Action<ISoundPlayer> onFinish)
        {
            // Each BGM track has its own bundle, so the bundle ID is the audio ID itself.
            var bundleId = audioId;

            // サウンド確保
            var sound = GetFreeSoundPlayer();
            // Setup moves the player out of the Free state, so GetFreeSoundPlayer will not hand it
            // out again until Clear runs.
            sound.Setup(AudioType.BGM, bundleId, audioId);
            sound.OnStart = onStart;
            sound.OnFinish = onFinish;

            // 再生
            if (0f < BGMVolume)
            {
                // The first MoveNext runs the routine up to its first wait, so a clip that is
                // already cached starts playing within this call.
                var play = Play(sound, this.mixerGroup.bgm, true);
                if (play.MoveNext())
                {
                    playList.Add(play);
                }
            }
            else
            {
                // At volume 0 nothing is loaded: start and finish callbacks fire at once in that
                // order and the player is freed, so the player returned is already Free.
                sound.CallStart();
                sound.CallFinish();
				sound.Clear();
			}

            // playerを返す
            return sound;
        }

        /// <summary>
        /// SEの再生
        /// </summary>
        /// <param name="audioId">audioId</param>
        /// <param name="onStart">再生開始時に呼ばれるメソッド</param>
        /// <param name="onFinish">再生終了時に呼ばれるメソッド</param>
        public ISoundPlayer PlaySE(int audioId, System.Action<ISoundPlayer> onStart, System.Action<ISoundPlayer> onFinish)
        {
            // The bundle ID comes from AudioLoader.SEPackageID, the same mapping MultiLoadSE uses
            // to group preloads, so plays and preloads share cache keys.
            var bundleId = AudioLoader.SEPackageID(audioId);

            // サウンド確保
            var sound = GetFreeSoundPlayer();
            sound.Setup(AudioType.SE, bundleId, audioId);
            sound.OnStart = onStart;
            sound.OnFinish = onFinish;

            // 再生        
            if (0f < SEVolume)
            {
                // SE does not loop, so its routine ends when the clip finishes.
                var play = Play(sound, this.mixerGroup.se, false);

                if (play.MoveNext())
                {
                    playList.Add(play);
                }
            }
            else
            {
                sound.CallStart();
                sound.CallFinish();
				sound.Clear();
			}

            // playerを返す
            return sound;
        }

        /// <summary>
        /// ボイスの再生
        /// </summary>
        /// <param name="bundleId">バンドルID</param>
        /// <param name="audioId">オーディオID</param>
        /// <param name="raise">レイズボイスか</param>
        /// <param name="onStart">再生開始時に呼ばれるメソッド</param>
        /// <param name="onFinish">再生終了時に呼ばれるメソッド</param>
        public ISoundPlayer PlayVoice(int bundleId, int audioId, bool raise, System.Action<ISoundPlayer> onStart, System.Action<ISoundPlayer> onFinish)
        {
            // サウンド確保
            var sound = GetFreeSoundPlayer();
            sound.Setup(AudioType.Voice, bundleId, audioId);
            sound.OnStart = onStart;
            sound.OnFinish = onFinish;

            // 再生        
            if (0f < VoiceVolume)
            {
                // A raise voice goes to the raiseVoice mixer group; otherwise the plain voice
                // group is used.
                var mixer = raise ? this.mixerGroup.raiseVoice : this.mixerGroup.voice;
                var play = Play(sound, mixer, false);
                if (play.MoveNext())
                {
                    playList.Add(play);
                }
            }
            else
            {
                sound.CallStart();
                sound.CallFinish();
				sound.Clear();
			}

            // playerを返す
            return sound;
        }

        /// <summary>
        /// システムボイス (リディ) の再生: PlayVoice と同じく、リディボイス音量で
        /// </summary>
        public ISoundPlayer PlaySystemVoice(int bundleId, int audioId, bool raise, System.Action<ISoundPlayer> onStart, System.Action<ISoundPlayer> onFinish)
        {
            var sound = GetFreeSoundPlayer();
            // System voices are typed as Voice, so they share cache keys with PlayVoice and
            // StopVoice also stops them.
            sound.Setup(AudioType.Voice, bundleId, audioId);
            sound.OnStart = onStart;
            sound.OnFinish = onFinish;

            if (0f < RidyVolume)
            {
                // A raise system voice shares the raiseVoice group with PlayVoice.
                var mixer = raise ? this.mixerGroup.raiseVoice : this.mixerGroup.systemVoice;
                var play = Play(sound, mixer, false);
                if (play.MoveNext())
                {
                    playList.Add(play);
                }
            }
            else
            {
                sound.CallStart();
                sound.CallFinish();
                sound.Clear();
            }

            return sound;
        }

        /// <summary>
        /// 音声の再生
        /// </summary>
        /// <param name="player">プレイヤー</param>
        /// <param name="group">グループ</param>
        /// <param name="loop">ループ再生か</param>
        private System.Collections.IEnumerator Play(SoundPlayer player, AudioMixerGroup group, bool loop)
        {
            // Keys use the type name: an SE in bundle 3 with audio 301 gives the bundle key SE-3
            // and the audio key SE-3-301.
            var bundleKey = player.Type + "-" + player.BundleId;
            var audioKey = bundleKey + "-" + player.AudioId;

            // 再生待ち
            while (this.loadKeys.Contains(bundleKey))
            {
                // Waits while another routine holds this bundle key, so two routines never open
                // the bundle at once and a clip being preloaded is found in the cache afterwards.
                yield return null;
            }

            // キャッシュから取得
            SoundCache sound = null;
            AudioLoader asset = null;
            // On a cache miss this routine takes the bundle key, opens the bundle, loads only this
            // clip synchronously, caches it, and keeps the key until the bundle has detached.
            if (!this.audioCache.TryGetValue(audioKey, out sound))
            {
                this.loadKeys.Add(bundleKey);

                asset = new AudioLoader(player.Type, player.BundleId);
                var load = asset.LoadBundle();
                while (load.MoveNext())
                {
                    yield return null;
                }

                sound = new SoundCache(asset.LoadAudio(player.AudioId));
                this.audioCache.Add(audioKey, sound);
                Debug.LogFormat("Sound Play Load [{0}]", audioKey);
                var detached = false;
                // Detach reports completion through the callback; the key stays held until then,
                // so no other routine opens the bundle while it is detaching.
                asset.Detach(() => { detached = true; });
                while (!detached)
                {
                    yield return null;
                }

                this.loadKeys.Remove(bundleKey);
            }

            // 再生できるか?
            var playable = true;
            // A player whose state became Play or Stop while its clip was loading, for example one
            // stopped through Stop during the load, is not played.
            playable &= player.State != SoundState.Play;
            playable &= player.State != SoundState.Stop;
            // A clip whose RetainCount is already above eight is not played again.
            playable &= sound.RetainCount <= 8;
            // A repeat is dropped while the entry's StartTime is within 0.1 s of now: with
            // StartTime 10.00, a request at 10.05 is skipped and one at 10.20 plays.
            playable &= sound.StartTime + 0.1f < Time.realtimeSinceStartup;
            if (playable)
            {
                // キャッシュ使用開始
                sound.Retain();

                // 再生準備
                player.SetActive(true);

                // 再生待ち
                player.Play(sound.AudioClip, group, loop);
                // Looping BGM stays in this wait until the player is stopped from outside.
                // Afterwards player.Stop fires the finish callback only if the clip ended by
                // itself, because a player stopped from outside has already fired it.
                while (player.IsPlaying)
                {
                    yield return null;
                }

                // 再生終了
                player.Stop();
                player.SetActive(false);

                // キャッシュ使用終了
                sound.Release();
            }
            else
            {
                // When playback is refused the caller still gets start then finish callbacks,
                // except any that SoundPlayer has already fired and cleared.
                player.CallStart();
                player.CallFinish();
            }

            // キャッシュクリア,ループは毎回クリア
            if (player.Type == AudioType.BGM)
            {
                // BGM entries are dropped as soon as playback ends, unless other references
                // remain, so tracks do not wait out the five-minute expiry.
                this.RemoveCache(audioKey);
            }

            // Clear sets the state to Free, which puts the player back in the pool for
            // GetFreeSoundPlayer.
            player.Clear();
        }

        /// <summary>
        /// 空きのあるサウンドプレイヤーを取得
        /// </summary>
        private SoundPlayer GetFreeSoundPlayer()
        {
            // Takes the first Free player; nothing here removes players, so the pool grows to the
            // largest number in use at once.
            var sound = this.soundPool.Find((SoundPlayer player) => player.State == SoundState.Free);
            if (sound == null)
            {
                // A new player is parented to the manager, reset to local origin and unit scale,
                // cleared and hidden before joining the pool. Callers must call Setup at once, or
                // the next request would get the same player.
                var obj = this.soundPlayerPrefab.CloneAsChildren(this.transform, CloneMode.FollowParent);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                obj.name = "SoundPlayer";
                sound = obj.GetComponent<SoundPlayer>();
                sound.Clear();
                sound.SetActive(false);
                this.soundPool.Add(sound);
            }

            return sound;
        }

        /// <summary>
        /// BGMの事前ロード
        /// </summary>
        /// <param name="onFinish">ロード終了時に呼ばれるメソッド</param>
        /// <param name="audioIds">リストに指定されたIDのBGMをロード</param>
        public void LoadBGM(System.Action onFinish, params int[] audioIds)
        {
            // If every ID is already cached, the routine finishes on this first step and onFinish
            // runs before this method returns; otherwise the routine is queued for Update.
            var load = this.MultiLoadBGM(onFinish, audioIds);
            if (load.MoveNext())
            {
                playList.Add(load);
            }
        }

        /// <summary>
        /// BGMの事前ロード
        /// </summary>
        /// <param name="onFinish">ロード終了時に呼ばれるメソッド</param>
        /// <param name="audioIds">リストに指定されたIDのBGMをロード</param>
        private System.Collections.IEnumerator MultiLoadBGM(System.Action onFinish, params int[] audioIds)
        {
            // IDs load one after another, each from its own bundle keyed by that ID, as in
            // PlayBGM; an empty list calls onFinish straight away.
            foreach (var id in audioIds)
            {
                // ロード待ち
                var load = Load(AudioType.BGM, id, id);
                while (load.MoveNext())
                {
                    yield return null;
                }
            }

            // 終了コールバック
            if (onFinish != null)
            {
                onFinish();
            }
        }

        /// <summary>
        /// SEの事前ロード
        /// </summary>
        /// <param name="onFinish">ロード終了時に呼ばれるメソッド</param>
        /// <param name="audioIds">ロードするオーディオID</param>
        public void LoadSE(System.Action onFinish, params int[] audioIds)
        {
            // IDs are grouped by package before loading, so each package bundle is opened at most
            // once per call: IDs that map to the same package go through one Load.
            var load = MultiLoadSE(onFinish, audioIds);
            if (load.MoveNext())
            {
                playList.Add(load);
            }
        }

        /// <summary>
        /// SEの事前ロード
        /// </summary>
        /// <param name="onFinish">ロード終了時に呼ばれるメソッド</param>
        /// <param name="audioIds">リストに指定されたIDのSEをロード</param>
        private System.Collections.IEnumerator MultiLoadSE(System.Action onFinish, params int[] audioIds)
        {
            // パッケージ毎にまとめる
            foreach (var ids in audioIds.ToLookup(id => AudioLoader.SEPackageID(id)))
            {
                // ロード待ち
                var load = Load(AudioType.SE, ids.Key, ids.ToArray());
                while (load.MoveNext())
                {
                    yield return null;
                }
            }

            // 終了コールバック
            if (onFinish != null)
            {
                onFinish();
            }
        }

        /// <summary>
        /// ボイスの事前ロード
        /// </summary>
        /// <param name="onFinish">ロード終了時に呼ばれるメソッド</param>
        /// <param name="bundleId">バンドルID</param>
        /// <param name="audioIds">>ロードするオーディオID</param>
        public void LoadVoice(System.Action onFinish, int bundleId, params int[] audioIds)
        {
            var load = this.MultiLoadVoice(onFinish, bundleId, audioIds);
            if (load.MoveNext())
            {
                playList.Add(load);
            }
        }

        /// <summary>
        /// ボイスの事前ロード
        /// </summary>
        /// <param name="onFinish">ロード終了時に呼ばれるメソッド</param>
        /// <param name="bundleId">バンドルID</param>
        /// <param name="audioIds">ロードするオーディオIDのリスト</param>
        private System.Collections.IEnumerator MultiLoadVoice(System.Action onFinish, int bundleId, params int[] audioIds)
        {
            // ロード待ち
            var load = Load(AudioType.Voice, bundleId, audioIds);
            // All IDs come from the one given bundle, so a single Load opens it at most once.
            while (load.MoveNext())
            {
                yield return null;
            }

            // 終了コールバック
            if (onFinish != null)
            {
                onFinish();
            }
        }

        /// <summary>
        /// サウンドのロードを行う
        /// </summary>
        /// <param name="type"></param>
        /// <param name="bundleId">バンドルID</param>
        /// <param name="audioIds">オーディオID</param>
        private System.Collections.IEnumerator Load(AudioType type, int bundleId, params int[] audioIds)
        {
            // This bundle key matches the one Play builds, so preloads and plays of the same
            // bundle wait for each other.
            var bundleKey = type + "-" + bundleId;

            // コルーチンの同時回避
            while (this.loadKeys.Contains(bundleKey))
            {
                yield return null;
            }

            // 同時回避登録
            this.loadKeys.Add(bundleKey);

            // メモリにキャッシュしてなければ読み込み
            AudioLoader asset = null;
            // IDs already cached are skipped, including a repeated ID, because its first copy is
            // cached before the repeat is checked.
            foreach (var id in audioIds)
            {
                var audioKey = bundleKey + "-" + id;
                if (this.audioCache.ContainsKey(audioKey))
                {
                    continue;
                }
                
                // The bundle is opened only for the first ID that still needs loading, and is
                // reused for the rest.
                if (asset == null)
                {
                    asset = new AudioLoader(type, bundleId);
                    var load = asset.LoadBundle();
                    while (load.MoveNext())
                    {
                        yield return null;
                    }
                }
                // ロード待ち
                var async = asset.LoadAudioAsync(id);
                // Unlike Play, this routine loads clips asynchronously, and the finished clip is
                // read from the enumerator's Current.
                while (async.MoveNext())
                {
                    yield return null;
                }

                // 読み込んだサウンドを登録
                this.audioCache.Add(audioKey, new SoundCache(async.Current));
                Debug.LogFormat("Sound Cache Load [{0}]", audioKey);
            }

            // 読み込んだものがあった
            if (asset != null)
            {
                // バンドル解放
                var detached = false;
                // Runs only if a bundle was opened; when every ID was cached, the key is simply
                // taken and released.
                asset.Detach(() => { detached = true; });
                while (!detached)
                {
                    yield return null;
                }
            }

            // 同時回避登録解除
            this.loadKeys.Remove(bundleKey);
        }

        /// <summary>
        /// BGMの停止
        /// </summary>
        /// <param name="bundleId">バンドルID</param>
        /// <param name="audioId">オーディオID</param>
        /// <param name="fade">フェード時間</param>
        public void StopBGM(int bundleId = -1, int audioId = -1, float fade = 0)
        {
            this.Stop(AudioType.BGM, bundleId, audioId, fade);
        }

        /// <summary>
        /// SEの停止
        /// </summary>
        /// <param name="bundleId">バンドルID</param>
        /// <param name="audioId">オーディオID</param>
        /// <param name="fade">フェード時間</param>
        public void StopSE(int bundleId = -1, int audioId = -1, float fade = 0)
        {
            this.Stop(AudioType.SE, bundleId, audioId, fade);
        }

        /// <summary>
        /// ボイスの停止
        /// </summary>
        /// <param name="bundleId">バンドルID</param>
        /// <param name="audioId">オーディオID</param>
        /// <param name="fade">フェード時間</param>
        public void StopVoice(int bundleId = -1, int audioId = -1, float fade = 0)
        {
            this.Stop(AudioType.Voice, bundleId, audioId, fade);
        }

        /// <summary>
        /// 全サウンドの停止
        /// </summary>
        /// <param name="fade">フェード時間</param>
        public void StopAll(float fade = 0)
        {
            // Stops active players of every type, each with the same fade.
            foreach (var sound in this.soundPool.Where(sound => sound.IsActive))
            {
                sound.Stop(fade);
            }
        }

        /// <summary>
        /// サウンドの停止
        /// </summary>
        /// <param name="type">タイプ</param>
        /// <param name="bundleId">バンドルID</param>
        /// <param name="audioId">オーディオID</param>
        /// <param name="fade">フェード時間</param>
        private void Stop(AudioType type, int bundleId = -1, int audioId = -1, float fade = 0)
        {
            // Only active players of the given type match, and IsActive includes players that are
            // still loading, so a stop during loading keeps the clip from playing.
            var sound = this.soundPool.Where(player => player.IsActive && player.Type == type);
            // A filter applies only to a positive value, so the default -1 (or 0) matches any
            // bundle or audio: StopVoice(12) stops every active voice from bundle 12.
            if (0 < bundleId)
            {
                sound = sound.Where(player => player.BundleId == bundleId);
            }

            if (0 < audioId)
            {
                sound = sound.Where(player => player.AudioId == audioId);
            }

            foreach (var s in sound)
            {
                s.Stop(fade);
            }
        }

        /// <summary>
        /// 音量を設定
        /// </summary>
        /// <param name="value">0.0f～1.0fの値</param>
        /// <param name="key">対象キー</param>
        private void SetVolume(float value, string key)
        {
            // Converts the linear value to decibels: 0.5 gives 20 × log10(0.5), about -6.02 dB;
            // values above 1 clamp to 0 dB, and the 0.0001 floor gives -80 dB.
            if (0 < value)
            {
                var expValue = Mathf.Clamp(value, 0.0001f, 1.0f);
                var decibelValue = 20f * Mathf.Log10(expValue);
                this.audioMixer.SetFloat(key, Mathf.Clamp(decibelValue, -80f, 0f));
            }
            else
            {
                // Zero and negative values go straight to -80 dB, which GetVolume reads back as
                // silence.
                this.audioMixer.SetFloat(key, -80f);
            }
        }

        /// <summary>
        /// 音量を取得
        /// </summary>
        /// <param name="key">対象キー</param>
        private float GetVolume(string key)
        {
            float value = 0f;
            this.audioMixer.GetFloat(key, out value);

            // -80 dB reads as exactly 0, so the 0f < volume checks skip playback; other values
            // invert SetVolume, so -6.02 dB reads back as about 0.5.
            if (Mathf.Approximately(value, -80f))
            {
				return 0f;
			}

            return Mathf.Pow(10f, value / 20f);
        }
    }
}
