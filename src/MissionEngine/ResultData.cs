/*
 * Plain data for a finished mission's result screen: the name, the result string, rank and ruby
 * starting values with their gains, per-partner job progress and reward items. ResultMission is
 * fixed once constructed, while the helper classes are settable bags filled field by field.
 */
using System.Collections.Generic;

namespace MissionEngine
{
  public class ResultItem
  {
    public int ItemId { get; set; }
    public int Count { get; set; }
  }

  public class ResultMission
  {
    /// <summary>
    /// Result strings compared against Result, which ActionApi copies unchanged from the server
    /// reply.
    /// </summary>
    public const string ResultSuccess = "success";

    public const string ResultBigSuccess = "big_success";

    public const string ResultFailure = "failure";

    public const string ResultCancel = "cancel";

    public ResultMission(string name, string result, ResultRank rank, ResultRuby ruby, List<ResultPlayer> jobs, List<ResultItem> items)
    {
      Name = name;
      Result = result;
      Rank = rank;
      Ruby = ruby;
      Jobs = jobs;
      Items = items;
    }

    public string Name { get; private set; }

    public string Result { get; private set; }

    public ResultRank Rank { get; private set; }

    public ResultRuby Ruby { get; private set; }

    public List<ResultPlayer> Jobs { get; private set; }

    public List<ResultItem> Items { get; private set; }

    /// <summary>
    /// Both success strings count as success; failure, cancel or any other string does not.
    /// </summary>
    public bool IsSuccess { get { return Result == ResultSuccess || Result == ResultBigSuccess; } }
  }

  public class ResultPlayer
  {
    public int JobImageId { get; set; }

    public int JobLevel { get; set; }

    public int JobMaxLevel { get; set; }

    public int JobExpCurrent { get; set; }

    public int JobExpAddition { get; set; }

    /// <summary>
    /// Level-up experience thresholds copied from the partner growth in the server reply.
    /// </summary>
    public int[] NextExp { get; set; }
  }

  public class ResultRank
  {
    public int Level { get; set; }

    public int Current { get; set; }

    public int Addition { get; set; }

    /// <summary>
    /// Level-up experience thresholds copied from the user growth in the server reply.
    /// </summary>
    public int[] NextExp { get; set; }
  }

  public class ResultRuby
  {
    public int Current { get; set; }

    public int Addition { get; set; }
  }
}
