/*
 * One weapon's icon in a row: it remembers the weapon id, shows that weapon's icon texture at
 * native size, and on click stores the id as the selected weapon in the shared poll state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Poll.UI
{
  using Model;

  public class GirlIcon : MonoBehaviour
  {
    [SerializeField] private RawImage image;
    private int weaponId;

    public void SetActive(bool value) => gameObject.SetActive(value);

    public void Setup(Weapon weapon)
    {
      weaponId = weapon.id;
      // The GameObject is renamed to the weapon id, so each icon is identifiable in the hierarchy.
      name = weaponId.ToString();
      image.texture = PollManager.Asset.GetGirlIcon(weaponId);
      image.SetNativeSize();
    }

    public void UpdateIcon()
    {
      if (!gameObject.activeInHierarchy)
        return;
    }

    public void OpenGirl() => PollManager.State.WeaponId = weaponId;
  }
}
