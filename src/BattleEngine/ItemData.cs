/*
 * Describes one item: a condition that decides when it applies, and a duration counted in waves or
 * seconds, with one effect list for while it runs and another for after it ends. EffectStart turns
 * the item on and, for wave or timer durations, restarts the counter. TimeCountUp or WaveCountUp
 * then advance the counter, and reaching DurationValue turns the item off, so Effects switches to
 * the timeout list.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace BattleEngine
{
	// アイテムデータ
	public class ItemData
	{
		public ItemData() {}

		public ItemData(List<ItemEffect> effects1, List<ItemEffect> effects2, Item.Condition condition, float conditionValue, Item.Duration duration, float durationValue)
		{
			inTimeEffects = effects1;
			timeoutEffects = effects2;
			Condition = condition;
			ConditionValue = conditionValue;
			Duration = duration;
			DurationValue = durationValue;
		}

		public Item.Condition Condition { get; private set; }				// 発動条件
		public ObscuredFloat ConditionValue { get; private set; }			// 条件値 HP型でHP量、Wave型でWave数、Timer型で秒数
		public Item.Duration Duration { get; private set; }					// 持続時間
		public ObscuredFloat DurationValue { get; private set; }			// 持続時間値 HP型でHP量、Wave型でWave数、Timer型で秒数、Stock型で数

		/// <summary>
		/// Before EffectStart and after expiry, this returns the timeout list. Durations other than
		/// Wave and Timer never advance the counter, so once started they stay on the in-time list.
		/// </summary>
		public IList<ItemEffect> Effects { get { return IsEffect? inTimeEffects : timeoutEffects; } }
		public bool IsEffect { get { return isEffect; } }
		public float Counter { get { return counter; } }
		public bool IsCountType { get { return Duration == Item.Duration.Wave || Item.Duration.Timer == Duration; } }
		/// <summary>
		/// Rounds the remaining count up: a DurationValue of 10 and a counter of 7.2 give 3.
		/// </summary>
		public int TimeLeft { get { return isEffect? Mathf.CeilToInt(DurationValue - counter) : 0; } }

		public void EffectStart()
		{
			// Wave型またはTimer型はスポーン時カウンターのリセット
			if (IsCountType) {
				CounterReset();
			}
			isEffect = true;
		}

		public void CounterReset()
		{
			counter = 0;
		}

		public bool Effectiveness(Player player, Enemy enemy)
		{
			if (Condition == Item.Condition.None) {
				return true;
			}
			if (Condition == Item.Condition.HpRate) {
				// An HpRate item applies only while the player's weapon HP rate is at or below
				// ConditionValue. A null player, or any other condition, counts as not met.
				return player != null && player.Data.Weapon.Data.HpRate <= ConditionValue;
			}
			return false;
		}

		public void TimeCountUp(float delta)
		{
			// Timer型ならカウントアップ
			if (Duration == Item.Duration.Timer) {
				CountUp(delta);
			}
		}

		public void WaveCountUp(int num)
		{
			// Wave型ならカウントアップ
			if (Duration == Item.Duration.Wave) {
				CountUp(num);
			}
		}

		private void CountUp(float delta)
		{
			if (!isEffect) {
				return;
			}

			counter += delta;

			if (DurationValue <= counter) {
				isEffect = false;
			}
		}

		private ObscuredBool isEffect = false;
		private ObscuredFloat counter = 0.0f;	// タイマーカウンター
		private List<ItemEffect> inTimeEffects;
		private List<ItemEffect> timeoutEffects;
	}
}
