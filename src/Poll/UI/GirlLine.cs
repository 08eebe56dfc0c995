/*
 * A row of icon slots. Setup fills slots from the weapon list and hides the rest. UpdateLine shows
 * the inner layout only while either corner marker reports IsRender, then refreshes each icon.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Poll.UI
{
  using Model;

  public class GirlLine : MonoBehaviour
  {
    [SerializeField] private GameObject layout;
    [SerializeField] private LogChatEngine.UI.WillRender renderLT;
    [SerializeField] private LogChatEngine.UI.WillRender renderRB;
    [SerializeField] private GirlIcon[] icons;

    public bool IsRender => renderLT.IsRender || renderRB.IsRender;

    public int IconLength => icons.Length;

    public void SetActive(bool value) => gameObject.SetActive(value);

    public void Setup(IList<Weapon> weapons)
    {
      int i = 0;
      // Weapons beyond the slot count are ignored. For example, 5 weapons in 3 slots show the
      // first 3.
      for (; i < weapons.Count; ++i) {
        if (i < icons.Length) {
          icons[i].SetActive(true);
          icons[i].Setup(weapons[i]);
        }
      }
      for (; i < icons.Length; ++i)
        icons[i].SetActive(false);
    }

    public void UpdateLine()
    {
      if (!gameObject.activeInHierarchy)
        return;
      // SetActive is called only when the wanted state differs from the current one.
      if (layout.activeSelf != IsRender)
        layout.SetActive(IsRender);
      for (int i = 0; i < icons.Length; ++i)
        icons[i].UpdateIcon();
    }
  }
}
