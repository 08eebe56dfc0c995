/*
 * Shows the maintenance message and lets the player retry. OnReload starts a status check that
 * Update steps once per frame. A status code of 200 loads the Title or Initialize scene; any other
 * code stores the returned maintenance message for display.
 */
namespace Maintenance {
  using System.Collections;
  using UnityEngine;
  using UnityEngine.UI;
  using UnityEngine.SceneManagement;

  public class Controller : MonoBehaviour {
    /// <summary>
    /// Static, so it can be set before this scene loads and keeps its value across scene changes;
    /// UpdateMessage leaves the label's current text when this is null or empty.
    /// </summary>
    public static string ErrorMessage;

    [SerializeField]
    private Text message;

    private IEnumerator reload;

    private void Start() {
      this.UpdateMessage();
    }

    private void Update() {
      // The check is stepped by hand rather than with StartCoroutine; once it finishes, the
      // message refreshes to pick up any ErrorMessage that StatusCheck set.
      if (this.reload != null && this.reload.MoveNext() == false) {
        this.UpdateMessage();
        this.reload = null;
      }
    }

    private void OnDestroy() {
      this.reload = null;
    }

    public void OnTwitter() {
      Application.OpenURL("https://twitter.com/example_account");
    }

    public void OnOfficial() {
      Application.OpenURL("http://official.example/game/");
    }

    public void OnReload() {
      // Presses are ignored while a check is still running.
      if (this.reload == null) {
        this.reload = this.StatusCheck();
      }
    }

    private void UpdateMessage() {
      if (!string.IsNullOrEmpty(ErrorMessage)) {
        this.message.text = ErrorMessage;
      }
    }

    private IEnumerator StatusCheck() {
      Model.ServiceStatus status = null;
      var uuid = Nordatro.PersonalData.UUID;
      ApiCall.CheckServiceStatus(uuid, res => status = res);

      // The limit is 6 seconds of real time, unaffected by time scale; on timeout the check ends
      // and ErrorMessage is left unchanged.
      var timeout = 6f;
      timeout += Time.realtimeSinceStartup;

      while (status == null) {
        if (timeout < Time.realtimeSinceStartup) {
          yield break;
        }
        yield return null;
      }

      if (status.status_code == 200) {
        this.Finish();
      } else {
        ErrorMessage = status.maintenance_message;
      }
    }

    private void Finish() {
      if (Initialize.completed == true) {
        SceneManager.LoadScene("Title");
      } else {
        SceneManager.LoadScene("Initialize");
      }
    }
  }
}
