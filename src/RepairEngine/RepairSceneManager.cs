/*
 * Lists the event keys the repair state graph uses; RepairSceneCondition matches them by name.
 */
using NodeCanvas.Framework;
using UnityEngine;
using Nordatro;
using Menu;

namespace RepairEngine
{
    public class RepairSceneManager : SceneManager<RepairSceneManager>
    {
		public enum SceneSendKey
		{
			Standby,
			DataLoad,
			Top,
			Make,
			TypeSelect,
			SpeedConfirm,
			WeaponSelect,
			Sort,
			Effect,
			FriendlyEffect,
			MakeDock,
			EffectSetup,
		}
        /// <summary>
        /// Public flag left for the speed-repair confirm step.
        /// </summary>
        public bool speedConfirmOk;
    }
}
