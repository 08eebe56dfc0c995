/*
 * Vote popup where the player picks how many of two ticket items to spend on a weapon. Show fills
 * the texts from the voting data and that weapon. Every button changes a count and calls Refresh,
 * which clamps the counts, recomputes the vote total and grays out buttons that can't act. Submit
 * or cancel starts the close animation, and Update deactivates the popup when the Hide state
 * finishes.
 */
using Global.UI;

using UnityEngine;
using UnityEngine.UI;

namespace Poll.UI
{
  using Model;

  public class VoteConfirm : MonoBehaviour
  {
    #region フィールド

    // アニメーター
    [SerializeField] private Animator animator;

    // ウインドウ
    [SerializeField] private Text titleText;
    [SerializeField] private Text headerMessage;
    [SerializeField] private Text nameTicket1;
    [SerializeField] private Text nameTicket2;
    [SerializeField] private Text descriptionTicket1;
    [SerializeField] private Text descriptionTicket2;
    [SerializeField] private Text quantityTicket1;
    [SerializeField] private Text quantityTicket2;
    [SerializeField] private Text countTicket1;
    [SerializeField] private Text countTicket2;
    [SerializeField] private Image iconTicket1;
    [SerializeField] private Image iconTicket2;
    [SerializeField] private Image countLabel;
    [SerializeField] private Text amount;
    [SerializeField] private Text totalMessage;
    [SerializeField] private ButtonEvent incTicket1;
    [SerializeField] private ButtonEvent decTicket1;
    [SerializeField] private ButtonEvent resetTicket1;
    [SerializeField] private ButtonEvent maxTicket1;
    [SerializeField] private ButtonEvent incTicket2;
    [SerializeField] private ButtonEvent decTicket2;
    [SerializeField] private ButtonEvent resetTicket2;
    [SerializeField] private ButtonEvent maxTicket2;
    [SerializeField] private ButtonEvent submitButton;
    [SerializeField] private UnityEngine.Material grayscale;


    private AnimatorStateInfo info;
    private int amountTicket1;
    private int amountTicket2;

    #endregion

    private void Update()
    {
      // normalizedTime of 1 or more in Hide means the close animation has played to its end.
      info = animator.GetCurrentAnimatorStateInfo(0);
      if (info.IsName("Hide") && 1f <= info.normalizedTime)
        SetActive(false);
    }

    public void SetActive(bool value) => gameObject.SetActive(value);

    public void Show(int weaponId)
    {
      SetActive(true);
      Voting v = PollManager.Data.Voting;
      // The weapon must exist, because its name is formatted into the header.
      Weapon w = PollManager.Data.GetWeapon(weaponId);
      // Counts restart at zero on every open.
      amountTicket1 = 0;
      amountTicket2 = 0;
      titleText.text = v.popup_title;
      string messageFormat = v.confirm_message;
      // An empty server text falls back to a built-in format whose {0} takes the weapon name.
      if (string.IsNullOrEmpty(messageFormat))
        messageFormat = "「{0}」に\n投票しますか？";
      headerMessage.text = string.Format(messageFormat, w.name);
      string totalVote = v.vote_count_message;
      // The same fallback applies to the running-total message, whose {0} takes the votes already
      // cast for this weapon.
      if (string.IsNullOrEmpty(totalVote))
        totalVote = "この魔剣に今まで投票した票数：{0}";
      int voted = PollManager.Data.GetVoteCount(weaponId);
      totalMessage.text = string.Format(totalVote, voted);
      Item item1 = Nordatro.MasterData.GetItem(v.ticket1_quantity.item_id);
      nameTicket1.text = v.ticket1_quantity.item_name;
      // A missing item record shows an empty description.
      descriptionTicket1.text = item1 == null ? string.Empty : item1.description;
      Item item2 = Nordatro.MasterData.GetItem(v.ticket2_quantity.item_id);
      nameTicket2.text = v.ticket2_quantity.item_name;
      descriptionTicket2.text = item2 == null ? string.Empty : item2.description;
      quantityTicket1.text = v.ticket1_quantity.quantity + "";
      quantityTicket2.text = v.ticket2_quantity.quantity + "";
      iconTicket1.sprite = AssetLoad.ItemIcon.GetIcon(v.ticket1_quantity.item_id);
      iconTicket2.sprite = AssetLoad.ItemIcon.GetIcon(v.ticket2_quantity.item_id);
      countLabel.sprite = PollManager.Asset.GetPollParts("label_vote_sum");
      countLabel.SetNativeSize();
      submitButton.SetImage(PollManager.Asset.GetPollParts("btn_vote"), true);
      Refresh();
    }

