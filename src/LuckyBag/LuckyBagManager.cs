/*
 * Singleton that holds the lucky bag scene, its UI canvas and its state machine, and exposes each
 * through a static property that reads the singleton instance, for use by the lucky bag tasks.
 */
namespace LuckyBag
{
	using LuckyBag.UI;
	using Nordatro;
	using UnityEngine;

	public class LuckyBagManager : SingletonMonoBehaviour<LuckyBagManager>
	{
		[SerializeField]
		private LuckyBagScene scene;
		[SerializeField]
		private UICanvas uiCanvas;
		[SerializeField]
		private LuckyBagFSM fsm;
		public static LuckyBagScene Scene
		{
			get
			{
				return SingletonMonoBehaviour<LuckyBagManager>.Instance.scene;
			}
		}

		public static UICanvas UI
		{
			get
			{
				return SingletonMonoBehaviour<LuckyBagManager>.Instance.uiCanvas;
			}
		}

		public static LuckyBagFSM FSM
		{
			get
			{
				return SingletonMonoBehaviour<LuckyBagManager>.Instance.fsm;
			}
		}
	}
}
