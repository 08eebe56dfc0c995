/*
 * Runs one player during battle. Each Update first checks whether the weapon must turn
 * irreversible; if not, it runs healing, waiting and burnup, then it always updates the guard and
 * calls the queued triggers. An enemy attack is queued by DamageImpact as an enumerator that is
 * stepped through the trigger queue. Each hit in it resolves a miss, guard, damage, LP loss,
 * effects and sounds. Passive and buff skill values are gathered here from the job and weapon
 * skills of this player and of all players.
 */
using SmoothMoves;
using UnityEngine;
using UnityEngine.UI;
using BattleEngine.UI;
using System.Collections;
using Nordatro;
using Sound = Nordatro.Sound;

namespace BattleEngine
{
    public class Player
    {
    	public Player(PlayerData data)
        {
            Data = data;
			TriggerEvent = new PlayerTriggerEvent();
        }

		public Fighter UIFighter { get; set; }
		public Partner UIPartner { get; set; }
		public BattleWeaponGirl UIBattleGirl { get; set; }
		public ResultJob UIResultJob { get; set; }
		public FinishGirl UIFinishGirl { get; set; }
        
		public PlayerState State { get; set; }
        public PlayerData Data { get; private set; }
		private PlayerTriggerEvent TriggerEvent { get; set; }

		public void Update(float delta)
		{
			if (BattleManager.SceneState.IsFight && !State.IsDown) {
				if (Data.Weapon.Data.Irreversible) {
					State.SendEvent(PlayerSendKey.Irreversible);
				} else {
					// A weapon that prevents burnup but has no HP left is sent the irreversible
					// event instead of running heal, wait and burnup.
					if (Data.Weapon.Data.PreventBurnup && Data.Weapon.Data.HpEmpty) {
						State.SendEvent(PlayerSendKey.Irreversible);
					} else {
						Data.Heal.AutoHeal(this, delta);
						Data.Wait.Update(this, delta);
						Data.Burnup.Update(this, delta);
					}
				}
			}
			// Guard and triggers run on every call, even outside the fight state or while down, so
			// queued damage sequences still get their turn.
			Data.Guard.Update(delta);
			TriggerEvent.Call(this);
		}

		public bool IsChainAttack()
		{
			// True while the chain's attack count is still below the weapon's AttackCount.
			return Data.Chain.ChainAtk < Data.Weapon.Data.AttackCount;
		}

		/// <summary>
		/// パッシブスキルから数値を求めて返す
		/// 主人公ガールとジョブ、プレイヤー全体の条件で計算
		/// </summary>
		/// <returns>The passive skill value.</returns>
		public float PassiveSkillValue(Skill.Parameter parameter, Skill.MathType type)
		{
			// 戻り値はタイプによって=>無しなら0、乗算なら1、加算なら0で開始する
			float value = type.DefaultValue();

			// ジョブスキル
			value = type.Compute(value, Data.Job.Skills.AggregateValue(Skill.Range.Single, parameter, type, Data.Weapon.Data.ElementId));
			// 武器スキル
			value = type.Compute(value, Data.Weapon.Skills.AggregateValue(Skill.Range.Single, parameter, type, Data.Weapon.Data.ElementId));

			// Single-range skills come only from this player, while All-range skills come from
			// every player, this one included; all are filtered by this player's element. If the
			// aggregates are 1.1 here and 1.2 from another player, Multiply gives 1.0 × 1.1 × 1.2
			// = 1.32.
			foreach (Player player in BattleManager.Data.Players.List) {
				// ジョブスキル
				value = type.Compute(value, player.Data.Job.Skills.AggregateValue(Skill.Range.All, parameter, type, Data.Weapon.Data.ElementId));
				// 武器スキル
				value = type.Compute(value, player.Data.Weapon.Skills.AggregateValue(Skill.Range.All, parameter, type, Data.Weapon.Data.ElementId));
			}
			return value;
		}

