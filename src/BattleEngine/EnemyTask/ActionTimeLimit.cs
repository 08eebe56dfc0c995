/*
 * Forces the enemy's animation into its wait pose when the task starts; the task defines no update
 * step.
 */
namespace BattleEngine.EnemyTask
{

	public class ActionTimeLimit : EnemyActionTask
	{
		protected override string info
		{
			get { return "TimeLimit"; }
		}

		protected override void OnExecute()
		{
			// アニメを強制的に待機へ
			state.Enemy.UIAdversarial.ForceWait();
		}
	}
}
