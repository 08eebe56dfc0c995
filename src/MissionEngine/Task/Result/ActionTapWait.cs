/*
 * Waits for a tap on the result screen. It sets state.IsResultTapWait and enables paging on the
 * chosen panel. Once the flag is cleared, it turns paging back off and ends.
 */
using Nordatro;

namespace MissionEngine.Task.Result
{
	public class ActionTapWait : ResultActionTask
	{
		public Paginate paginate;
		
		
		public enum Paginate
		{
			None,Achieve,Character,Item,
		}
		
		protected override string info
		{
			get { return "Tap [" + paginate.ToString() + "]"; }
		}
		
		protected override void OnExecute ()
		{
			state.IsResultTapWait = true;
			PaginateEnable(true);
		}
		
		protected override void OnUpdate ()
		{
			if (!state.IsResultTapWait) {
				PaginateEnable(false);
				EndAction();
			}
		}
		
		private void PaginateEnable(bool value)
		{
			var result = MissionScene.UIResult;
			
			// None matches no case, so no panel's paging changes.
			switch (paginate) {
			case Paginate.Achieve: result.Achieve.PaginateEnable(value);	break;
			case Paginate.Character: result.Character.PaginateEnable(value);	break;
			case Paginate.Item: result.Item.PaginateEnable(value);	break;
			}
		}
	}
}
