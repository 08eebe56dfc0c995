/*
 * Tracks whether the guild scene root has started loading, is ready and is enabled. LoadStart
 * raises the load flag and lowers ready, and LoadFinish raises ready. Disabling lowers both flags,
 * so an earlier load's ready state does not carry into the next one.
 */
using Nordatro;
using Model;
using UnityEngine;

namespace Guild
{
	public class GuildScene : MonoBehaviour, ISceneRootEnable
	{
		/* ルートオブジェクトの有効性 */
		public bool IsLoad { get { return isLoad; } }
		public bool IsReady { get { return isReady; } }
		public bool IsEnable { get { return isEnable; } }
		[SerializeField]
		private bool isLoad = false;
		[SerializeField]
		private bool isReady = false;
		[SerializeField]
		private bool isEnable = false;

		public void LoadStart()
		{
			this.isLoad = true;
			this.isReady = false;
		}

		public void LoadFinish()
		{
			this.isReady = true;
		}

		public void SetEnable(bool value)
		{
			this.isEnable = value;

			// falseにする際は混線しないためにフラグを落としておく
			if (!value) 
			{
				this.isLoad = false;
				this.isReady = false;
			}
		}
	}
}
