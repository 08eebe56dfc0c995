/*
 * Sets the shared IsTapWait flag and enables paging on one result page, then waits until something
 * else clears the flag. When the flag is cleared, it disables that page's paging and ends.
 */
using LegacyNodeCanvas;
using Utage;
using UI = BattleEngine.UI;

namespace BattleEngine.Task.Result
{
	public class ActionTapWait : ResultActionTask
	{
		public enum Paginate
		{
			None,
			Bonus,
			Achieve,
			Character,
			Item,
			Weapon,
			Multi,
			Fame,
      Assist
		}

		/// <summary>
		/// With None, no page gets paging enabled, but the action still waits for the flag to
		/// clear.
		/// </summary>
		public ActionTapWait.Paginate paginate;

		public ActionTapWait () {}

		protected override string info {
			get {
				return "Tap [" + paginate.ToString() + "]";
			}
		}

		protected override void OnExecute ()
		{
			state.Result.IsTapWait = true;
			PaginateEnable( true );
		}

		protected override void OnUpdate ()
		{
			// IsTapWait is shared through SceneState, so clearing it from any other code releases
			// this wait.
			if ( !state.Result.IsTapWait ) {
				PaginateEnable( false );
				EndAction();
			}
		}

		void PaginateEnable( bool value ){
			UI.BattleResult result = BattleManager.UI.Root.Battle.Result;

			switch ( paginate ){
			case Paginate.Bonus:
				result.Bonus.PaginateEnable( value );
				break;
			case Paginate.Achieve:
				result.Achieve.PaginateEnable( value );
				break;
			case Paginate.Character:
				result.Character.PaginateEnable( value );
				break;
			case Paginate.Item:
				result.Item.PaginateEnable( value );
				break;
			case Paginate.Weapon:
				result.Weapon.PaginateEnable( value );
				break;
			case Paginate.Multi:
				// The multi-play bonus and assist pages hang off the UI root rather than the
				// battle result, so they are reached separately.
				BattleManager.UI.Root.MultiBonus.PaginateEnable( value );
				break;
			case Paginate.Fame:
				result.Fame.PaginateEnable( value );
				break;
			case Paginate.Assist:
				BattleManager.UI.Root.MultiAssist.PaginateEnable( value );
				break;
			}
		}
	}
}
