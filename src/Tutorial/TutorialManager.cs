/*
 * Runs the tutorial as a linear state machine stored in GameData.TuteeStep. Init chooses the full
 * or shortened route, and Step moves the stored step forward one transition. On Start, the scene
 * component fetches the player's data and then loads the scene or download list for the current
 * step. At the first download step it asks whether to skip, which switches to the short route. Any
 * step without a handler ends the tutorial and returns to Root.
 */
using Nordatro;
using Menu;
using UnityEngine;
using UnityEngine.SceneManagement;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

namespace Tutorial
{
    public class TutorialManager : MonoBehaviour
    {
        [SerializeField]
        SkipConfirm skipConfirm;

        /// <summary>
        /// Keeps the skip prompt hidden until SetMyData decides to show it.
        /// </summary>
        void Awake()
        {
            skipConfirm.SetActive(false);
        }

        /// <summary>
        /// A stored Skip step means the short route was chosen earlier, so IsTutee is turned back
        /// on and Skip advances to Short_DownloadSecond. Any other step restarts from Start, which
        /// lands on DownloadFirst.
        /// </summary>
        public static void Init()
        {
            if (GameData.TuteeStep == Tutee.Skip)
            {
                GameData.IsTutee = true;
                Step(Tutee.Skip);
            }
            else
            {
                Step(Tutee.Start);
            }
        }

        /// <summary>
        /// Sets TuteeStep from the argument, not from the stored step, and loads no scene. Full
        /// route: Start, DownloadFirst, ScenarioSideA, DownloadSecond, ScenarioSideB,
        /// DownloadThird, QuestSelect, BattleSlide, BattleTutee, HomeSlide, DownloadLast, End.
        /// Short route: Skip, Short_DownloadSecond, Short_ScenarioSideB, DownloadLast, End. A value
        /// with no case, such as End, leaves GameData unchanged.
        /// </summary>
        public static void Step(Tutee step)
        {
            switch (step)
            {
                case Tutee.Start :
                    GameData.IsTutee = true;
                    GameData.TuteeStep = Tutee.DownloadFirst;
                    break;

                case Tutee.DownloadFirst :
                    GameData.TuteeStep = Tutee.ScenarioSideA;
                    break;

                case Tutee.DownloadSecond :
                    GameData.TuteeStep = Tutee.ScenarioSideB;
                    break;

                case Tutee.DownloadThird :
                    GameData.TuteeStep = Tutee.QuestSelect;
                    break;

                // The only transition that clears IsTutee, which ends the tutorial.
                case Tutee.DownloadLast :
                    GameData.IsTutee = false;
                    GameData.TuteeStep = Tutee.End;
                    break;

                case Tutee.ScenarioSideA :
                    GameData.TuteeStep = Tutee.DownloadSecond;
                    break;

                case Tutee.ScenarioSideB :
                    GameData.TuteeStep = Tutee.DownloadThird;
                    break;

                case Tutee.QuestSelect :
                    GameData.TuteeStep = Tutee.BattleSlide;
                    break;

                case Tutee.BattleTutee :
                    GameData.TuteeStep = Tutee.HomeSlide;
                    break;

                case Tutee.BattleSlide :
                    GameData.TuteeStep = Tutee.BattleTutee;
                    break;

                case Tutee.HomeSlide :
                    GameData.TuteeStep = Tutee.DownloadLast;
                    break;

                case Tutee.Skip :
                    GameData.TuteeStep = Tutee.Short_DownloadSecond;
                    break;

                case Tutee.Short_DownloadSecond :
                    GameData.TuteeStep = Tutee.Short_ScenarioSideB;
                    break;

                case Tutee.Short_ScenarioSideB :
                    GameData.TuteeStep = Tutee.DownloadLast;
                    break;
            }
        }

        /// <summary>
        /// Used by BattleSlide, BattleTutee and HomeSlide, which all store the same prologue and
        /// epilogue ids before changing scene.
        /// </summary>
        private void SetBattleScenario()
        {
            MenuManager.prologueId = "tutorial_002_nolog";
            MenuManager.epilogueId = "tutorial_003_nolog";
        }

        /// <summary>
        /// A player outside the tutorial goes straight to Root with no server call.
        /// </summary>
        void Start()
        {
            if (!GameData.IsTutee)
            {
                SceneManager.LoadScene("Root");
                return;
            }

            ApiCall.GetMyData(SetMyData);
        }

