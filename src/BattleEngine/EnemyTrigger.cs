/*
 * Runs one enemy animation trigger parsed from a comma-separated tag whose first field names the
 * action, compared case-insensitively. SM_AtkHit plays the attack impact, SM_AtkVo1 to SM_AtkVo3
 * play weapon voices 11 to 13, and SM_Voice plays the voice id given in the second field. Unknown
 * names are logged as warnings. Every branch returns true.
 */
using UnityEngine;
using Nordatro;

namespace BattleEngine
{
	public struct EnemyTrigger
	{
		string [ ] values;
		
		public EnemyTrigger ( string tag )
		{
			// For example, "SM_Voice,21" splits into ["SM_Voice", "21"].
			values = tag.Split ( ',' );
		}
		
		public bool Run ( Enemy enemy )
		{
			if ( values.Length == 0 )
				return true;
				
			if ( string.Compare ( "SM_AtkHit", values [ 0 ], true ) == 0 )
				return AtkHit ( enemy );
		
			if ( string.Compare ( "SM_Voice", values [ 0 ], true ) == 0 )
				return PlayVoice ( enemy );

			if ( string.Compare ( "SM_AtkVo1", values [ 0 ], true ) == 0 )
				return AtkVoice ( enemy, 11 );
			
			if ( string.Compare ( "SM_AtkVo2", values [ 0 ], true ) == 0 )
				return AtkVoice ( enemy, 12 );
			
			if ( string.Compare ( "SM_AtkVo3", values [ 0 ], true ) == 0 )
				return AtkVoice ( enemy, 13 );

			Debug.LogWarningFormat ( "Not Enemy Trigger ({0})", values [ 0 ] );
			return true;
		}

		bool AtkHit ( Enemy enemy )
		{
			enemy.AttackImpact ();
			return true;
		}

		bool AtkVoice ( Enemy enemy, int voiceId )
		{
			if ( 0 < ( int )enemy.Data.WeaponId )
			{
				WeaponVoice.Play ( enemy.Data.WeaponId, voiceId );
			}
			return true;
		}

		bool PlayVoice ( Enemy enemy )
		{
			// The voice plays only with exactly two fields and a positive WeaponId. int.Parse
			// throws on a non-numeric field, and EnemyTriggerEvent catches and logs that
			// exception.
			if ( values.Length == 2 && 0 < ( int )enemy.Data.WeaponId )
			{
				var id = int.Parse ( values [ 1 ] );
				WeaponVoice.Play ( enemy.Data.WeaponId, id );
			}
			return true;
		}
	}
}
