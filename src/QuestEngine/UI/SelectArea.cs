/*
 * Builds the transition played when an area is picked. The area panel slides left, shrinks and
 * fades out. At the same time the select panel moves to the centre, then flies toward the lower
 * right while shrinking to nothing and rotating. Meanwhile the map zooms and rotates, and a white
 * overlay fades in. Play returns the combined sequence, and Reset puts back the map mover and area
 * panel state that Play changes.
 */
namespace QuestEngine.UI
{
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;

    public class SelectArea : MonoBehaviour
    {
        [SerializeField]
        private RectTransform mapMover;
        [SerializeField]
        private RectTransform areaFade;
        [SerializeField]
        private RectTransform selectArea;
        [SerializeField]
        private Image whiteMask;

        public Tween Play()
        {
            // Each duration is a base time divided by 0.6, which plays every step at 0.6 speed:
            // 0.52 / 0.6 is about 0.867 s.
            var moverScale = mapMover.DOScale(Vector3.one * 2f, 0.52f / 0.6f)
                .SetEase(Ease.InOutQuad);

            var moverRotate = mapMover.DORotate(new Vector3(0, 0, -30f), 0.52f / 0.6f)
                .SetEase(Ease.InOutQuad);

            // The map scale and rotation run side by side in one sequence so they can be joined as
            // a single unit below.
            var mover = DOTween.Sequence();
            mover.Append(moverScale);
            mover.Join(moverRotate);

            var areaX = areaFade.DOAnchorPos(new Vector2(-150f, 0), 0.54f / 0.6f)
                .SetEase(Ease.OutQuad);

            var areaXScale = areaFade.DOScale(Vector3.one * 0.8f, 0.54f / 0.6f)
                .SetEase(Ease.OutQuad);

            // areaFade must carry a CanvasGroup, which drives the fade of the whole panel.
            var areaFadeOut = areaFade.GetComponent<CanvasGroup>()
                .DOFade(0, 0.54f / 0.6f);

            var area = DOTween.Sequence();
            area.Append(areaX);
            area.Join(areaXScale);
            area.Join(areaFadeOut);


            var selectMove = selectArea.DOAnchorPos(Vector2.zero, 0.32f / 0.6f)
                .SetEase(Ease.OutCubic);

            var selectX = selectArea.DOAnchorPos(new Vector2(200f, -100f), 0.52f / 0.6f)
                .SetEase(Ease.InSine);

            var selectScale = selectArea.DOScale(Vector3.zero, 0.52f / 0.6f)
                .SetEase(Ease.InOutQuad);

            var selectRotate = selectArea.DORotate(new Vector3(0, 0, -30f), 0.52f / 0.6f)
                .SetEase(Ease.InQuad);

            var whiteIn = whiteMask.DOFade(1, 0.3f)
                .SetDelay(0.34f / 0.6f);

            // selectMove runs from 0 to about 0.533 s. selectX is appended after it and ends about
            // 1.4 s. Each Join starts where the last appended tween began, so the scale, rotation,
            // map mover and white fade all start at about 0.533 s.
            var select = DOTween.Sequence();
            select.Append(selectMove);
            select.Append(selectX);
            select.Join(selectScale);
            select.Join(selectRotate);
            select.Join(mover);
            select.Join(whiteIn);


            // The area fade and the select sequence both start at time 0, so the whole transition
            // lasts as long as the longer of the two.
            var play = DOTween.Sequence();
            play.Append(area);
            play.Join(select);

            return play;
        }

        public void Reset()
        {
            mapMover.localScale = Vector3.one;
            mapMover.localRotation = Quaternion.identity;

            var cg = areaFade.GetComponent<CanvasGroup>();
            cg.alpha = 1;
            areaFade.anchoredPosition = Vector2.zero;
            areaFade.localScale = Vector3.one;
        }
    }
}
