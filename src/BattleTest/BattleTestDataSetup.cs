/*
 * Fills BattleManager.Data with a complete battle built from test assets loaded by name from
 * Resources. Init replaces the shared state objects, opens the first wave log, then builds
 * players, enemy waves and, when BattleManager.IsTestMulti is set, friends. Each Create method
 * turns one serialized test record into its engine type, calling the others for weapons, skills,
 * job abilities, guards and enemy AI. Players, waves and enemies whose isEnable flag is off are
 * skipped.
 */
using BattleEngine;
using System;
using System.Linq;
using System.Collections.Generic;

namespace BattleTest
{
    public static class BattleTestDataSetup
    {
        public static void Init()
        {
            // Resources.Load returns null when no asset of this name and type exists, and the
            // field reads that follow would then throw.
            BattlePlayerTestData playerTestData = UnityEngine.Resources.Load<BattlePlayerTestData>("BattlePlayerTestData");
            BattleEnemyTestData enemyTestData = UnityEngine.Resources.Load<BattleEnemyTestData>("BattleEnemyTestData");
            EnemyBehaviorTestData behaviorTestData = UnityEngine.Resources.Load<EnemyBehaviorTestData>("EnemyBehaviorTestData");

            // BattleData is shared through BattleManager.Data, so each assignment below replaces
            // whatever an earlier battle left there.
            BattleData data = BattleManager.Data;
            data.Basic = CreateBasic(playerTestData, enemyTestData);
            data.Blaze = new BlazePoint();
            data.Cheer = new CheerList();
            data.Friend = new FriendList();
            data.BuffSkill = new BuffSkill();
            data.Logger = new BattleLogger();
            // Called after Logger is replaced, so the new logger starts with a log for the first
            // wave.
            data.Logger.CreateNextWaveLog();


            // プレイヤー情報セットアップ
            PlayerDataInit(data, playerTestData);

            // 敵情報セットアップ
            EnemyDataInit(data, enemyTestData, behaviorTestData);


            // Friend records come from BattleFriendTestData.LoadData rather than Resources here;
            // outside multi mode nothing is added to the new FriendList.
            if (BattleManager.IsTestMulti)
            {
                // テストデータを読みだし
                BattleFriendTestData testData = BattleFriendTestData.LoadData();

                // ヘルパー情報セットアップ
                FriendDataInit(data, testData);
            }
        }

        private static BasicData CreateBasic(BattlePlayerTestData playerData, BattleEnemyTestData enemyData)
        {
            // HitRates maps each hit rank to its rate; ToDictionary throws if two entries share a
            // rank. MaximumFuel is a fixed 5.
            return new BasicData()
            {
                IsTutee = BattleManager.IsTestTutee,
                Mature = playerData.mature,
                SapphireRate = enemyData.sapphireRate,
                MaximumFuel = 5f,
                HitRates = playerData.hitRate.ToDictionary(d => d.rank, d => d.rate),
                // RetrySecはテストではダミー値
                RetrySec = new ApiRetrySec(1, 1, 1),
            };
        }

        #region PlayerData
        /// <summary>
        /// Replaces the player list, then adds the enabled test players in asset order.
        /// </summary>
        private static void PlayerDataInit(BattleData battle, BattlePlayerTestData data)
        {
            battle.Players = new PlayerList();

            int playerIndex = 0;
            foreach (PlayerTestData playerData in data.players)
            {
                if (playerData.isEnable)
                {
                    Player player = CreatePlayer(playerData);
                    // Roll comes from the running count of enabled players, not the list position:
                    // with players [enabled, disabled, enabled] the rolls are 0 and 1.
                    player.Data.Roll = (PlayerRoll)playerIndex;
                    battle.Players.Add(player);
                    playerIndex++;
                }
            }
        }

        private static Player CreatePlayer(PlayerTestData data)
        {
            PlayerData playerData = CreatePlayerData(data);
            return new Player(playerData);
        }

        /// <summary>
        /// Burnup and chain start as new default objects, and the wait is built from the weapon
        /// record because its wait value is stored there.
        /// </summary>
        private static PlayerData CreatePlayerData(PlayerTestData data)
        {
            return new PlayerData(
                id: data.id,
                name: data.name,
                textureId: data.texture_id,
                job: CreatePlayerJob(data.job),
                weapon: CreateWeapon(data.weapon),
                wait: CreatePlayerWait(data.weapon),
                blaze: CreatePlayerBlaze(data.blaze),
                guard: CreatePLayerGuard(data.guard),
                heal: CreatePlayerHeal(data.heal),
                burnup: new PlayerBurnup(),
                chain: new PlayerChain());
        }

