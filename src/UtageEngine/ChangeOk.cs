/*
 * Sends the stored player name to the rename API. With an empty error reason it refreshes the
 * shown name and closes the rename window; otherwise it shows a confirm dialog.
 */
using UnityEngine;

namespace UtageEngine
{
	public class ChangeOk : MonoBehaviour {

        void OnClick()
		{
            ApiCall.Rename(Menu.UserManager.playerName, a => 
            {
                if (string.IsNullOrEmpty(a.error_reason))
                {
                    Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.SetName();
                    Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.NameChangeWindowEnable(false);
                }
                else
                {
                    Nordatro.SceneFront.TryShowConfirm("不適切と思われる内容を検知しました", () => { });
                }
            });
		}
    }
}
