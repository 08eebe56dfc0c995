/*
 * Runs one of two coroutine flows, chosen by type. View fetches the user's battle areas, loads
 * their banners, stores them in the shared area data and opens the area-move list. Move sends the
 * selected area to the server, plays the selection animation, and then sets the selected, battle
 * and chat area to the returned area. OnExecute only builds the enumerator, and OnUpdate advances
 * it one step per update.
 */
using DG.Tweening;
using Global.UI;
using LogChatEngine;
using Nordatro;
using Menu;
using Model;
using System.Collections;
using System.Linq;

namespace AreaBattle.Task
{
    public class ActionAreaMove : AreaBattleActionTask
	{
		/// <summary>
		/// 移動タイプ.
		/// </summary>
		public enum Type
		{
			View,
			Move,
		}
		// 移動タイプ.
		public Type type = Type.View;

		private IEnumerator enumerator;

		/// <summary>
		/// Gets name.
		/// </summary>
		/// <value>Name.</value>
		protected override string info
		{
			get
			{
				// Yields "UserAreaView" or "UserAreaMove" depending on type.
				return "UserArea" + this.type;
			}
		}

		/// <summary>
		/// Raises the execute event.
		/// </summary>
		protected override void OnExecute()
		{
			if (this.type == Type.View)
			{
				this.enumerator = this.LoadArea();
			}

			if (this.type == Type.Move)
			{
				this.enumerator = this.MoveArea();
			}
		}

		/// <summary>
		/// Raises the update event.
		/// </summary>
		protected override void OnUpdate()
		{
			if (this.enumerator != null)
			{
				// Advances one step per update; once MoveNext returns false the reference is
				// cleared, so later updates do nothing.
				if (!this.enumerator.MoveNext())
				{
					this.enumerator = null;
				}
			}
		}

		/// <summary>
		/// エリア一覧所得.
		/// </summary>
		/// <returns>The area.</returns>
		private IEnumerator LoadArea()
		{
			SceneFront.TryShowLoading(true);
			// ロード初回.
			UserArea[] userAreas = null;
			ApiCall.GetBattleUserAreas(call => { userAreas = call.user_areas; });
			// Polls once per update until the API callback assigns the array.
			while (userAreas == null)
			{
				yield return null;
			}

			// 画像ロード.
			Area[] areas = userAreas.Select(ua => ua.area).ToArray();
			IEnumerator load = AreaBattleManager.Asset.LoadAreaBanner(areas);
			while (load.MoveNext())
			{
				yield return null;
			}

			AreaBattleManager.Data.Areas = areas;

			// ロード終了.
			SceneFront.TryShowLoading(false, true);

			// 表示.
			AreaBattleManager.UI.AreaTop.SetActive(false);
			AreaBattleManager.UI.AreaRanking.SetActive(false);
			AreaBattleManager.UI.AreaImage.SetActive(false);
			AreaBattleManager.Front.TopicPath.SetPath("エリア変更");

			AreaBattleManager.UI.WorldMap.SetBlur(false);
			AreaBattleManager.UI.AreaMove.SetActive(true);
			AreaBattleManager.UI.AreaMove.SetupList();

			Manager.TryAction(manager => manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.PvpAreaMove));
		}

		/// <summary>
		/// エリア移動.
		/// </summary>
		/// <returns>The area.</returns>
		private IEnumerator MoveArea()
		{
			SceneFront.TryShowLoading(true);

			int areaId = AreaBattleManager.Data.SelectAreaId;

			// エリア移動.
			MoveAreaResult result = null;
			// The request is sent before the animation starts, so the server call and the
			// animation run together; the result is only awaited after the animation ends.
			ApiCall.MoveArea(areaId, call => { result = call; });

			// 選択演出.
			var play = AreaBattleManager.UI.SelectArea.Play();
			while (play.IsPlaying())
			{
				yield return null;
			}
			AreaBattleManager.UI.SelectArea.Reset();
			
			while (result == null)
			{
				yield return null;
			}

			// セレクトエリア.
			GameData.SelectArea = result.area.id;
			GameData.BattleArea = result.area.id;
			GameData.ChatArea = result.area.id;

			// 決闘場に移動した際のユーザーID背景色.
			UserManager.bgColor = result.area.color_code.ToColor32();

			// チャットエリアクリア.
			ChatManager.TryAction(chat => chat.ClearType(LogChatEngine.ChatType.Area));

			// ランキング情報クリア.
			AreaBattleManager.Data.ClearMyRanking();
			AreaBattleManager.Data.ClearAreaRank();

			this.EndAction();

			yield break;
		}
	}
}
