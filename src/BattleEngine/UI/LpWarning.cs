using Nordatro;
using Sound = Nordatro.Sound;
using UnityEngine;

namespace BattleEngine.UI
{
	/// <summary>
	/// LP残り1の警告 (shown by Player.DownLP when a weapon is one LP from being lost; counts as an
	/// open menu in BattleMenu.IsActiveMenu until it is closed).
	/// </summary>
	public class LpWarning : MonoBehaviour
	{
		public bool IsActive { get { return gameObject.activeSelf; } }

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void OnClickClose()
		{
			SetActive(false);
			SoundController.PlaySE(Sound.SE.TapBack);
		}
	}
}
