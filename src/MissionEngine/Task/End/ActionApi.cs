/*
 * Ends a mission by requesting the hunt result for the confirmed mission's session and storing it
 * on MissionScene.Data as a ResultMission. The task only finishes when the reply arrives. The
 * callback copies rank and ruby growth, pairs each partner growth by position with a deck partner,
 * and builds the item list.
 */
using System.Collections.Generic;
using Nordatro;
using Model;

namespace MissionEngine.Task.End
{
  public class ActionApi : EndActionTask
  {
    protected override void OnExecute()
    {
      Setting.SetFPS(30);
      int sessionId = MissionScene.Data.Confirm.SessionID;

      ApiCall.ConfirmHuntResult(sessionId, Callback);
    }
    /// <summary>
    /// EndAction is called here rather than in OnExecute, so the task stays running until the reply
    /// arrives.
    /// </summary>
    private void Callback(HuntHistory history)
    {
      Mission mission = MissionScene.Data.Confirm;
      MissionScene.Data.ResultMission = SetResultData(mission, history);
      EndAction();
    }

    private ResultMission SetResultData(Mission mission, HuntHistory history)
    {
      UserDeck userDeck = mission.UserDeck();

      // Rank
      ResultRank rank = new ResultRank();
      rank.Level = history.user_growth.before_level;
      rank.Addition = history.user_growth.exp_difference;
      rank.Current = history.user_growth.before_exp;
      rank.NextExp = history.user_growth.level_up_exps;

      // Ruby
      ResultRuby ruby = new ResultRuby();
      ruby.Addition = history.ruby;
      ruby.Current = history.before_ruby;

      // Jobs
      List<ResultPlayer> jobs = new List<ResultPlayer>();
      // Growths and deck partners are matched by index: partner_growths[i] describes
      // user_partners[i], so the deck needs at least as many partners as there are growths.
      for (int index = 0; index < history.partner_growths.Length; index++)
      {
        ExpGrowth growth = history.partner_growths[index];
        UserPartner userPartner = userDeck.user_partners[index];
        ResultPlayer job = new ResultPlayer();
        job.JobImageId = userPartner.partner.texture_id;
        job.JobLevel = growth.before_level;
        job.JobMaxLevel = userPartner.partner.job.max_level;
        job.JobExpAddition = growth.exp_difference;
        job.JobExpCurrent = growth.before_exp;
        job.NextExp = growth.level_up_exps;
        jobs.Add(job);
      }

      // Items
      List<ResultItem> items = new List<ResultItem>();
      // A positive emerald count becomes the first item, under id 2001. An emerald count of 30
      // plus two drops gives three items, with the emerald entry first.
      if (history.emerald > 0)
      {
        var item = new ResultItem();
        item.ItemId = 2001;
        item.Count = history.emerald;
        items.Add(item);
      }
      // Drops follow in reply order; repeated item ids stay as separate entries.
      foreach (var drop in history.drop_items)
      {
        var item = new ResultItem();
        item.ItemId = drop.item_id;
        item.Count = drop.quantity;
        items.Add(item);
      }

      return new ResultMission(mission.Name, history.result, rank, ruby, jobs, items);
    }
  }
}
