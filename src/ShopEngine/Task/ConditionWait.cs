/*
 * True when the machine is not already in Wait and the scene is neither enabled nor loading, which
 * is the state SetEnable(false) leaves behind.
 */
using UnityEngine;
using LegacyNodeCanvas;


namespace ShopEngine.Task
{
	public class ConditionWait : ShopConditionTask
	{
		protected override string info { get { return "Active？"; } }

        protected override bool OnCheck()
		{
			if(ShopManager.State.IsWait)
			{
				return false;
			}
			
			return !(ShopManager.Scene.IsEnable || ShopManager.Scene.IsLoad);
		}
	}
}
