/*
 * Holds pending enemy triggers as handlers on one multicast event, and Call runs all of them with
 * the given enemy. A handler removes itself once its function returns true or throws.
 * EnemyTrigger.Run always returns true, so triggers added from a string or an EnemyTrigger fire
 * only once.
 */
using System;
using UnityEngine;

namespace BattleEngine
{
	public class EnemyTriggerEvent
	{
        delegate void TriggerHandler ( Enemy enemy );
		/// <summary>
		/// The empty delegate lets Call invoke the event without a null check.
		/// </summary>
		event TriggerHandler TriggerEvent = delegate { };

		public void Add ( string str )
		{
			Add ( new EnemyTrigger ( str ) );
		}

		public void Add ( EnemyTrigger trigger )
		{
			Add ( ( enemy ) => { return trigger.Run ( enemy ); } );
		}

		public void Add ( Func < Enemy, bool > func )
		{
			// The handler is declared first and assigned afterwards so that the lambda can refer
			// to itself when it unsubscribes.
			TriggerHandler handler = null;
			handler = ( enemy ) => {
				try {
					if ( func ( enemy ) ) {
						TriggerEvent -= handler;
					}
				}
				catch ( Exception ex ) {
					Debug.LogError ( "Enemy Trigger Error : " + ex.StackTrace );
					TriggerEvent -= handler;
				}
			};
			TriggerEvent += handler;
		}

		public void Call ( Enemy enemy )
		{
			TriggerEvent ( enemy );
		}
	}
}