		/// <summary>
		/// パッシブスキルの準備をする
		/// </summary>
		public void ReadyPassiveSkill()
		{
			// Multiplies first, then adds: an HpMax of 1000, a multiplier of 1.2 and an addition
			// of 50 give 1250, rounded up.
			float value = Data.Weapon.Data.HpMax;
			value *= PassiveSkillValue(Skill.Parameter.HP, Skill.MathType.Multiply);									// HP最大値の乗算計算
			value += PassiveSkillValue(Skill.Parameter.HP, Skill.MathType.Addition);									// HP最大値の加算計算
			Data.Weapon.Data.UpdateHpMax(Mathf.CeilToInt(value));														// プレイヤーのHPを更新
		}

		/// <summary>
		/// バフスキルから数値を求めて返す
		/// </summary>
		/// <returns>The buff skill value.</returns>
		public float BuffSkillValue(Skill.Parameter parameter, Skill.MathType type)
		{
			return BattleManager.Data.BuffSkill.AggregateValue(Skill.Target.Player, Skill.Range.All, parameter, type);
		}

		public void AttackImpact()
		{
			Data.Chain.ChainHit++;
			BattleManager.Data.Wave.StrikeTroop.DamageImpacts(this);
		}

		public void BlazeImpact()
		{
			Data.Blaze.ChainHit++;
			BattleManager.Data.Wave.StrikeTroop.BlazeDamageImpacts(this);
		}

		public void DamageImpact(Enemy enemy)
		{
			IEnumerator enumerator = DamageDelay(enemy, enemy.State.AttackAction);
			// Each time the trigger is called, the enumerator advances one step; the predicate
			// becomes true once DamageDelay has finished.
			TriggerEvent.Add(player => !enumerator.MoveNext());
		}

		/// <summary>
		/// 敵ガールがなにかをしたため、ダメージを発生をさせる
		/// </summary>
		/// <param name="enemy">Enemy.</param>
		/// <param name="action">Action.</param>
		private IEnumerator DamageDelay(Enemy enemy, EnemyAIAction action)
		{
			// 既にHPが0だったら抜ける
			if (Data.Weapon.Data.HpEmpty) {
				yield break;
			}

			AttackData atkData = new AttackData(this, enemy, action);
			atkData.HitLog.ForceDeath = false;

			if (BattleMath.PlayerInstantDeath(atkData)) {
				Data.Weapon.Data.InstantDeath = true;
				int effectId = 22;	// ウェポンブレーク用のエフェクトを呼び出せ
				BattleManager.UI.Root.Battle.Effect.Spawn(effectId, this, true);
				BattleManager.UI.Root.Battle.PlayerAtt.InWeaponBreak();
			}

			// 武器ガールの声
			int weaponId = Data.Weapon.Data.WeaponId;
			int voiceId = 19;	// ノーガード
			if (Data.Guard.IsJust) {
				voiceId = 17;	// ジャストガード
			} else if (Data.Guard.IsGuard) {
				voiceId = 18;	// ガード
			}
			Nordatro.WeaponVoice.Play(weaponId, voiceId, false, 0, null, null);

			// ダメージ
			BattleManager.UI.Root.Battle.Shaker.Shake();

			// Holds one entry per hit; a false entry becomes a miss in DamageReflect.
			var damageAll = BattleMath.PlayerDamageImpacts(atkData);
			for (int i = 0; i < damageAll.Length; i++) {
				if (0 < i) {
					// 再位置調整の一発あたりの間隔
					float wait = Time.timeSinceLevelLoad + 0.15f;
					// Yields on each step until 0.15 s of level time has passed, so the first hit
					// lands at once and later hits are spaced out.
					while (Time.timeSinceLevelLoad < wait) {
						yield return 0;
					}
				}
				// During blaze drive, each hit is held back one extra step.
				if (BattleManager.SceneState.IsBlazeDrive) {
					yield return null;
				}

				// すでにEnemyが死んでいたら抜ける
				if (enemy.Data.HpEmpty && !atkData.HitLog.ForceDeath) {
					break;
				}

				// A time-out drops the remaining hits, while hits already dealt stay in the log.
				if (BattleManager.SceneState.IsTimeOut) {
					break;
				}

				var hitData = DamageReflect(atkData, damageAll[i]);
				atkData.HitLog.Add(hitData);

				// ガードによるチャージドロップ
				if (hitData.IsGuard) {
					// The count depends on whether the guard was just; sapphires drop only when it
					// is positive.
					int count = BattleMath.GuardSapphireDrop(hitData.IsJust);
					if (0 < count) {
						enemy.DropSapphire(count);
					}
				}
			}
			// The logger totals are added once after the loop, including when it stopped early.
			BattleManager.Data.Logger.AddMissHit(atkData.HitLog.MissCount);
			BattleManager.Data.Logger.AddGuardHit(atkData.HitLog.GuardCount);
			BattleManager.Data.Logger.AddDirectHit(atkData.HitLog.DirectCount);
		}

