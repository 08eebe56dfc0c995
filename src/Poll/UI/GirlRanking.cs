/*
 * Ranking header: it shows a ranking's name and the two ticket items' icons and quantities taken
 * from the current voting data.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Poll.UI
{
  public class GirlRanking : MonoBehaviour
  {
    [SerializeField] private Text pathName;
    [SerializeField] private Image iconItem1;
    [SerializeField] private Image iconItem2;
    [SerializeField] private Text quantityItem1;
    [SerializeField] private Text quantityItem2;

    public void SetActive(bool value) => gameObject.SetActive(value);

    public void Setup(Model.VoteRanking ranking)
    {
      pathName.text = ranking.name;
      // Name first, then the ticket display shared with the parameterless overload.
      Setup();
    }
    public void Setup()
    {
      var v = PollManager.Data.Voting;
      iconItem1.sprite = AssetLoad.ItemIcon.GetIcon(v.ticket1_quantity.item_id);
      iconItem1.SetNativeSize();
      iconItem2.sprite = AssetLoad.ItemIcon.GetIcon(v.ticket2_quantity.item_id);
      iconItem2.SetNativeSize();
      quantityItem1.text = ":" + v.ticket1_quantity.quantity;
      quantityItem2.text = ":" + v.ticket2_quantity.quantity;
    }
  }
}
