/*
 * Controls the shop's drag area and background. EnableDrag toggles the collider that receives
 * drags, and the background image is shown, swapped and sized separately.
 */
using UnityEngine;

namespace ShopEngine.UI
{
    public class DragCanvas : MonoBehaviour
    {
        [SerializeField] private BoxCollider boxCollider;
        [SerializeField] private UnityEngine.UI.RawImage background;

        public void EnableDrag(bool value)
        {
            boxCollider.enabled = value;
        }

        public void EnableBG(bool value)
        {
            background.gameObject.SetActive(value);
        }

        /// <summary>
        /// Shows a Y-CgACo background material; its luminance texture gives the size.
        /// </summary>
        public void SetBG(Material material)
        {
            background.material = material;
            // A null material clears the texture. The image is resized only when a texture is
            // found; otherwise it keeps its previous size.
            background.texture = material != null ? material.GetLuminanceTex() : null;
            if (background.texture != null)
            {
                background.SetNativeSize();
            }
        }
    }
}
