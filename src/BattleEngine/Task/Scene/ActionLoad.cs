/*
 * Loads everything a battle needs in two stages. OnExecute picks one path: a saved recovery point,
 * a multiplayer room, a PvP opponent or a single quest, each backed by its own API coroutine.
 * OnUpdate steps that coroutine. On success it steps LoadAsset; on a server error it shows the
 * message and returns to the Root scene. While LoadAsset yields, queued asset coroutines are
 * drained through a ten-slot array, so up to ten loads advance per frame.
 */
namespace BattleEngine.Task.Scene
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using CodeStage.AntiCheat.ObscuredTypes;
    using UnityEngine;
    using Nordatro;
    using Model;
    using Sound = Nordatro.Sound.SE;

    public partial class ActionLoad : BattleActionTask
    {
        /// <summary>
        /// API coroutine chosen in OnExecute. It is null once finished, and it is never set on the
        /// recovery path.
        /// </summary>
        private IEnumerator loadApi;
        private IEnumerator loadAsset;
        /// <summary>
        /// Shows errorMessage and then leaves the scene. It is set only when an API coroutine
        /// finished with an error.
        /// </summary>
        private IEnumerator loadError;
        /// <summary>
        /// Copied from the session's error_message. A non-empty value diverts OnUpdate to LoadError
        /// instead of LoadAsset.
        /// </summary>
        private string errorMessage;

        /// <summary>
        /// Concurrent slots for queued loads, where null marks a free slot.
        /// </summary>
        private IEnumerator[] loadArray = new IEnumerator[10];
        /// <summary>
        /// Pending load coroutines, filled by helpers such as LoadFriendPartner and taken in FIFO
        /// order by ExecuteLoadQueue.
        /// </summary>
        private Queue<IEnumerator> loadQueue = new Queue<IEnumerator>();

        /// <summary>
        /// True while any load is waiting or running. For example, an empty queue with one busy
        /// slot still gives true.
        /// </summary>
        private bool IsLoadAsset
        {
            get
            {
                return (0 < loadQueue.Count) || loadArray.Any(load => load != null);
            }
        }

        protected override string info { get { return "Load"; } }

        protected override void OnExecute()
        {
            // Reset on each execution so an earlier run's coroutine or error cannot carry over.
            loadApi = null;
            errorMessage = null;

            if ( BattleManager.IsRecovery )
            {
                Debug.Log("Battle Recovery");

                // Cleared first so the recovery path is taken only once.
                BattleManager.IsRecovery = false;

                // A successful recovery skips the API stage entirely and goes straight to asset
                // loading.
                if ( RecoveryPoint.Load() ) loadAsset = LoadAsset(); // 防衛リトライ成功
                else
                {
                    // 防衛リトライ失敗
                    RecoveryPoint.Delete();
                    // On failure the save is deleted and Root is loaded. No coroutine is set, so
                    // OnUpdate does nothing meanwhile.
                    Application.LoadLevel("Root");
                }
            }
            else if( 0 < Nordatro.GameData.QuestRoom )
            {
                // マルチ募集から開始
                loadApi = MultiQuestLoad();
            }
            else if( 0 < Nordatro.GameData.BattleUser )
            {
                // 通常PVP開始
                loadApi = UserBattleLoad();
            }
            else
            {
                // 通常戦闘開始
                loadApi = SingleQuestLoad();
            }
        }

        protected override void OnUpdate()
        {
            if ( loadApi != null )
            {
                // Returning here while the API coroutine runs holds off both the error stage and
                // the asset stage until it is done.
                if ( loadApi.MoveNext() )
                {
                    return;
                }
                else
                {
                    // A null or empty errorMessage counts as success.
                    if ( string.IsNullOrEmpty(errorMessage) ) loadAsset = LoadAsset();
                    else loadError = LoadError();

                    loadApi = null;
                }
            }

            // Stepped every frame until the confirm dialog is closed.
            if ( loadError != null && !loadError.MoveNext() ) loadError = null;

            if ( loadAsset != null )
            {
                // Queued loads advance only while LoadAsset keeps yielding. Any load still queued
                // or in a slot when LoadAsset completes is not stepped again.
                if (loadAsset.MoveNext()) ExecuteLoadQueue();
                else
                {
                    loadAsset = null;
                    EndAction(); // ロード終了
                }
            }
        }

        private void ExecuteLoadQueue()
        {
            // Each slot is refilled before it is stepped, and a slot freed this frame is refilled
            // on the next. With 12 queued loads, slots 0 to 9 take the first ten and the last two
            // wait.
            for ( int i = 0, I = loadArray.Length; i < I; i++ )
            {
                if ( loadArray[i] == null && 0 < loadQueue.Count )
                {
                    loadArray[i] = loadQueue.Dequeue();
                }

                if ( loadArray[i] != null && !loadArray[i].MoveNext() )
                {
                    loadArray[i] = null;
                }
            }
        }

        private IEnumerator LoadError()
        {
            // The dialog's callback clears this flag, so the coroutine waits until the player
            // confirms.
            bool showMessage = true;

            SceneFront.TryShowConfirm(errorMessage, () => showMessage = false);

            while ( showMessage ) yield return null;

            // The async scene load is started but not awaited, and the coroutine ends right after.
            Application.LoadLevelAsync("Root");
        }

        private IEnumerator SingleQuestLoad()
        {
            // Unused assets unload while the API call runs, and the coroutine ends only once the
            // unload is done.
            var unload = Resources.UnloadUnusedAssets();

            if ( BattleManager.IsDebug )
            {
                // In debug mode, data comes from BattleDebug and no server session is requested.
                BattleDebug.Setup();

                yield return null;
            }
            else
            {
                int questId = Nordatro.GameData.SelectQuest;
                int sequence = Nordatro.GameData.SelectDeck;
                int difficulty = DifficultyData.Get(questId);

                BattleSession session = null;

                // The callback sets session, and the loop below polls it each frame until it
                // arrives.
                ApiCall.StartBattle(sequence, questId, difficulty, call => session = call);

                while ( session == null ) yield return null;

                // A server error is stored for OnUpdate, and all setup and saving below is
                // skipped.
                if ( !string.IsNullOrEmpty(session.error_message) )
                {
                    errorMessage = session.error_message;
                    yield break;
                }

                BattleDataSetup.Setup(session);

                BattleManager.Data.Basic.QuestId = (ObscuredInt)questId;
            }

            // パッシブ設定
            BattleManager.Data.Players.ReadyPassiveSkill();

            // ゲームステートを保存
            KeepData.Save();

            // 防衛復帰用セーブ
            RecoveryPoint.Save();

            while ( !unload.isDone ) yield return null;
        }

        private IEnumerator MultiQuestLoad()
        {
            var unload = Resources.UnloadUnusedAssets();

            int roomId = Nordatro.GameData.QuestRoom;
            // The room id is consumed: clearing it means a later OnExecute does not take the
            // multiplayer path unless the id is set again.
            Nordatro.GameData.QuestRoom = 0;

            int sequence = Nordatro.GameData.SelectDeck;

            BattleSession session = null;

            ApiCall.StartMultiBattle(roomId, sequence, call => session = call);

            while ( session == null ) yield return null;

            if ( !string.IsNullOrEmpty(session.error_message) )
            {
                errorMessage = session.error_message;
                yield break;
            }

            BattleDataSetup.Setup(session);

            BattleManager.Data.Basic.RoomId = (ObscuredInt)roomId;

            // パッシブ設定
            BattleManager.Data.Players.ReadyPassiveSkill();

            // ゲームステートを保存
            KeepData.Save();

            // 防衛復帰用セーブ
            RecoveryPoint.Save();

            while ( !unload.isDone ) yield return null;

            // Friend API calls are enabled only after a successful multiplayer load. An error
            // return leaves them unchanged.
            BattleManager.FriendState.IsApiEnable = true;
        }

        private IEnumerator UserBattleLoad()
        {
            var unload = Resources.UnloadUnusedAssets();

            int targetId = Nordatro.GameData.BattleUser;
            // The opponent id is consumed in the same way as the quest room id.
            Nordatro.GameData.BattleUser = 0;

            bool isRandom = Nordatro.GameData.BattleRandom;

            // The picked items are sent once; a later battle starts with none.
            int[] itemIds = Nordatro.GameData.BattleItems;
            Nordatro.GameData.BattleItems = new int[0];

            // Debug mode ignores targetId, isRandom and itemIds, though all three have already
            // been read and cleared above.
            if ( BattleManager.IsDebug )
            {
                BattleDebug.Setup();

                yield return null;
            }
            else
            {
                BattleSession session = null;

                ApiCall.StartPvpBattle(targetId, 1, isRandom, itemIds, call => session = call);

                while ( session == null ) yield return null;

                if ( !string.IsNullOrEmpty(session.error_message) )
                {
                    errorMessage = session.error_message;
                    yield break;
                }

                BattleDataSetup.Setup(session);

                BattleManager.Data.Basic.TargetId = (ObscuredInt)targetId;
            }

            // パッシブ設定
            BattleManager.Data.Players.ReadyPassiveSkill();

            // ゲームステートを保存
            KeepData.Save();

            // 防衛復帰用セーブ
            RecoveryPoint.Save();

            while ( !unload.isDone ) yield return null;
        }

        /// <summary>
        /// Queues the partner's weapon asset and job asset. When the partner is not the local
        /// player's own data, it also queues weapon voice 16 and the partner's effect. They run
        /// later through ExecuteLoadQueue.
        /// </summary>
        private void LoadFriendPartner(bool isMyData, FriendPartner partner)
        {
            loadQueue.Enqueue(BattleManager.Asset.LoadWeaponFriendAsset((int)partner.WeaponId, false));

            {
                loadQueue.Enqueue(BattleManager.Asset.LoadFriendPartnerAsset((int)partner.JobId));
            }

            if ( !isMyData )
            {
                loadQueue.Enqueue(LoadWeaponVoice((int)partner.WeaponId, 16));
                loadQueue.Enqueue(BattleManager.UI.Root.Battle.Effect.Pool.Load((int)partner.EffectId));
            }
        }

        /// <summary>
        /// Adds a fixed set of sound-effect ids to the caller's own set, then loads them all in one
        /// call. Because it is a HashSet, ids the caller already added are not duplicated.
        /// </summary>
        private IEnumerator LoadSound(HashSet<int> sounds)
        {
            sounds.Add(35);
            sounds.Add(37);
            sounds.Add(36);
            sounds.Add(62);
            sounds.Add(39);
            sounds.Add(41);
            sounds.Add(38);
            sounds.Add(34);
            sounds.Add(48);
            sounds.Add(51);

            return LoadSound(sounds.ToArray());
        }

        /// <summary>
        /// Waits until SoundController reports completion through the callback.
        /// </summary>
        private IEnumerator LoadSound(params int[] ids)
        {
            bool isLoad = true;
            SoundController.LoadSE(() => isLoad = false, ids);
            while ( isLoad ) yield return null;
        }

        /// <summary>
        /// Loads a fixed list of twelve voice ids for the weapon through the params overload below.
        /// </summary>
        private IEnumerator LoadWeaponVoice(int weaponId)
        {
            int[] voices = new int[] { 10, 11, 12, 13, 14, 18, 19, 17, 15, 20, 21, 24 };

            return LoadWeaponVoice(weaponId, voices);
        }

        /// <summary>
        /// Loads five fixed narration ids plus one per wave. Wave index 0 adds 15 and each later
        /// index i adds 1 + i. For wave = 3 the loop adds 15, 2 and 3, eight ids in all; wave = 0
        /// adds none.
        /// </summary>
        private IEnumerator LoadNarrationVoice(int wave)
        {
            List<int> sounds = new List<int>();

            sounds.Add(1);
            sounds.Add(17);
            sounds.Add(18);
            sounds.Add(22);
            sounds.Add(23);

            for ( int i = 0; i < wave; i++ )
            {
                sounds.Add((i == 0) ? 15 : 1 + i);
            }

            bool isLoad = true;
            SoundController.LoadVoice(() => isLoad = false, 9000, sounds.ToArray());
            while ( isLoad ) yield return null;
        }

        /// <summary>
        /// Loads a single BGM id and waits for the completion callback.
        /// </summary>
        private IEnumerator LoadBGM(int id)
        {
            bool isLoad = true;
            SoundController.LoadBGM(() => isLoad = false, new int[] { id });
            while ( isLoad ) yield return null;
        }

        private IEnumerator LoadWeaponVoice(int weaponId, params int[] ids)
        {
            bool isLoad = true;
            Nordatro.WeaponVoice.Load(() => isLoad = false, weaponId, ids);
            while ( isLoad ) yield return null;
        }
    }
}
