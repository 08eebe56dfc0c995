/*
 * Slides the weapon sort panel along local X between the serialized moveFrom and moveTo positions
 * over 0.2 seconds. TweenOn turns on the sort camera and receiver before sliding in. TweenOff
 * slides out and switches them off only when the tween completes, so they stay visible during the
 * slide. The close button sends WeaponList to GuildSceneManager instead of tweening directly.
 */
using Nordatro;
using UnityEngine;

namespace GuildEngine
{
    public class GuildWeaponSortUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject rootObject;

        // ソート用のカメラ
        [SerializeField]
        private Camera sortCamera;

        // ソート用UIのレシーバー本体
        [SerializeField]
        private GameObject sortReceiver;

        [SerializeField]
        private float moveTo;

        [SerializeField]
        private float moveFrom;

        private float time = 0.2f;

        public void RootActive(bool value)
        {
            rootObject.SetActive(value);
        }

        public void TweenOn()
        {
            sortCamera.gameObject.SetActive(true);
            sortReceiver.SetActive(true);
            LeanTween.moveLocalX(rootObject, moveTo, time);
        }

        public void TweenOff()
        {
            var tween = LeanTween.moveLocalX(rootObject, moveFrom, time);
            tween.onComplete = () =>
            {
                sortCamera.gameObject.SetActive(false);
                sortReceiver.SetActive(false);
            };
        }

        public void OnSortCloseButton()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.WeaponList);
        }
    }
}
