/*
 * Exposes the result screen's weapon list to other code and lets callers show or hide the whole
 * result panel.
 */
using UnityEngine;

namespace BattleEngine.UI
{
  public class ControlResult : MonoBehaviour
  {
    [SerializeField]
    WeaponList weaponList;

    public WeaponList Weapons { get { return weaponList; } }

    public void SetActive(bool value)
    {
      gameObject.SetActive(value);
    }
  }
}
