/*
 * A singleton MonoBehaviour that gives static access, through Instance, to the guild state
 * machine, scene flags, asset cache, API data and canvases. The state machine, scene and canvases
 * come from serialized fields, while the asset cache and data are created with each instance.
 */
using Nordatro;
using Guild.UI;
using NodeCanvas.StateMachines;
using UnityEngine;

namespace Guild
{
	public class GuildManager : SingletonMonoBehaviour<GuildManager>
	{
		/* Variables */
		public const int CreateGuildUserRank = 30;

		[SerializeField]
		private GuildFSM state;
		[SerializeField]
		private GuildScene scene;

		[SerializeField]
		private UICanvas uiCanvas;
		[SerializeField]
		private FrontCanvas frontCanvas;

		/* 画像などのアセット管理 */
		private GuildAsset asset = new GuildAsset();

		/* API取得した情報を保持 */
		private GuildData data = new GuildData();

		/* Static */
		public static GuildFSM State
		{
			get { return Instance.state; }
		}

		public static GuildScene Scene
		{
			get { return Instance.scene; }
		}

		public static GuildAsset Asset
		{
			get { return Instance.asset; }
		}

		public static GuildData Data
		{
			get { return Instance.data; }
		}

		public static UICanvas UI
		{
			get { return Instance.uiCanvas; }
		}

		public static FrontCanvas Front
		{
			get { return Instance.frontCanvas; }
		}
	}
}
