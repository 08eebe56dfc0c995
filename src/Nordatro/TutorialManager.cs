/*
 * Drives a linear tutorial as a state machine whose current step is stored in GameData.TuteeStep.
 * Step advances the stored step from the one just finished, and Init either resumes at the second
 * download or restarts from the beginning. When the tutorial scene starts, Start fetches the
 * player's data and then StepAction runs the handler for the stored step. Each handler sends an
 * AdjustEvent named after its step, sets Menu.MenuManager fields, and loads a scene. The full
 * order is DownloadFirst, ScenarioSideA, DownloadSecond, ScenarioSideB, DownloadThird,
 * QuestSelect, BattleSlide, BattleTutee, HomeSlide and DownloadLast.
 */
using UnityEngine;
using System;

namespace Nordatro
{
  public class TutorialManager : MonoBehaviour
  {
    // Use this for initialization
    public static void Init ()
    {
      // Resuming from DownloadSecond advances the stored step to ScenarioSideB. Any other stored
      // step, including a later one, restarts at DownloadFirst.
      if (GameData.TuteeStep == Tutorial.Tutee.DownloadSecond) 
      {
        GameData.IsTutee = true;
        Step (Tutorial.Tutee.DownloadSecond);
      } 
      else 
      {
        Step (Tutorial.Tutee.Start);
      }
    }
    
    /// <summary>
    /// Takes the step just completed and stores its successor.
    /// </summary>
    public static void Step(Tutorial.Tutee step)
    {
      switch (step)
      {
      case Tutorial.Tutee.Start:
        GameData.IsTutee = true;
        GameData.TuteeStep = Tutorial.Tutee.DownloadFirst;
        break;
      case Tutorial.Tutee.DownloadFirst:
        GameData.TuteeStep = Tutorial.Tutee.ScenarioSideA;
        break;
      case Tutorial.Tutee.DownloadSecond:
        GameData.TuteeStep = Tutorial.Tutee.ScenarioSideB;
        break;
      case Tutorial.Tutee.DownloadThird:
        GameData.TuteeStep = Tutorial.Tutee.QuestSelect;
        break;
      case Tutorial.Tutee.DownloadLast:
        // Ends the tutorial by clearing IsTutee and leaves TuteeStep unchanged.
        GameData.IsTutee = false;
        break;
      case Tutorial.Tutee.ScenarioSideA:
        GameData.TuteeStep = Tutorial.Tutee.DownloadSecond;
        break;
      case Tutorial.Tutee.ScenarioSideB:
        GameData.TuteeStep = Tutorial.Tutee.DownloadThird;
        break;
      case Tutorial.Tutee.QuestSelect:
        GameData.TuteeStep = Tutorial.Tutee.BattleSlide;
        break;
      case Tutorial.Tutee.BattleTutee:
        GameData.TuteeStep = Tutorial.Tutee.HomeSlide;
        break;
      case Tutorial.Tutee.BattleSlide:
        GameData.TuteeStep = Tutorial.Tutee.BattleTutee;
        break;
      case Tutorial.Tutee.HomeSlide:
        GameData.TuteeStep = Tutorial.Tutee.DownloadLast;
        break;
      default:
        break;
      }
      
    }

    /// <summary>
    /// Prologue and epilogue scenario ids for the tutorial battle, shared by the three
    /// battle-related steps.
    /// </summary>
    private void SetBattleScenario()
    {
      Menu.MenuManager.prologueId = "tutorial_002_nolog";
      Menu.MenuManager.epilogueId = "tutorial_003_nolog";
    }

    void Start ()
    {
      // Outside the tutorial, the player goes straight to the Root scene.
      if(!GameData.IsTutee)
      {
        Application.LoadLevel("Root");
        return;
      }
      // StepAction runs only inside the callback, so every step handler sees the loaded user data.
      ApiCall.GetMyData(data =>
      {
        Menu.UserManager.SetMyData(data);
        Menu.UserManager.playerName = data.name;
        // Default quest 1; the battle steps overwrite it with GameData.SelectQuest.
        Menu.MenuManager.questId = 1;

        StepAction();
      });
    }
    
