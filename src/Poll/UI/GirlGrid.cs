/*
 * Fills one rank section: sets the header sprite, then splits the id list into consecutive rows
 * sized by each row's IconLength. Rows are reused from the pool, new ones are cloned from the
 * first row when the pool runs out, and leftover rows are hidden.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace Poll.UI
{
  using Model;

  public class GirlGrid : MonoBehaviour
  {
    [SerializeField] private Image header;
    [SerializeField] private List<GirlLine> lines;

    public void SetActive(bool value) => gameObject.SetActive(value);

    public void Setup(IList<int> ids, Sprite hedSprite)
    {
      int i = 0;
      int j = 0;
      List<Weapon> list = new List<Weapon>();
      header.sprite = hedSprite;
      while (i < ids.Count) {
        GirlLine line;
        if (j < lines.Count) {
          line = lines[j];
        } else {
          // A clone starts outside this grid, so it is reparented here and its local scale and
          // position are reset. This needs at least one row in the list.
          line = Object.Instantiate(lines[0]);
          lines.Add(line);
          Transform t = line.transform;
          t.SetParent(transform);
          t.localScale = Vector3.one;
          t.localPosition = Vector3.zero;
        }
        ++j;
        list.Clear();
        // Takes up to IconLength ids for this row. Ids with no weapon are dropped, so a row can
        // show fewer icons. Example: 7 ids with IconLength 3 give rows of 3, 3 and 1.
        for (int e = Mathf.Min(i + line.IconLength, ids.Count); i < e; ++i) {
          Weapon weapon = PollManager.Data.GetWeapon(ids[i]);
          if (weapon != null)
            list.Add(weapon);
        }
        line.SetActive(true);
        line.Setup(list);
      }
      for (; j < lines.Count; ++j)
        lines[j].SetActive(false);
    }

    public void UpdateGrid()
    {
      // Inactive grids skip the per-frame row refresh.
      if (!gameObject.activeInHierarchy)
        return;
      for (int i = 0; i < lines.Count; ++i)
        lines[i].UpdateLine();
    }
  }
}
