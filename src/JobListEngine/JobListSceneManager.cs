/*
 * Event keys for the job list scene manager; the maker and the buttons send Top and Sort.
 */
using GameEvent;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace JobListEngine
{
	/// <summary>
	/// ジョブ一覧のシーンを管理するクラス
	/// </summary>
	public class JobListSceneManager : Menu.SceneManager<JobListSceneManager>
	{
		public enum SceneSendKey
		{
			Standby = 0,
			Load = 1,
			Make = 2,
			Top = 3,
			Sort = 4
		}
	}
}
