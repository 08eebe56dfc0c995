/*
 * Shows or hides the start button, and in OnClick leaves the title through TitleScene.GameStart.
 */
namespace TitleEngine.UI
{
    public class GameStart : UnityEngine.MonoBehaviour
    {
        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        private void OnClick()
        {
            TitleScene.GameStart();
        }
    }
}
