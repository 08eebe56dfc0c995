/*
 * One banner in the popularity ranking, loaded only while on screen. The canvas group's alpha
 * works as the visibility flag: 0 means off screen and released, 1 means requested. Until the
 * texture arrives the banner shows a loading object at a fixed size, then resizes to the texture
 * and fades in.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

namespace Poll.UI
{
  using Model;

  public class PopularGirl : MonoBehaviour
  {
    [SerializeField] private RectTransform uiRect;
    [SerializeField] private RawImage uiImage;
    [SerializeField] private LayoutElement uiLayout;
    [SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private GameObject loading;
    private Tweener tween;
    private string url;
    private int weaponId;

    public void SetActive(bool value) => gameObject.SetActive(value);

    public void Setup(VoteRankingWeapon weapon)
    {
      weaponId = weapon.weapon_id;
      // A nonzero alpha means the previous url was loaded through LoadBanner, so it is released
      // before the url is replaced.
      if (url != null && canvasGroup.alpha != 0f) {
        uiImage.texture = null;
        PollManager.Asset.ReleaseBanner(url);
      }
      url = weapon.image_path;
      // Resetting alpha to 0 makes the next UpdateItem treat the banner as newly visible and
      // request its load.
      canvasGroup.alpha = 0f;
      uiImage.texture = PollManager.Asset.GetBannerImage(url);
      if (uiImage.texture == null) {
        uiImage.enabled = false;
        // Placeholder size keeps the layout stable while no texture exists.
        uiLayout.preferredWidth = 606f;
        uiLayout.preferredHeight = 448f;
      } else {
        uiImage.enabled = true;
        uiLayout.preferredWidth = uiImage.texture.width;
        uiLayout.preferredHeight = uiImage.texture.height;
      }
      loading.SetActive(!uiImage.enabled);
    }

    public void UpdateItem(Vector2 cameraMin, Vector2 cameraMax)
    {
      if (!isActiveAndEnabled)
        return;
      // The rect's corners are taken to world space so they can be compared with the camera's
      // world bounds.
      Vector3 min = uiRect.TransformPoint(new Vector3(uiRect.rect.xMin, uiRect.rect.yMin, 0f));
      Vector3 max = uiRect.TransformPoint(new Vector3(uiRect.rect.xMax, uiRect.rect.yMax, 0f));

      // Axis-aligned overlap test. Example: camera (0,0)-(10,10) and rect (9,-5)-(12,1) overlap,
      // because 0<=12, 9<=10, 0<=1 and -5<=10.
      bool b = cameraMin.x <= max.x && min.x <= cameraMax.x
        && cameraMin.y <= max.y && min.y <= cameraMax.y;
      float a = b ? 1f : 0f;
      // Load and release run only on a visibility change, not every frame.
      if (canvasGroup.alpha != a) {
        canvasGroup.alpha = a;
        if (b)
          PollManager.Asset.LoadBanner(url);
        else {
          loading.SetActive(true);
          uiImage.enabled = false;
          uiImage.texture = null;
          PollManager.Asset.ReleaseBanner(url);
        }
      }
      // While visible and still without a texture, the cache is polled every frame until the
      // loaded banner appears.
      if (b && uiImage.texture == null) {
        uiImage.texture = PollManager.Asset.GetBannerImage(url);
        if (uiImage.texture != null) {
          loading.SetActive(false);
          uiImage.enabled = true;
          uiLayout.preferredWidth = uiImage.texture.width;
          uiLayout.preferredHeight = uiImage.texture.height;
          if (tween == null) {
            uiImage.color = new Color(1f, 1f, 1f, 0f);
            // The tween is kept alive so that later loads can replay the 0.2 s fade with Restart
            // instead of building a new tween.
            tween = uiImage.DOFade(1f, 0.2f).SetAutoKill(false);
          } else
            tween.Restart(true);
        }
      }
    }

    public void OpenCandidate() => PollManager.State.WeaponId = weaponId;
  }
}
