/*
 * Panel shown after an account change. It displays the ID and offers either a restart from the
 * Title scene or a help page.
 */
using System.Linq;
using Nordatro;
using UnityEngine;
using UnityEngine.SceneManagement;
using SceneManager = UnityEngine.SceneManagement.SceneManager;
using UnityEngine.UI;

namespace TitleEngine.UI
{
    public class Changed : MonoBehaviour
    {
        [SerializeField]
        Animator animator;

        [SerializeField]
        Text userId;

        AnimatorStateInfo info;

        bool submit;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(string id)
        {
            // Adds the "ID:" prefix and joins the pieces from SubstringAtCount(3) with commas.
            userId.text = "ID:" + string.Join(",", id.SubstringAtCount(3).ToArray());
        }

        public void OnStart()
        {
            // Nothing happens when the UUID is empty; otherwise the UUID is cleared before Title
            // reloads.
            if (!string.IsNullOrEmpty(PersonalData.UUID))
            {
                PersonalData.UUID = string.Empty;
                SceneManager.LoadScene("Title");
            }
        }

        public void OnSupport()
        {
            Application.OpenURL(MakenConfig.WebView.Help + "#help702");
        }
    }
}
