/*
 * Builds the selection animation with DOTween and returns the running sequence, so callers can
 * wait on it or kill it. Play takes the select effect from the particle object and chains the
 * timed steps. Reset restores only the list's alpha, position and scale, and leaves the icon and
 * the white mask as the sequence left them.
 */
using UnityEngine;
using ISelectEffect = WarRoom.UI.ISelectEffect;
using UnityEngine.UI;
using DG.Tweening;

namespace EventQuestEngine.UI
{
    public class SelectTween : MonoBehaviour
    {
        [SerializeField]
        RectTransform listFade = default;
        [SerializeField]
        RectTransform selectItem = default;
        [SerializeField]
        RectTransform particle = default;
        [SerializeField]
        Image whiteMask = default;

        public Tween Play()
        {
            // The interface is looked up by type, because GetComponent cannot take it as a generic
            // argument.
            var effect = particle.GetComponent(typeof(ISelectEffect)) as ISelectEffect;
            var fader = listFade.GetComponent<CanvasGroup>();

            //====供物リストをフェードさせて見えなくする

            //左にスライドしていく
            var listTween = listFade.DOAnchorPos(new Vector2(-500f, 0f), 0.5f).SetEase(Ease.InQuad);

            //フェードしていく
            var fadeTween = fader.DOFade(0f, 0.5f).SetEase(Ease.InQuad);

            //====供物アイコンを拡大させながら回転させる

            //拡大
            var iconScale = selectItem.DOScale(Vector3.one * 1.3f, 40 / 60f).SetEase(Ease.OutQuad);

            //左に回転
            var iconRotate = selectItem.DORotate(new Vector3(0f, 0f, 10f), 40 / 60f).SetEase(Ease.OutQuad);

            //====供物アイコンを下に落としながら消滅させる

            //下に下がっていく
            var iconMoveDown = selectItem.DOAnchorPos(new Vector2(0f, 420f), 50 / 60f).SetEase(Ease.InQuad);

            //縮小
            var iconDisappear = selectItem.DOScale(Vector3.zero, 50 / 60f).SetEase(Ease.InQuad);

            //右に回転
            var iconUnRotate = selectItem.DORotate(new Vector3(0f, 0f, -40f), 50 / 60f).SetEase(Ease.InQuad);

            //====ホワイトマスクをフェードさせる

            var whiteFadeout = whiteMask.DOFade(1f, 32 / 60f)
                .OnStart(() => whiteMask.gameObject.SetActive(true));

            // Joins start with the last Append, and each Append waits for everything before it.
            // The list and icon group runs from 0 to 0.667s, and the drop runs from 0.667 to 1.5s.
            // The effect fires at 1.5s, a pause lasts until 2.333s, and the white fade ends near
            // 2.867s.
            var sequence = DOTween.Sequence()
                .Append(listTween)
                .Join(fadeTween)
                .Join(iconScale)
                .Join(iconRotate)
                .Append(iconMoveDown)
                .Join(iconDisappear)
                .Join(iconUnRotate)
                .AppendCallback(() => effect.ShowEffect())
                .AppendInterval(50 / 60f)
                .Append(whiteFadeout)
                .Play();

            return sequence;
        }

        public void Reset()
        {
            var fader = listFade.GetComponent<CanvasGroup>();
            fader.alpha = 1f;
            listFade.anchoredPosition = Vector2.zero;
            listFade.localScale = Vector3.one;
        }
    }
}
