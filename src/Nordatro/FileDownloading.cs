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

    /// <summary>
    /// The bundle that BundleLoader is fetching, shown while AssetManager has no download of its
    /// own; null when none.
    /// </summary>
    public string FileName { get; private set; }

    private float rate;

    public FileDownloading() {}

    public void SetActive(bool value) {
      gameObject.SetActive(value);
    }

    /// <summary>
    /// Starts showing the given bundle's download at 0.
    /// </summary>
    public void SetBundle(string fileName) {
      FileName = fileName;
      rate = 0f;
    }

    /// <summary>
    /// The bundle's progress from 0 to 1; at 1 the bundle is done and the next one can be shown.
    /// </summary>
    public void SetRate(float value) {
      rate = value;
      if (1f <= value)
        FileName = null;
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
      } else if (!Lock && FileName != null) {
        animator.SetBool("IsShow", true);
        progress.fillAmount = rate;
      } else {
        animator.SetBool("IsShow", false);
      }
    }
  }
}
