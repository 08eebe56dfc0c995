/*
 * Builds a story page out of pooled rows and fires its sound markers as the reader scrolls. Reset
 * deactivates every pooled row and forgets the active sound markers. Setup then walks the page
 * items in order and reuses the first inactive row of the matching kind; when none is free, it
 * clones the first row of that list and adds the clone to the pool. Update checks every half
 * second while the cover is hidden and fires sound markers that sit at or above the vertical
 * middle of the viewport.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Story.UI
{
    public class PageLayout : MonoBehaviour
    {
        [SerializeField] private RectTransform uiRect;
        /// <summary>
        /// Each list needs at least one row in the scene, because its first entry is the template
        /// cloned when every row is in use.
        /// </summary>
        [SerializeField] private List<ItemImage> images = new List<ItemImage>();
        [SerializeField] private List<ItemSpace> spaces = new List<ItemSpace>();
        [SerializeField] private List<ItemText> texts = new List<ItemText>();
        [SerializeField] private List<ItemButton> buttons = new List<ItemButton>();
        [SerializeField] private List<ItemSound> musics = new List<ItemSound>();
        /// <summary>
        /// Sound markers placed by the current Setup, in item order. Update scans only these, not
        /// the whole musics pool.
        /// </summary>
        private List<ItemSound> activeMusics = new List<ItemSound>();

        /// <summary>
        /// Seconds left before the next sound check. Setup sets it to 0.5, so sounds wait briefly
        /// after a page is built.
        /// </summary>
        private float wait = 0f;

        private void Update()
        {
            // While the cover is up nothing counts down or plays, so the wait picks up where it
            // stopped once the cover is gone.
            if (StoryManager.UI.Cover.IsActive)
            {
                return;
            }
            if (0f < this.wait)
            {
                this.wait -= Time.deltaTime;
                return;
            }

            // Of all music markers at or above the viewport middle, only the one with the lowest
            // y, nearest the middle, plays; markers at y 0.7 and 0.55 select the 0.55 one. Effect
            // and voice markers fire as soon as they pass the middle, and their own counters stop
            // repeats.
            ItemSound bgm = null;
            var findY = float.MaxValue;
            for (int i = 0; i < this.activeMusics.Count; i++)
            {
                var point = this.activeMusics[i].ViewportPoint;
                if (this.activeMusics[i].type == ItemSound.Type.BGM)
                {
                    if (0.5f <= point.y && point.y < findY)
                    {
                        findY = point.y;
                        bgm = this.activeMusics[i];
                    }
                }
                else if (0.5f <= point.y)
                {
                    this.activeMusics[i].Execute();
                }
            }
            // The chosen music runs after the loop, so effects and voices found in the same pass
            // start first.
            if (bgm != null)
            {
                bgm.Execute();
            }

            // Checks then repeat at most every half second.
            this.wait = 0.5f;
        }

        //--- Function ---
        
        public void Reset()
        {
            // Deactivating rows returns them to their pools, because the Set methods choose rows
            // by their inactive state.
            foreach (var item in this.images)
            {
                item.SetActive(false);
            }
            foreach (var item in this.spaces)
            {
                item.SetActive(false);
            }
            foreach (var item in this.texts)
            {
                item.SetActive(false);
            }
            foreach (var item in this.buttons)
            {
                item.SetActive(false);
            }
            foreach (var item in this.musics)
            {
                item.SetActive(false);
            }
            this.activeMusics.Clear();
        }

        public void Setup(StoryPage page)
        {
            foreach (var item in page.items)
            {
                // Space and EndSpace share one pool, as do Next, Prev and Close. Tags not listed
                // here are skipped without creating a row.
                switch(item.tag)
                {
                    case global::Story.ItemTag.Image:
                        this.SetImage(item);
                        break;
                    case global::Story.ItemTag.Space:
                        this.SetSpace(item);
                        break;
                    case global::Story.ItemTag.EndSpace:
                        this.SetSpace(item);
                        break;
                    case global::Story.ItemTag.Text:
                        this.SetText(item);
                        break;
                    case global::Story.ItemTag.Next:
                        this.SetButton(item);
                        break;
                    case global::Story.ItemTag.Prev:
                        this.SetButton(item);
                        break;
                    case global::Story.ItemTag.Close:
                        this.SetButton(item);
                        break;
                    case global::Story.ItemTag.BGM:
                        this.SetSound(item, ItemSound.Type.BGM);
                        break;
                    case global::Story.ItemTag.SE:
                        this.SetSound(item, ItemSound.Type.SE);
                        break;
                    case global::Story.ItemTag.Voice:
                        this.SetSound(item, ItemSound.Type.Voice);
                        break;
                }
            }

            this.wait = 0.5f;
        }

        private void SetImage(StoryItem item)
        {
            ItemImage obj = null;
            foreach (var target in this.images)
            {
                if (!target.gameObject.activeSelf)
                {
                    obj = target;
                    break;
                }
            }
            if (obj == null)
            {
                // The clone copies the template's current state. Init then moves it under this
                // layout's rect, and Setup below overwrites its item fields.
                var temp = GameObject.Instantiate(this.images[0].gameObject);
                obj = temp.GetComponent<ItemImage>();
                obj.Init(this.uiRect);
                this.images.Add(obj);
            }
            obj.SetActive(true);
            obj.Setup(item);
        }

        private void SetSpace(StoryItem item)
        {
            ItemSpace obj = null;
            foreach (var target in this.spaces)
            {
                if (!target.gameObject.activeSelf)
                {
                    obj = target;
                    break;
                }
            }
            if (obj == null)
            {
                var temp = GameObject.Instantiate(this.spaces[0].gameObject);
                obj = temp.GetComponent<ItemSpace>();
                obj.Init(this.uiRect);
                this.spaces.Add(obj);
            }
            obj.SetActive(true);
            obj.Setup(item);
        }

        private void SetText(StoryItem item)
        {
            ItemText obj = null;
            foreach (var target in this.texts)
            {
                if (!target.gameObject.activeSelf)
                {
                    obj = target;
                    break;
                }
            }
            if (obj == null)
            {
                var temp = GameObject.Instantiate(this.texts[0].gameObject);
                obj = temp.GetComponent<ItemText>();
                obj.Init(this.uiRect);
                this.texts.Add(obj);
            }
            obj.SetActive(true);
            obj.Setup(item);
        }

        private void SetButton(StoryItem item)
        {
            ItemButton obj = null;
            foreach (var target in this.buttons)
            {
                if (!target.gameObject.activeSelf)
                {
                    obj = target;
                    break;
                }
            }
            if (obj == null)
            {
                var temp = GameObject.Instantiate(this.buttons[0].gameObject);
                obj = temp.GetComponent<ItemButton>();
                obj.Init(this.uiRect);
                this.buttons.Add(obj);
            }
            obj.SetActive(true);
            obj.Setup(item);
        }

        private void SetSound(StoryItem item, ItemSound.Type type)
        {
            ItemSound obj = null;
            foreach (var target in this.musics)
            {
                if (!target.gameObject.activeSelf)
                {
                    obj = target;
                    break;
                }
            }
            if (obj == null)
            {
                var temp = GameObject.Instantiate(this.musics[0].gameObject);
                obj = temp.GetComponent<ItemSound>();
                obj.Init(this.uiRect);
                this.musics.Add(obj);
            }
            obj.SetActive(true);
            obj.Setup(item, type);
            // Unlike the other Set methods, this one also records the marker in activeMusics so
            // Update can trigger it.
            this.activeMusics.Add(obj);
        }
    }
}
