using UnityEngine;
using UnityEngine.UI;

namespace Nordatro {
  public class FileDownloading : MonoBehaviour {
    [SerializeField]
    private Animator animator;

    [SerializeField]
    private Image progress;

    private ILoadData loadData;

    public bool Lock { get; set; }

    public FileDownloading() {}

    public void SetActive(bool value) {
      gameObject.SetActive(value);
    }

    private void Update() {
      loadData = AssetManager.Instance.DownloadData;
      // Lock hides the bar even while a download is running.
      if (Lock)
        loadData = null;
      if (loadData != null) {
        animator.SetBool("IsShow", true);
        // The Image is expected to be a filled type. The progress value maps directly to its fill
        // from 0 to 1.
        progress.fillAmount = loadData.progress;
      } else {
        animator.SetBool("IsShow", false);
      }
    }
  }
}
