namespace BattleEngine.Task.Scene
{
	/// <summary>
	/// バトルシーンのイベントキー (SceneState.SetEvent, Task.Scene.ConditionEvent)
	/// </summary>
	public enum BattleSendKey
	{
		Next,
		Finish,
		Victory,
		Defeat,
		TimeLimit,
		Retire,
		BlazeDrive,
		MultiReady,
		MultiRetreat,
	}
}
