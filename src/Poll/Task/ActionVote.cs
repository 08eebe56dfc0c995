/*
 * Submits a vote behind the loading overlay, using the weapon id and ticket amounts from the
 * blackboard. After the server responds it merges the result into PollData, loads the voted
 * weapon's icon, plays a cheer, shows the result panel and zeroes the tickets. The overlay is
 * hidden when the task stops.
 */
using System.Collections;
using Nordatro;
using Nordatro.Sound;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Poll.Task
{
	public class ActionVote : PollActionTask
	{
		// 内部で使用する機能
		private IEnumerator enumerator;


		// Properties
		protected override string info { get { return "Vote"; } }


		protected override void OnExecute()
		{
			base.OnExecute();
			SceneFront.TryShowLoading(true, true);
			enumerator = Submit();
		}

		protected override void OnUpdate()
		{
			if (enumerator != null && !enumerator.MoveNext()) {
				enumerator = null;
			}
			if (enumerator == null) {
				EndAction();
			}
		}

		protected override void OnStop()
		{
			SceneFront.TryShowLoading(false, true);
		}


		private IEnumerator Submit()
		{
			// 投票パラメータ
			int weaponId = PollManager.State.WeaponId;
			int ticket1 = PollManager.State.Ticket1;
			int ticket2 = PollManager.State.Ticket2;

			// 投票処理
			VoteResult result = null;
			ApiCall.Vote(weaponId, ticket1, ticket2, (res) => {
				result = res;
			});
			// Only a non-null response ends this wait.
			while (result == null) {
				yield return null;
			}
			PollManager.Data.SetResult(result);

			// 決定した武器のアイコンを読み込む
			var asset = PollManager.Asset.LoadGirlIcon(result.vote_count.weapon_id);
			while (asset.MoveNext()) {
				yield return null;
			}

			// 投票結果表示
			SoundController.PlaySE(SE.Cheer);
			PollManager.Front.VoteResult.Show(result);
			// The tickets are zeroed only after the result panel has been shown.
			ClearTicket();
		}
	}
}
