/*
 * Fades a full-screen raw image in and out over the story screen and turns a tap on it into a Next
 * event for the story manager. Show draws the material's luminance texture at native size and
 * starts from transparent white, so every fade-in rises from alpha 0. Each fade calls its callback
 * only once the tween finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

namespace Story.UI
{
    public class Cover : MonoBehaviour
    {
        [SerializeField] private RawImage uiImage;

        public bool IsActive => this.gameObject.activeSelf;

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        public void Show(float time, Material mat, Action onComplete)
        {
            this.uiImage.gameObject.SetActive(true);
            this.uiImage.texture = mat.GetLuminanceTex();
            this.uiImage.material = mat;
            this.uiImage.SetNativeSize();
            var color = Color.white;
            color.a = 0f;
            this.uiImage.color = color;

            this.uiImage.DOFade(1f, time).OnComplete(() =>
            {
                onComplete();
            });
        }

        public void Hide(float time, Action onComplete)
        {
            this.uiImage.DOFade(0, time).OnComplete(() =>
            {
                onComplete();
            });
        }

        public void TapNext()
        {
            StoryManager.Instance.SendEvent(Task.EventKey.Next);
        }
    }
}
