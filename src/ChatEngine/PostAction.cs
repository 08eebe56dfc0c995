/*
 * On click, invokes the serialized popup's OnRequest callback and then plays the tap-next sound.
 */
using UnityEngine;
using Model;
using Nordatro;
using Sound = Nordatro.Sound;

namespace ChatEngine
{
    public class PostAction : MonoBehaviour
    {
        [SerializeField]
        Popup popup;

        public void OnClick()
        {
            popup.OnRequest.Invoke();
            AudioManager.PlaySE(Sound.SE.TapNext);
        }
    }
}
