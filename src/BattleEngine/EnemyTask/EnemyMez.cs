/*
 * Enemy action task that keeps the enemy stopped while a mez effect is active on its buff. It ends
 * with true while mezzed and with false otherwise.
 */
using UnityEngine;
using System.Linq;
using BattleEngine.Skill;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine.EnemyTask
{
	public class EnemyMez : EnemyActionTask
	{
		public EnemyMez()
		{
		}

		IndividualBuff		buff;

		protected override string info { get { return "Mez"; } }
		
		protected override void OnExecute ()
		{
			// A null lookup result is not cached, so the lookup is repeated on each run until a
			// buff is found.
			if ( buff == null )
				buff = BattleManager.Data.BuffSkill.EnemyBuff ( state.Enemy.Data.WaveEnemyId );
			
			if ( buff != null && buff.Effects.Values.Any ( MezEffect ) )
			{
				// The wait reset and wait animation run only on entering mez. Later runs while
				// still mezzed just end the action with true.
				if ( ! state.Enemy.Data.IsMez )
				{
					state.ResetWait ();
					state.Enemy.UIAdversarial.PlayWait ();
					state.Enemy.Data.IsMez = true;
				}
				EndAction ( true );
			}
			else
			{
				if ( state.Enemy.Data.IsMez )
					state.Enemy.Data.IsMez = false;
				EndAction ( false );
			}
		}
		
		bool MezEffect ( IndividualEffect effect )
		{
			return effect.Data.Parameter == Skill.Parameter.Mez && effect.IsEffect;
		}
	}
}
