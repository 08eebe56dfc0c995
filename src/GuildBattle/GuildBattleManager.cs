/*
 * Scene singleton that gives static access to the guild battle state machine, scene flags and UI
 * canvas. Each accessor reads the serialized field through Instance.
 */
using UnityEngine;

namespace GuildBattle
{
	using Nordatro;
	using Model;

	public class GuildBattleManager : SingletonMonoBehaviour<GuildBattleManager>
	{
		[SerializeField]
		GuildBattleFSM fsm = null;
		public static GuildBattleFSM State
		{ get { return Instance.fsm; } }

		[SerializeField]
		GuildBattleScene scene = null;
		public static GuildBattleScene Scene
		{ get { return Instance.scene; } }

		[SerializeField]
		UI.UICanvas uiCanvas = null;
		public static UI.UICanvas UI
		{ get { return Instance.uiCanvas; } }
	}
}
