/*
 * Steps the world map's LoadMap enumerator once per tick and ends the action as soon as it reports
 * no more steps. Stopping does nothing extra.
 */
namespace MultiQuestEngine
{
	using LegacyNodeCanvas;

	[Category("MultiQuest")]
	public class MultiQuestBgLoadAction : ActionTask
	{
		private System.Collections.IEnumerator worldLoad = null;


		protected override void OnExecute ()
		{
			this.worldLoad = MultiQuestSceneManager.Instance.WorldMap.LoadMap();
		}

		protected override void OnUpdate ()
		{
			if (this.worldLoad != null && !this.worldLoad.MoveNext()) this.worldLoad = null;
			if (this.worldLoad == null)
			{
				this.EndAction();
			}
		}

		protected override void OnStop ()
		{
			
		}
	}
}
