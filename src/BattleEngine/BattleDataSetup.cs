/*
 * Fills the shared BattleManager.Data from a BattleSession before a battle starts. Setup is the
 * only entry point. It stores the session in a static field, builds each part of the battle data
 * in turn, and clears that field again at the end. The parts are basic info, items, the blaze
 * gauge, the logger, an optional boost, players, waves and room friends. The private Create
 * helpers turn each session model into its engine counterpart, parsing string codes into enums
 * with Parse and narrowing doubles to float. CreateWeapon reads the static session, so it works
 * only while Setup is running, and Setup calls must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Nordatro;
using Model;
using UnityEngine;

namespace BattleEngine
{
    /// <summary>
    /// セットアップ
    /// バトル開始までの初期化
    /// </summary>
    public class BattleDataSetup
    {
        /// <summary>
        /// バトルセッション情報
        /// </summary>
        private static BattleSession _session;
        
        /// <summary>
        /// Works on the existing BattleData instance in place, so any property not assigned here
        /// keeps its earlier value. Result and KeepData are never assigned here, and Boost is
        /// assigned only for boosted sessions.
        /// </summary>
        public static void Setup(BattleSession session)
        {
            // This must come first, because CreateWeapon, reached through CreatePlayer below,
            // reads _session.enable_overdrive. Before the first Setup, and after every completed
            // one, the field is null.
            _session = session;

            BattleData data = BattleManager.Data;
            data.Basic = CreateBasic(session);
            // Friend, Cheer and BuffSkill start empty. Friend is filled from room_members at the
            // end of Setup.
            data.Friend = new FriendList();
            data.Cheer = new CheerList();
            data.BuffSkill = new BuffSkill();
            data.Item = CreateBattleItem(session);
            // ブレイズポイント生成
            data.Blaze = new BlazePoint();
            data.Blaze.SetPoint(session.initial_blaze_gauge);
            
            // 戦闘ログ
            data.Logger = new BattleLogger();
            data.Logger.CreateNextWaveLog();
            
            // 挑戦クエスト
            if (session.boosted)
            {
                // Reached only when session.boosted is true. Otherwise data.Boost is not touched
                // by this method.
                data.Boost = new BattleBoost(
                    session.boost_background_id,
                    session.boost_bgm_id);
            }
            
            // プレイヤー情報
            {
                UserPartner[] partners = session.user_deck.user_partners;
                UserWeapon[] uweapons = session.user_deck.user_weapons;
                // Partners and weapons are paired by index, and any surplus in the longer array is
                // dropped. For example, 4 partners with 3 weapons give 3 players.
                int count = Mathf.Min(partners.Length, uweapons.Length);
                
                data.Players = new PlayerList();
                for (int i = 0; i < count; ++i)
                {
                    Player player = CreatePlayer(partners[i], uweapons[i]);
                    data.Players.Add(player);
                    // The slot index doubles as the role: the i-th player gets the PlayerRoll
                    // whose numeric value is i, so deck order decides each player's role.
                    data.Players.ChangeRoll(player, (PlayerRoll)i);
                }
            }
            // ウェーブ情報
            {
                List<EnemyTroop> wave = new List<EnemyTroop>();
                // Waves follow their sequence value, not their order in the session array. For
                // example, sequences 3, 1, 2 become waves 1, 2, 3. OrderBy is stable, so equal
                // sequences keep their array order.
                foreach (var item in session.quest.quest_waves.OrderBy(qst => { return qst.sequence; }))
                {
                    wave.Add(CreateEnemyTroop(item));
                }
                
                List<EnemyTroop> secretwave = new List<EnemyTroop>();
                // Secret waves are built the same way and passed to BattleWave as a separate list.
                foreach (var item in session.quest.secret_quest_waves.OrderBy(qst => { return qst.sequence; }))
                {
                    secretwave.Add(CreateEnemyTroop(item));
                }

                Divergence div = CreateDivergent(session);
                data.Wave = new BattleWave(div, wave, secretwave);
            }
            // フレンド情報
            if (session.room_members != null)
            {
                // Room members are optional: a null list leaves Friend empty. Otherwise each
                // member becomes one FriendPlayer.
                foreach (var item in session.room_members)
                {
                    data.Friend.Add(CreateFriendPlayer(item));
                }
            }

            // Drops the static reference only after every helper that reads it has run. A helper
            // that needs _session must therefore be called above this line.
            _session = null;
        }

        /// <summary>
        /// Copies per-battle settings from the session and from GameData into one BasicData.
        /// RandomTarget is set to true for every session.
        /// </summary>
        private static BasicData CreateBasic(BattleSession session)
        {
            var res = new BasicData();
            res.UserId = session.user_deck.user_id;
            res.RandomTarget = true;
            res.DungeonName = GameData.DungeonName;
            res.QuestName = GameData.QuestName;
            res.SessionId = session.id;
            Debug.LogFormat("BattleSession : {0}", res.SessionId);
            // Turns hit_rates into a rank-to-rate lookup. ToDictionary throws ArgumentException if
            // two entries share the same rank.
            res.HitRates = session.hit_rates.ToDictionary(hrate => hrate.rank, hrate => ToObscuredFloat(hrate.rate));
            res.SapphireRate = (float)session.sapphire_rate;
            res.Mature = session.user_deck.mature;    
            // チュートリアルユーザーフラグ
            res.IsTutee = GameData.IsTutee;
            // Mpの回復タイミング
            res.MaximumFuel = (float)session.lp_decrement_time;
            // API再取得までの時間
            res.RetrySec = new ApiRetrySec(session.room_status_reload_interval, session.multi_battle_damages_reload_interval, session.cheered_users_reload_interval);

            return res;
        }

        /// <summary>
        /// The items of the session (the ones picked for a PvP battle); a session without items
        /// gives an empty list.
        /// </summary>
        private static BattleItem CreateBattleItem(BattleSession session)
        {
            var res = new BattleItem();
            // A null items array is treated as empty, so the returned BattleItem exists even for a
            // session without items.
            foreach (var item in session.items ?? new Model.Item[0])
            {
                // Each item keeps two effect lists, its effects and its expired_effects. The
                // condition and duration codes are parsed into Item enums, and their values are
                // narrowed to float.
                res.AddItem(new ItemData(CreateItemEffects(item.effects),
                                         CreateItemEffects(item.expired_effects),
                                         item.condition_type.Parse<Item.Condition>(),
                                         (float)item.condition_value,
                                         item.duration_type.Parse<Item.Duration>(),
                                         (float)item.duration_value));
            }
            return res;
        }

        private static List<ItemEffect> CreateItemEffects(ItemBattleEffect[] effects)
        {
            var list = new List<ItemEffect>();
            // Both a null and an empty effects array give an empty list. Each effect keeps its
            // target_element_id unchanged.
            foreach (var effect in effects ?? new ItemBattleEffect[0])
            {
                list.Add(new ItemEffect(effect.math_type.Parse<Item.MathType>(),
                                        effect.parameter_type.Parse<Item.Parameter>(),
                                        (float)effect.parameter_value,
                                        effect.target_element_id));
            }
            return list;
        }
        
        private static Player CreatePlayer(UserPartner user_partner, UserWeapon user_weapon)
        {
            return new Player(CreatePlayerData(user_partner, user_weapon));
        }

        /// <summary>
        /// The partner supplies the texture, job and heal; the weapon supplies the weapon stats,
        /// wait speed and blaze art. Guard uses the fixed value from CreatePLayerGuard, and burnup
        /// and chain start as new default objects.
        /// </summary>
        private static PlayerData CreatePlayerData(UserPartner user_partner, UserWeapon user_weapon)
        {
            return new PlayerData(user_partner.partner.texture_id,
                                  CreatePlayerJob(user_partner), 
                                  CreateWeapon(user_weapon), 
                                  CreatePlayerWait(user_weapon),
                                  CreatePlayerBlaze(user_weapon),
                                  CreatePLayerGuard(),
                                  CreatePlayerHeal(user_partner),
                                  new PlayerBurnup(),
                                  new PlayerChain());
        }

        /// <summary>
        /// Combines the job's abilities and skills with the partner's own level, the job's
        /// max_level and the partner's name.
        /// </summary>
        private static PlayerJob CreatePlayerJob(UserPartner userPartner)
        {
            Job job = userPartner.partner.job;
            
            JobAbilities abilities = CreateJobAbilities(job.job_abilities);
            PassiveSkillList skills = CreateJobSkillList(job.job_skills);

            return new PlayerJob(abilities, skills, userPartner.level, job.max_level, userPartner.partner.name);
        }

        /// <summary>
        /// Public and free of session state, so it can be called without running Setup.
        /// </summary>
        public static JobAbilities CreateJobAbilities(JobAbility[] job_abilities)
        {
            JobAbilities abilities = new JobAbilities();

            foreach (var item in job_abilities)
            {
                // Only the data_type values "WeaponType" and "Element" are used. Any other value
                // is skipped without error.
                switch (item.data_type)
                {
                    case "WeaponType":
                        {
                            abilities.AddWeaponAbility(CreateWeaponAbility(item));
                        }
                        break;

                    case "Element":
                        {
                            abilities.AddElementAbility(CreateElementAbility(item));
                        }
                        break;
                }
            }

            return abilities;
        }

        /// <summary>
        /// Weapon and element abilities share one shape: data_id plus the ability rank's positive
        /// and negative values, narrowed to float.
        /// </summary>
        private static WeaponAbility CreateWeaponAbility(JobAbility job_ability)
        {
            return new WeaponAbility(job_ability.data_id,
                                     (float)job_ability.ability_rank.positive_value,
                                     (float)job_ability.ability_rank.negative_value);
        }

        private static ElementAbility CreateElementAbility(JobAbility job_ability)
        {
            return new ElementAbility(job_ability.data_id,
                                      (float)job_ability.ability_rank.positive_value,
                                      (float)job_ability.ability_rank.negative_value);
        }

        /// <summary>
        /// Every job skill becomes a PassiveSkill in array order. Unlike a weapon skill, no target
        /// element is passed.
        /// </summary>
        private static PassiveSkillList CreateJobSkillList(JobSkill[] job_skills)
        {
            PassiveSkillList skills = new PassiveSkillList();

            foreach (var item in job_skills)
            {
                PassiveSkill skill = new PassiveSkill(item.range.Parse<Skill.Range>(),
                                                      item.parameter.Parse<Skill.Parameter>(),
                                                      item.math_type.Parse<Skill.MathType>(),
                                                      (float)item.value);
                skills.Add(skill);
            }

            return skills;
        }

        /// <summary>
        /// Reads the static _session, so it may only run inside Setup.
        /// </summary>
        private static Weapon CreateWeapon(UserWeapon user_weapon)
        {
            // A missing weapon_tag_ids string becomes an empty string before conversion, while
            // attack_hits is converted as is. The last argument is the inverse of
            // enable_overdrive: a session with overdrive enabled passes false.
            WeaponData weapon = new WeaponData(user_weapon.id,
                                               user_weapon.weapon.name,
                                               user_weapon.weapon.base_id,
                                               user_weapon.weapon.id,
                                               user_weapon.weapon.rarity,
                                               user_weapon.weapon.rarity_code,
                                               user_weapon.weapon.element_id,
                                               user_weapon.weapon.weapon_type_id,
                                               (user_weapon.weapon.weapon_tag_ids ?? string.Empty).ToObscuredIntArray(),
                                               user_weapon.weapon.attack_motion_id,
                                               (float)user_weapon.weapon.motion_speed,
                                               user_weapon.weapon.attack_type_id,
                                               user_weapon.level,
                                               user_weapon.affection_level,
                                               user_weapon.hp,
                                               user_weapon.max_hp,
                                               user_weapon.mp,
                                               user_weapon.max_mp,
                                               user_weapon.lp,
                                               user_weapon.max_lp,
                                               user_weapon.attack,
                                               user_weapon.weapon.attack_hits.ToObscuredIntArray(),
                                               user_weapon.break_value,
                                               user_weapon.defense,
                                               user_weapon.hit_rate_rank,
                                               user_weapon.evade_rate_rank,
                                               (float)user_weapon.weapon.min_damage_rate,
                                               !_session.enable_overdrive);

            // The weapon's passive list holds exactly one entry, its weapon skill.
            PassiveSkillList skill = new PassiveSkillList();
            skill.Add(CreateWeaponSkill(user_weapon.weapon.weapon_skill));

            return new Weapon(weapon, skill);
        }

        /// <summary>
        /// Unlike job skills, weapon skills carry a target_element_id, so the five-argument
        /// PassiveSkill constructor is used.
        /// </summary>
        private static PassiveSkill CreateWeaponSkill(WeaponSkill weapon_skill)
        {
            return new PassiveSkill(weapon_skill.range.Parse<Skill.Range>(),
                                    weapon_skill.parameter.Parse<Skill.Parameter>(),
                                    weapon_skill.math_type.Parse<Skill.MathType>(),
                                    weapon_skill.target_element_id,
                                    (float)weapon_skill.value);
        }

        /// <summary>
        /// The player's wait comes from the user weapon's speed, not from the partner.
        /// </summary>
        private static PlayerWait CreatePlayerWait(UserWeapon userWeapon)
        {
            return new PlayerWait(userWeapon.speed);
        }

        /// <summary>
        /// The art's range, value, hit count, cost and effects come from the weapon master, while
        /// its name and level come from the user's own weapon record. The single hit_count is
        /// wrapped in a one-element array.
        /// </summary>
        private static PlayerBlaze CreatePlayerBlaze(UserWeapon user_weapon)
        {
            WeaponArts arts = user_weapon.weapon.weapon_arts;
            BlazeSkill skill = CreateBuffSkillList(arts.weapon_arts_effects);

            return new PlayerBlaze(user_weapon.weapon_arts_name,
                                   user_weapon.weapon_arts_level,
                                   arts.range.Parse<Skill.Range>(),
                                   (float)arts.value,
                                   new ObscuredInt[] { arts.hit_count },
                                   arts.cost,
                                   skill);
        }

        /// <summary>
        /// Each arts effect becomes one BuffSkillData in array order. Its five codes are parsed
        /// into Skill enums, and both numeric values are narrowed to float.
        /// </summary>
        private static BlazeSkill CreateBuffSkillList(WeaponArtsEffect[] weapon_arts_effects)
        {
            BlazeSkill skills = new BlazeSkill();

            foreach (var item in weapon_arts_effects)
            {
                BuffSkillData skill = new BuffSkillData(item.target.Parse<Skill.Target>(),
                                                        item.range.Parse<Skill.Range>(),
                                                        item.math_type.Parse<Skill.MathType>(),
                                                        item.parameter.Parse<Skill.Parameter>(),
                                                        (float)item.parameter_value,
                                                        item.duration.Parse<Skill.Duration>(),
                                                        (float)item.duration_value,
                                                        item.effect_id);
                skills.Add(skill);
            }

            return skills;
        }

        /// <summary>
        /// Every player gets the same fixed 0.3. Nothing from the session or the deck changes it.
        /// </summary>
        private static PlayerGuard CreatePLayerGuard()
        {
            return new PlayerGuard(0.3f);
        }

        /// <summary>
        /// Healing comes from the partner's hp_recovery, narrowed to float.
        /// </summary>
        private static PlayerHeal CreatePlayerHeal(UserPartner user_partner)
        {
            return new PlayerHeal((float)user_partner.hp_recovery);
        }

        /// <summary>
        /// Builds one wave from all of its enemies in order, plus optional background states. A
        /// null quest_wave_backgrounds array gives an empty BGState array.
        /// </summary>
        private static EnemyTroop CreateEnemyTroop(QuestWave quest_wave)
        {
            List<Enemy> enemies = new List<Enemy>();
            foreach (var item in quest_wave.enemies)
            {
                enemies.Add(CreateEnemy(item));
            }

            List<BGState> bgstates = new List<BGState>();
            if (quest_wave.quest_wave_backgrounds != null)
            {
                foreach (var item in quest_wave.quest_wave_backgrounds)
                {
                    bgstates.Add(CreateBGState(item));
                }
            }

            TroopData data = new TroopData(quest_wave.sequence,
                                           quest_wave.background_id,
                                           quest_wave.bgm_id,
                                           quest_wave.max_enemy,
                                           quest_wave.time_limit,
                                           (float)quest_wave.player_image_scale,
                                           bgstates.ToArray());

            EnemyTroop wave = new EnemyTroop(data, enemies);
            return wave;
        }

        /// <summary>
        /// Only condition_type is parsed; condition_value and animation pass through unchanged.
        /// </summary>
        private static BGState CreateBGState(QuestWaveBackground bg)
        {
            return new BGState(bg.condition_type.Parse<BGState.ConditionType>(),
                               bg.condition_value,
                               bg.animation);
        }
        
        private static Enemy CreateEnemy(Model.Enemy enemy)
        {
            return new Enemy(CreateEnemyData(enemy));
        }

        private static EnemyData CreateEnemyData(Model.Enemy enemy)
        {
            string message = enemy.defeated_message;
            
            // The max HP passed is the larger of hp and max_hp, so hp never exceeds the maximum.
            // For example, hp 1200 with max_hp 1000 gives a maximum of 1200. attack_hit is wrapped
            // in a one-element array, and x, y and z become a float Vector3.
            return new EnemyData(enemy.quest_wave_enemy_id,
                                 enemy.name,
                                 enemy.hp,
                                 Mathf.Max(enemy.hp, enemy.max_hp),
                                 enemy.gauge_count,
                                 enemy.attack,
                                 enemy.attack_effect_id,
                                 new [] { enemy.attack_hit } ,
                                 enemy.hit_rate_rank,
                                 enemy.evade_rate_rank,
                                 (float)enemy.attack_interval,
                                 enemy.image_id,
                                 enemy.element_id,
                                 enemy.ruby,
                                 enemy.boss,
                                 enemy.escape,
                                 (float)enemy.image_scale,
                                 message,
                                 enemy.motion_id,
                                 enemy.weapon_id,
                                 enemy.npc_texture_id,
                                 new Vector3((float)enemy.x, (float)enemy.y, (float)enemy.z),
                                 CreateEnemyGuard(enemy),
                                 CreateEnemyBehaviorData(enemy.enemy_behaviors),
                                 CreateEnemyAbilities(enemy.enemy_abilities));
        }

        /// <summary>
        /// Turns behavior rows into conditions, each holding a list of actions. A row opens a new
        /// condition when its type, parameter or limit count differs from the row before it;
        /// otherwise its action joins the current condition. For example, rows 1 to 3 with one
        /// condition and row 4 with another parameter give two conditions, with three actions and
        /// one action.
        /// </summary>
        private static EnemyBehavior CreateEnemyBehaviorData(Model.EnemyBehavior[] enemy_behaviors)
        {
            // Sorts in place, so the caller's array is reordered as well. Array.Sort is not
            // stable, so rows with equal numbers may come out in any order.
            Array.Sort(enemy_behaviors,
                       (x, y) =>
                       {
                           return x.number.CompareTo(y.number);
                       });
            EnemyBehavior behavior = new EnemyBehavior();

            // Null only before the first row, which always creates a condition. AddAction below
            // therefore always has a condition to add to.
            EnemyAICondition current_condition = null;

            foreach (var item in enemy_behaviors)
            {
                BattleEngine.EnemyAI.ConditionType condition_type = item.condition_type.Parse<BattleEngine.EnemyAI.ConditionType>();

                // Value and LimitCount are cast to int for the comparison. A condition is reused
                // only when all three fields match the previous row, so matching rows that are not
                // adjacent after sorting form separate conditions.
                if (current_condition == null || current_condition.Type != condition_type || (int)current_condition.Value != item.condition_param || (int)current_condition.LimitCount != item.limit_count)
                {
                    current_condition = new EnemyAICondition(condition_type, item.condition_param, item.limit_count);
                    behavior.AddCondition(current_condition);
                }

                // バフ
                BuffSkillData addition = null;
                // A buff is attached only when addition_target is non-empty. Only then are the
                // other addition fields read.
                if (!string.IsNullOrEmpty(item.addition_target))
                {
                    Skill.Target target = item.addition_target.Parse<Skill.Target>();
                    Skill.Range range = item.addition_range.Parse<Skill.Range>();
                    Skill.MathType math_type = item.addition_math_type.Parse<Skill.MathType>();
                    Skill.Parameter parameter = item.addition_parameter.Parse<Skill.Parameter>();
                    Skill.Duration duration = item.addition_duration.Parse<Skill.Duration>();

                    addition = new BuffSkillData(target,
                                                 range,
                                                 math_type,
                                                 parameter,
                                                 (float)item.addition_parameter_value,
                                                 duration,
                                                 (float)item.addition_duration_value,
                                                 item.addition_effect_id);
                }

                // 回復
                EnemyAiSkill skill = null;
                // A row without a special skill still gets an EnemyAiSkill of type None with value
                // 0, so every action carries a skill object.
                if (string.IsNullOrEmpty(item.special_skill_type))
                {
                    skill = new EnemyAiSkill(BattleEngine.EnemyAI.SkillType.None, 0f);
                }
                else
                {
                    BattleEngine.EnemyAI.SkillType skill_type = item.special_skill_type.Parse<BattleEngine.EnemyAI.SkillType>();
                    skill = new EnemyAiSkill(skill_type, (float)item.special_skill_value);
                }

                // Each row becomes exactly one action, under whichever condition is current at
                // that point. It keeps its own number and next_enemy_behavior_number together with
                // the optional buff and the skill.
                current_condition.AddAction(new EnemyAIAction(item.number,
                                                              item.next_enemy_behavior_number,
                                                              item.rate,
                                                              item.name,
                                                              (float)item.attack_rate,
                                                              item.hit_count,
                                                              item.effect_id,
                                                              item.enable_blaze_drive_effect,
                                                              item.motion,
                                                              item.animation_clip_name,
                                                              addition,
                                                              skill));
            }

            return behavior;
        }

        /// <summary>
        /// 敵の属性一覧を生成
        /// </summary>
        private static EnemyAbilities CreateEnemyAbilities(EnemyAbility[] enemy_abilities)
        {
            EnemyAbilities abilities = new EnemyAbilities();

            foreach (var item in enemy_abilities)
            {
                // As in CreateJobAbilities, only "AttackType" and "Element" rows are used and
                // others are skipped. Here AttackType takes the place of WeaponType.
                switch (item.data_type)
                {
                    case "AttackType":
                        {
                            abilities.AddAttackAbility(CreateAttackAbility(item));
                        }
                        break;

                    case "Element":
                        {
                            abilities.AddElementAbility(CreateElementAbility(item));
                        }
                        break;
                }
            }

            return abilities;
        }

        private static AttackAbility CreateAttackAbility(EnemyAbility enemy_ability)
        {
            return new AttackAbility(enemy_ability.data_id,
                                      (float)enemy_ability.ability_rank.positive_value,
                                      (float)enemy_ability.ability_rank.negative_value);
        }

        /// <summary>
        /// This is the enemy-side overload. It reads the same three fields as the job version, so
        /// both produce the same kind of ElementAbility.
        /// </summary>
        private static ElementAbility CreateElementAbility(EnemyAbility enemy_ability)
        {
            return new ElementAbility(enemy_ability.data_id,
                                      (float)enemy_ability.ability_rank.positive_value,
                                      (float)enemy_ability.ability_rank.negative_value);
        }

        private static EnemyGuard CreateEnemyGuard(Model.Enemy enemy)
        {
            // Each break time is narrowed to float and wrapped in an ObscuredFloat. gp is passed
            // as both of the first two constructor arguments.
            ObscuredFloat[] break_times = enemy.break_times.Select(time => ToObscuredFloat(time)).ToArray();
            return new EnemyGuard(enemy.gp,
                                  enemy.gp,
                                  (float)enemy.guard_recovery_time,
                                  (float)enemy.break_recovery_time,
                                  break_times);
        }

        /// <summary>
        /// Every divergence entry becomes one condition, made of its parsed type and its two
        /// params. They are paired with the quest's divergent_wave_sequence.
        /// </summary>
        private static Divergence CreateDivergent(BattleSession session)
        {
            List<DivergenceCondition> conditions = new List<DivergenceCondition>();
            foreach (var item in session.quest.quest_wave_divergences)
            {
                string type = item.condition_type;
                DivergenceCondition condition = new DivergenceCondition(type.Parse<DivergenceType>(), item.param1, item.param2);
                conditions.Add(condition);
            }

            return new Divergence(session.quest.divergent_wave_sequence, conditions);
        }

        /// <summary>
        /// フレンドプレイヤーの生成
        /// </summary>
        private static FriendPlayer CreateFriendPlayer(Model.User user)
        {
            FriendPartner[] partners;

            // A user with at least one deck member gets one FriendPartner per member. A null or
            // empty deck falls back to a single partner built from current_job and leader_weapon.
            if (user.deck_members != null && 0 < user.deck_members.Length)
            {//つれってく
                int cnt = user.deck_members.Length;
                partners = new FriendPartner[cnt];
                for (int i = 0; i < cnt; i++)
                {
                    var member = user.deck_members[i];
                    // The partner stores the element's EffectId rather than the element ID itself.
                    ElementType element = Element.GetType(member.element_id);
                    partners[i] = new FriendPartner(member.job_texture_id, member.weapon_id, element.EffectId());
                }
            }
            else
            {//マルチのみ流用
                Model.Job user_job = user.current_job;
                Model.Weapon weapon = user.leader_weapon;

                ElementType element = Element.GetType(weapon.element_id);

                partners = new FriendPartner[1];
                partners[0] = new FriendPartner(user_job.texture_id, weapon.id, element.EffectId());
            }

            // The title name and the leader user weapon's mature value are read in both cases,
            // whichever branch built the partners.
            return new FriendPlayer(new FriendData(user.id, user.name, user.title.name, user.leader_user_weapon.mature, partners));
        }

        /// <summary>
        /// Narrows the double to float. The float then converts implicitly to ObscuredFloat on
        /// return.
        /// </summary>
        private static ObscuredFloat ToObscuredFloat(double value)
        {
            return (float)value;
        }
    }
}
