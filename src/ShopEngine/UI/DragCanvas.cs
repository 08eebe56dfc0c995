using UnityEngine;

namespace ShopEngine.UI
{
    /// <summary>
    /// Toggles the collider that receives drag input for the scroll lists.
    /// </summary>
    public class DragCanvas : MonoBehaviour
    {
        [SerializeField] private BoxCollider boxCollider;

        public void EnableDrag(bool value)
        {
            boxCollider.enabled = value;
        }
    }
}