    /// <summary>
    /// Clamping comes first so every button handler can push a count out of range. A decrement from
    /// 0 returns to 0, and int.MaxValue becomes the owned quantity. Example: owning 5 of ticket 1
    /// at rate 10 and 2 of ticket 2 at rate 1, with counts 3 and 2, gives a total of 32. Ticket 2's
    /// increment and max buttons are grayed, and submit is enabled.
    /// </summary>
    private void Refresh()
    {
      var v = PollManager.Data.Voting;
      amountTicket1 = Mathf.Clamp(amountTicket1, 0, v.ticket1_quantity.quantity);
      amountTicket2 = Mathf.Clamp(amountTicket2, 0, v.ticket2_quantity.quantity);
      countTicket1.text = amountTicket1 + "";
      countTicket2.text = amountTicket2 + "";
      int total = 0;
      total += amountTicket1 * v.ticket1_rate;
      total += amountTicket2 * v.ticket2_rate;
      amount.text = total + "";
      // At zero, decrement and reset can't act, so both are marked taboo and drawn with the
      // grayscale material. With a quantity of 0, all four buttons for that ticket are grayed.
      bool taboo = amountTicket1 == 0;
      decTicket1.SetTaboo(taboo);
      decTicket1.SetMaterial(taboo ? grayscale : null);
      resetTicket1.SetTaboo(taboo);
      resetTicket1.SetMaterial(taboo ? grayscale : null);

      taboo = amountTicket1 == v.ticket1_quantity.quantity;
      incTicket1.SetTaboo(taboo);
      incTicket1.SetMaterial(taboo ? grayscale : null);
      maxTicket1.SetTaboo(taboo);
      maxTicket1.SetMaterial(taboo ? grayscale : null);

      taboo = amountTicket2 == 0;
      decTicket2.SetTaboo(taboo);
      decTicket2.SetMaterial(taboo ? grayscale : null);
      resetTicket2.SetTaboo(taboo);
      resetTicket2.SetMaterial(taboo ? grayscale : null);

      taboo = amountTicket2 == v.ticket2_quantity.quantity;
      incTicket2.SetTaboo(taboo);
      incTicket2.SetMaterial(taboo ? grayscale : null);
      maxTicket2.SetTaboo(taboo);
      maxTicket2.SetMaterial(taboo ? grayscale : null);

      // Submit is grayed until at least one ticket is chosen.
      taboo = amountTicket1 + amountTicket2 == 0;
      submitButton.SetTaboo(taboo);
      submitButton.SetMaterial(taboo ? grayscale : null);
    }

    #region UI Action

    public void IncrementTicket1()
    {
      amountTicket1++;
      Refresh();
    }
    public void DecrementTicket1()
    {
      amountTicket1--;
      Refresh();
    }
    public void ResetTicket1()
    {
      amountTicket1 = 0;
      Refresh();
    }
    public void MaximumTicket1()
    {
      // Refresh clamps this down to the owned quantity.
      amountTicket1 = int.MaxValue;
      Refresh();
    }
    public void IncrementTicket2()
    {
      amountTicket2++;
      Refresh();
    }
    public void DecrementTicket2()
    {
      amountTicket2--;
      Refresh();
    }
    public void ResetTicket2()
    {
      amountTicket2 = 0;
      Refresh();
    }
    public void MaximumTicket2()
    {
      amountTicket2 = int.MaxValue;
      Refresh();
    }
    public void OnSubmit()
    {
      // Counts are stored only if no earlier selection is pending in the state. The popup closes
      // either way.
      if (PollManager.State.Ticket1 == 0 && PollManager.State.Ticket2 == 0) {
        PollManager.State.Ticket1 = amountTicket1;
        PollManager.State.Ticket2 = amountTicket2;
      }
      Close();
    }
    public void OnCancel()
    {
      Close();
    }
    #endregion

    public void Close() => animator.SetBool("IsClose", true);
  }
}
