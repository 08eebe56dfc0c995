/*
 * Builds the story browser's part, chapter and scenario buttons from the user's scenario data.
 * LoadStart shows a loading screen and requests the data; its callback GetUserScenario caches
 * parts, chapters and scenarios by id and orders parts and chapters by sequence, then
 * LoadPartTextures loads each part's button texture before sending the scene event that opens the
 * part or scenario screen. MakePartStart, MakeChapterStart and MakeScenarioStart instantiate
 * buttons under one parent for the current selection, set the header and reset the scroll view.
 * DestroyObjects removes those buttons and PartsClear unloads the cached textures.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Nordatro;
using Model;
using System.Linq;

namespace ViralCampaignEngine
{
    public class StoryMaker : MonoBehaviour
    {
        [SerializeField]
        GameObject partPrefab;
        [SerializeField]
        GameObject chapterPrefab;
        [SerializeField]
        GameObject scenarioPrefab;
        [SerializeField]
        GameObject objectsParent;
        [SerializeField]
        UILabel headerLabel;
        [SerializeField]
        UIScrollView scrollView;
        [SerializeField]
        UIGrid grid;
        [SerializeField]
        GameObject backButton;
        [SerializeField]
        GameObject headerObject;
        public bool returnFlag;


        /// <summary>
        /// Caches keyed by part_id, chapter_id and scenario_id, filled by GetUserScenario; a
        /// repeated id keeps the last entry.
        /// </summary>
        Dictionary<int, UserPart> parts = new Dictionary<int, UserPart>();
        Dictionary<int, UserChapter> chapters = new Dictionary<int, UserChapter>();
        Dictionary<int, UserScenario> scenarios = new Dictionary<int, UserScenario>();
        /// <summary>
        /// Part button textures keyed by part_id, filled by LoadPartTextures and emptied by
        /// PartsClear.
        /// </summary>
        private Dictionary<int, Texture2D> partTextures = new Dictionary<int, Texture2D>();
        /// <summary>
        /// Both ids are overwritten while buttons are built: MakePart and MakeChapter leave them at
        /// the last id they made.
        /// </summary>
        int currentPartId;
        int currentChapterId;
        IEnumerator loadData;

        public void BackButtonActive(bool value)
        {
            backButton.SetActive(value);
        }
        public void HeaderActive(bool value)
        {
            headerObject.SetActive(value);
        }

        public UserPart GetPart(int partId)
        {
            // Indexes the cache directly, so an id absent from the loaded data throws
            // KeyNotFoundException; GetChapter and GetScenario behave the same way.
            return parts[partId];

        }
        public UserChapter GetChapter(int chapterId)
        {
            return chapters[chapterId];
        }
        public UserScenario GetScenario(int scenarioId)
        {
            return scenarios[scenarioId];
        }

        /// <summary>
        /// 選択中の部を更新
        /// </summary>
        public int CurrentPartId
        {
            // MakeParts leaves currentPartId at the last part it built, so this has to be set to
            // the chosen part before MakeChapterStart for that part's chapters to appear.
            set { currentPartId = value; }
        }
        /// <summary>
        /// 選択中の章を更新
        /// </summary>
        public int CurrentChapterId
        {
            // MakeChapters leaves currentChapterId at the last chapter it built, so this has to be
            // set to the chosen chapter before MakeScenarioStart.
            set { currentChapterId = value; }
        }


        /// <summary>
        /// パーツテクスチャを読み込む
        /// </summary>
        /// <returns></returns>
        private IEnumerator LoadPartTextures()
        {
            // The story bundle is loaded once, before the first part, and reused for every
            // texture; with no parts nothing is loaded, but the scene event below is still sent.
            AssetLoad.StoryParts storyAsset = null;
            foreach (UserPart part in parts.Values)
            {
                if(storyAsset == null)
                {
                    storyAsset = new AssetLoad.StoryParts();
                    var load = storyAsset.LoadBundle();
                    while (load.MoveNext())
                    {
                        yield return null;
                    }
                }

                //パーツのテクスチャ名は　btn_story_part_ + part_id ここからパスを生成
                string texName = "btn_story_part_" + part.part_id;
                //読み込み完了後memo
                partTextures[part.part_id] = storyAsset.LoadTexture(texName);
            }
            // IsStoryReturn chooses the scenario screen over the part screen and is cleared once
            // used, so the next load starts at the part list.
            if (Menu.UserManager.IsStoryReturn)
            {
                SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.SendEvent(ViralCampaignSceneManager.SceneSendKey.StoryScenario);
                Menu.UserManager.IsStoryReturn = false;
            }
            else
            {
                SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.SendEvent(ViralCampaignSceneManager.SceneSendKey.StoryPart);
            }
        }

        /// <summary>
        /// Story読み込み開始
        /// </summary>
        public void LoadStart()
        {
            // GetUserScenario runs as the API callback, so this method returns before any data
            // arrives.
            SceneFront.TryShowLoading(true, true);
            ApiCall.GetUserScenarioData(GetUserScenario);
        }
        public void MakePartStart()
        {
            MakeParts();
        }
        public void MakeChapterStart()
        {
            MakeChapters();
        }
        public void MakeScenarioStart()
        {
            MakeScenarios();
        }

        public string HeaderLabel
        {
            set { headerLabel.text = value; }
            get { return headerLabel.text; }
        }

        /// <summary>
        /// Parts and chapters are rebuilt as new dictionaries inserted in ascending sequence order,
        /// because MakeParts and MakeChapters lay out buttons in enumeration order; scenarios keep
        /// the order the API sent. Entries from an earlier call stay cached unless their id is sent
        /// again.
        /// </summary>
        private void GetUserScenario(UserScenarioData userScenario)
        {
            //パーツを読み込む
            foreach(var part in userScenario.user_parts)
            {
                parts[part.part_id] = part;
            }
            //順番に並び変える
            parts = parts.OrderBy(n => n.Value.part.sequence).ToDictionary(m => m.Key, m => m.Value);

            //チャプター(章)を読み込む
            foreach(var chapter in userScenario.user_chapters)
            {
                chapters[chapter.chapter_id] = chapter;
            }
            //順番に並び変える
            chapters = chapters.OrderBy(n => n.Value.chapter.sequence).ToDictionary(m => m.Key, m => m.Value);

            foreach(var scenario in userScenario.user_scenarios)
            {
                scenarios[scenario.scenario_id] = scenario;
            }

            //パーツ画像を読み込んでから次へ、部の選択画面へ遷移するButton をクリックすると、呼ばれる処理が続く
            StartCoroutine(LoadPartTextures());
        }

        public Texture2D GetPartTexture(int partId)
        {
            // A missing id is logged and the indexer then throws KeyNotFoundException, as happens
            // before LoadPartTextures has finished or after PartsClear.
            if(!partTextures.ContainsKey(partId))
            {
                Debug.Log(partId);
            }
            return partTextures[partId];
        }

        /// <summary>
        /// 部のパーツを生成
        /// </summary>
        private void MakeParts()
        {
            // Buttons follow the sequence order set in GetUserScenario.
            foreach (var part in parts.Values)
            {
                MakePart(part.part_id);
            }
            // The part list gets a fixed header instead of a part name.
            headerLabel.text = "ストーリー";
            ResetPosition();
        }

        /// <summary>
        /// 所定の位置へjumpさせる
        /// </summary>
        private void ResetPosition()
        {
            // repositionNow makes the grid lay out the new children on its next update; the scroll
            // view is reset to its start before the story top view is enabled.
            grid.repositionNow = true;
            scrollView.ResetPosition();
            SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryTopEnable(true);
        }
        /// <summary>
        /// 章のパーツを生成
        /// </summary>
        private void MakeChapters()
        {


            
            Dictionary<int, UserChapter> m_chapters = new Dictionary<int, UserChapter>();

            // A zero id, as before any part was chosen, falls back to the part id held by
            // UserManager.
            if (currentPartId == 0)
            {
                currentPartId = Menu.UserManager.CurrentPartId;
            }
            
            //必要な出力だけ作成
            m_chapters = chapters.Where((v, i) => v.Value.chapter.part_id == currentPartId).ToDictionary(m => m.Key, m => m.Value);

            // Chapters are filtered by part_id and keep their sequence order, and each MakeChapter
            // call moves currentChapterId to the chapter it built.
            foreach (var chapter in m_chapters.Values)
            {
                MakeChapter(chapter.chapter_id, chapter.chapter.name, chapter.chapter.name_prefix);
            }

            // Throws KeyNotFoundException when currentPartId is not a loaded part.
            headerLabel.text = parts[currentPartId].part.name;
            ResetPosition();
        }

        /// <summary>
        /// シナリオのパーツを生成
        /// </summary>
        private void MakeScenarios()
        {
            // API が　Part 指定で取りに行けず　Chapterで読み込んでいるので　非効率処理を行う
            // 選ばれている(タップされている) Part　に関連する Chapter　以外は表示しないようにさせる
            Dictionary<int, UserScenario> m_scenarios = new Dictionary<int, UserScenario>();


            // A zero or negative id means no chapter was set; the else branch shrinks the one-line
            // log, calls LoadFinish on the scene, enables the story top view and then filters by
            // UserManager's chapter id.
            if(currentChapterId > 0)
            {
                //選択中のシナリオ一覧を絞る
                m_scenarios = scenarios.Where((v, i) => v.Value.scenario.chapter_id == currentChapterId).ToDictionary(m => m.Key, m => m.Value);
            }
            else
            {
                //この分岐になったらたぶんタップ操作がバグっている

                //強制的に表示させるために行ういんちき
                SingletonMonoBehaviour<Global.UI.Manager>.Instance.OneLineLog.SetReducedSize(true);
                SingletonMonoBehaviour<ViralCampaignScene>.Instance.LoadFinish();
                SingletonMonoBehaviour<ViralCampaignMaker>.Instance.StoryTopEnable(true);


                //チャプターが撤収したときのフォローとして
                currentChapterId = Menu.UserManager.CurrentChapterId;
                //選択中のシナリオ一覧を絞る
                m_scenarios = scenarios.Where((v, i) => v.Value.scenario.chapter_id == currentChapterId).ToDictionary(m => m.Key, m => m.Value);
            }

            // Scenario buttons follow the API order, since scenarios are never sorted.
            foreach (var scenario in m_scenarios.Values)
            {
                MakeScenario(scenario);
            }

            // Throws KeyNotFoundException when the chosen chapter id is not loaded.
            headerLabel.text = chapters[currentChapterId].chapter.name;
            ResetPosition();
            
        }

        /// <summary>
        /// 部のパーツを生成
        /// </summary>
        /// <param name="partId">パーツID</param>
        private void MakePart(int partId)
        {
            GameObject obj = Instantiate(partPrefab);
            // Setting transform.parent keeps the world transform, so local position and scale are
            // reset afterwards to let the grid place the button at the parent's scale.
            obj.transform.parent = objectsParent.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            Part part = obj.GetComponent<Part>();
            part.Setup(partId);
            currentPartId = partId;
        }
        /// <summary>
        /// 章のパーツを生成
        /// </summary>
        /// <param name="chapterId">章ID</param>
        /// <param name="title">章の名前</param>
        /// <param name="section">章の接頭辞</param>
        private void MakeChapter( int chapterId, string title, string section)
        {
            GameObject obj = Instantiate(chapterPrefab);
            obj.transform.parent = objectsParent.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            Chapter chapter = obj.GetComponent<Chapter>();
            // Every chapter button gets the Main part type and the part id current when it is
            // made.
            chapter.Setup(currentPartId, chapterId, title, section, Part.PartType.Main);
            currentChapterId = chapterId;
        }

        /// <summary>
        /// シナリオのパーツを生成
        /// </summary>
        /// <param name="us">ユーザーシナリオ</param>
        private void MakeScenario(UserScenario us)
        {
            GameObject obj = Instantiate(scenarioPrefab);
            obj.transform.parent = objectsParent.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            Scenario scenario = obj.GetComponent<Scenario>();
            // Scenario buttons receive only the names and sheet_name, not the scenario id.
            scenario.Setup(us.scenario.name, us.scenario.name_prefix, us.scenario.sheet_name);
        }

        /// <summary>
        /// 生成した Button　を削除する
        /// </summary>
        public void DestroyObjects()
        {
            foreach (Transform child in objectsParent.transform)
            {
                // Destroy takes effect after the current frame, so the old buttons still exist if
                // new ones are built and repositioned in the same frame.
                Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// 遊遷画像たちを削除（アンロード）する
        /// </summary>
        public void PartsClear()
        {
            // Each cached texture is unloaded and the cache emptied, so GetPartTexture throws
            // until LoadPartTextures runs again.
            foreach (Texture2D tex in partTextures.Values)
            {
                AssetLoad.Unloader.Texture(tex);
            }
            partTextures.Clear();
        }
        
    }
}
