/*
 * Handles the member-search filter panel: each filter button passes a fixed index, 0 for no choice
 * up to 4, to MemberSearchUI.Filter, and every button then closes the panel through the inherited
 * TweenOff.
 */
using UnityEngine;

namespace GuildEngine
{
	public class GuildFilterUI : Menu.FilterUI 
	{
		public void OnSortCloseButton()
		{
			TweenOff();
		}

		public void OnNochoiseButton()
		{
			GuildSceneManager.Instance.MemberSearchUI.Filter(0);
			TweenOff();
		}

		public void OnLooseButton()
		{
			GuildSceneManager.Instance.MemberSearchUI.Filter(1);
			TweenOff();
		}

		public void OnNormalButton()
		{
			GuildSceneManager.Instance.MemberSearchUI.Filter(2);
			TweenOff();
		}


		public void OnHardButton()
		{
			GuildSceneManager.Instance.MemberSearchUI.Filter(3);
			TweenOff();
		}


		public void OnLunaticButton()
		{
			GuildSceneManager.Instance.MemberSearchUI.Filter(4);
			TweenOff();
		}
	}
}
