/*
 * Tracks the guild battle scene's load lifecycle with three flags. LoadStart sets loading and
 * clears ready, LoadFinish marks ready, and SetEnable(false) clears both. Tasks poll these flags
 * to decide when to advance.
 */
using UnityEngine;

namespace GuildBattle
{
	using Nordatro;

	public class GuildBattleScene : MonoBehaviour, ISceneRootEnable
	{
		public bool IsLoad
		{ get { return isLoad; } }
		[SerializeField] bool isLoad = false;

		public bool IsReady
		{ get { return isReady; } }
		[SerializeField] bool isReady = false;

		public bool IsEnable
		{ get { return isEnable; } }
		[SerializeField] bool isEnable = false;

		public void LoadStart()
		{
			isLoad = true;
			isReady = false;
		}

		public void LoadFinish()
		{
			isReady = true;
		}

		public void SetEnable(bool value)
		{
			isEnable = value;
			if (!value)
			{
				isLoad = false;
				isReady = false;
			}
		}
	}
}
