using UnityEngine;
using System;

namespace Nordatro
{
  /// <summary>
  /// GameData.TuteeStep holds the stage to run next. Step only advances it, and Start runs whatever
  /// stage it holds.
  /// </summary>
  public class TutorialManager : MonoBehaviour
  {
    // Use this for initialization
    public static void Init ()
    {
      // A saved DownloadSecond resumes at ScenarioSideB. Any other saved step restarts the
      // tutorial from DownloadFirst.
      if (GameData.TuteeStep == Tutee.DownloadSecond) 
      {
        GameData.IsTutee = true;
        Step (Tutee.DownloadSecond);
      } 
      else 
      {
        Step (Tutee.Start);
      }
    }
    
    /// <summary>
    /// Takes the stage just finished and stores the next one. Order: DownloadFirst, ScenarioSideA,
    /// DownloadSecond, ScenarioSideB, DownloadThird, QuestSelect, BattleSlide, BattleTutee,
    /// HomeSlide, DownloadLast.
    /// </summary>
    public static void Step(Tutee step)
    {
      switch (step)
      {
      case Tutee.Start:
        GameData.IsTutee = true;
        GameData.TuteeStep = Tutee.DownloadFirst;
        break;
      case Tutee.DownloadFirst:
        GameData.TuteeStep = Tutee.ScenarioSideA;
        break;
      case Tutee.DownloadSecond:
        GameData.TuteeStep = Tutee.ScenarioSideB;
        break;
      case Tutee.DownloadThird:
        GameData.TuteeStep = Tutee.QuestSelect;
        break;
      case Tutee.DownloadLast:
        // The final stage ends the tutorial but leaves TuteeStep at DownloadLast.
        GameData.IsTutee = false;
        break;
      case Tutee.ScenarioSideA:
        GameData.TuteeStep = Tutee.DownloadSecond;
        break;
      case Tutee.ScenarioSideB:
        GameData.TuteeStep = Tutee.DownloadThird;
        break;
      case Tutee.QuestSelect:
        GameData.TuteeStep = Tutee.BattleSlide;
        break;
      case Tutee.BattleTutee:
        GameData.TuteeStep = Tutee.HomeSlide;
        break;
      case Tutee.BattleSlide:
        GameData.TuteeStep = Tutee.BattleTutee;
        break;
      case Tutee.HomeSlide:
        GameData.TuteeStep = Tutee.DownloadLast;
        break;
      // Any other step leaves the state unchanged.
      default:
        break;
      }
      
    }

    /// <summary>
    /// The prologue and epilogue ids shared by BattleSlide, BattleTutee and HomeSlide.
    /// </summary>
    private void SetBattleScenario()
    {
      Menu.MenuManager.prologueId = "tutorial_002_nolog";
      Menu.MenuManager.epilogueId = "tutorial_003_nolog";
    }

    void Start ()
    {
      // Outside the tutorial this scene goes straight to Root.
      if(!GameData.IsTutee)
      {
        Application.LoadLevel("Root");
        return;
      }
      // The stage runs only after the user data arrives, so the scenes it loads see the player
      // name and quest 1.
      ApiCall.GetMyData(data =>
      {
        Menu.UserManager.SetMyData(data);
        Menu.UserManager.playerName = data.name;
        Menu.MenuManager.questId = 1;

        StepAction();
      });
    }
    
    private void StepAction()
    {
      Debug.Log("Tutorial Action " + GameData.TuteeStep);
      switch (GameData.TuteeStep)
      {
      case Tutee.DownloadFirst:
        DownloadFirst();
        break;
      case Tutee.DownloadSecond:
        DownloadSecond();
        break;
      case Tutee.DownloadThird:
        DownloadThird();
        break;
      case Tutee.DownloadLast:
        DownloadLast();
        break;
      case Tutee.ScenarioSideA:
        ScenarioSideA();
        break;
      case Tutee.ScenarioSideB:
        ScenarioSideB();
        break;
      case Tutee.QuestSelect:
        QuestSelect();
        break;
      case Tutee.BattleTutee:
        BattleTutee();
        break;
      case Tutee.BattleSlide:
        BattleSlide();
        break;
      case Tutee.HomeSlide:
        HomeSlide();
        break;
      // A step with no stage ends the tutorial and returns to Root.
      default:
        GameData.IsTutee = false;
        Application.LoadLevel("Root");
        break;
      }
    }
    
    private void DownloadFirst()
    {
      AdjustEvent.Send(Tutee.DownloadFirst.ToString());
      // The Downloader scene loads only after the list is set, in its callback.
      DownloaderEngine.FileManager.SetDownloadList("download_list_1", () =>
      {
        Application.LoadLevel("Downloader");
      });
    }
    
    private void DownloadSecond()
    {
      AdjustEvent.Send(Tutee.DownloadSecond.ToString());
      DownloaderEngine.FileManager.SetDownloadList("download_list_2", () =>
      {
        Application.LoadLevel("Downloader");
      });
    }
    
    private void DownloadThird()
    {
      AdjustEvent.Send(Tutee.DownloadThird.ToString());
      DownloaderEngine.FileManager.SetDownloadList("download_list_3", () =>
      {
        Application.LoadLevel("Downloader");
      });
    }
    
    private void DownloadLast()
    {
      AdjustEvent.Send(Tutee.DownloadLast.ToString());
      DownloaderEngine.FileManager.SetDownloadList("download_list_4", () =>
      {
        Application.LoadLevel("Downloader");
      });
    }
    
    private void ScenarioSideA()
    {
      AdjustEvent.Send(Tutee.ScenarioSideA.ToString());
      Menu.MenuManager.scenarioType = Menu.ScenarioType.Epilogue;
      Menu.MenuManager.epilogueId = "tutorial_001_a";
      Menu.MenuManager.questId = 1;
      SceneFront.TryShowLoading(true, true);
      Application.LoadLevel("Utage");
    }
    
    private void ScenarioSideB()
    {
      Menu.MenuManager.scenarioType = Menu.ScenarioType.Epilogue;
      Menu.MenuManager.epilogueId = "tutorial_001_b";
      Menu.MenuManager.questId = 1;
      SceneFront.TryShowLoading(true, true);
      AdjustEvent.Send(Tutee.ScenarioSideB.ToString());
      Application.LoadLevel("Utage");
    }
    
    private void QuestSelect()
    {
      AdjustEvent.Send(Tutee.QuestSelect.ToString());
      Application.LoadLevel("Root");
    }
    
    private void BattleTutee()
    {
      SetBattleScenario();
      Menu.MenuManager.questId = GameData.SelectQuest;
      AdjustEvent.Send(Tutee.BattleTutee.ToString());
      Application.LoadLevel("Battle");
    }
    
    private void BattleSlide()
    {
      SetBattleScenario();
      Menu.MenuManager.scenarioType = Menu.ScenarioType.Prologue;
      Menu.MenuManager.questId = GameData.SelectQuest;
      AdjustEvent.Send(Tutee.BattleSlide.ToString());
      Application.LoadLevel("Utage");          
    }
    
    private void HomeSlide()
    {
      SetBattleScenario();
      Menu.MenuManager.scenarioType = Menu.ScenarioType.Epilogue;
      Menu.MenuManager.questId = GameData.SelectQuest;
      SceneFront.TryShowLoading(true, true);
      AdjustEvent.Send(Tutee.HomeSlide.ToString());
      Application.LoadLevel("Utage");
    }
    
  }  
}
