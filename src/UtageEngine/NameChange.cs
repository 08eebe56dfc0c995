/*
 * Dispatches send-message commands from the scenario by name: opening the rename window, setting
 * both character alpha values, or toggling the skip button.
 */
using UnityEngine;

namespace UtageEngine
{
	public class NameChange : MonoBehaviour {

        public static float speakerColor = 1.0f;
        public static float otherColor = 0.8f;

        void OnDoCommand(Utage.AdvCommandSendMessage param)
		{
            // utageエディタで指定した引数は param 経由で取得可能です
			switch (param.Name)
			{
				// Unmatched command names do nothing, and the parse calls below throw on malformed
				// arguments.
				case "NameChange":
                    Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.NameChangeWindowEnable(true);
                    break;
				case "CharacterAlpha":
                    speakerColor = float.Parse(param.Arg2);
                    otherColor = float.Parse(param.Arg3);
                    break;
				case "SkipButton":
                    Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.SkipButtonActive(bool.Parse(param.Arg2));
                    break;
			}
		}
	}
}
