/*
 * Drives the four rank grids, from highest to lowest. Setup asks the data for the sorted ids of
 * sort keys 4 to 1, hides a grid whose list is null or empty, and otherwise fills it with its own
 * header sprite. Update refreshes all four grids every frame.
 */
using UnityEngine;

namespace Poll.UI
{
  using Nordatro;

  public class GirlLayout : MonoBehaviour
  {
    [SerializeField] private GirlGrid uiRankSS;
    [SerializeField] private GirlGrid uiRankS;
    [SerializeField] private GirlGrid uiRankAA;
    [SerializeField] private GirlGrid uiRankA;

    public void SetActive(bool value) => gameObject.SetActive(value);

    private void Update()
    {
      // Each grid returns at once when it is inactive, so hidden ranks cost little here.
      uiRankSS.UpdateGrid();
      uiRankS.UpdateGrid();
      uiRankAA.UpdateGrid();
      uiRankA.UpdateGrid();
    }

    public void Setup()
    {
      // Key 4 feeds the SS grid, 3 the S grid, 2 the AA grid and 1 the A grid. Each grid also gets
      // its own header part.
      var ids = PollManager.Data.GetSortGirlIds(4);
      if (ids.IsNullOrEmpty()) {
        uiRankSS.SetActive(false);
      } else {
        uiRankSS.SetActive(true);
        uiRankSS.Setup(ids, PollManager.Asset.GetPollParts("rank_ss_line"));
      }
      ids = PollManager.Data.GetSortGirlIds(3);
      if (ids.IsNullOrEmpty()) {
        uiRankS.SetActive(false);
      } else {
        uiRankS.SetActive(true);
        uiRankS.Setup(ids, PollManager.Asset.GetPollParts("rank_s_line"));
      }
      ids = PollManager.Data.GetSortGirlIds(2);
      if (ids.IsNullOrEmpty()) {
        uiRankAA.SetActive(false);
      } else {
        uiRankAA.SetActive(true);
        uiRankAA.Setup(ids, PollManager.Asset.GetPollParts("rank_aa_line"));
      }
      ids = PollManager.Data.GetSortGirlIds(1);
      if (ids.IsNullOrEmpty()) {
        uiRankA.SetActive(false);
      } else {
        uiRankA.SetActive(true);
        uiRankA.Setup(ids, PollManager.Asset.GetPollParts("rank_a_line"));
      }
    }
  }
}