        /// <summary>
        /// Player data is stored before branching so the next scene can use it. Only DownloadFirst
        /// shows the skip prompt; later steps resume directly.
        /// </summary>
        void SetMyData(Model.MyData data)
        {
            UserManager.SetMyData(data);

            if (GameData.TuteeStep == Tutee.DownloadFirst)
            {
                skipConfirm.Show(TutorialSkip);
            }
            else
            {
                StepAction();
            }
        }

        /// <summary>
        /// Accepting the skip moves TuteeStep to Short_DownloadSecond, so StepAction starts
        /// download list 2. Declining leaves DownloadFirst in place and starts list 1.
        /// </summary>
        public void TutorialSkip(bool skip)
        {
            if (skip)
            {
                Step(Tutee.Skip);
            }

            StepAction();
        }

        /// <summary>
        /// Maps the stored step to one scene change, and the full and short variants of the second
        /// download and side-B scenario share handlers. The default branch covers End and any
        /// unhandled value such as Start or Skip: it clears the tutorial flags and loads Root.
        /// </summary>
        private void StepAction()
        {
            switch (GameData.TuteeStep)
            {
                case Tutee.DownloadFirst :
                    DownloadFirst();
                    break;

                case Tutee.DownloadSecond :
                case Tutee.Short_DownloadSecond :
                    DownloadSecond();
                    break;

                case Tutee.DownloadThird :
                    DownloadThird();
                    break;

                case Tutee.DownloadLast :
                    DownloadLast();
                    break;

                case Tutee.ScenarioSideA :
                    ScenarioSideA();
                    break;

                case Tutee.ScenarioSideB :
                case Tutee.Short_ScenarioSideB :
                    ScenarioSideB();
                    break;

                case Tutee.QuestSelect :
                    QuestSelect();
                    break;

                case Tutee.BattleTutee :
                    BattleTutee();
                    break;

                case Tutee.BattleSlide :
                    BattleSlide();
                    break;

                case Tutee.HomeSlide :
                    HomeSlide();
                    break;

                default :
                    GameData.IsTutee = false;
                    GameData.TuteeStep = Tutee.End;
                    SceneManager.LoadScene("Root");
                    break;
            }
        }

        /// <summary>
        /// Each download step registers a numbered list with FileManager and passes a callback that
        /// loads the Downloader scene.
        /// </summary>
        private void DownloadFirst()
        {
            DownloaderEngine.FileManager.SetDownloadList("download_new_list_1", () => SceneManager.LoadScene("Downloader") );
        }

        private void DownloadSecond()
        {
            DownloaderEngine.FileManager.SetDownloadList("download_new_list_2", () => SceneManager.LoadScene("Downloader") );
        }

        private void DownloadThird()
        {
            DownloaderEngine.FileManager.SetDownloadList("download_new_list_3", () => SceneManager.LoadScene("Downloader") );
        }

        private void DownloadLast()
        {
            DownloaderEngine.FileManager.SetDownloadList("download_new_list_4", () => SceneManager.LoadScene("Downloader") );
        }

        /// <summary>
        /// Both scenario sides set an epilogue-type scenario id, show the loading overlay and load
        /// Utage.
        /// </summary>
        private void ScenarioSideA()
        {
            MenuManager.scenarioType = ScenarioType.Epilogue;
            MenuManager.epilogueId = "tutorial_001_a";
            SceneFront.TryShowLoading(true, true);
            SceneManager.LoadScene("Utage");
        }

        private void ScenarioSideB()
        {
            MenuManager.scenarioType = ScenarioType.Epilogue;
            MenuManager.epilogueId = "tutorial_001_b";
            SceneFront.TryShowLoading(true, true);
            SceneManager.LoadScene("Utage");
        }

        private void QuestSelect()
        {
            SceneManager.LoadScene("Root");
        }

        private void BattleTutee()
        {
            SetBattleScenario();
            SceneManager.LoadScene("Battle");
        }

        /// <summary>
        /// Uses scenarioType Prologue together with the ids SetBattleScenario stored.
        /// </summary>
        private void BattleSlide()
        {
            SetBattleScenario();
            MenuManager.scenarioType = ScenarioType.Prologue;
            SceneManager.LoadScene("Utage");
        }

        private void HomeSlide()
        {
            SetBattleScenario();
            MenuManager.scenarioType = ScenarioType.Epilogue;
            SceneFront.TryShowLoading(true, true);
            SceneManager.LoadScene("Utage");
        }
    }
}
