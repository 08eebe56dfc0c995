/*
 * Shows the outcome of a slot draw: Setup hides every pooled SlotDrop, fills one per result item
 * (cloning the first drop under layout when the pool is short) and prepares the ResultDrop
 * iterator. Update steps that iterator by hand each frame; it waits for the Show animation to end,
 * then plays the drops one after another. While it runs, OnClose only requests a skip; once it has
 * finished, OnClose starts the close animation and resets SlotCount, and Update deactivates the
 * object after the Hide clip ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.UI
{
    public class SlotResult : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private RectTransform layout;
        [SerializeField]
        private Text title;
        [SerializeField]
        private List<SlotDrop> drops;
        /// <summary>
        /// Iterator stepped by Update rather than StartCoroutine; non-null means the drop sequence
        /// is still running.
        /// </summary>
        private IEnumerator enumerator;
        /// <summary>
        /// Set by OnClose during the sequence to cut the drop animations short.
        /// </summary>
        private bool dropSkip;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup(Model.SlotMachineResult reuslt)
        {
            // Hides all pooled drops first, so leftovers from a larger earlier result do not stay
            // visible.
            for (int i = 0; i < drops.Count; i++)
            {
                drops[i].SetActive(false);
            }

            title.text = reuslt.result_text;

            for (int i = 0; i < reuslt.result_items.Length; i++)
            {
                SlotDrop drop = null;

                if (i < drops.Count)
                {
                    drop = drops[i];
                }
                else
                {
                    // The pool grows permanently, because clones are kept in drops and reused by
                    // later calls; localScale is reset to one after reparenting so the clone
                    // matches its siblings.
                    drop = GameObject.Instantiate(drops[0]);
                    Transform tr = drop.transform;
                    tr.SetParent(layout);
                    tr.localScale = Vector3.one;
                    drops.Add(drop);
                }

                drop.SetActive(true);
                drop.Setup(reuslt.result_items[i]);
            }

            // Only creates the iterator; nothing runs until the next Update.
            enumerator = ResultDrop();
        }

        private IEnumerator ResultDrop()
        {
            // Waits until the Show clip has passed its end (normalizedTime strictly greater than
            // 1).
            while (true)
            {
                var info = animator.GetCurrentAnimatorStateInfo(0);

                if (info.IsName("Show") && 1f < info.normalizedTime)
                {
                    break;
                }

                yield return null;
            }

            this.dropSkip = false;
            int index = 0;
            SlotDrop lastDrop = null;
            bool skipped = false;

            // Walks the pool in order, including deactivated drops, and waits only on those whose
            // PlayAnimation returns true; the next drop starts once the current one reaches
            // normalizedTime 0.5, so animations overlap.
            while (!skipped && index < this.drops.Count)
            {
                var drop = this.drops[index];

                if (drop.PlayAnimation())
                {
                    lastDrop = drop;

                    while (lastDrop.normalizedTime < 0.5f)
                    {
                        if (this.dropSkip)
                        {
                            skipped = true;
                            break;
                        }

                        yield return null;
                    }
                }

                ++index;
            }

            // Without a skip, waits for the last started drop to finish its full animation.
            while (!skipped && lastDrop != null && lastDrop.normalizedTime < 1f)
            {
                yield return null;
            }

            // On skip, every drop in the pool jumps to its end state.
            if (this.dropSkip)
            {
                index = 0;

                while (index < this.drops.Count)
                {
                    this.drops[index].FinishAnimation();
                    ++index;
                }
            }
        }

        private void Update()
        {
            // MoveNext runs once per frame; when it returns false the field is cleared, so OnClose
            // then closes instead of skipping.
            if (this.enumerator != null && !this.enumerator.MoveNext())
            {
                this.enumerator = null;
            }

            if (this.enumerator == null)
            {
                var info = this.animator.GetCurrentAnimatorStateInfo(0);

                if (info.IsName("Hide") && 1f <= info.normalizedTime)
                {
                    this.SetActive(false);
                }
            }
        }
        /// <summary>
        /// A press during the sequence only skips; a later press closes.
        /// </summary>
        public void OnClose()
        {
            if (this.enumerator == null)
            {
                this.animator.SetBool("IsClose", true);
                GachaScene.State.SlotCount = 0;
            }
            else
            {
                this.dropSkip = true;
            }
        }
    }
}
