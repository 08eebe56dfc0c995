/*
 * Header for the weapon list: it shows the vote title and the icons and owned quantities of both
 * ticket items from the current voting data, and its button opens the sort panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Poll.UI
{
  public class GirlList : MonoBehaviour
  {
    [SerializeField] private Text pathName;
    [SerializeField] private Image iconItem1;
    [SerializeField] private Image iconItem2;
    [SerializeField] private Text quantityItem1;
    [SerializeField] private Text quantityItem2;

    public void SetActive(bool value) => gameObject.SetActive(value);

    public void Setup()
    {
      var v = Poll.PollManager.Data.Voting;
      pathName.text = v.weapon_list_title;
      iconItem1.sprite = AssetLoad.ItemIcon.GetIcon(v.ticket1_quantity.item_id);
      iconItem1.SetNativeSize();
      iconItem2.sprite = AssetLoad.ItemIcon.GetIcon(v.ticket2_quantity.item_id);
      iconItem2.SetNativeSize();
      // Quantities are shown after a colon, for example ":12".
      quantityItem1.text = ":" + v.ticket1_quantity.quantity;
      quantityItem2.text = ":" + v.ticket2_quantity.quantity;
    }

    public void OpenSort() => Poll.PollManager.Front.Sort.SetActive(true);
  }
}