		/// <summary>
		/// ダメージによるデータ設定
		/// </summary>
		/// <param name="atkData">Attack data.</param>
		/// <param name="impact">Impact.</param>
		private HitLog.HitData DamageReflect(AttackData atkData, bool impact)
		{
			HitLog.HitData hitData = new HitLog.HitData();
			hitData.IsMiss = !impact;
			// The guard state is read before QuitJust, so this hit keeps its just flag while later
			// hits of the same attack are no longer just.
			hitData.IsGuard = Data.Guard.IsGuard;
			hitData.IsJust = Data.Guard.IsJust;
			Data.Guard.QuitJust();

			DamageSpawner damageSpawner = BattleManager.UI.Root.Battle.Damage;
			Vector3 damagePos = UIFighter.RandomPosition;

			// 外しダメージ
			if (hitData.IsMiss) {
				// A miss returns early, with no damage, no effects and no guard break.
				Nordatro.SoundController.PlaySE(Sound.SE.Avoid, null, null);	// かわした！(外し)
				damageSpawner.SpawnMiss(damagePos, 1f);
				return hitData;
			}

			var battleDamage = BattleMath.PlayerAttackDamage(atkData, hitData);
			hitData.Damage = battleDamage.Damage;
			hitData.Broken = BattleMath.PlayerBrokenDamage(atkData, hitData);

			// 攻撃エフェクト設定
			int effectId = atkData.Action.EffectId;
			BattleManager.UI.Root.Battle.Effect.Spawn(effectId, this, true);

			// 攻撃を受けた時のエフェクト
			if (atkData.Enemy.Data.NpcId > 0) {
				EffectController effObj = BattleManager.UI.Root.Battle.Effect.Spawn(0, this, true);
				SpriteRenderer effSprite = effObj.GetComponent<SpriteRenderer>();
				if (effSprite != null) {				
					Color32 hitEffectColor = new Color32(0xA7, 0xA7, 0xA7, 0xFF);
					switch (atkData.Enemy.Data.ElementId) {
					case 1:
						hitEffectColor = new Color32(0xFF, 0xB6, 0xB6, 0xFF);
						break;
					case 2:
						hitEffectColor = new Color32(0xB6, 0xB6, 0xFF, 0xFF);
						break;
					case 3:
						hitEffectColor = new Color32(0x5E, 0xFF, 0xCA, 0xFF);
						break;
					case 4:
						hitEffectColor = new Color32(0xFF, 0xFF, 0xFF, 0xFF);
						break;
					case 5:
						hitEffectColor = new Color32(0x00, 0x00, 0x00, 0xFF);
						break;
					}
					effSprite.color = hitEffectColor;
				}
			}

			// ガード時は対応する追加エフェクト
			if (hitData.IsGuard) {
				int guardEffectId;
				if (hitData.IsJust) {
					BattleManager.UI.Root.Battle.PlayerAtt.InJustGuard();
					guardEffectId = 19;	// ジャストガード用のエフェクトを呼び出せ
				} else {
					guardEffectId = 18;	// ガード用のエフェクトを呼び出せ
				}
				BattleManager.UI.Root.Battle.Effect.Spawn(guardEffectId, this, true);
			}


			// ダメージテキストをスポーン
			Text damageLabel = SpawnDamage(damagePos, battleDamage);
			damageLabel.text = hitData.Damage.ToString();

			// ダメージ処理
			bool isNotHpEmpty = !Data.Weapon.Data.HpEmpty;
			Data.Weapon.Damage(hitData.Damage);
			UpdateHpView();

			// Lp減少
			if (isNotHpEmpty && Data.Weapon.Data.HpEmpty && !Data.Weapon.Data.PreventBurnup) {
				DownLP();
				UIPartner.ShowLpMinus();
			}

			if (hitData.IsJust) {
				Nordatro.SoundController.PlaySE(Sound.SE.Justguard, null, null);
			} else if (hitData.IsGuard) {
				Nordatro.SoundController.PlaySE(Sound.SE.Guard, null, null);
			}

			PlayDamageSE(atkData.Enemy, battleDamage);

			// 武器ガードダメージ処理
			if (0 < hitData.Broken) {
				atkData.Enemy.Data.Guard.BreakDamage(hitData.Broken);
			}
			return hitData;
		}

