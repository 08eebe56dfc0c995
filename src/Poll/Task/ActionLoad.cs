/*
 * First task after standby. It shows the loading overlay, fetches the voting record, and loads the
 * item icon bundle, the poll parts atlas and the character asset in that order. It then stores the
 * record and marks the scene ready. On stop it hides the overlay, applies the background and
 * starts the BGM.
 */
using System.Collections;
using Nordatro;
using Nordatro.Sound;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Poll.Task
{
	public class ActionLoad : PollActionTask
	{
		// 内部で使用する機能
		private IEnumerator enumerator;


		// Properties
		protected override string info { get { return "Load"; } }


		protected override void OnExecute()
		{
			base.OnExecute();
			SceneFront.TryShowLoading(true, true);
			enumerator = Load();
		}

		protected override void OnUpdate()
		{
			if (enumerator != null && !enumerator.MoveNext()) {
				enumerator = null;
			}
			// Finishing also needs the scene to be enabled, so a completed load can keep waiting
			// here.
			if (enumerator == null && PollManager.Scene.IsEnable) {
				EndAction();
			}
		}

		protected override void OnStop()
		{
			SceneFront.TryShowLoading(false, true);
			PollManager.UI.SetBackground(PollManager.Asset.GetBackground());
			SoundController.PlayBGM(BGM.GuildRoom);
		}


		private IEnumerator Load()
		{
			// サーバーから投票情報を取得
			Voting voting = null;
			ApiCall.GetVoting((res) => {
				voting = res;
			});
			// Only a non-null callback result ends this wait.
			while (voting == null) {
				yield return null;
			}

			// アイテムアイコンのアセットバンドル読み込み
			var item = new AssetLoad.ItemIcon();
			var loadItem = item.LoadBundle();
			while (loadItem.MoveNext()) {
				yield return null;
			}

			// 投票パーツ読み込み
			var parts = PollManager.Asset.LoadPollAtlas();
			while (parts.MoveNext()) {
				yield return null;
			}

			// キャラクター読み込み
			var character = PollManager.Asset.LoadCharaCran();
			while (character.MoveNext()) {
				yield return null;
			}

			// データ格納
			PollManager.Data.SetVoting(voting);
			PollManager.Scene.LoadFinish();
		}
	}
}
