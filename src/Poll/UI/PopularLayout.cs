/*
 * Pooled list of ranking banners: one entry per ranked weapon, extra entries cloned from the
 * first, unused ones hidden. It forwards the camera's world bounds to every entry so each can load
 * or release its banner.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Poll.UI
{
  using Model;

  public class PopularLayout : MonoBehaviour
  {
    [SerializeField] private List<PopularGirl> girls;

    public void SetActive(bool value) => gameObject.SetActive(value);

    public void Setup(VoteRanking ranking)
    {
      PopularGirl girl;
      int i = 0;
      for (; i < ranking.vote_ranking_weapons.Length; ++i) {
        if (i < girls.Count) {
          girl = girls[i];
        } else {
          // The clone is reparented under this layout and its local transform is reset, which
          // requires at least one entry in the list.
          girl = Object.Instantiate(girls[0]);
          girls.Add(girl);
          Transform t = girl.transform;
          t.SetParent(transform);
          t.localScale = Vector3.one;
          t.localPosition = Vector3.zero;
        }
        girl.SetActive(true);
        girl.Setup(ranking.vote_ranking_weapons[i]);
      }
      for (; i < girls.Count; ++i)
        girls[i].SetActive(false);
    }

    public void UpdateLayout(Vector2 cameraMin, Vector2 cameraMax)
    {
      if (!isActiveAndEnabled)
        return;
      for (int i = 0; i < girls.Count; ++i)
        girls[i].UpdateItem(cameraMin, cameraMax);
    }
  }
}
