namespace BattleEngine.Task.Scene
{
    using System.Collections;
    using System.Collections.Generic;
    using Nordatro;

    /// <summary>
    /// The rest of ActionLoad: the asset phase. Every asset that the first wave shows is queued
    /// here, after the API phase has built BattleManager.Data; the queue runs ten loads at once
    /// (ExecuteLoadQueue) and the phase ends when it is empty. Later waves load their troop in
    /// Wave.ActionDataSet.
    /// </summary>
    public partial class ActionLoad
    {
        private IEnumerator LoadAsset()
        {
            BattleAsset asset = BattleManager.Asset;
            BattleData data = BattleManager.Data;
            var effectPool = BattleManager.UI.Root.Battle.Effect.Pool;

            // 戦闘共通パーツ
            loadQueue.Enqueue(asset.LoadBattleParts());
            loadQueue.Enqueue(asset.LoadBlazeDrive());

            // 共通エフェクト: the blaze drive glow and stroke, its charge and heal, guard, just guard,
            // summon, break, weapon break and down
            var effects = new HashSet<int>
            {
                (int)BattleManager.EffectType.FlickGlow,
                (int)BattleManager.EffectType.BlazeStroke,
                13, 14, 18, 19, 20, 21, 22, 25,
            };

            // プレイヤー
            foreach ( Player player in data.Players.List )
            {
                WeaponData weapon = player.Data.Weapon.Data;
                int weaponId = (int)weapon.WeaponId;

                loadQueue.Enqueue(asset.LoadPlayerAsset((int)player.Data.TextureId));
                loadQueue.Enqueue(asset.LoadPlayerWeapon(weaponId));
                loadQueue.Enqueue(asset.LoadMotionAsset((int)weapon.AttackMotionId));
                loadQueue.Enqueue(LoadWeaponVoice(weaponId));

                effects.Add((int)weapon.AttackTypeId);
                if ( player.Data.Blaze != null && player.Data.Blaze.Skills != null )
                {
                    foreach ( BuffSkillData skill in player.Data.Blaze.Skills.SelectList ) effects.Add((int)skill.EffectID);
                }
            }

            // 協力プレイヤー
            foreach ( var userId in data.Friend.OrderUserIds )
            {
                FriendPlayer friend = data.Friend.GetFriend(userId);
                if ( friend == null ) continue;
                foreach ( FriendPartner partner in friend.Data.Partners )
                {
                    LoadFriendPartner(friend.IsMyData, partner);
                }
            }

            // 最初のウェーブの敵と背景
            EnemyTroop troop = data.Wave.StrikeTroop;
            LoadTroop(troop, effects);

            // 挑戦クエストの背景
            if ( data.Boost != null ) loadQueue.Enqueue(asset.LoadBackground((int)data.Boost.Background));

            foreach ( int id in effects ) loadQueue.Enqueue(effectPool.Load(id));

            // サウンド
            loadQueue.Enqueue(LoadSound(new HashSet<int>()));
            int bgm = data.Boost != null ? (int)data.Boost.Music : (int)troop.Data.Music;
            if ( 0 < bgm ) loadQueue.Enqueue(LoadBGM(bgm));
            loadQueue.Enqueue(LoadNarrationVoice((int)data.Wave.Data.MaxCount));

            while ( IsLoadAsset ) yield return null;
        }

        /// <summary>
        /// Queues a troop's background and, for each enemy, its motion (an enemy NPC wears a weapon
        /// girl's motion with its own atlas and weapon) and the effects of its actions.
        /// </summary>
        private void LoadTroop(EnemyTroop troop, HashSet<int> effects)
        {
            BattleAsset asset = BattleManager.Asset;

            loadQueue.Enqueue(asset.LoadBackground((int)troop.Data.Background));

            foreach ( Enemy enemy in troop.Enemies )
            {
                EnemyData data = enemy.Data;
                if ( data.IsEnemyNPC )
                {
                    loadQueue.Enqueue(asset.LoadEnemyMotion((int)data.MotionId));
                    loadQueue.Enqueue(asset.LoadEnemyNPC((int)data.NpcId));
                }
                else
                {
                    loadQueue.Enqueue(asset.LoadEnemy((int)data.ImageId));
                }
                if ( 0 < (int)data.WeaponId ) loadQueue.Enqueue(asset.LoadEnemyWeapon((int)data.WeaponId));

                foreach ( var condition in data.Behavior.Conditions )
                {
                    foreach ( var action in condition.Actions )
                    {
                        effects.Add((int)action.EffectId);
                        if ( 0 <= (int)action.BuffNumber ) effects.Add((int)BattleManager.Data.BuffSkill[(int)action.BuffNumber].EffectID);
                    }
                }
            }
        }
    }
}
