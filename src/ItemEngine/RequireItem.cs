/*
 * One material row in the generate dialog. It shows the material icon at half its native size next
 * to the owned count. The row is white when the owned count meets the requirement and gray
 * otherwise; owning 2 of 3 required grays it.
 */
using AssetLoad;
using UnityEngine;
using UnityEngine.UI;

namespace ItemEngine
{
    public class RequireItem : MonoBehaviour
    {
        [SerializeField] private Image itemIcon;
        [SerializeField] private Text itemCount;
        [SerializeField] private Image separator;

        public void Setup(int itemId, int quantity, int require)
        {
            itemIcon.sprite = ItemIcon.GetIcon(itemId);
            itemIcon.SetNativeSize();
            itemIcon.transform.localScale = Vector3.one / 2f;
            itemCount.text = quantity.ToString();

            if (quantity >= require)
            {
                itemIcon.color = Color.white;
                itemCount.color = Color.white;
                separator.color = Color.white;
                return;
            }
            itemIcon.color = Color.gray;
            itemCount.color = Color.gray;
            separator.color = Color.gray;
        }
    }
}
