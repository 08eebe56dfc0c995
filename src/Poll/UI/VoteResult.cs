/*
 * Success popup after a vote: it loads its header and flare sprites by part name, shows the voted
 * weapon's icon and the two result messages, and deactivates itself once the Hide animation state
 * has finished.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Poll.UI
{
  public class VoteResult : MonoBehaviour
  {
    [SerializeField] private Animator animator;
    [SerializeField] private Image header;
    [SerializeField] private Image effectL;
    [SerializeField] private Image effectR;
    [SerializeField] private RawImage girlIcon;
    [SerializeField] private Text message1;
    [SerializeField] private Text message2;

    private AnimatorStateInfo info;

    private void Update()
    {
      info = animator.GetCurrentAnimatorStateInfo(0);
      if (info.IsName("Hide") && 1f <= info.normalizedTime)
        SetActive(false);
    }

    public void SetActive(bool value) => gameObject.SetActive(value);

    public void Show(Model.VoteResult result)
    {
      SetActive(true);
      header.sprite = PollManager.Asset.GetPollParts("title_character_rank_vote_success");
      header.SetNativeSize();
      // One flare sprite is shared by the left and right effects.
      Sprite effect = PollManager.Asset.GetPollParts("effect_flare_half");
      effectL.sprite = effect;
      effectR.sprite = effect;
      effectL.SetNativeSize();
      effectR.SetNativeSize();

      girlIcon.texture = PollManager.Asset.GetGirlIcon(result.vote_count.weapon_id);
      girlIcon.SetNativeSize();
      message1.text = result.result_message1;
      message2.text = result.result_message2;
    }

    public void Close() => animator.SetBool("IsClose", true);
  }
}
