/*
 * Shows download tips in a text label. With one tip it fades that text in once. With several it
 * starts at a random tip and cycles through the array: each tip fades in, holds about four seconds
 * and fades out. The cycle is an iterator stepped by hand once per Update, so it pauses while the
 * object is inactive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Model;
using UnityEngine;
using UnityEngine.UI;


namespace DownloaderEngine
{
    public class DownloadMessage : MonoBehaviour
    {

        [SerializeField]
        private Text message = null;

        /// <summary>
        /// Current tip cycle. It stays null until SetTips gets two or more tips, which keeps Update
        /// idle.
        /// </summary>
        private IEnumerator loopTips;

        private Tip[] tips;

        private int index = 0;

        private void Update()
        {
            // When a cycle finishes, move to the next tip and wrap: with 3 tips, index 2 becomes
            // 3, fails the bound and resets to 0.
            if (loopTips != null && !loopTips.MoveNext())
            {
                if (tips.Length <= ++index)
                {
                    index = 0;
                }

                loopTips = LoopTips(tips[index].text);
            }
        }

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        public void SetTips(Tip[] tips)
        {

            if (tips.Length == 0)
            {
                return;
            }

            if (1 < tips.Length)
            {
                this.tips = tips;
                // The int overload of Random.Range excludes its maximum, so the start index is 0
                // to Length-1.
                index = UnityEngine.Random.Range(0, tips.Length);
                loopTips = LoopTips(tips[index].text);
            }
            else
            {
                ShowTips(tips[0].text);

            }
        }

        private void ShowTips(string text)
        {
            var color = message.color;
            color.a = 0;
            message.color = color;
            message.text = text;
            LeanTween.alpha(message, 1, 0.5f); //uGUI.Text
        }

        private IEnumerator LoopTips(string text)
        {

            // Alpha is forced to zero first so each fade starts from invisible, even if an earlier
            // fade was cut short.
            var color = message.color;
            color.a = 0;
            message.color = color;
            message.text = text;

            bool isTween = true;
            LeanTween.alpha(message, 1, 0.5f)
                .setOnComplete(() =>
                {
                    isTween = false;
                });

            while (isTween)
            {
                yield return null;
            }

            float counter = 0;
            while (counter < 4.0f)
            {
                counter += Time.deltaTime;
                yield return null;
            }

            isTween = true;
            LeanTween.alpha(message, 0, 0.5f)
                .setOnComplete(() =>
                {
                    isTween = false;
                });

            while (isTween)
            {
                yield return null;
            }

        }
    }
}
