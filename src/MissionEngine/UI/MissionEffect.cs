/*
 * Groups the start and return-home effects under one root; showing the root leaves both children
 * as they were, while hiding it also hides both.
 */
namespace MissionEngine.UI
{
	using UnityEngine;

	/// <summary>
	/// ミッション終了エフェクト
	/// </summary>
	public class MissionEffect : MonoBehaviour
	{
		[SerializeField]
		private GameObject root;
		[SerializeField]
		private StartMission startMission;
		[SerializeField]
		private ReturnHome returnHome;

		public StartMission StartMission
		{
			get
			{
				return this.startMission;
			}
		}

		public ReturnHome ReturnHome
		{
			get
			{
				return this.returnHome;
			}
		}

		public void SetActive(bool value)
		{
			this.root.SetActive(value);

			if (!value)
			{
				this.StartMission.SetActive(value);
				this.ReturnHome.SetActive(value);
			}
		}
	}
}
