/*
 * Fills one friend's entry on the bonus screen with a colored title and name line, karma, the main
 * partner's circle image and weapon, a retreat marker, and any drop the friend brought. Setup
 * hides every optional element first. It then turns each one on only when the friend's drop data
 * calls for it, so nothing from earlier data or the scene's default state stays visible. The item
 * and weapon branches write the same count label.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
  public class BonusParts : MonoBehaviour
  {
    /// <summary>
    /// {0} is the title, shown in brackets in one color, and {1} is the player name in a second
    /// color.
    /// </summary>
    const string TitleFormat = "<color=#dd4647>[{0}]</color><color=#623838>{1}</color>";

    [SerializeField]
    RawImage partner;
    [SerializeField]
    RawImage weapon;
    [SerializeField]
    Text titleName;
    [SerializeField]
    Text karma;
    [SerializeField]
    Text count;
    [SerializeField]
    Image itemIcon;
    [SerializeField]
    Image getawaeIcon;
    [SerializeField]
    Image ribbonIcon;
    [SerializeField]
    RawImage jobIcon;
    [SerializeField]
    RawImage weaponIcon;
    [SerializeField]
    Sprite[] ribbonSprites;

    public void Setup(FriendPlayer friend)
    {
      titleName.text = string.Format(TitleFormat, friend.Data.TitleName, friend.Data.PlayerName);
      karma.text = friend.Data.Karma.ToString();

      // These start hidden so that a friend with no drop, or a drop missing some part, shows none
      // of them.
      count.gameObject.SetActive(false);
      itemIcon.gameObject.SetActive(false);
      jobIcon.gameObject.SetActive(false);
      weaponIcon.gameObject.SetActive(false);
      ribbonIcon.gameObject.SetActive(false);

      partner.enabled = true;
      partner.texture = BattleManager.Asset.PartnerCircle(friend.Data.MainPartner.JobId);
      partner.SetNativeSize();

      weapon.enabled = true;
      weapon.texture = BattleManager.Asset.WeaponStandM(friend.Data.MainPartner.WeaponId);
      weapon.SetNativeSize();

      getawaeIcon.gameObject.SetActive(friend.Data.IsRetreat);

      if (friend.Drop == null)
      {
        return;
      }

      if (friend.Drop.Item != null)
      {
        if(0 < friend.Drop.Item.ItemId)
        {
          itemIcon.gameObject.SetActive(true);
          itemIcon.sprite = AssetLoad.ItemIcon.GetIcon(friend.Drop.Item.ItemId);
          itemIcon.SetNativeSize();
        }

        if(0 < friend.Drop.Item.JobId)
        {
          jobIcon.gameObject.SetActive(true);
          jobIcon.texture = BattleManager.Asset.PartnerCircle(friend.Drop.Item.JobId);
          jobIcon.SetNativeSize();
        }

        // The label appears only for counts of 2 or more, so a single item shows no number.
        if (1 < friend.Drop.Item.Count)
        {
          count.gameObject.SetActive(true);
          count.text = friend.Drop.Item.Count.ToString();
        }
      }

      if (friend.Drop.Weapon != null)
      {
        if (0 < friend.Drop.Weapon.WeaponId)
        {
          weaponIcon.gameObject.SetActive(true);
          weaponIcon.texture = BattleManager.Asset.WeaponStandS(friend.Drop.Weapon.WeaponId);
          weaponIcon.SetNativeSize();

          // The ribbon sprite depends on status: New uses slot 0, Reinforce slot 1 and Maximum
          // slot 3. Any other status keeps whatever sprite the ribbon already had, and the ribbon
          // is still shown.
          if(friend.Drop.Weapon.Status == DropStatus.New)
          {
            ribbonIcon.sprite = ribbonSprites[0];
          }
          else if (friend.Drop.Weapon.Status == DropStatus.Reinforce)
          {
            ribbonIcon.sprite = ribbonSprites[1];
          }
          else if (friend.Drop.Weapon.Status == DropStatus.Maximum)
          {
            ribbonIcon.sprite = ribbonSprites[3];
          }

          ribbonIcon.gameObject.SetActive(true);
          ribbonIcon.SetNativeSize();
        }

        // This writes the same count label as the item branch, so when both counts exceed 1 the
        // weapon count is the one that remains.
        if (1 < friend.Drop.Weapon.Count)
        {
          count.gameObject.SetActive(true);
          count.text = friend.Drop.Weapon.Count.ToString();
        }
      }
    }
  }
}
