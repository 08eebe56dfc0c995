/*
 * Builds the transition from the battle screen to the result screen as one tween sequence. Play
 * makes the field border and the curtain visible and starts the curtain transparent. It then
 * creates tweens that slide the party area, enemy HP, header and blaze panel away, fade in the
 * curtain, fade out the buff status and guard icon, and flatten the magic circle. Several of these
 * tweens deactivate their object when they finish, and the caller receives the sequence to run or
 * wait on.
 */
namespace BattleEngine.UI
{
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;
    using Nordatro;

    public class SwitchResult : MonoBehaviour
    {
        [SerializeField]
        private RectTransform partyArea = null;

        [SerializeField]
        private RectTransform fieldBorder = null;

        [SerializeField]
        private RectTransform enemyHp = null;

        [SerializeField]
        private RectTransform headerBase = null;

        [SerializeField]
        private RectTransform magicCircle = null;

        [SerializeField]
        private RectTransform blazeBase = null;

        [SerializeField]
        private RectTransform buffStatus = null;

        [SerializeField]
        private Image curtain = null;

        [SerializeField]
        private Image guardIcon = null;

        public Tween Play()
        {
            this.fieldBorder.gameObject.SetActive(true);
            this.curtain.gameObject.SetActive(true);

            // The curtain's alpha is zeroed so that its fade always starts from fully transparent.
            Color curtainColor = this.curtain.color;
            curtainColor.a = 0f;
            this.curtain.color = curtainColor;

            // Every duration and start time is divided by 0.375, which stretches a 0.375 s
            // timeline to one second. So 0.25 / 0.375 is about 0.667 s, 0.1875 / 0.375 is 0.5 s
            // and 0.09375 / 0.375 is 0.25 s.
            Tweener party = this.partyArea.DOAnchorPos(new Vector2(0, 121), 0.25f / 0.375f).SetEase(Ease.InQuad);
            party.OnComplete(() =>
            {
                this.partyArea.gameObject.SetActive(false);
            });

            // Only x changes. The current y is kept, so the HP panel slides sideways to x 650.
            Tweener hp = this.enemyHp.DOAnchorPos(new Vector2(650, this.enemyHp.anchoredPosition.y), 0.1875f / 0.375f).SetEase(Ease.InQuad);
            // GetComponent is used directly here, so enemyHp and buffStatus need a CanvasGroup.
            Tweener hpFade = this.enemyHp.GetComponent<CanvasGroup>().DOFade(0, 0.09375f / 0.375f);

            Tweener header = this.headerBase.DOAnchorPos(new Vector2(0, 50), 0.25f / 0.375f).SetEase(Ease.InQuad);
            header.OnComplete(() =>
            {
                this.headerBase.gameObject.SetActive(false);
            });

            Tweener curtainIn = this.curtain.DOFade(1f, 0.25f / 0.375f);
            Tweener buffFade = this.buffStatus.GetComponent<CanvasGroup>().DOFade(0, 0.25f / 0.375f);

            // Scaling y to zero flattens the circle vertically before it is hidden.
            Tweener circle = this.magicCircle.DOScale(new Vector3(1f, 0f, 1f), 0.25f / 0.375f);
            circle.OnComplete(() =>
            {
                this.magicCircle.gameObject.SetActive(false);
            });

            Tweener guard = this.guardIcon.DOFade(0, 0.25f / 0.375f);
            guard.OnComplete(() =>
            {
                this.guardIcon.gameObject.SetActive(false);
            });

            Tweener blaze = this.blazeBase.DOAnchorPos(new Vector2(-80, this.blazeBase.anchoredPosition.y), 0.25f / 0.375f).SetEase(Ease.InQuad);

            DG.Tweening.Sequence sequence = DOTween.Sequence();

            sequence.Insert(0f,     party);
            // The HP slide starts at about 0.667 s, after the party and header slides end. Its
            // fade starts at about 0.917 s and lasts 0.25 s, so both end near 1.167 s, which is
            // the full length of the sequence.
            sequence.Insert(0.25f / 0.375f, hp);
            sequence.Insert(0.34375f / 0.375f, hpFade);
            sequence.Insert(0f,     header);
            sequence.Insert(0f,     curtainIn);
            sequence.Insert(0f,     buffFade);
            sequence.Insert(0f,     circle);
            sequence.Insert(0f,     guard);
            sequence.Insert(0f,     blaze);

            return sequence;
        }

        public void Reset()
        {
        }
    }
}
