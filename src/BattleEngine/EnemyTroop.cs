/*
 * Manages one group of enemies within a wave: it spawns their UI through the battle's enemy maker,
 * keeps draw order by SortOrder and picks which enemy takes damage. Targets are enemies passing
 * IsTargetAttack, ordered by Priority or picked at random. UpdateTarget stores the choice in
 * DamageTarget and refreshes the enemy HP display. Both damage methods clear the last-wave hit log
 * first, which Divergence later reads. StockMake tops up spawned enemies while attackable ones are
 * below ShowMaximum.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine{
	public class EnemyTroop {

		public TroopData Data	{get;private set;}
		public List<Enemy> Enemies	{get;private set;}

		public Enemy DamageTarget	{get;private set;}
		public List<Enemy> BlazeTargets		{get;private set;}

		public bool IsAllDead		{get{return Enemies.All(enemy => enemy.Data.HpEmpty);}}
		public bool IsAllTorpidity	{get{return Enemies.All(enemy => enemy.Data.IsTorpidity == true);}}

		public int SurvivorCount	{get{return Enemies.Where(enemy => !enemy.Data.HpEmpty).Count();}}

		public int SearchTargetCount{get{return Enemies.Count(enemy => enemy.IsTargetAttack());}}

		public EnemyTroop(TroopData data,List<Enemy> enemies){
			Data = data;
			Enemies = enemies;
		}

		// 召喚可能ならば召喚を行う
		public void Make(){
			int count = Enemies.Count;
			var maker = BattleManager.UI.Root.Battle.EnemyMaker;
			for(int i=0;i<count;i++){
				// At most ShowMaximum enemies spawn up front, in list order; the rest wait for
				// StockMake.
				if(i >= Data.ShowMaximum){break;}
				maker.Make(Enemies[i]);
			}
			SortSibling();
		}

		// 兵士をクリア
		public void Clear(){
			foreach(var enemy in Enemies){
				enemy.Clear();
			}
		}

		// 残り表示出来る場合は召喚をする
		public void StockMake(){
			// Counts attackable enemies, not spawned ones; e.g. with ShowMaximum 3 and two
			// attackable left, one more is spawned.
			if(Data.ShowMaximum <= SearchTargetCount){return;}

			// Takes the first unspawned enemy in list order.
			var target = Enemies.Find(e => !e.Data.IsMade);
			if(target == null){return;}
			BattleManager.UI.Root.Battle.EnemyMaker.Make(target);
			SortSibling();
		}

		// 兄弟ソート
		public void SortSibling(){
			// Moving each spawned enemy's UI to last sibling in ascending SortOrder leaves the
			// highest SortOrder drawn on top.
			foreach(var troop in Enemies.OrderBy(d => d.Data.SortOrder)){
				if(troop.Data.IsMade && troop.UIAdversarial != null){troop.UIAdversarial.Transform.SetAsLastSibling();}
			}
		}

		// 先頭出現のスライドイン
		public void Startup(){
			foreach(var enemy in Enemies){
				if(enemy.Data.IsMade){
					enemy.State.SendEvent(EnemyTask.EventKey.SlideIn);
				}
			}
		}

		// ターゲットを決める
		public Enemy FirstTarget(bool random){
			// Unlike SelectTarget, this considers every spawned enemy, even those failing
			// IsTargetAttack.
			var targets = Enemies.Where(enemy => enemy.Data.IsMade == true);
			if(random){
				var count = targets.Count();
				// Random.Range with ints excludes the upper bound, so the index stays within
				// 0..count-1.
				return 0 < count ? targets.ElementAt(UnityEngine.Random.Range(0,count)) : null;
			}
			// OrderByDescending is stable, so equal priorities keep list order.
			targets = targets.OrderByDescending(enemy => enemy.Data.Priority);
			return targets.FirstOrDefault();
		}

		// プライオリティを優先させる
		public void TopPriority(Enemy target){
			int high = int.MinValue;
			// The target gets one above the current maximum so it wins the descending sort; e.g.
			// priorities 2 and 5 give the target 6.
			foreach(var e in Enemies){high = Math.Max(high,e.Data.Priority);}

			var enemy = Enemies.Find(i => i.Equals(target));
			if(enemy != null){
				enemy.Data.Priority = high + 1;
			}

			// ターゲット更新
			UpdateTarget(false);
		}

		// ターゲットの更新
		public Enemy UpdateTarget(bool random){
			// 選択可能へ
			foreach(var enemy in Enemies){
				// Every enemy is made selectable again before the new target is chosen, so only
				// the current target can end up unselectable.
				if(enemy.UIAdversarial != null){enemy.UIAdversarial.SelectEnable(true);}
			}

			DamageTarget = SelectTarget(random);
			if(DamageTarget != null){
				BattleManager.UI.Root.Control.EnemyHP.Setup(DamageTarget,false);
				// Without random targeting, the chosen enemy's UI is made unselectable.
				if(!BattleManager.Data.Basic.RandomTarget){DamageTarget.UIAdversarial.SelectEnable(false);}
			}else{
				BattleManager.UI.Root.Control.EnemyHP.Setup(null,false);
			}
			return DamageTarget;
		}

		// ターゲットを調査
		public Enemy SelectTarget(bool random){
			var targets = Enemies.Where(enemy => enemy.IsTargetAttack());
			if(random){
				var count = targets.Count();
				return 0 < count ? targets.ElementAt(UnityEngine.Random.Range(0,count)) : null;
			}
			targets = targets.OrderByDescending(enemy => enemy.Data.Priority);
			return targets.FirstOrDefault();
		}

		// 攻撃可能な敵を優先度順に最大count体取る
		public Enemy[] SelectTarget(int count){
			// Same filter and order as SelectTarget(false), returning up to count enemies, or
			// fewer if not enough are attackable.
			return Enemies.Where(enemy => enemy.IsTargetAttack())
				.OrderByDescending(enemy => enemy.Data.Priority)
				.Take(count)
				.ToArray();
		}

		// ダメージ処理を開始する
		public void DamageImpacts(Player player){
			// Clearing first means LastHit holds only this attack's hits for Divergence's finish
			// checks.
			BattleManager.Data.Logger.LastWave.LastHit.Clear();
			// A target is chosen only when none is held; an existing DamageTarget is reused
			// without rechecking it.
			if(DamageTarget == null){UpdateTarget(BattleManager.Data.Basic.RandomTarget);}

			if(DamageTarget != null){
				DamageTarget.DamageImpact(player);
			}
		}

		// ブレイズダメージ
		public void BlazeDamageImpacts(Player player){
			BattleManager.Data.Logger.LastWave.LastHit.Clear();
			BlazeTargets = new List<Enemy>();

			var targets = Enemies.Where(enemy => enemy.IsTargetAttack());
			targets = targets.OrderByDescending(enemy => enemy.Data.Priority);

			// All-range blaze hits every attackable enemy in priority order; otherwise only the
			// highest-priority one. BlazeTargets records who was hit.
			if(player.Data.Blaze.Range == Skill.Range.All){
				foreach(var enemy in targets){
					BlazeTargets.Add(enemy);
					enemy.BlazeDamageImpact(player);
				}
			}else{
				var enemy = targets.FirstOrDefault();
				if(enemy != null){
					BlazeTargets.Add(enemy);
					enemy.BlazeDamageImpact(player);
				}
			}
		}

		// 時間切れ
		public void TimeOver(){
			foreach(var enemy in Enemies){
				// Enemies with no State are skipped.
				if(enemy.State != null){
					enemy.State.SendEvent(EnemyTask.EventKey.TimeLimit);
				}
			}
		}
	}
}