        /// <summary>
        /// Copies the weapon record field by field, then adds its passive skills; these use the
        /// constructor that takes an element id, unlike job skills.
        /// </summary>
        private static Weapon CreateWeapon(WeaponTestData data)
        {
            int weaponId = data.weapon_id;
            var weaponData = new WeaponData(
                userWeaponId: data.id,
                name: data.name,
                weaponId: weaponId,
                rarity: data.rarity,
                elementId: data.element_id,
                weaponTypeId: data.weapon_type_id,
                attackMotionId: data.attack_motion_id,
                motionSpeed: data.motion_speed,
                attackTypeId: data.attack_type_id,
                level: data.level,
                affectionLevel: data.affection_level,
                hp: data.hp,
                maxHp: data.max_hp,
                mp: data.mp,
                maxMp: data.max_mp,
                lp: data.lp,
                maxLp: data.max_lp,
                attack: data.attack,
                attackHits: data.attack_hits.ToIntArray(),
                destruction: data.destruction,
                defense: data.defense,
                hitRankId: data.hit_rate_rank,
                evadeRankId: data.evade_rate_rank);

            // Each skill record becomes one PassiveSkill in list order; an empty list gives a
            // weapon with no passive skills.
            PassiveSkillList weaponSkills = new PassiveSkillList();

            foreach (PassiveSkillTestData skill in data.skills.list)
            {
                PassiveSkill s = new PassiveSkill(skill.range, skill.parameter, skill.mathType, skill.element_id, skill.value);
                weaponSkills.Add(s);
            }

            return new Weapon(weaponData, weaponSkills);
        }

        private static BattleEngine.PlayerWait CreatePlayerWait(WeaponTestData data)
        {
            return new PlayerWait(data.wait);
        }

        private static PlayerBlaze CreatePlayerBlaze(BlazeTestData data)
        {
            BlazeSkill skills = CreateBuffSkillList(data.skills);

            // The boost value is cast to float to serve as timeScale, and the stored hit list is
            // turned into an int array.
            return new PlayerBlaze(
                name: data.name,
                level: data.level,
                range: data.range,
                timeScale: (float)data.boost,
                hits: data.hits.ToIntArray(),
                cost: data.cost,
                skills: skills);
        }

        /// <summary>
        /// Only the just-guard timing is read from the guard record.
        /// </summary>
        private static PlayerGuard CreatePLayerGuard(GuardTestData data)
        {
            return new PlayerGuard(data.justTime);
        }

        /// <summary>
        /// Builds a BlazeSkill holding one BuffSkillData per test record, in list order, for the
        /// player's blaze.
        /// </summary>
        private static BlazeSkill CreateBuffSkillList(BuffSkillListTestData data)
        {
            BlazeSkill list = new BlazeSkill();

            foreach (BuffSkillTestData skill in data.list)
            {
                BuffSkillData d = new BuffSkillData(
                    target: skill.target,
                    range: skill.range,
                    type: skill.mathType,
                    param: skill.parameter,
                    paramValue: skill.parameterValue,
                    duration: skill.duration,
                    durationValue: skill.durationValue,
                    effectId: skill.effectId);
                list.Add(d);
            }

            return list;
        }

        private static PlayerHeal CreatePlayerHeal(HealTestData data)
        {
            // With range None only autoValue is passed, as hp; any other range also passes the
            // name, type, cost and heal value.
            if (data.range == BattleEngine.Skill.Range.None)
            {
                return new PlayerHeal(hp: data.autoValue);
            }

            return new PlayerHeal(
                name: data.name,
                range: data.range,
                type: data.type,
                healCost: data.healCost,
                healValue: data.healValue,
                hp: data.autoValue);
        }
        #region JOB
        /// <summary>
        /// Job passive skills use the four-argument PassiveSkill constructor, which has no element
        /// id.
        /// </summary>
        private static PlayerJob CreatePlayerJob(JobTestData data)
        {
            JobAbilities a = CreateJobAbilities(data.abilities);
            PassiveSkillList list = new PassiveSkillList();

            foreach (PassiveSkillTestData skill in data.skills.list)
            {
                PassiveSkill s = new PassiveSkill(skill.range, skill.parameter, skill.mathType, skill.value);
                list.Add(s);
            }

            return new PlayerJob(a, list, data.level, data.maxLevel);
        }

