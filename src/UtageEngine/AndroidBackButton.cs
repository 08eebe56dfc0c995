/*
 * Opens the Utage engine's backlog when the Android back key, read as Escape, is pressed.
 */
using UnityEngine;
using Utage;

namespace UtageEngine
{
    public class AndroidBackButton : MonoBehaviour
    {
        [SerializeField]
        private AdvEngine engine;

        private void Update()
        {
            if(Application.platform == RuntimePlatform.Android 
                && Input.GetKey(KeyCode.Escape))
            {
                // GetKey stays true while the key is held, so a coroutine starts on each such
                // frame; each one sets Backlog only if it is not already shown.
                StartCoroutine(this.SendEvent());
            }
        }

        private System.Collections.IEnumerator SendEvent()
        {
            yield return new WaitForEndOfFrame();

            if (engine.UiManager.Status != AdvUiManager.UiStatus.Backlog)
            {
                engine.UiManager.Status = AdvUiManager.UiStatus.Backlog;
            }
        }
    }
}
