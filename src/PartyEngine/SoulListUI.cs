/*
 * Keeps a flat list of souls plus a copy split into rows, and sizes a reusable scroll by the
 * number of rows. Replacing or rebuilding the flat list regroups the rows. MakeSouls then adds or
 * removes a null entry at index 0, depending on the scene's selected party slot, before it sizes
 * the scroll and gives each row item the scroll view.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Nordatro;

namespace PartyEngine
{
    public class SoulListUI : MonoBehaviour
    {
        [SerializeField] private UIGrid grid;
        [SerializeField] private ReuseScroll scroll;
        [SerializeField] private UIScrollBar bar;
        [SerializeField] private UnityEngine.GameObject rootObject;

        /// <summary>
        /// Items per row used by SetLine; with 3, seven souls give rows of 3, 3 and 1.
        /// </summary>
        private int soulsOfLine = 3;
        private int soulLineCount = 0;
        private int soulListCount = 0;
        private int listState = 1;
        private ClientJob _selectedSoul;
        private List<ClientJob> soulList = new List<ClientJob>();
        private List<List<ClientJob>> soulLineList = new List<List<ClientJob>>();

        public int ListState { get => listState; set => listState = value; }
        /// <summary>
        /// True only when index 0 holds the null placeholder that MakeSouls inserts.
        /// </summary>
        public bool IsRemove { get => soulList.Count > 0 && soulList.First() == null; }        
        public ClientJob SelectedSoul { get => _selectedSoul; set => _selectedSoul = value; }
        /// <summary>
        /// Assigning a new list regroups the rows at once, so SoulLineList matches it.
        /// </summary>
        public List<ClientJob> SoulList { get => soulList; set { soulList = value; SetLine(); } }
        public List<List<ClientJob>> SoulLineList { get => soulLineList; }
        public void RootActive(bool value) { rootObject.gameObject.SetActive(value); }

        /// <summary>
        /// ソウルをスクロールに配置する
        /// </summary>
        public void MakeSouls()
        {
            scroll.InitPanel();
            this.soulLineCount = soulLineList.Count;
            this.soulListCount = soulList.Count;
            // A filled, non-leader slot gets the null placeholder at the front; otherwise any
            // leftover placeholder is removed.
            if (!SingletonMonoBehaviour<PartyScene>.Instance.PartySelectPair.Position.IsLeader && !SingletonMonoBehaviour<PartyScene>.Instance.PartySelectPair.IsEmpty)
            {
                Setup(true);
                soulListCount = soulListCount + 1;
                this.soulLineCount = soulLineList.Count;
            }
            else if (IsRemove)
            {
                // Removes the stale "remove" entry when the selected slot no longer allows it,
                // then takes the row count again from the rebuilt list.
                Setup(false);
                this.soulLineCount = soulLineList.Count;
            }

            // The scroll is sized in rows, not souls: seven souls plus the placeholder make eight
            // entries, which give 3 rows.
            scroll.Setup(soulLineCount, 0);
            foreach (RectTransform _parts in scroll.ListItems)
            {
                _parts.GetComponent<SoulLineParts>().SetScroll(scroll.GetComponent<UIScrollView>());
            }
        }

        /// <summary>
        /// スクロールを再構築
        /// </summary>
        public void Refresh()
        {
            scroll.Refresh();
        }

        private void SetLine()
        {
            // Pairs each item with its index and groups by index divided by soulsOfLine, so
            // indices 0-2 form row 0 and 3-5 form row 1, keeping the original order.
            soulLineList = soulList.Select((v, i) => new { v, i })
            .GroupBy(v => v.i / soulsOfLine)
            .Select(g => g.Select(v => v.v).ToList()).ToList();
        }

        public void SetClientJob(Model.UserJob[] userJobs)
        {
            // Replaces the list rather than appending to it, then regroups so the rows match the
            // new jobs.
            soulList.Clear();
            foreach (Model.UserJob userJob in userJobs)
            {
                soulList.Add(new ClientJob(userJob));
            }
            SetLine();
        }

        private void Setup(bool isRemove)
        {
            if (isRemove)
            {
                // Skipped when a placeholder is already first, so repeated MakeSouls calls don't
                // stack nulls; an empty list still gets one.
                if (soulList.Count == 0 || soulList.First() != null)
                {
                    soulLineList = null;
                    soulList.Insert(0, null);
                    SetLine();
                }
            }
            else
            {
                // Reached only when IsRemove is true, which guarantees the list is not empty.
                soulList.RemoveAt(0);
                SetLine();
            }
        }
    }
}
