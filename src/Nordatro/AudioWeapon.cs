/*
 * Keeps, for each weapon ID, the sound IDs started through Play whose completion has not yet been
 * reported, so voices can be stopped per weapon or all together. Play records the ID before
 * calling AudioManager.PlayWeaponVoice, and the completion callback removes it again. The stop
 * methods only ask AudioManager to stop and leave the lists as they are.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Nordatro {
	/// <summary>
	/// 武器ボイスの再生を管理するクラス.
	/// </summary>
	public static class AudioWeapon {
		/// <summary>
		/// A list may hold the same sound ID more than once, and each completion removes one
		/// occurrence.
		/// </summary>
		private static Dictionary<int, List<int>> soundHash = new Dictionary<int, List<int>>();

		/// <summary>
		/// 武器ボイスを再生する
		/// </summary>
		/// <param name="weaponId">武器のId</param>
		/// <param name="soundId">武器ボイスのId</param>
		public static void Play( int weaponId, int soundId ) {
			Play( weaponId, soundId, null, null, true );
		}

		/// <summary>
		/// 武器ボイスを再生する
		/// </summary>
		/// <param name="weaponId">武器のId</param>
		/// <param name="soundId">武器ボイスのId</param>
		/// <param name="overlap">上書きフラグ</param>
		public static void Play( int weaponId, int soundId, bool overlap ) {
			Play( weaponId, soundId, null, null, overlap );
		}

		/// <summary>
		/// 武器ボイスを再生する
		/// </summary>
		/// <param name="weaponId">武器のId</param>
		/// <param name="soundId">武器ボイスのId</param>
		/// <param name="onPlayed">再生開始時のコールバック</param>
		/// <param name="onCompletely">再生終了時のコールバック</param>
		/// <param name="overlap">上書きフラグ</param>
		public static void Play( int weaponId, int soundId, AudioObject.AudioEventDelegate onPlayed, AudioObject.AudioEventDelegate onCompletely, bool overlap ) {
			List<int> list;
			if( !soundHash.TryGetValue( weaponId, out list ) ) {
				list = new List<int>();
				soundHash.Add( weaponId, list );
			}

			// With overlap off, every tracked voice of this weapon is stopped and forgotten before
			// the new one starts; the two-argument overload passes true.
			if( !overlap ) {
				// 上書き設定がオフの場合は、全部停止
				foreach( int id in list ) {
					AudioManager.StopWeaponVoice( weaponId, id );
				}
				list.Clear();
			}

			soundHash[ weaponId ].Add( soundId );
			// The played wrapper is never null, so AudioManager invokes it; if nothing plays, the
			// completion wrapper runs at once and removes the ID just added.
			AudioManager.PlayWeaponVoice( weaponId, soundId, (audio) => {
				if( onPlayed != null ) {
					onPlayed( audio );
				}
			}, (audio) => {
				// 再生終了時
				soundHash[ weaponId ].Remove( soundId );
				if( onCompletely != null ) {
					onCompletely( audio );
				}
			} );
		}

		/// <summary>
		/// 再生中の全武器ボイスを停止する
		/// </summary>
		/// <param name="fade">フェード時間</param>
		public static void StopAll( float fade = -1 ) {
			// The lists are not cleared here; entries leave only through completion callbacks or a
			// later Play with overlap off.
			foreach( KeyValuePair<int, List<int>> item in soundHash ) {
				foreach( int soundId in item.Value ) {
					AudioManager.StopWeaponVoice( item.Key, soundId, fade );
				}
			}
		}

		/// <summary>
		/// 再生中の武器ボイスを停止する
		/// </summary>
		/// <param name="weaponId">武器のId</param>
		/// <param name="fade">フェード時間</param>
		public static void Stop( int weaponId, float fade = -1 ) {
			List<int> list;
			if( soundHash.TryGetValue( weaponId, out list ) ) {
				foreach( int soundId in list ) {
					AudioManager.StopWeaponVoice( weaponId, soundId, fade );
				}
			}
		}
	}
}
