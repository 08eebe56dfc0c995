/*
 * Turns weapon IDs into voice bundle IDs and passes voice playback, stopping and preloading on to
 * SoundController. Play keeps at most one tracked voice per group and weapon in the static
 * soundMap: the start callback stops and replaces whatever holds that slot, and the finish
 * callback clears it. PlayOverlap bypasses the map, so its voices neither replace other voices nor
 * are replaced by them.
 */
using Model;
using System.Collections.Generic;

namespace Nordatro
{
    /// <summary>
    /// 旧武器ボイスAPIを新しいサウンドのフォーマットに合わせたものに変換。
    /// MasterDataの更新をされるまでの対応
    /// </summary>
    public static class WeaponVoice
    {
        /// <summary>
        /// 武器ID
        /// </summary>
        private static Dictionary<int, Dictionary<int, ISoundPlayer>> soundMap = new Dictionary<int, Dictionary<int, ISoundPlayer>>();

        /// <summary>
        /// 武器IDから武器ボイスの本当のIDを探してくる
        /// </summary>
        public static int GetWeaponAssetId(int weaponId)
        {
            // A weapon found in MasterData supplies its voice_id directly.
            var weapon = MasterData.GetWeapon(weaponId);
            if (weapon != null)
            {
                return weapon.voice_id;
            }

            // Otherwise the last two decimal digits are dropped: 12345 gives 123, while an ID with
            // two or fewer digits, such as 99, gives 0.
            var weaponAssetId = weaponId.ToString();
            var length = weaponAssetId.Length - 2;

            if (length < 1)
            {
                return 0;
            }

            weaponAssetId = weaponAssetId.Substring(0, length);
            return int.Parse(weaponAssetId);
        }

        /// <summary>
        /// ボイスの再生
        /// </summary>
        /// <param name="weaponId">武器ID</param>
        /// <param name="audioId">レアリティ</param>
        /// <param name="raise">レイズボイスかどうか</param>
        /// <param name="onStart">再生開始時に呼ばれるメソッド</param>
        /// <param name="onFinish">再生終了時に呼ばれるメソッド</param>
        public static ISoundPlayer Play(int weaponId, int audioId, bool raise = false, int groupId = 0, System.Action<ISoundPlayer> onStart = null, System.Action<ISoundPlayer> onFinish = null)
        {
            return SoundController.PlayVoice
            (
                WeaponVoice.GetWeaponAssetId(weaponId),
                audioId,
                raise,
                sound =>
                {
                    // Runs when the new voice starts. The old voice in the same slot is stopped
                    // and removed before the new one is added, because Dictionary.Add throws on an
                    // existing key.
                    var source = WeaponVoice.GetSound(groupId, weaponId);
                    if (source != null) 
                    {
                        source.Stop();
                        WeaponVoice.RemoveSound(groupId, weaponId);
                    }
                    WeaponVoice.AddSound(groupId, weaponId, sound);
                    if (onStart != null)
                    {
                        onStart(sound);
                    }
                },
                sound =>
                {
                    // Clears the slot by key when this voice ends; if start and finish fire back
                    // to back, the slot is filled and emptied at once.
                    WeaponVoice.RemoveSound(groupId, weaponId);
                    if (onFinish != null)
                    {
                        onFinish(sound);
                    }
                }             
            );
        }

        /// <summary>
        /// 多重にボイスの再生する
        /// </summary>
        public static ISoundPlayer PlayOverlap(int weaponId, int audioId, bool raise = false, System.Action<ISoundPlayer> onStart = null, System.Action<ISoundPlayer> onFinish = null)
        {
            // Callbacks pass straight through, so this voice is never recorded in soundMap and
            // Play will not stop it.
            return SoundController.PlayVoice
            (
                WeaponVoice.GetWeaponAssetId(weaponId),
                audioId,
                raise,
                onStart,
                onFinish
            );
        }

        /// <summary>
        /// ボイスの停止
        /// </summary>
        /// <param name="weaponId">武器ID</param>
        /// <param name="audioId">オーディオId</param>
        /// <param name="fade">フェード時間</param>
        public static void Stop(int weaponId, int audioId = -1, float fade = 0)
        {
            // Only the weapon ID is converted; the audio ID and fade pass through unchanged.
            SoundController.StopVoice(WeaponVoice.GetWeaponAssetId(weaponId), audioId, fade);
        }

        /// <summary>
        /// ボイスの事前ロード
        /// </summary>
        /// <param name="onFinish">ロード終了時に呼ばれるメソッド</param>
        /// <param name="weaponId">武器ID</param>
        /// <param name="audioIds">オーディオIDのリスト</param>
        public static void Load(System.Action onFinish, int weaponId, params int[] audioIds)
        {
            SoundController.LoadVoice(onFinish, WeaponVoice.GetWeaponAssetId(weaponId), audioIds);
        }

        /// <summary>
        /// 再生中ボイスの取得
        /// </summary>
        /// <param name="weaponId">武器ID</param>
        /// <returns>sound</returns>
        private static ISoundPlayer GetSound(int groupId, int weaponId)
        {
            // A lookup for an unseen group also creates an empty inner map for that group.
            if (!soundMap.ContainsKey(groupId))
            {
                soundMap.Add(groupId, new Dictionary<int, ISoundPlayer>());
            }

            ISoundPlayer sound = null;
            soundMap[groupId].TryGetValue(weaponId, out sound);
            return sound;
        }

        /// <summary>
        /// 群れリストに追加
        /// </summary>
        /// <param name="weaponId">武器ID</param>
        private static void AddSound(int groupId, int weaponId, ISoundPlayer sound)
        {
            if (!soundMap.ContainsKey(groupId))
            {
                soundMap.Add(groupId, new Dictionary<int, ISoundPlayer>());
            }

            // Throws if the weapon already has an entry in this group, so callers remove the old
            // entry first.
            soundMap[groupId].Add(weaponId, sound);
        }

        /// <summary>
        /// 群れリストから削除
        /// </summary>
        /// <param name="weaponId">武器ID</param>
        private static void RemoveSound(int groupId, int weaponId)
        {
            // Removing from an unknown group or removing a missing weapon does nothing.
            if (!soundMap.ContainsKey(groupId))
            {
                return;
            }

            soundMap[groupId].Remove(weaponId);
        }
    }
}
