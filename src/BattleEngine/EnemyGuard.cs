/*
 * Tracks an enemy's guard gauge and its break state. Outside break, damage fills point toward
 * guardPoint, and reaching it starts a break: point and count reset and breakTimer starts at the
 * first break time. During break, damage fills point toward breakPoint. Each fill raises count and
 * adds that count's break time to the timer, capped at the first break time. The recover methods
 * drain point over time in whole steps. TimeoutBreak counts breakTimer down and ends the break at
 * zero. recoverTimer is shared by both phases and is reset on every phase change.
 */
using UnityEngine;
using MsgPack;
using CodeStage.AntiCheat.ObscuredTypes;

namespace  BattleEngine
{
	public class EnemyGuard
	{
		public EnemyGuard ()
		{
		}

		public EnemyGuard ( int guardPoint, int breakPoint, float autoRecoverTime, float breakRecoverTime, ObscuredFloat [ ] breakTimes )
		{
			this.guardPoint        = guardPoint;
			this.breakPoint        = breakPoint;
			this.autoRecoverTime   = autoRecoverTime;
			this.breakRecoverTime  = breakRecoverTime;
			this.breakTimes        = breakTimes;
		}

		ObscuredInt   guardPoint;
		ObscuredInt   breakPoint;
		ObscuredBool  isBreak = false;
		ObscuredInt   point = 0;
		ObscuredInt   count = 0;
		ObscuredFloat recoverTimer = 0;
		ObscuredFloat breakTimer = 0;
		ObscuredFloat [ ] breakTimes;
		ObscuredFloat autoRecoverTime;
		ObscuredFloat breakRecoverTime;

		public bool  IsBreak			{ get { return isBreak; } }
		public int   Point				{ get { return ( int )point; } }
		/// <summary>
		/// MaxPoint and Rate follow the current phase, while the rate of the inactive phase reads
		/// as 1.
		/// </summary>
		public int   MaxPoint			{ get { return isBreak ? ( int )breakPoint : ( int )guardPoint; } }
		public int   Count				{ get { return ( int )count; } }
		public float Rate				{ get { return isBreak ? BreakRate : GuardRate; } }
		public float GuardRate			{ get { return isBreak ? 1 : ( float )point / ( float )guardPoint; } }
		public float BreakRate			{ get { return isBreak ? ( float )point / ( float )breakPoint : 1; } }
		public int BreakTimerSec		{ get { return Mathf.CeilToInt ( ( float )breakTimer ); } }
		/// <summary>
		/// This needs at least one entry in breakTimes, and it is measured against the first break
		/// time.
		/// </summary>
		public float BreakTimerRate		{ get { return ( float )breakTimer / FirstBreakTime; } }
		public float FirstBreakTime		{ get { return ( float )breakTimes [ 0 ]; } }
		/// <summary>
		/// count is clamped into the array. For example, with 3 entries and count 5, index 2 is
		/// used.
		/// </summary>
		public float CountBreakTime		{ get { return ( float )breakTimes [ Mathf.Clamp ( ( int )count, 0, breakTimes.Length - 1 ) ]; } }


		/// <summary>
		/// Adds exactly the points still missing, so it always fills the current gauge: it starts a
		/// break, or it adds a count if the enemy is already broken.
		/// </summary>
		public void ForceBreak ()
		{
			if ( isBreak )
				AddBreakPoint   ( ( int )breakPoint - ( int )point );
			else
				AddGuardPoint   ( ( int )guardPoint - ( int )point );
		}

		public bool BreakDamage ( int value )
		{
			return isBreak ? AddBreakPoint ( value ) : AddGuardPoint ( value );
		}

		bool AddGuardPoint ( int value )
		{
			// Overshoot past guardPoint is discarded, and negative values cannot push point below
			// 0.
			point = Mathf.Clamp ( point + value, 0, guardPoint );
			if ( guardPoint <= point ) {
				isBreak = true;
				count = 0;
				point = 0;
				recoverTimer = 0;
				breakTimer = FirstBreakTime;
				return true;
			}
			return false;
		}

		bool AddBreakPoint ( int value )
		{
			point = Mathf.Clamp ( point + value, 0, breakPoint );
			if ( breakPoint <= point ) {
				// count is raised before CountBreakTime is read, so the first refill during a
				// break uses breakTimes[1]. For example, with a first time of 10, a timer of 4 and
				// a count time of 3, the timer becomes 7. A timer of 9 would be capped at 10.
				count ++;
				point = 0;
				recoverTimer = 0;
				breakTimer = Mathf.Min ( FirstBreakTime, breakTimer + CountBreakTime );
				return true;
			}
			return false;
		}

		public void RecoverGuardPoint ( float delta )
		{
			recoverTimer += delta;
			if ( recoverTimer < autoRecoverTime )
				return;
			// Only whole steps are removed, and the remainder is kept for the next call. For
			// example, autoRecoverTime 0.5 and recoverTimer 1.3 give value 2, leave 0.3 and lower
			// point by 2.
			var value = Mathf.FloorToInt ( recoverTimer / autoRecoverTime );
			recoverTimer -= value * autoRecoverTime;
			point = Mathf.Max ( 0, point - value );
		}

		public void RecoverBreakPoint ( float delta )
		{
			recoverTimer += delta;
			if ( recoverTimer < breakRecoverTime )
				return;
			var value = Mathf.FloorToInt ( recoverTimer / breakRecoverTime );
			recoverTimer -= value * breakRecoverTime;
			point = Mathf.Max ( 0, point - value );
		}

		public void TimeoutBreak ( float delta )
		{
			breakTimer -= delta;
			if ( breakTimer <= 0 )
				ResetBreakTimer ();
		}

		/// <summary>
		/// Leaves break and clears point and both timers. count is left as is until the next break
		/// resets it.
		/// </summary>
		public void ResetBreakTimer ()
		{
			isBreak = false;
			point = 0;
			recoverTimer = 0;
			breakTimer = 0;
		}
	}
}