		private void PlayDamageSE(Enemy enemy, BattleDamage battleDamage)
		{
			Sound.SE[] se = enemy.Data.Element.Type.EffectSE();
			if (se != null) {
				// An element rate above 1 plays the second element sound and anything else plays
				// the first; enemies without element sounds fall back to the generic hit sound.
				if (1.0f < battleDamage.EnemyElementRate) {
					Nordatro.SoundController.PlaySE(se[1], null, null);
				} else {
					Nordatro.SoundController.PlaySE(se[0], null, null);
				}
			} else {
				Nordatro.SoundController.PlaySE(Sound.SE.Dageki1, null, null);
			}
		}

		private Text SpawnDamage(Vector3 position, BattleDamage battleDamage)
		{
			var spawner = BattleManager.UI.Root.Battle.Damage;
			Text label = null;
			// A guarded hit always gets the guard label, whatever the element rate.
			if (battleDamage.IsGuard) {
				label = spawner.SpawnGuard(position);
				return label;
			}

			var rate = battleDamage.EnemyElementRate;
			// A rate above 1 gives the strong label, below 1 the weak label, and exactly 1 the
			// normal label.
			if (1.0f < rate) {
				label = spawner.SpawnAttackStrongRed(position);
			} else if (1.0f > rate) {
				label = spawner.SpawnAttackWeak(position);
			} else {
				label = spawner.SpawnAttackNormal(position);
			}
			return label;
		}

		/// <summary>
		/// HPに関わる表示物の値を今の設定の値に再設定する
		/// </summary>
		private void UpdateHpView()
		{
			UIPartner.HP.SetCurrent(Data.Weapon.Data.Hp);
			bool isBreak = Data.Weapon.Data.IsBreak;
			UIPartner.Thumbnail.Switch(isBreak);
		}

		public void Recovery(int value)
		{
			// Healing is ignored once HP is empty; Resurrection is the way back from there.
			if (!Data.Weapon.Data.HpEmpty) {
				Data.Weapon.Recovery(value);
				UpdateHpView();
			}
		}

		public void Resurrection()
		{
			Data.Weapon.Resurrection();
			Data.Wait.End();
			UpdateHpView();
		}

		public void DownLP()
		{
			// LP reaching exactly 1 shows the warning. Every drop also saves KeepData, so a battle
			// cut off here can still submit the current LP and HP.
			Data.Weapon.Data.Lp -= 1;
			UIPartner.Burnup.SetLp(Data.Weapon.Data.Lp);
			if (Data.Weapon.Data.Lp == 1) {
				BattleManager.UI.Root.Menu.Warning.SetActive(true);
			}
			KeepData.Save();
		}

		public bool IsStrokeBlazePoint()
		{
			// Returns false when the player has no blaze data.
			return Data.Blaze != null? Data.Blaze.CheckCost() : false;
		}

		public void AddUserTriggerEvent(UserTriggerEvent trigger)
		{
			TriggerEvent.Add(trigger.tag);
		}

		public void AddTriggerEvent(PlayerTrigger trigger)
		{
			TriggerEvent.Add(trigger);
		}
	}
}
