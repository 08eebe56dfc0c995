/*
 * Shows the materials won by a draw as a grid of icons that fade in and then animate one after
 * another. Setup must run first: it sets the background, makes the group transparent and binds one
 * icon per material, cloning the first icon when the pool is too small. Play then starts the
 * coroutine that Update advances each frame, Skip cuts it short, and IsPlaying stays true while it
 * runs.
 */
namespace GachaEngine.UI
{
    using DG.Tweening;
    using Nordatro;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UI = UnityEngine.UI;

    public class DropMateria : MonoBehaviour
    {
        [SerializeField] UI.RawImage background;
        [SerializeField] private UnityEngine.CanvasGroup canvasGroup;
        [SerializeField] private RectTransform grid;
        [SerializeField] private List<MateriaIcon> drops;

        private IEnumerator enumerator;
        private bool skip;

        public bool IsPlaying { get { return enumerator != null; } }

        private void Update()
        {
            if (enumerator != null)
            {
                if (!enumerator.MoveNext()) { enumerator = null; }
            }
        }

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        public void Setup(DrawGacha draw)
        {
            background.material = draw.Basement;
            background.texture = background.material.GetLuminanceTex();
            background.SetNativeSize();

            canvasGroup.alpha = 0.0f;

            // Hides every pooled icon first, so icons beyond this draw's count stay hidden; clones
            // stay in drops and are reused by later setups.
            foreach (MateriaIcon drop in drops) { drop.SetActive(false); }

            for (int i = 0; i < draw.Result.user_materials.Length; i++)
            {
                MateriaIcon ins;
                if (drops.Count <= i)
                {
                    // Clones come from drops[0], so the serialized list needs at least one icon.
                    // Example: with 3 pooled icons and 5 materials, icons 3 and 4 are cloned,
                    // parented to the grid and added.
                    ins = GameObject.Instantiate(drops[0]);
                    drops.Add(ins);
                    var transform = ins.transform;
                    transform.SetParent(grid);
                    transform.localPosition = Vector3.zero;
                    transform.localScale = Vector3.one;
                }
                else
                {
                    ins = drops[i];
                }
                ins.SetActive(true);
                ins.Setup(draw.Result.user_materials[i].Material());
            }
            enumerator = null;
        }

        public void Play()
        {
            enumerator = ResultDrop();
        }

        public void Skip()
        {
            skip = true;
        }

        IEnumerator ResultDrop()
        {
            var fade = canvasGroup.DOFade(1.0f, 0.5f);
            while (fade.IsPlaying()) { yield return null; }
            // Reset only after the fade, so a Skip made during the fade is discarded.
            skip = false;

            bool skipped = false;
            int index = 0;
            MateriaIcon lastDrop = null;
            // Starts each icon and waits until it is halfway through its animation before starting
            // the next; icons whose PlayAnimation returns false are passed over without waiting,
            // and a Skip ends the loop.
            while (!skipped && index < drops.Count)
            {
                if (drops[index].PlayAnimation())
                {
                    lastDrop = drops[index];
                    while (lastDrop.normalizedTime < 0.5f)
                    {
                        if (skip) { skipped = true; break; }
                        yield return null;
                    }
                }
                ++index;
            }
            // Without a skip, waits for the last icon that played to reach the end of its
            // animation before finishing.
            while (!skipped && lastDrop != null && lastDrop.normalizedTime < 1.0f) { yield return null; }

            // On skip, every icon in the pool is jumped to its last frame; FinishAnimation does
            // nothing for icons whose animator is inactive.
            if (skip)
            {
                 index = 0;
                while (index < drops.Count)
                {
                    drops[index].FinishAnimation();
                    ++index;
                }
            }
        }
    }
}
