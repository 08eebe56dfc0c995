/*
 * Holds a story as ordered pages of tagged items, each item built from text plus JSON options,
 * along with the cover, sound and skip settings that the setup task fills in. StoryData keeps a
 * single current page index that only PageNext, PagePrev, Jump and Clear move. The paging and
 * setup tasks read CurrentPage, IsFirst and IsLast from it to lay out pages and set the footer.
 * Save records the read state and the resume page when the story closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Story
{
    /// <summary>
    /// Per-item display options that JsonUtility fills from the item's JSON, matching the fields by
    /// these exact names.
    /// </summary>
    public class ItemParam
    {
        public string font;
        public int font_size;
        public float line_spacing;
        public string text_alignment;
        public float space_height;
        public float button_width;
        public int asset_id;
        public int audio_id;
        public bool voice_raise;

        public string shadow_color;
        public float? shadow_distance_x;
        public float? shadow_distance_y;

        public string outline_color;
        public float? outline_distance_x;
        public float? outline_distance_y;
    }

    public class StoryItem
    {
        public ItemTag tag { get; private set; }
        public string text { get; private set; }
        public ItemParam param { get; private set; }

        public StoryItem(string tag, string text, string json)
        {
            this.tag = EnumCommon.Parse<ItemTag>(tag, true);
            // The && short-circuits, so text is only dereferenced for Image items, and the
            // EndSpace items added with null text pass through untouched.
            if (this.tag == ItemTag.Image && !text.StartsWith("http://"))
            {
                Uri baseUri = new Uri(MakenConfig.Asset.URL);
                Uri uri = new Uri(baseUri, text);
                this.text = uri.ToString();
            }
            else
            {
                this.text = text;
            }
            // Null or empty JSON yields default options, so param is never null for an item built
            // here.
            param = string.IsNullOrEmpty(json) ? new ItemParam() : JsonUtility.FromJson<ItemParam>(json);
        }
    }
    public class StoryPage
    {
        public List<StoryItem> items = new List<StoryItem>();
        public int background { get; set; }
        public float scroll { get; set; }

        public StoryPage(int background)
        {
            this.background = background;
        }

        public StoryItem AddItem(string tag, string text, string json)
        {
            StoryItem item = new StoryItem(tag, text, json);
            items.Add(item);
            return item;
        }
    }

    /// <summary>
    /// ストーリー表示用のデータ.
    /// </summary>
    public class StoryData
    {
        public int Current { get; private set; }
        public int PageCount { get { return pages.Count; } }
        public int StoryId { get; set; }
        public int CoverId { get; set; }
        public int CoverBgmId { get; set; }

        public int CoverVoiceAssetId { get; set; }
        public int CoverVoiceAudioId { get; set; }

        public bool ReadLater { get; set; }
        public int RestoreBgmId { get; set; }
        public bool IsSkip { get; set; }

        /// <summary>
        /// This indexes the page list directly, so at least one page must have been added before it
        /// is read.
        /// </summary>
        public StoryPage CurrentPage { get { return pages[Current]; } }
        public bool IsFirst { get { return Current == 0; } }
        /// <summary>
        /// Mathf.Max makes an empty story count as last; with three pages, IsLast holds when
        /// Current is 2.
        /// </summary>
        public bool IsLast { get { return Current == Mathf.Max(0, pages.Count - 1); } }

        private List<StoryPage> pages = new List<StoryPage>();

        public StoryData()
        {
        }

        /// <summary>
        /// ページの追加.
        /// </summary>
        public void AddPage(StoryPage page)
        {
            // A background id of 0 keeps the previous page's background, so the page takes its id.
            if (page.background == 0 && 0 < pages.Count) page.background = pages[pages.Count - 1].background;
            // The inherited id is written back before the page is added, so runs of zeros resolve:
            // pages given 5, 0, 0, 7 are stored as 5, 5, 5, 7, while a first page given 0 stays 0.
            pages.Add(page);
        }
        public void PageNext()
        {
            if (Current + 1 < PageCount)
            {
                Current += 1;
            }
        }
        public void PagePrev()
        {
            if (Current - 1 >= 0)
            {
                Current -= 1;
            }
        }

        public int Jump(int num)
        {
            // Clamps into the page range: with 5 pages, Jump(7) lands on page 4 and returns 4.
            Current = Mathf.Clamp(num, 0, PageCount - 1);
            return Current;
        }
        /// <summary>
        /// After a skip the current page is saved as the resume point and the story is marked
        /// Reading only if it was Unread. A full read marks it Finished and resets the page to 0.
        /// </summary>
        public void Save()
        {
            if (IsSkip)
            {
                // Only Unread is promoted on a skip, so a story already Finished stays Finished.
                if (Nordatro.StoryData.GetStoryState(StoryId) == Nordatro.StoryData.State.Unread)
                {
                    Nordatro.StoryData.SaveStoryState(StoryId, Nordatro.StoryData.State.Reading);
                }
                Nordatro.StoryData.SaveStoryPage(StoryId, Current);
            }
            else
            {
                if (Nordatro.StoryData.GetStoryState(StoryId) != Nordatro.StoryData.State.Finished)
                {
                    Nordatro.StoryData.SaveStoryState(StoryId, Nordatro.StoryData.State.Finished);
                }
                Nordatro.StoryData.SaveStoryPage(StoryId, 0);
            }
        }

        public void Clear()
        {
            // RestoreBgmId is zeroed here, which is why ActionStandby reads it before calling
            // Clear.
            Current = 0;
            pages.Clear();
            CoverId = 0;
            CoverBgmId = 0;
            RestoreBgmId = 0;
            IsSkip = false;
        }
    }
}