    private void StepAction()
    {
      Debug.Log("Tutorial Action " + GameData.TuteeStep);
      switch (GameData.TuteeStep)
      {
      case Tutorial.Tutee.DownloadFirst:
        DownloadFirst();
        break;
      case Tutorial.Tutee.DownloadSecond:
        DownloadSecond();
        break;
      case Tutorial.Tutee.DownloadThird:
        DownloadThird();
        break;
      case Tutorial.Tutee.DownloadLast:
        DownloadLast();
        break;
      case Tutorial.Tutee.ScenarioSideA:
        ScenarioSideA();
        break;
      case Tutorial.Tutee.ScenarioSideB:
        ScenarioSideB();
        break;
      case Tutorial.Tutee.QuestSelect:
        QuestSelect();
        break;
      case Tutorial.Tutee.BattleTutee:
        BattleTutee();
        break;
      case Tutorial.Tutee.BattleSlide:
        BattleSlide();
        break;
      case Tutorial.Tutee.HomeSlide:
        HomeSlide();
        break;
      // An unknown step ends the tutorial and returns to Root.
      default:
        GameData.IsTutee = false;
        Application.LoadLevel("Root");
        break;
      }
    }
    
    private void DownloadFirst()
    {
      AdjustEvent.Send(Tutorial.Tutee.DownloadFirst.ToString());
      // The Downloader scene loads only after the download list has been set and its callback
      // fires.
      DownloaderEngine.FileManager.SetDownloadList("download_list_1", () =>
      {
        Application.LoadLevel("Downloader");
      });
    }
    
    private void DownloadSecond()
    {
      AdjustEvent.Send(Tutorial.Tutee.DownloadSecond.ToString());
      DownloaderEngine.FileManager.SetDownloadList("download_list_2", () =>
      {
        Application.LoadLevel("Downloader");
      });
    }
    
    private void DownloadThird()
    {
      AdjustEvent.Send(Tutorial.Tutee.DownloadThird.ToString());
      DownloaderEngine.FileManager.SetDownloadList("download_list_3", () =>
      {
        Application.LoadLevel("Downloader");
      });
    }
    
    private void DownloadLast()
    {
      AdjustEvent.Send(Tutorial.Tutee.DownloadLast.ToString());
      DownloaderEngine.FileManager.SetDownloadList("download_list_4", () =>
      {
        Application.LoadLevel("Downloader");
      });
    }
    
    private void ScenarioSideA()
    {
      AdjustEvent.Send(Tutorial.Tutee.ScenarioSideA.ToString());
      // Epilogue type makes the scenario scene play epilogueId.
      Menu.MenuManager.scenarioType = Menu.ScenarioType.Epilogue;
      Menu.MenuManager.epilogueId = "tutorial_001_a";
      Menu.MenuManager.questId = 1;
      SceneFront.TryShowLoading(true, true);
      Application.LoadLevel("Utage");
    }
    
    /// <summary>
    /// Same as ScenarioSideA with the b scenario, except the event is sent after the loading screen
    /// is shown.
    /// </summary>
    private void ScenarioSideB()
    {
      Menu.MenuManager.scenarioType = Menu.ScenarioType.Epilogue;
      Menu.MenuManager.epilogueId = "tutorial_001_b";
      Menu.MenuManager.questId = 1;
      SceneFront.TryShowLoading(true, true);
      AdjustEvent.Send(Tutorial.Tutee.ScenarioSideB.ToString());
      Application.LoadLevel("Utage");
    }
    
    /// <summary>
    /// Returns to Root, where the player picks the quest stored in GameData.SelectQuest.
    /// </summary>
    private void QuestSelect()
    {
      AdjustEvent.Send(Tutorial.Tutee.QuestSelect.ToString());
      Application.LoadLevel("Root");
    }
    
    private void BattleTutee()
    {
      SetBattleScenario();
      // Uses the quest the player selected rather than quest 1.
      Menu.MenuManager.questId = GameData.SelectQuest;
      AdjustEvent.Send(Tutorial.Tutee.BattleTutee.ToString());
      Application.LoadLevel("Battle");
    }
    
    private void BattleSlide()
    {
      SetBattleScenario();
      // Prologue type makes the scenario scene play the prologue id from SetBattleScenario before
      // the battle.
      Menu.MenuManager.scenarioType = Menu.ScenarioType.Prologue;
      Menu.MenuManager.questId = GameData.SelectQuest;
      AdjustEvent.Send(Tutorial.Tutee.BattleSlide.ToString());
      Application.LoadLevel("Utage");          
    }
    
    private void HomeSlide()
    {
      SetBattleScenario();
      // Epilogue type plays the epilogue id from SetBattleScenario after the battle.
      Menu.MenuManager.scenarioType = Menu.ScenarioType.Epilogue;
      Menu.MenuManager.questId = GameData.SelectQuest;
      SceneFront.TryShowLoading(true, true);
      AdjustEvent.Send(Tutorial.Tutee.HomeSlide.ToString());
      Application.LoadLevel("Utage");
    }
    
  }  
}
