/*
 * Handles a Next or Prev request by choosing one of three coroutines: closing the cover, reopening
 * it, or turning the page. OnUpdate steps the chosen coroutine and, separately, a background load
 * that page turning starts early; the action ends only when the chosen coroutine is done. Page
 * turning fades the story out and lays out the new page with its saved scroll. It then updates the
 * footer, cross-fades to the new background once it has loaded, fades the story back in and
 * releases the previous background.
 */
using System.Collections;
using NodeCanvas.Framework;

namespace Story.Task
{
    public class ActionPaginate : CustomAcrionTask
    {
        public enum Type { Next, Prev }

        public Type type;

        protected override string info { get { return "Page" + type.ToString(); } }

        IEnumerator loadBackground;
        IEnumerator enumerator;

        protected override void OnExecute()
        {
            // Prev reopens the cover only from the first page of a story that has one, for example
            // with CoverId 3 and Current 0; in every other case both directions page normally.
            if (type == Type.Next && StoryManager.UI.Cover.IsActive) // Coverを閉じる
                enumerator = CloseCover();
            else if (type == Type.Prev && 0 < StoryManager.Data.CoverId && StoryManager.Data.IsFirst) // Cover画面
                enumerator = OpenCover();
            else
                enumerator = Paginate(); // ページ送り
            enumerator.MoveNext();
        }

        protected override void OnUpdate()
        {
            if (enumerator != null)
            {
                if (!enumerator.MoveNext())
                {
                    enumerator = null;
                }
            }
            // This is stepped after the main coroutine in the same frame; Paginate waits for it to
            // become null, so the load keeps moving while Paginate waits.
            if (loadBackground != null)
            {
                if (!loadBackground.MoveNext())
                {
                    loadBackground = null;
                }
            }
            if (enumerator == null)
            {
                EndAction();
            }
        }

        IEnumerator OpenCover()
        {
            StoryManager.UI.ReceiverEnable(true);
            var cover = StoryManager.UI.Cover;
            var coverId = StoryManager.Data.CoverId;
            var mat = StoryManager.Asset.Background(coverId);
            // The cover material is loaded on demand when it is not in the cache.
            if (mat == null)
            {
                var load = StoryManager.Asset.LoadBackground(coverId);
                while (load.MoveNext())
                {
                    yield return null;
                }
                mat = StoryManager.Asset.Background(coverId);
            }
            // A positive BGM id plays that track, a negative one stops music, and zero leaves the
            // current music playing.
            if (0 < StoryManager.Data.CoverBgmId)
            {
                Nordatro.SoundController.PlayBGM(StoryManager.Data.CoverBgmId);
            }
            else if (StoryManager.Data.CoverBgmId < 0)
            {
                Nordatro.SoundController.StopBGM();
            }

            bool isShow = false;
            cover.SetActive(true);
            cover.Show(0.2f, mat, () => isShow = true);
            while (!isShow)
            {
                yield return null;
            }
            var voiceAssetId = StoryManager.Data.CoverVoiceAssetId;
            var voiceAudioId = StoryManager.Data.CoverVoiceAudioId;
            if (0 < voiceAssetId && 0 < voiceAudioId)
            {
                Nordatro.SoundController.PlayVoice(voiceAssetId, voiceAudioId, false);
            }

            StoryManager.UI.ReceiverEnable(false);
        }

        IEnumerator CloseCover()
        {
            StoryManager.UI.ReceiverEnable(true);

            bool isHide = false;
            StoryManager.UI.Cover.Hide(0.2f, () => isHide = true);
            while (!isHide)
            {
                yield return null;
            }
            StoryManager.UI.Cover.SetActive(false);

            StoryManager.UI.ReceiverEnable(false);
        }

        IEnumerator Paginate()
        {
            //ページの表示を切り替え
            StoryManager.UI.ReceiverEnable(true);

            // Called while the old page is still current, before Data moves the index.
            StoryManager.UI.Story.SeveCurrentScroll();

            StoryPage oldPage = StoryManager.Data.CurrentPage;
            if (type == Type.Next)
            {
                StoryManager.Data.PageNext();
            }
            if (type == Type.Prev)
            {
                StoryManager.Data.PagePrev();
            }
            StoryPage newPage = StoryManager.Data.CurrentPage;
            bool switchBg = false;
            int removeBg = 0; // Memory管理
            // A new page id of 0, or one equal to the old id, keeps the current background; moving
            // from background 4 to 9 loads 9 and marks 4 for release.
            if (0 < newPage.background && oldPage.background != newPage.background) // 背景画像変更
            {
                switchBg = true;
                removeBg = oldPage.background;
                loadBackground = StoryManager.Asset.LoadBackground(newPage.background);
                loadBackground.MoveNext();
            }

            bool isTween = true;
            StoryManager.UI.Story.Hide(0.2f, () => isTween = false);
            while (isTween)
            {
                yield return null;
            }
            StoryManager.UI.Story.Layout.Reset();
            StoryManager.UI.Story.Layout.Setup(newPage);
            // One frame passes between Setup and applying the new page's saved scroll.
            yield return null;
            StoryManager.UI.Story.SetScrollPosition(newPage.scroll);

            bool isCover = 0 < StoryManager.Data.CoverId;
            // Prev stays enabled on the first page when a cover exists, because Prev there reopens
            // the cover.
            StoryManager.UI.Footer.Set(!StoryManager.Data.IsLast, !StoryManager.Data.IsFirst || isCover);

            while (loadBackground != null)
            {
                yield return null;
            }
            if (switchBg)
            {
                UnityEngine.Material bgMat = StoryManager.Asset.Background(newPage.background);
                StoryManager.UI.Background.Switch(0.2f, bgMat, () => switchBg = false);
            }

            isTween = true;
            StoryManager.UI.Story.Show(0.2f, () => isTween = false);
            while (isTween || switchBg)
            {
                yield return null;
            }
            // The old background is released only after the cross-fade and the fade-in complete,
            // so its material stays in place for the whole transition.
            if (0 < removeBg)
            {
                StoryManager.Asset.RemoveBackground(removeBg);
            }

            StoryManager.UI.ReceiverEnable(false);
        }
    }
}
