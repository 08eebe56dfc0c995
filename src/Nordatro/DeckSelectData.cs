/*
 * Remembers which deck formation slot the player last picked for quests and missions, in a file
 * under the persistent data path. Each Set call updates a shared last-used value and, for a
 * positive id, a per-id entry. The Show methods return the per-id value only when DetailRecord is
 * on, and otherwise the shared last value.
 */
using System.IO;

namespace Nordatro
{
	/// <summary>
	/// 編成詳細記憶データ
	/// </summary>
	public class DeckSelectData : SaveData<DeckSelectData>
	{
		/// <summary>
		/// 編成記憶データファイル
		/// </summary>
		public const string FileName = "deck_select.dat";

		/// <summary>
		/// 編成記憶データファイル格納場所
		/// </summary>
		private static string _file = Path.Combine( MakenUtil.persistentDataPath, FileName );
		protected override string FilePath { get { return _file; } }



		/// <summary>
		/// 編成詳細記憶設定
		/// </summary>
		public static bool DetailRecord
		{
			set{ Instance.Save<bool>( "detail", value ); }
			get{ return Instance.Load<bool>( "detail", false ); }
		}

		/// <summary>
		/// 前に選択した編成配置
		/// </summary>
		public static int QuestLastSequence
		{
			set{ Instance.Save( "quest_last", value ); }
			get{ return Instance.Load( "quest_last", 1 ); }
		}

		/// <summary>
		/// クエストの編成配置を保存
		/// </summary>
		public static void SetQuestDeckSequence( int questId, int sequence )
		{
			QuestLastSequence = sequence;
			// For SetQuestDeckSequence(12, 3), quest_last and key q12 both become 3; an id of 0 or
			// below updates quest_last only.
			if( 0 < questId ){ Instance.Save<int>( "q" + questId, sequence ); }
		}

		/// <summary>
		/// クエストの編成配置を取得
		/// </summary>
		public static int GetQuestDeckSequence( int questId )
		{
			// An id never saved reads as 1; an id of 0 or below falls back to the shared last
			// value.
			return ( 0 < questId ) ? Instance.Load<int>( "q" + questId, 1 ) : QuestLastSequence;
		}

		/// <summary>
		/// クエストの編成配置を取得(表示用)
		/// </summary>
		public static int ShowQuestDeckSequence( int questId )
		{
			// With DetailRecord off, every quest shows the slot picked most recently for any
			// quest.
			return ( DetailRecord ) ? GetQuestDeckSequence( questId ) : QuestLastSequence;
		}

		/// <summary>
		/// 前に選択した編成配置
		/// </summary>
		public static int MissionLastSequence
		{
			set{ Instance.Save( "mission_last", value ); }
			get{ return Instance.Load( "mission_last", 1 ); }
		}

		/// <summary>
		/// ミッションの編成配置を保存
		/// </summary>
		public static void SetMissionDeckSequence( int missionId, int sequence )
		{
			MissionLastSequence = sequence;
			// Mission entries use an m prefix, so mission 12 and quest 12 never share a key.
			if( 0 < missionId ){ Instance.Save<int>( "m" + missionId, sequence ); }
		}

		/// <summary>
		/// ミッションの編成配置を取得
		/// </summary>
		public static int GetMissionDeckSequence( int missionId )
		{
			return ( 0 < missionId ) ? Instance.Load<int>( "m" + missionId, 1 ) : MissionLastSequence;
		}

		/// <summary>
		/// ミッションの編成配置を取得(表示用)
		/// </summary>
		public static int ShowMissionDeckSequence( int missionId )
		{
			return ( DetailRecord ) ? GetMissionDeckSequence( missionId ) : MissionLastSequence;
		}
	}
}
