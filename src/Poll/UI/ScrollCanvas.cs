/*
 * Scroll area holding the girl and popularity layouts. Scrolling moves the camera, and every frame
 * the camera's world-space viewport corners are passed to the popularity layout for its visibility
 * checks.
 */
using UnityEngine;

namespace Poll.UI
{
  public class ScrollCanvas : MonoBehaviour
  {
    [SerializeField] private GirlLayout girlLayout;
    [SerializeField] private PopularLayout popularLayout;
    [SerializeField] private Transform uiCamera;
    private Camera scrollCamera;

    public GirlLayout Girl => girlLayout;
    public PopularLayout Popular => popularLayout;

    public void SetActive(bool value) => gameObject.SetActive(value);

    /// <summary>
    /// Moving the camera back to its local origin returns the view to the top.
    /// </summary>
    public void ResetScrollPosition() => uiCamera.localPosition = Vector3.zero;

    private void Update()
    {
      // The Camera component is found once, on the first Update, and then cached.
      if (scrollCamera == null)
        scrollCamera = uiCamera.GetComponent<Camera>();
      if (scrollCamera.isActiveAndEnabled) {
        // A camera with zero viewport width or height shows nothing, so no bounds are sent.
        if (0f < scrollCamera.rect.width && 0f < scrollCamera.rect.height) {
          // Viewport (0,0) and (1,1) give the bottom-left and top-right world corners.
          Vector3 cameraMin = scrollCamera.ViewportToWorldPoint(Vector2.zero);
          Vector3 cameraMax = scrollCamera.ViewportToWorldPoint(Vector2.one);
          popularLayout.UpdateLayout(cameraMin, cameraMax);
        }
      }

    }
  }
}
