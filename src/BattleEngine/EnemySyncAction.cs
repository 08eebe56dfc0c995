/*
 * Identifies one enemy action by user, wave enemy, action number and sequence. It converts to and
 * from the room's Room_EnemyRecovery record, with the sequence mapped to recovery_id and the
 * action number to behavior_number. IsRegistered matches only when all four fields are equal.
 * Performed starts false and is set from outside.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Model;

namespace BattleEngine
{
	public class EnemySyncAction
	{
		public EnemySyncAction ( int userId, int waveEnemyId, int actionNumber, int sequence )
		{
			UserId = userId;
			WaveEnemyId = waveEnemyId;
			ActionNumber = actionNumber;
			Sequence = sequence;
			
			Performed = false;
		}
		
		public ObscuredInt		UserId				{ get; private set; }
		public ObscuredInt		WaveEnemyId			{ get; private set; }
		public ObscuredInt		ActionNumber		{ get; private set; }
		public ObscuredInt		Sequence			{ get; private set; }
		public ObscuredBool		Performed			{ get; set; }

		public bool IsRegistered ( Room_EnemyRecovery action )
		{
			return
				( int )UserId       == action.user_id            &&
				( int )WaveEnemyId  == action.quest_wave_enemy_id &&
				( int )ActionNumber == action.behavior_number     &&
				( int )Sequence     == action.recovery_id;
		}

		public Room_EnemyRecovery ToRoomEnemyRecovery ()
		{
			return new Room_EnemyRecovery () {
				user_id = ( int )UserId,
				quest_wave_enemy_id = ( int )WaveEnemyId,
				behavior_number = ( int )ActionNumber,
				recovery_id = ( int )Sequence
			};
		}
	}
}