        /// <summary>
        /// Weapon abilities are added before element abilities, each list walked in asset order.
        /// </summary>
        private static JobAbilities CreateJobAbilities(JobAbilitiesTestData data)
        {
            JobAbilities result = new JobAbilities();

            foreach (WeaponAbilityTestData w in data.weapons)
            {
                WeaponAbility a = CreateWeaponAbility(w);
                result.AddWeaponAbility(a);
            }

            foreach (ElementAbilityTestData e in data.elements)
            {
                ElementAbility a = CreateElementAbility(e);
                result.AddElementAbility(a);
            }

            return result;
        }

        /// <summary>
        /// Passes the weapon type id with its positive and negative values as read from the record.
        /// </summary>
        private static WeaponAbility CreateWeaponAbility(WeaponAbilityTestData data)
        {
            return new WeaponAbility(
                data.weapon_type_id,
                data.positive_value,
                data.negative_value);
        }

        /// <summary>
        /// Shared by player job abilities and enemy abilities for element entries.
        /// </summary>
        private static ElementAbility CreateElementAbility(ElementAbilityTestData data)
        {
            return new ElementAbility(
                data.element_id,
                data.positive_value,
                data.negative_value);
        }
        #endregion //JOB
        #endregion //PlayerData

        #region EnemyData
        /// <summary>
        /// Normal and secret waves go through the same troop builder with the same behavior asset,
        /// and the divergence is built from its own record.
        /// </summary>
        private static void EnemyDataInit(BattleData battle, BattleEnemyTestData data, EnemyBehaviorTestData behavior)
        {
            battle.Wave = new BattleWave(
                CreateDivergence(data),
                CreateTroops(data.normalWaves, behavior),
                CreateTroops(data.secretWaves, behavior));
        }

        /// <summary>
        /// Each condition keeps its type and two parameters; the sequence value and the condition
        /// list are passed to Divergence together.
        /// </summary>
        private static Divergence CreateDivergence(BattleEnemyTestData data)
        {
            List<DivergenceCondition> conditions = new List<DivergenceCondition>();

            foreach (DivergenceConditionTestData condition in data.divergence.conditions)
            {
                conditions.Add(new DivergenceCondition(condition.type, condition.param1, condition.param2));
            }

            return new Divergence(data.divergence.sequence, conditions);
        }

        /// <summary>
        /// Disabled waves are skipped entirely and disabled enemies are dropped from enabled waves;
        /// a wave whose enemies are all disabled still becomes a troop with an empty enemy list.
        /// </summary>
        private static List<EnemyTroop> CreateTroops(List<EnemyWaveTestData> waves, EnemyBehaviorTestData behavior)
        {
            List<EnemyTroop> dest = new List<EnemyTroop>();

            foreach (EnemyWaveTestData wave in waves)
            {
                if (!wave.isEnable) { continue; }

                List<Enemy> enemies = new List<Enemy>();

                foreach (EnemyTestData enemyData in wave.enemies)
                {
                    if (enemyData.isEnable)
                    {
                        enemies.Add(CreateEnemy(enemyData, behavior));
                    }
                }

                // Sequence, background, BGM, showMaximum and time limit all come straight from the
                // wave record.
                var troopData = new TroopData(wave.sequence, wave.bgiId, wave.bgmId, wave.showMaximum, wave.limitTime);
                EnemyTroop troop = new EnemyTroop(troopData, enemies);
                dest.Add(troop);
            }

            return dest;
        }

        private static Enemy CreateEnemy(EnemyTestData data, EnemyBehaviorTestData behavior)
        {
            return new Enemy(CreateEnemyData(data, behavior));
        }

        private static EnemyData CreateEnemyData(EnemyTestData data, EnemyBehaviorTestData behavior)
        {
            // maxHp takes the same hp value, so each enemy starts with hp equal to maxHp; effectId
            // is read from image_id.
            return new EnemyData(
                id: data.id,
                name: data.name,
                hp: data.hp,
                maxHp: data.hp,
                attack: data.attack,
                attackEffectId: data.attackEffectId,
                attackHits: data.attack_hits.ToIntArray(),
                hitRankId: data.hit_rate_rank,
                evadeRankId: data.evade_rate_rank,
                cycle: data.cycle,
                effectId: data.image_id,
                elementId: data.element_id,
                rubyRate: data.rubyRate,
                isBoss: data.boss,
                scale: data.scale,
                position: data.position,
                guard: CreateEnemyGuard(data),
                behavior: CreateBehavior(behavior),
                abilities: CreateEnemyAbilities(data.abilities));
        }

