/*
 * Drives the shared asset loader by asking it to process its queue on every update of this task.
 */
using Global;
using Nordatro;
using Model;

namespace AreaBattle.Task
{
    public class ActionAssetLoad : AreaBattleActionTask
	{
		/// <summary>
		/// Gets name.
		/// </summary>
		/// <value>Name.</value>
		protected override string info
		{
			get
			{
				return "AssetLoad";
			}
		}

		protected override void OnUpdate()
		{
			AreaBattleManager.Asset.LoadAssetQueue();
		}
	}
}
