/*
 * A scene action task that starts the serialized BGM and ends itself right away, without waiting
 * on playback.
 */
using UnityEngine;
using Nordatro;
using Nordatro.Sound;

namespace Nordatro.NC
{
	public class SceneAudioAction : SceneActionTask
	{
        [SerializeField]
        public BGM bgm;

        protected override string info
        {
            get{ return "Sound BGM [" + bgm.ToString() + "]"; }
        }

        protected override void OnExecute()
		{
            SoundController.PlayBGM(bgm);
            EndAction();
		}
	}
}
