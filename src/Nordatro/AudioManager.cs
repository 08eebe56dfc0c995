/*
 * Plays background music, sound effects and voices through AudioController, behind a lazily
 * resolved singleton that survives scene loads. Each play call turns its IDs into an item name. If
 * AudioController already knows that name, the item plays at once. Otherwise a coroutine loads the
 * clip from an asset bundle, registers it in the category and re-enters the same play method.
 * Every play stamps the name with Time.realtimeSinceStartup in a per-category dictionary, and
 * Update evicts the least recently stamped item once a category reaches its cache limit. Category
 * volumes combine a saved master value in GameData with a multiplier kept on the instance.
 */
#pragma warning disable 0168
#pragma warning disable 0219
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Nordatro {
	/// <summary>
	/// オーディオ再生を管理するクラス.
	/// 
	/// BGM
	/// SE
	/// JINGLE
	/// VOICE
	/// </summary>
	public class AudioManager : MonoBehaviour {
		/// <summary>
		/// 各カテゴリ名をまとめたクラス.
		/// </summary>
		public class Category {
			/// <summary>
			/// These category names are passed to AudioController and compared with == against
			/// categoryName in PlayAudio and AddCategory; string equality is by value, so equal
			/// strings behave the same as these constants.
			/// </summary>
			public const string BGM		= "BGM";
			public const string SE		= "SE";
			public const string JINGLE	= "JINGLE";
			public const string VOICE	= "VOICE";
		}

		#region static private field
		//! BGMキャッシュ数のデフォルト値
		private const int DefaultBGMCashSize = 3;
		//! SEキャッシュ数のデフォルト値
		private const int DefaultSECashSize = 20;
		//! Voiceキャッシュ数のデフォルト値
		private const int DefaultVoiceCashSize = 10;
		//! BGMキャッシュ数
		private static int bgmCashSize = DefaultBGMCashSize;
		#endregion

		#region private field
		//! BGMの名前
		private string bgmName = null;
		//! BGMの音量
		private float bgmVolume = 1.0f;
		//! BGMごとの最終再生時間
		private Dictionary<string,float> bgmPlayTime = new Dictionary<string,float>();
		#endregion

		#region static private properties
		/// <summary>
		/// The shared instance is filled on first access to Instance, and Awake consults it to
		/// destroy extra copies.
		/// </summary>
		private static AudioManager _instance = null;
		#endregion

		#region private properties
		/// <summary>
		/// This cached transform is passed to AudioController with every play request made by
		/// PlayAudio.
		/// </summary>
		private Transform _transform = null;
		#endregion

		#region static private field
		//! SEキャッシュ数
		private static int seCashSize = DefaultSECashSize;
		#endregion

		#region private field
		//! SEの音量
		private float seVolume = 1.0f;
		//! SEごとの最終再生時間
		private Dictionary<string,float> sePlayTime = new Dictionary<string,float>();
		#endregion

		#region static private field
		//! Voiceキャッシュ数
		private static int voiceCashSize = DefaultVoiceCashSize;
		#endregion

		#region private field
		//! Voiceの音量
		private float voiceVolume = 1.0f;
		//! Voiceごとの最終再生時間
		private Dictionary<string,float> voicePlayTime = new Dictionary<string,float>();
		#endregion

		/// <summary>
		/// Instances come from the scene or from the prefab that Instance instantiates, not from
		/// this constructor.
		/// </summary>
		private AudioManager() {
		}

		#region BGM
		/// <summary>
		/// 一番使われていないBGMを破棄.
		/// </summary>
		private void UpdateBGM(){
			// Eviction starts once the tracked count reaches the limit (>=), so with the default
			// of 3 the third stamped BGM triggers it. With a limit of 0 and an empty dictionary,
			// no name is found and nothing happens.
			if( bgmCashSize <= bgmPlayTime.Count ){
				string unusedBGM = null;
				float unusedTime = float.MaxValue;
				// A linear scan finds the smallest timestamp, the item played longest ago; e.g.
				// B-1:10.0, B-2:12.5, B-3:15.0 selects B-1. At most one item is handled per frame.
				foreach( KeyValuePair<string,float> pair in bgmPlayTime ) {
					if( pair.Value < unusedTime ) {
						unusedBGM  = pair.Key;
						unusedTime = pair.Value;
					}
				}
				if( !string.IsNullOrEmpty( unusedBGM ) ){
					// 再生中なら処理を終了
					if( AudioController.IsPlaying( unusedBGM ) ){
						// The oldest item is spared while it is still playing: its stamp is set to
						// now, so later frames consider the other entries first, and nothing else
						// is evicted this frame.
						bgmPlayTime[ unusedBGM ] = Time.realtimeSinceStartup;
						return;
					}
				
					// The clip is unloaded before the item is removed from AudioController; if the
					// item is already gone, only the bookkeeping entry is dropped.
					AudioItem item = AudioController.GetAudioItem( unusedBGM );
					if( item != null ){
						item.UnloadAudioClip();
						AudioController.RemoveAudioItem( unusedBGM );
					}
					bgmPlayTime.Remove( unusedBGM );
				}
			}
		}

		/// <summary>
		/// キャッシュ数を手動でセットする.
		/// </summary>
		/// <param name="value">キャッシュ数.</param>
		public static void SetBGMCashSize( int value ){
			// The limit is static, so it holds for whichever instance is current until
			// ResetBGMCashSize, and no range check is made.
			bgmCashSize = value;
		}
		/// <summary>
		/// キャッシュ数を初期状態に戻す.
		/// </summary>
		public static void ResetBGMCashSize(){
			bgmCashSize = DefaultBGMCashSize;
		}

		/// <summary>
		/// BGMを再生する
		/// </summary>
		/// <param name="bgm">BGM</param>
		public static void PlayBGM( Sound.BGM bgm ) {
			// The enum's underlying value is used as the numeric BGM ID.
			PlayBGM( (int)bgm );
		}
		/// <summary>
		/// BGMを再生する
		/// </summary>
		/// <param name="id">BGMのID</param>
		public static void PlayBGM( int id ) {
			// Touching Instance may find or instantiate the manager before the call runs.
			Instance.AudioPlayBGM( id );
		}
		
		/// <summary>
		/// BGMを停止する
		/// </summary>
		/// <param name="fade">フェード時間</param>
		public static void StopBGM( float fade = 0.0f ) {
			// Clearing bgmName also keeps a BGM that is still loading from starting, because
			// AudioLoadBGM plays only while bgmName still equals its name.
			Instance.bgmName = null;
			Instance.AudioStopBGM( fade );
		}

		/// <summary>
		/// BGMを予めロードする.
		/// </summary>
		/// <param name="id">BGMのID.</param>
		public static IEnumerator LoadBGM( int id ) {
			// Item names are "B-" plus the decimal ID, e.g. ID 12 gives "B-12", the same name
			// AudioPlayBGM builds.
			string name = "B-" + id.ToString();
			// The coroutine is returned without being started, so the caller must run it. Because
			// isPlay is false, the clip is only registered; it is never played or stamped.
			return Instance.AudioLoadBGM( name, id, false );
		}

		/// <summary>
		/// BGMを再生する
		/// </summary>
		/// <param name="id">BGMのID</param>
		private void AudioPlayBGM( int id ) {
			// bgmName is assigned before anything else so the newest request wins: a load
			// coroutine for an earlier ID sees a different bgmName and skips playing.
			bgmName = "B-" + id.ToString();
			// 存在チェック
			if( AudioController.IsValidAudioID( bgmName ) ){
				// 再生中なら処理を終了
				if( AudioController.IsPlaying( bgmName ) ) {
					// Requesting the BGM that is already playing leaves it untouched and does not
					// refresh its timestamp.
					return;
				}
				
				PlayAudio( AudioManager.Category.BGM, bgmName, null, null );
				// The stamp marks this BGM as recently used for UpdateBGM's eviction.
				bgmPlayTime[ bgmName ] = Time.realtimeSinceStartup;
			}
			else {
				// When the name is unknown, the clip is loaded from the bundle with isPlay true;
				// several calls before the load finishes each start their own coroutine.
				StartCoroutine( AudioLoadBGM( bgmName, id, true ) );
			}
		}
		/// <summary>
		/// BGMを停止する
		/// </summary>
		/// <param name="fade">フェード時間</param>
		private void AudioStopBGM( float fade ) {
			bgmName = null;
			AudioController.StopMusic( fade );
		}

		/// <summary>
		/// BGMをロードする.
		/// </summary>
		/// <returns>The BGM.</returns>
		/// <param name="name">BGMのシートの名前.</param>
		/// <param name="id">BGMのID.</param>
		/// <param name="isPlay">ロード後に再生するかどうか.</param>
		private IEnumerator AudioLoadBGM( string name, int id, bool isPlay ) {
			// The loader is disposed when the block exits, including through yield break.
			using( AssetLoad.AudioLoader bundle = new AssetLoad.AudioLoader(AssetLoad.AudioType.BGM, id) ) {
				IEnumerator load = bundle.LoadBundle();
				// The bundle enumerator is stepped by hand and each step costs one yielded frame;
				// whatever it yields is discarded, not forwarded.
				while( load.MoveNext() ){
					yield return null;
				}
				
				// The clip is taken even when isPlay is false, so preloading registers the BGM item.
				AudioClip audio = bundle.LoadAudio( id );
				// A missing clip logs the bundle file name and ends the load without registering
				// or playing anything.
				if( audio == null ) {
					MakenLog.Error( "AudioClip Load Error " + bundle.FileName );
					yield break;
				}

				// カテゴリーにBGMを追加
				if( AddCategory( AudioManager.Category.BGM, audio, name ) && isPlay ) {
					// BGMを再生
					if( bgmName == name ){
						// Re-entering AudioPlayBGM reuses its playing check, its PlayMusic call
						// and its timestamp, instead of playing here directly.
						AudioPlayBGM( id );
					}
				}
			}
		}

		/// <summary>
		/// BGMの音量を取得する
		/// </summary>
		/// <returns>音量</returns>
		/// <param name="master">オプションの音量を取得するならfalse、最終値ならtrue.</param>
		public static float VolumeBGM( bool master = false ) {
			// true returns the saved master value from GameData; false returns the multiplier last
			// passed to ChangeVolumeBGM, which is 1.0 until then.
			if( master ) {
				return GameData.VolumeBGM;
			}
			return Instance.bgmVolume;
		}
		/// <summary>
		/// BGMの音量を設定する
		/// </summary>
		/// <param name="value">音量</param>
		public static void SetVolumeBGM( float value ) {
			// The value is clamped to 0..1, applied to the category without the instance
			// multiplier, and saved in GameData.
			value = Mathf.Clamp01( value );
			AudioController.SetCategoryVolume( AudioManager.Category.BGM.ToString(), value );
			GameData.VolumeBGM = value;
		}
		/// <summary>
		/// BGMの音量を変更する
		/// </summary>
		/// <param name="value">音量</param>
		public static void ChangeVolumeBGM( float value ) {
			// The raw value is kept unclamped as the multiplier; only the product sent to the
			// category is clamped.
			Instance.bgmVolume = value;

			// 音量の設定
			value *= GameData.VolumeBGM;
			// Effective volume is multiplier times saved master: 0.5 with a master of 0.8 gives
			// 0.4, and 2.0 with 0.8 gives 1.6, which is clamped to 1.0.
			value = Mathf.Clamp01( value );
			AudioController.SetCategoryVolume( AudioManager.Category.BGM.ToString(), value );
		}
		/// <summary>
		/// BGMの音量を確認する.(保存しない)
		/// </summary>
		/// <param name="value">音量.</param>
		public static void CheckVolumeBGM( float value ) {
			// A clamped value is applied for preview without touching GameData or the multiplier;
			// ResetVolumeBGM restores the saved value.
			AudioController.SetCategoryVolume( AudioManager.Category.BGM.ToString(), Mathf.Clamp01( value ) );
		}

		/// <summary>
		/// BGMの音量をリセットする.
		/// </summary>
		public static void ResetVolumeBGM( ) {
			// Only the saved master value is applied, so any multiplier set by ChangeVolumeBGM
			// drops out of the category volume while bgmVolume keeps its value.
			AudioController.SetCategoryVolume( AudioManager.Category.BGM.ToString(), GameData.VolumeBGM);
		}
		#endregion

		#region properties
		/// <summary>
		/// インスタンス.
		/// </summary>
		public static AudioManager Instance {
			get {
				if( _instance == null) {
					// First access prefers an AudioManager already in the loaded scenes; the
					// prefab at Resources/Prefabs/AudioManager is instantiated only if none
					// exists.
					_instance = GameObject.FindObjectOfType<AudioManager>();
					if( _instance == null) {
						GameObject prefab = Resources.Load<GameObject>("Prefabs/AudioManager");
						GameObject root = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
						_instance = root.GetComponent<AudioManager>();
					}
					// The chosen object is kept across scene loads and renamed only on this first
					// resolution, since later accesses return the cached field.
					DontDestroyOnLoad( _instance.gameObject );
					_instance.gameObject.name = "~AudioManager";
				}
				return _instance;
			}
		}
		/// <summary>
		/// 自身のTransform.
		/// </summary>
		/// <value>The transform.</value>
		private Transform Transform {
			get {
				if( _transform == null ) {
					_transform = transform;
				}
				return _transform;
			}
		}
		#endregion 

		#region MonoBehaviour methods
		void Awake() {
			// An AudioManager whose component is not the resolved shared instance destroys its own
			// GameObject.
			if( GetComponent<AudioManager>() != Instance ) {
				GameObject.Destroy( gameObject );
				return;
			}
		}
		void Update() {
			// Each frame runs one eviction step per category, and each step removes at most one
			// item.
			UpdateBGM();
			UpdateVoice();
			UpdateSE();
		}
		#endregion
		
		#region private methods
		/// <summary>
		/// オーディオを再生する
		/// </summary>
		/// <returns>オーディオオブジェクト</returns>
		/// <param name="categoryName">カテゴリの名前</param>
		/// <param name="name">オーディオアイテムの名前</param>
		/// <param name="played">再生開始時のコールバック</param>
		/// <param name="completely">再生終了時のコールバック</param>
		private AudioObject PlayAudio( string categoryName, string name, AudioObject.AudioEventDelegate played, AudioObject.AudioEventDelegate completely ) {
			AudioObject audioObj = null;
			if( AudioManager.Category.BGM == categoryName ) {
				// BGM goes through PlayMusic and every other category through Play, both at the
				// origin with this manager's transform.
				audioObj = AudioController.PlayMusic( name, Vector3.zero, Transform );
			}
			else {
				audioObj = AudioController.Play( name, Vector3.zero, Transform );
			}
			if( played != null ) {
				// played runs synchronously right after the play request, even when no AudioObject
				// came back, so it can receive null.
				played(audioObj);
			}
			if( completely != null ) {
				if( audioObj == null ) {
					// When there is no AudioObject, nothing will finish later, so completely is
					// invoked at once with null. Otherwise it is stored on the object, replacing
					// any delegate already there.
					completely(audioObj);
				}
				else {
					audioObj.completelyPlayedDelegate = completely;
				}
			}
			return audioObj;
		}
		/// <summary>
		/// カテゴリに追加する
		/// </summary>
		/// <returns>追加できたかどうか</returns>
		/// <param name="categoryName">カテゴリの名前</param>
		/// <param name="audioClip">オーディオクリップ</param>
		/// <param name="soundName">オーディオアイテムの名前</param>
		private bool AddCategory( string categoryName, AudioClip audioClip, string soundName ) {
			// AddCategory logs an error and returns false when the category is not configured in
			// AudioController or the clip is null, and callers then skip playing.
			AudioCategory category = AudioController.GetCategory( categoryName );
			if( category != null && audioClip != null ) {
				AudioItem item = AudioController.GetAudioItem( soundName );
				// An item already registered under this name is reused, so a second load of the
				// same name keeps the first clip and still returns true.
				if( item == null ) {
					item = AudioController.AddToCategory( category, audioClip, soundName );
				}

				if( AudioManager.Category.BGM == categoryName ) {
					// BGM items are set to LoopSubitem on every add, reused items included.
					item.Loop = AudioItem.LoopMode.LoopSubitem;
				}

				return true;
			}
			MakenLog.Error( "Category Add Error " + categoryName );
			return false;
		}
		#endregion

		#region SE
		/// <summary>
		/// 一番使われていないSEを破棄.
		/// </summary>
		private void UpdateSE(){
			// Unlike BGM and Voice, this check is strict: with the default of 20, eviction starts
			// only when 21 effects are tracked. Otherwise UpdateBGM's rule applies, with at most
			// one item per frame and a playing item spared and re-stamped.
			if( seCashSize < sePlayTime.Count ){
				string unusedSE = null;
				float unusedTime = float.MaxValue;
				foreach( KeyValuePair<string,float> pair in sePlayTime ) {
					if( pair.Value < unusedTime ) {
						unusedSE  = pair.Key;
						unusedTime = pair.Value;
					}
				}
				if( !string.IsNullOrEmpty( unusedSE ) ){
					// 再生中なら処理を終了
					if( AudioController.IsPlaying( unusedSE ) ){
						sePlayTime[ unusedSE ] = Time.realtimeSinceStartup;
						return;
					}

					AudioItem item = AudioController.GetAudioItem( unusedSE );
					if( item != null ){
						item.UnloadAudioClip();
						AudioController.RemoveAudioItem( unusedSE );
					}
					sePlayTime.Remove( unusedSE );
				}
			}
		}
		
		/// <summary>
		/// キャッシュ数を手動でセットする.
		/// </summary>
		/// <param name="value">キャッシュ数.</param>
		public static void SetSECashSize( int value ){
			// Like SetBGMCashSize, this is static and unchecked.
			seCashSize = value;
		}

		/// <summary>
		/// キャッシュ数を初期状態に戻す.
		/// </summary>
		public static void ResetSECashSize(){
			seCashSize = DefaultSECashSize;
		}

		/// <summary>
		/// SEを再生する
		/// ※すでに再生されていた場合の上書き再生はできません
		/// </summary>
		/// <param name="se">SEのenum</param>
		/// <param name="completely">再生終了時のコールバック</param>
		public static void PlaySE( Sound.SE se, AudioObject.AudioEventDelegate completely = null ) {
			// The enum overloads cast to the numeric ID, and all four overloads end in
			// AudioPlaySE.
			PlaySE( (int)se, null, completely );
		}
		/// <summary>
		/// SEを再生する
		/// ※すでに再生されていた場合の上書き再生はできません
		/// </summary>
		/// <param name="se">SEのenum</param>
		/// <param name="played">再生開始時のコールバック</param>
		/// <param name="completely">再生終了時のコールバック</param>
		public static void PlaySE( Sound.SE se, AudioObject.AudioEventDelegate played, AudioObject.AudioEventDelegate completely ) {
			PlaySE( (int)se, played, completely );
		}
		/// <summary>
		/// SEを再生する
		/// ※すでに再生されていた場合の上書き再生はできません
		/// </summary>
		/// <param name="id">ID.</param>
		/// <param name="completely">再生終了時のコールバック</param>
		public static void PlaySE( int id, AudioObject.AudioEventDelegate completely = null ) {
			PlaySE( id, null, completely );
		}
		/// <summary>
		/// SEを再生する
		/// ※すでに再生されていた場合の上書き再生はできません
		/// </summary>
		/// <param name="id">ID.</param>
		/// <param name="played">再生開始時のコールバック</param>
		/// <param name="completely">再生終了時のコールバック</param>
		public static void PlaySE( int id, AudioObject.AudioEventDelegate played, AudioObject.AudioEventDelegate completely ) {
			Instance.AudioPlaySE( id, played, completely );
		}

		/// <summary>
		/// SEを予めロードする.
		/// </summary>
		/// <param name="id">SEのID.</param>
		public static IEnumerator LoadSE( int id ) {
			// LoadSE uses the same name rule as AudioPlaySE: "S-" plus the ID padded to at least
			// three digits, e.g. 7 gives "S-007" and 1234 gives "S-1234". The returned coroutine
			// must be run by the caller, and it only registers the clip.
			string name = "S-" + id.ToString("D3");
			return Instance.AudioLoadSE( name, id, false, null, null );
		}

		/// <summary>
		/// SEを再生する
		/// </summary>
		/// <param name="id">SEのID.</param>
		/// <param name="played">再生開始時のコールバック</param>
		/// <param name="completely">再生終了時のコールバック</param>
		private void AudioPlaySE( int id, AudioObject.AudioEventDelegate played, AudioObject.AudioEventDelegate completely ) {
			string name = "S-" + id.ToString("D3");

			// 存在チェック
			if( AudioController.IsValidAudioID( name ) ){
				// 再生
				PlayAudio( AudioManager.Category.SE, name, played, completely );
				// Unlike BGM, no playing check is made here, and each play refreshes the stamp
				// used by UpdateSE.
				sePlayTime[ name ] = Time.realtimeSinceStartup;
			}
			else {
				// played and completely travel with the load coroutine and are used when it
				// re-enters AudioPlaySE after a successful add.
				StartCoroutine( AudioLoadSE( name, id, true, played, completely ) );
			}
		}
		/// <summary>
		/// SEをロードする.
		/// </summary>
		/// <returns>The SE.</returns>
		/// <param name="name">シートの名前.</param>
		/// <param name="id">index.</param>
		private IEnumerator AudioLoadSE( string name, int id, bool isPlay, AudioObject.AudioEventDelegate played, AudioObject.AudioEventDelegate completely ) {
			// As with the BGM and Voice loaders, this loader is in a using block.
			using( AssetLoad.AudioLoader bundle = new AssetLoad.AudioLoader(AssetLoad.AudioType.SE, id) ) {
			IEnumerator load = bundle.LoadBundle();
			while( load.MoveNext() ){
				yield return null;
			}
			
			AudioClip audio = bundle.LoadAudio( id );
			if( audio == null ) {
				// When the clip is missing, only the error is logged; neither played nor
				// completely is invoked.
				MakenLog.Error( "AudioClip Load Error " + bundle.FileName );
				yield break;
			}

			// カテゴリーにSEを追加
			if(AddCategory( AudioManager.Category.SE, audio, name ) && isPlay ) {
				// SEを再生
				AudioPlaySE( id, played, completely );
			}
			}
		}

		/// <summary>
		/// SEを停止する.
		/// </summary>
		/// <param name="id">SEのID.</param>
		/// <param name="fade">フェードアウト時間.</param>
		public static void StopSE( int id, float fade = -1f ) {
			// The effect is stopped by the same "S-" name, and fade is passed to AudioController
			// unchanged, including the default -1.
			string name = "S-" + id.ToString("D3");
			AudioController.Stop( name, fade );
		}
		/// <summary>
		/// すべてのSEを停止する.
		/// </summary>
		/// <param name="fade">フェードアウト時間.</param>
		public static void StopAllSE( float fade = -1f ) {
			// The whole category is stopped rather than tracked names, so the stamps in sePlayTime
			// stay as they are.
			AudioController.StopCategory(AudioManager.Category.SE, fade);
		}
		#endregion

		#region SE volume
		/// <summary>
		/// SEの音量を取得する.
		/// </summary>
		/// <returns>SEの音量</returns>
		/// <param name="master">オプションの音量を取得するならfalse、最終値ならtrue.</param>
		public static float VolumeSE( bool master = false ) {
			if( master ) {
				return GameData.VolumeSE;
			}
			return Instance.seVolume;
		}
		/// <summary>
		/// SEの音量を設定する.
		/// </summary>
		/// <param name="value">SEの音量</param>
		public static void SetVolumeSE( float value ) {
			// The same clamp, apply and save rule as SetVolumeBGM, for the SE category.
			value = Mathf.Clamp01( value );
			AudioController.SetCategoryVolume( AudioManager.Category.SE.ToString(), value );
			GameData.VolumeSE = value;
		}
		/// <summary>
		/// SEの音量を変更する.(保存しない)
		/// </summary>
		/// <param name="value">SEの音量</param>
		public static void ChangeVolumeSE( float value ) {
			Instance.seVolume = value;

			// As in ChangeVolumeBGM, a stored multiplier of 0.5 with a saved master of 0.6 yields
			// 0.3 on the category.
			value *= GameData.VolumeSE;
			value = Mathf.Clamp01( value );
			AudioController.SetCategoryVolume( AudioManager.Category.SE.ToString(), value );
		}
		/// <summary>
		/// SEの音量を確認する.(保存しない)
		/// </summary>
		/// <param name="value">SEの音量.</param>
		public static void CheckVolumeSE( float value ) {
			AudioController.SetCategoryVolume( AudioManager.Category.SE.ToString(), Mathf.Clamp01( value ) );
		}

		/// <summary>
		/// SEの音量をリセットする.
		/// </summary>
		public static void ResetVolumeSE( ) {
			AudioController.SetCategoryVolume( AudioManager.Category.SE.ToString(), GameData.VolumeSE);
		}
		#endregion
		
		#region Voice
		/// <summary>
		/// 一番使われていないボイスを破棄.
		/// </summary>
		private void UpdateVoice(){
			// The same eviction rule as UpdateBGM (>=), so with the default of 10 the tenth
			// tracked voice triggers eviction of the oldest non-playing one.
			if( voiceCashSize <= voicePlayTime.Count ){
				string unusedVoice = null;
				float unusedTime = float.MaxValue;
				foreach( KeyValuePair<string,float> pair in voicePlayTime ) {
					if( pair.Value < unusedTime ) {
						unusedVoice  = pair.Key;
						unusedTime = pair.Value;
					}
				}
				if( !string.IsNullOrEmpty( unusedVoice ) ){
					// 再生中なら処理を終了
					if( AudioController.IsPlaying( unusedVoice ) ){
						voicePlayTime[ unusedVoice ] = Time.realtimeSinceStartup;
						return;
					}

					AudioItem item = AudioController.GetAudioItem( unusedVoice );
					if( item != null ){
						item.UnloadAudioClip();
						AudioController.RemoveAudioItem( unusedVoice );
					}
					voicePlayTime.Remove( unusedVoice );
				}
			}
		}
		/// <summary>
		/// キャッシュ数を手動でセットする.
		/// </summary>
		/// <param name="value">キャッシュ数.</param>
		public static void SetVoiceCashSize( int value ){
			voiceCashSize = value;
		}
		/// <summary>
		/// キャッシュ数を初期状態に戻す.
		/// </summary>
		public static void ResetVoiceCashSize(){
			voiceCashSize = DefaultVoiceCashSize;
		}

		/// <summary>
		/// 武器のキャラIDを解析する.
		/// </summary>
		/// <returns>キャラクターID.</returns>
		/// <param name="weaponId">武器ID.</param>
		public static int ParseCharacterId( int weaponId ) {
			// The last two decimal digits are dropped: weapon 10203 gives "102" and returns 102. A
			// one-digit ID makes Substring throw, and a two-digit ID leaves no digits, so
			// int.Parse throws.
			string weapon = weaponId.ToString();
			weapon = weapon.Substring(0, weapon.Length - 2);
			return int.Parse( weapon );
		}

		/// <summary>
		/// Voiceを再生する
		/// ※すでに再生されていた場合の上書き再生はできません.
		/// </summary>
		/// <param name="assetId">アセットID.</param>
		/// <param name="id">ID.</param>
		/// <param name="completely">再生終了時のコールバック</param>
		public static void PlayVoice( int assetId, int id, AudioObject.AudioEventDelegate completely = null ) {
			PlayVoice( assetId, id, null, completely );
		}
		/// <summary>
		/// Voiceを再生する.
		/// ※すでに再生されていた場合の上書き再生はできません.
		/// </summary>
		/// <param name="assetId">アセットID.</param>
		/// <param name="id">ID.</param>
		/// <param name="played">再生開始時のコールバック</param>
		/// <param name="completely">再生終了時のコールバック.</param>
		public static void PlayVoice( int assetId, int id, AudioObject.AudioEventDelegate played, AudioObject.AudioEventDelegate completely ) {
			Instance.AudioPlayVoice( assetId, id, played, completely );
		}

		/// <summary>
		/// Voiceを停止する.
		/// </summary>
		/// <param name="assetId">アセットID.</param>
		/// <param name="id">ID.</param>
		/// <param name="fade">フェードアウト時間.</param>
		public static void StopVoice( int assetId, int id, float fade = -1.0f ) {
			// Item names are "V-{id}-{assetId}" with the voice ID first: id 5 with asset 102 gives
			// "V-5-102", the same name AudioPlayVoice and both loaders build.
			string name = string.Format( "V-{0}-{1}", id, assetId );
			AudioController.Stop( name, fade );
		}
		/// <summary>
		/// すべてのVoiceを停止する.
		/// </summary>
		/// <param name="fade">フェードアウト時間.</param>
		public static void StopAllVoice( float fade = -1.0f ) {
			// The VOICE category is stopped as a whole, and the voicePlayTime stamps are left
			// unchanged.
			AudioController.StopCategory( AudioManager.Category.VOICE, fade );
		}

		/// <summary>
		/// ナレーションボイスを再生する.
		/// </summary>
		/// <param name="id">ID.</param>
		/// <param name="completely">再生終了時のコールバック</param>
		public static void PlayNarrationVoice( int id, AudioObject.AudioEventDelegate completely = null ) {
			PlayNarrationVoice( id, null, completely );
		}
		/// <summary>
		/// ナレーションボイスを再生する.
		/// </summary>
		/// <param name="id">ID.</param>
		/// <param name="played">再生開始時のコールバック</param>
		/// <param name="completely">再生終了時のコールバック</param>
		public static void PlayNarrationVoice( int id, AudioObject.AudioEventDelegate played, AudioObject.AudioEventDelegate completely ) {
			// Narration is an ordinary voice whose asset ID is fixed at 9000, so it shares naming,
			// loading and eviction with other voices.
			PlayVoice( 9000, id, played, completely );
		}

		/// <summary>
		/// 武器ボイスを再生する.
		/// </summary>
		/// <param name="weaponId">武器ID.</param>
		/// <param name="id">ID.</param>
		/// <param name="completely">再生終了時のコールバック</param>
		public static void PlayWeaponVoice( int weaponId, int id, AudioObject.AudioEventDelegate completely = null ) {
			PlayWeaponVoice( weaponId, id, null, completely );
		}
		/// <summary>
		/// 武器ボイスを再生する.
		/// </summary>
		/// <param name="weaponId">武器ID.</param>
		/// <param name="id">ID.</param>
		/// <param name="played">再生開始時のコールバック</param>
		/// <param name="completely">再生終了時のコールバック</param>
		public static void PlayWeaponVoice( int weaponId, int id, AudioObject.AudioEventDelegate played, AudioObject.AudioEventDelegate completely ) {
			// ParseCharacterId turns the weapon ID into an asset ID, so weapons 10201 and 10255
			// both use asset 102 and its bundle.
			int assetId = ParseCharacterId( weaponId );
			PlayVoice( assetId, id, played, completely );
		}

		/// <summary>
		/// 武器ボイスを停止する.
		/// </summary>
		/// <param name="weaponId">武器ID.</param>
		/// <param name="id">ID.</param>
		/// <param name="fade">フェードアウト時間.</param>
		public static void StopWeaponVoice( int weaponId, int id, float fade = -1.0f ) {
			int assetId = ParseCharacterId( weaponId );
			StopVoice( assetId, id, fade );
		}

		/// <summary>
		/// VOICEを予めロードする.
		/// </summary>
		/// <param name="assetId">ボイスIDのアセットID.</param>
		/// <param name="ids">ボイスIDのリスト.</param>
		public static IEnumerator LoadVoice( int assetId, params int[] ids ) {
			// Several voice clips are preloaded from one bundle; the coroutine is returned
			// unstarted, and the clips are registered but not played or stamped.
			return Instance.AudioLoadVoice( assetId, ids );
		}
		/// <summary>
		/// 武器VOICE音声を予めロードする
		/// </summary>
		/// <param name="weaponId">武器Id.</param>
		/// <param name="ids">ボイスIDのリスト.</param>
		public static IEnumerator LoadWeaponVoice( int weaponId, params int[] ids ) {
			int assetId = ParseCharacterId( weaponId );
			return Instance.AudioLoadVoice( assetId, ids );
		}

		/// <summary>
		/// ボイスを再生する
		/// </summary>
		/// <param name="assetId">ボイスIDのアセットID.</param>
		/// <param name="id">ボイスのID.</param>
		/// <param name="played">再生開始時のコールバック</param>
		/// <param name="completely">再生終了時のコールバック</param>
		private void AudioPlayVoice( int assetId, int id, AudioObject.AudioEventDelegate played, AudioObject.AudioEventDelegate completely ) {
			// This is the same name StopVoice builds, and the existence check decides between
			// playing now and loading first.
			string name = string.Format( "V-{0}-{1}", id, assetId );

			// 存在チェック
			if( AudioController.IsValidAudioID( name ) ){
				// 再生
				PlayAudio( AudioManager.Category.VOICE, name, played, completely );
				// A voice is stamped only when played, so UpdateVoice counts it from this point
				// on.
				voicePlayTime[ name ] = Time.realtimeSinceStartup;
			}
			else {
				// Four arguments select the single-clip loader, which plays the voice after adding
				// it; the params overload is used only by the preload methods.
				StartCoroutine( AudioLoadVoice( assetId, id, played, completely ) );
			}
		}
		/// <summary>
		/// ボイスをロードする.
		/// </summary>
		/// <param name="assetId">ボイスIDのアセットID.</param>
		/// <param name="id">ボイスのID.</param>
		/// <param name="played">再生開始時のコールバック</param>
		/// <param name="completely">再生終了時のコールバック</param>
		private IEnumerator AudioLoadVoice( int assetId, int id, AudioObject.AudioEventDelegate played, AudioObject.AudioEventDelegate completely ) {
			// The bundle is chosen by assetId, and the clip inside it by id.
			using( AssetLoad.AudioLoader bundle = new AssetLoad.AudioLoader(AssetLoad.AudioType.Voice, assetId) ) {
				IEnumerator load = bundle.LoadBundle();
				while( load.MoveNext() ){
					yield return null;
				}
				
				AudioClip audio = bundle.LoadAudio( id );
				if( audio == null ) {
					MakenLog.Error( "AudioClip Load Error " + bundle.FileName );
					// Unlike the SE loader, a missing clip still fires completely with null, so
					// callers waiting for completion are released; played is not called.
					if( completely != null ) {
						completely(null);
					}
					yield break;
				}
				
				// カテゴリーにVOICEを追加
				string name = string.Format( "V-{0}-{1}", id, assetId );
				// If the add fails, the coroutine ends with only AddCategory's error logged, and
				// no callback runs.
				if(AddCategory( AudioManager.Category.VOICE, audio, name )) {
					// ボイス再生.
					AudioPlayVoice( assetId, id, played, completely );
				}
			}
		}

		/// <summary>
		/// ボイスをロードする.
		/// 途中でロードが終わっていたら、それらをキャッシュに保存して、結果だけ返します.
		/// </summary>
		/// <param name="assetId">ボイスIDのアセットID.</param>
		/// <param name="ids">ボイスのIDのリスト.</param>
		private IEnumerator AudioLoadVoice( int assetId, params int[] ids ) {
			using( AssetLoad.AudioLoader bundle = new AssetLoad.AudioLoader(AssetLoad.AudioType.Voice, assetId) ) {
				IEnumerator load = bundle.LoadBundle();
				while( load.MoveNext() ){
					yield return null;
				}
				
				// The IDs are loaded one after another, each clip asynchronously, yielding a frame
				// per step.
				foreach( var id in ids ) {
					var audioLoad = bundle.LoadAudioAsync( id );
					while( audioLoad.MoveNext() ) {
						yield return null;
					}
					
					// The first missing clip stops the batch: clips already added stay registered,
					// and later IDs are not attempted.
					if( audioLoad.Current == null ) {
						MakenLog.Error( "AudioClip Load Error " + bundle.FileName );
						yield break;
					}

					// カテゴリーにVOICEを追加
					string name = string.Format( "V-{0}-{1}", id, assetId );
					// The add result is ignored and no stamp is recorded, so preloaded voices stay
					// outside UpdateVoice's count until they are first played.
					AddCategory( AudioManager.Category.VOICE, audioLoad.Current, name );
				}
			}
		}
		#endregion
		
		#region Voice volume
		/// <summary>
		/// Voiceの音量を取得する.
		/// </summary>
		/// <returns>Voiceの音量</returns>
		/// <param name="master">オプションの音量を取得するならfalse、最終値ならtrue.</param>
		public static float VolumeVoice( bool master = false ) {
			if( master ) {
				return GameData.VolumeVoice;
			}
			return Instance.voiceVolume;
		}
		/// <summary>
		/// Voiceの音量を設定する.
		/// </summary>
		/// <param name="value">Voiceの音量</param>
		public static void SetVolumeVoice( float value ) {
			value = Mathf.Clamp01( value );
			AudioController.SetCategoryVolume( AudioManager.Category.VOICE.ToString(), value );
			GameData.VolumeVoice = value;
		}
		/// <summary>
		/// Voiceの音量を変更する.(保存しない)
		/// </summary>
		/// <param name="value">Voiceの音量.</param>
		public static void ChangeVolumeVoice( float value ) {
			Instance.voiceVolume = value;

			// The multiplier times the saved master, clamped, as in ChangeVolumeBGM.
			value *= GameData.VolumeVoice;
			value = Mathf.Clamp01( value );
			AudioController.SetCategoryVolume( AudioManager.Category.VOICE.ToString(), value );
		}
		/// <summary>
		/// Voiceの音量を確認する.(保存しない)
		/// </summary>
		/// <param name="value">Voiceの音量.</param>
		public static void CheckVolumeVoice( float value ) {
			AudioController.SetCategoryVolume( AudioManager.Category.VOICE.ToString(), Mathf.Clamp01( value ) );
		}

		/// <summary>
		/// Voiceの音量をリセットする.
		/// </summary>
		public static void ResetVolumeVoice( ) {
			// Only the saved master value is applied, as ResetVolumeBGM does.
			AudioController.SetCategoryVolume( AudioManager.Category.VOICE.ToString(), GameData.VolumeVoice);
		}
		#endregion
	}
}