        /// <summary>
        /// Every enemy is given the same pattern regardless of its own record, with that pattern's
        /// actions sorted by number and grouped into conditions.
        /// </summary>
        private static EnemyBehavior CreateBehavior(EnemyBehaviorTestData behavior)
        {
            // 挙動パターンを固定でセット
            int behaviorId = 3;

            // Find returns null if no entry has this id, and reading condition.actions would then
            // throw.
            EnemyAIConditionTestData condition = behavior.list.Find(d => d.id == behaviorId);

            EnemyBehavior dest = new EnemyBehavior();
            EnemyAICondition con = null;

            // After sorting by number, consecutive actions with the same condition type and value
            // share one EnemyAICondition, and a change in either starts a new one: conditions
            // (A,0), (A,0), (B,1), (A,0) give three conditions, the last A separate from the
            // first.
            foreach (EnemyAIActionTestData action in condition.actions.OrderBy(d => d.number))
            {
                // con is null only for the first action, so the first action always creates a
                // condition.
                if (con == null || con.Type != action.condition || con.Value != action.conditionValue)
                {
                    con = new EnemyAICondition(action.condition, action.conditionValue);
                    dest.AddCondition(con);
                }

                BuffSkillData buff = null;
                // A buff target of None means the action carries no buff and buff stays null.
                if (action.buffSkill.target != BattleEngine.Skill.Target.None)
                {
                    buff = new BuffSkillData(
                        action.buffSkill.target,
                        action.buffSkill.range,
                        action.buffSkill.mathType,
                        action.buffSkill.parameter,
                        action.buffSkill.parameterValue,
                        action.buffSkill.duration,
                        action.buffSkill.durationValue,
                        action.buffSkill.effectId);
                }

                // The skill is built from the action's skill type and value, and the action joins
                // the condition current at this point.
                con.AddAction(new EnemyAIAction(
                    number: action.number,
                    nextNumber: action.nextNumber,
                    probability: action.probability,
                    name: action.name,
                    attackRate: action.attackRate,
                    attackHit: action.attackHit,
                    effectId: action.effectId,
                    motion: action.motion,
                    buff: buff,
                    skill: new EnemyAiSkill(action.skillType, action.skillValue)));
            }

            return dest;
        }

        /// <summary>
        /// Attack abilities are added before element abilities; element entries reuse the same
        /// builder as player job abilities.
        /// </summary>
        private static EnemyAbilities CreateEnemyAbilities(EnemyAbilitiesTestData data)
        {
            EnemyAbilities result = new EnemyAbilities();

            foreach (AttackAbilityTestData w in data.attacks)
            {
                AttackAbility a = CreateAttackAbility(w);
                result.AddAttackAbility(a);
            }

            foreach (ElementAbilityTestData e in data.elements)
            {
                ElementAbility a = CreateElementAbility(e);
                result.AddElementAbility(a);
            }

            return result;
        }

        private static AttackAbility CreateAttackAbility(AttackAbilityTestData data)
        {
            return new AttackAbility(
                data.attack_type_id,
                data.positive_value,
                data.negative_value);
        }

        /// <summary>
        /// Guard and break points and both recovery times are passed as read, and the breakTimes
        /// list becomes a float array.
        /// </summary>
        private static EnemyGuard CreateEnemyGuard(EnemyTestData data)
        {
            return new EnemyGuard(
                data.guardPoint,
                data.breakPoint,
                data.autoRecoverTime,
                data.breakRecoverTIme,
                data.breakTimes.ToFloatArray());
        }

        #endregion  //EnemyData

        #region FriendData
        /// <summary>
        /// Each friend record becomes one FriendPlayer, added to battle.Friend in asset order.
        /// </summary>
        private static void FriendDataInit(BattleData battle, BattleFriendTestData data)
        {
            foreach (FriendTestData friendData in data.friends)
            {
                FriendData d = new FriendData(
                friendData.playerId,
                friendData.playerName,
                friendData.titleName,
                friendData.partnerId,
                friendData.weaponId,
                friendData.effectId,
                friendData.karma);

                FriendPlayer friend = new FriendPlayer(d);

                battle.Friend.Add(friend);
            }
        }
        #endregion // FriendData
    }
}
