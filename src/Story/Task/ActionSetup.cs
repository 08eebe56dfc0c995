/*
 * Prepares a story in one of three modes chosen by type. Api fetches pages from the server or from
 * test data and builds StoryPage objects. It then loads every image one after another, restores
 * the saved page, and either raises the Cover event or ends. Story and Cover load the needed
 * backgrounds, hide the loading screen and bring up the current page; Cover also fades in the
 * cover with its music and voice. Each coroutine calls EndAction itself, and OnUpdate only steps
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using Nordatro;
using Model;
using NodeCanvas.Framework;

namespace Story.Task
{
    /// <summary>
    /// Api通信してデータをセット.
    /// </summary>
    public class ActionSetup : CustomAcrionTask
    {
        public enum Type { Api, Story, Cover }

        public Type type;

        protected override string info { get { return "Setup" + type.ToString(); } }

        IEnumerator enumerator;

        protected override void OnExecute()
        {
            if (type == Type.Api)
            {
                // The music playing before the story is recorded here so ActionStandby can restore
                // it afterward.
                StoryManager.Data.RestoreBgmId = SoundController.PlayBgmId;
                enumerator = Api();
            }
            if (type == Type.Story)
            {
                enumerator = Story();
            }
            if (type == Type.Cover)
            {
                enumerator = Cover();
            }
        }
        /// <summary>
        /// Unlike the other tasks, no step runs on execute; the first step happens on the first
        /// update.
        /// </summary>
        protected override void OnUpdate()
        {
            if (enumerator != null)
            {
                if (!enumerator.MoveNext())
                {
                    enumerator = null;
                }
            }
        }

        IEnumerator Api()
        {
            SceneFront.TryShowLoading(true, true);
            Queue<IEnumerator> loadImages = new Queue<IEnumerator>();
            if (StoryManager.Instance.IsDebug)
            {
                TestData data = StoryManager.Instance.testData;
                StoryManager.Data.CoverId = data.coverId;
                StoryManager.Data.CoverBgmId = data.coverBgm;
                StoryManager.Data.ReadLater = data.enableSkip;
                // Test data comes from the ScriptableObject assigned to the manager and is mapped
                // field by field, like the server data below.
                foreach (PageData page in data.pages)
                {
                    StoryPage storyPage = new StoryPage(page.background);
                    foreach (TagData t in page.tags)
                    {
                        StoryItem item = storyPage.AddItem(t.tag, t.text, t.param);
                        if (item.tag == ItemTag.Image)
                        {
                            // LoadImage is only queued here; because it is an iterator, no
                            // download starts until it reaches the front of the queue below.
                            loadImages.Enqueue(StoryManager.Asset.LoadImage(item.text));
                        }
                    }
                    // Every page ends with an EndSpace item, built with null text and null
                    // options, so it gets a default ItemParam.
                    storyPage.AddItem(ItemTag.EndSpace.ToString(), null, null);
                    StoryManager.Data.AddPage(storyPage);
                }
            }
            else
            {
                ScenarioPageList list = null;
                ApiCall.GetScenarioPages(StoryManager.Data.StoryId, (res) => list = res);
                while (list == null)
                {
                    yield return null;
                }
                StoryData data = StoryManager.Data;
                data.CoverId = list.cover_image_id;
                data.CoverBgmId = list.cover_bgm_id;
                data.CoverVoiceAssetId = list.cover_voice_asset_id;
                data.CoverVoiceAudioId = list.cover_voice_id;
                data.ReadLater = list.show_read_later;
                foreach (ScenarioPage page in list.scenario_pages)
                {
                    StoryPage storyPage = new StoryPage(page.background_id);
                    foreach (ScenarioPageComponent t in page.scenario_page_components)
                    {
                        StoryItem item = storyPage.AddItem(t.tag, t.text, t.options);
                        if (item.tag == ItemTag.Image)
                        {
                            loadImages.Enqueue(StoryManager.Asset.LoadImage(item.text));
                        }
                    }
                    storyPage.AddItem(ItemTag.EndSpace.ToString(), null, null);
                    data.AddPage(storyPage);
                }

            }
            // Images load strictly one at a time: the front loader is stepped once per frame and
            // dequeued when it finishes, and a URL already cached finishes without costing a
            // frame.
            while (0 < loadImages.Count)
            {
                if (loadImages.Peek().MoveNext())
                {
                    yield return null;
                }
                else
                {
                    loadImages.Dequeue();
                }
            }
            {
                int num = Nordatro.StoryData.GetStoryPage(StoryManager.Data.StoryId);
                // A saved page of 0 means start from the beginning; a larger value is clamped by
                // Jump, so a saved 7 in a five-page story opens page 4.
                if (0 < num)
                {
                    StoryManager.Data.Jump(num);
                }
            }

            // The cover is used only when the story has one and no resume page has moved Current
            // off 0; in that case the action raises the Cover event for ConditionEvent tasks keyed
            // on Cover instead of ending.
            if (0 < StoryManager.Data.CoverId && StoryManager.Data.IsFirst)
            {
                StoryManager.Instance.SendEvent(Task.EventKey.Cover);
            }
            else
            {
                EndAction();
            }
        }

        IEnumerator Story()
        {
            StoryManager.UI.ReceiverEnable(true);
            StoryPage currentPage = StoryManager.Data.CurrentPage;
            // The page background is loaded before the loading screen is hidden, so its material
            // is ready when the background fades in.
            IEnumerator load = StoryManager.Asset.LoadBackground(currentPage.background);
            while (load.MoveNext())
            {
                yield return null;
            }
            SceneFront.TryShowLoading(false, true);

            bool showBg = true;
            UnityEngine.Material bgMat = StoryManager.Asset.Background(currentPage.background);
            StoryManager.UI.Background.SetActive(true);
            StoryManager.UI.Background.Show(0.25f, bgMat, () => showBg = false);
            while (showBg)
            {
                yield return null;
            }

            StoryManager.UI.Story.SetActive(true);
            // The panel is initialised and hidden instantly before layout, so the page can later
            // fade in from invisible.
            StoryManager.UI.Story.InitPanel();
            StoryManager.UI.Story.Hide(0, null);
            StoryManager.UI.Story.Layout.Setup(currentPage);
            yield return null;
            StoryManager.UI.Story.ResetPosition();

            // The footer appears here only for multi-page stories; a one-page story never shows it
            // in this mode.
            if (1 < StoryManager.Data.PageCount)
            {
                StoryManager.UI.Footer.SetActive(true);
                StoryManager.UI.Footer.Set(!StoryManager.Data.IsLast, !StoryManager.Data.IsFirst, StoryManager.Data.ReadLater);
            }

            bool showStory = true;
            StoryManager.UI.Story.Show(0.5f, () => showStory = false);
            while (showStory)
            {
                yield return null;
            }

            StoryManager.UI.ReceiverEnable(false);
            EndAction();
        }

        IEnumerator Cover()
        {
            StoryManager.UI.ReceiverEnable(true);
            var coverId = StoryManager.Data.CoverId;
            var load = StoryManager.Asset.LoadBackground(coverId);
            while (load.MoveNext())
            {
                yield return null;
            }
            SceneFront.TryShowLoading(false, true);
            //カバー
            bool showBg = true;
            UnityEngine.Material bgMat = StoryManager.Asset.Background(coverId);
            StoryManager.UI.Cover.SetActive(true);
            // The cover fade is started without waiting, so the page background loads and the
            // voice starts while the fade plays.
            StoryManager.UI.Cover.Show(0.25f, bgMat, () => showBg = false);
            if (0 < StoryManager.Data.CoverBgmId)
            {
                SoundController.PlayBGM(StoryManager.Data.CoverBgmId);
            }
            else if (StoryManager.Data.CoverBgmId < 0)
            {
                SoundController.StopBGM();
            }
            //ストーリー
            StoryPage currentPage = StoryManager.Data.CurrentPage;
            load = StoryManager.Asset.LoadBackground(currentPage.background);
            while (load.MoveNext())
            {
                yield return null;
            }
            var voiceAssetId = StoryManager.Data.CoverVoiceAssetId;
            var voiceAudioId = StoryManager.Data.CoverVoiceAudioId;
            if (0 < voiceAssetId && 0 < voiceAudioId)
            {
                Nordatro.SoundController.PlayVoice(voiceAssetId, voiceAudioId, false);
            }

            while (showBg)
            {
                yield return null;
            }
            bgMat = StoryManager.Asset.Background(currentPage.background);
            StoryManager.UI.Background.SetActive(true);
            // Once the cover has finished fading in, the page background and the story are shown
            // instantly with zero duration.
            StoryManager.UI.Background.Show(0, bgMat, () => { });

            StoryManager.UI.Story.SetActive(true);
            StoryManager.UI.Story.InitPanel();
            StoryManager.UI.Story.Hide(0, null);
            StoryManager.UI.Story.Layout.Setup(currentPage);
            StoryManager.UI.Story.Show(0, null);
            yield return null;
            StoryManager.UI.Story.ResetPosition();

            StoryManager.UI.Footer.SetActive(true);
            // Prev is always enabled here because, on the first page, it reopens the cover.
            StoryManager.UI.Footer.Set(!StoryManager.Data.IsLast, true, StoryManager.Data.ReadLater);

            StoryManager.UI.ReceiverEnable(false);
            EndAction();
        }
    }
}
