/*
 * Action that fades a white mask on the receiver UI in or out over 0.4 seconds and ends itself
 * when the fade finishes. OnExecute picks an enumerator from the type field, and OnUpdate advances
 * it one step per update instead of handing it to Unity's coroutine runner.
 */
using System;
using System.Collections;
using UnityEngine;


namespace QuestEngine.Task
{
    /// <summary>
    /// ホワイトマスク
    /// </summary>
    public class ActionWhiteMask : QuestActionTask
    {
        public enum Type
        {
            Open,
            Close,
        }

        public Type type;

        private IEnumerator enumerator;

        
        protected override string info
        {
            get { return "WhiteMask [" + type + "]"; }
        }
        
        
        /// <summary>
        /// 実行
        /// </summary>
        protected override void OnExecute()
        {
            // Open runs FadeOut and Close runs FadeIn; any other value leaves the enumerator null,
            // so the next update ends the action at once.
            switch(type)
            {
            case Type.Open:
                enumerator = FadeOut();
                break;

            case Type.Close:
                enumerator = FadeIn();
                break;

            default:
                enumerator = null;
                break;
            }
        }


        /// <summary>
        /// 更新
        /// </summary>
        protected override void OnUpdate()
        {
            if (enumerator != null)
            {
                // MoveNext returns false once the fade has finished; the null check below then
                // ends the action in the same update.
                if (!enumerator.MoveNext())
                {
                    enumerator = null;
                }
            }

            if (enumerator == null)
            {
                EndAction();
            }
        }


        /// <summary>
        /// Receiver and mask are turned on before the fade so it can be seen. The loop yields once
        /// per update until the tween's completion callback clears isTween.
        /// </summary>
        private IEnumerator FadeIn()
        {
            UI.Receiver receiver = QuestScene.UI.Receiver;
            receiver.SetActive(true);
            receiver.WhiteMask.SetActive(true);

            // 終了待ち
            bool isTween = true;
            receiver.WhiteMask.FadeIn(0.4f, () => {
                isTween = false;
            });
            while(isTween) yield return null;
        }
                        

        private IEnumerator FadeOut()
        {
            UI.Receiver receiver = QuestScene.UI.Receiver;

            // 終了待ち
            bool isTween = true;
            receiver.WhiteMask.FadeOut(0.4f, () => {
                isTween = false;
            });
            while(isTween) yield return null;

            // These are hidden only after the fade-out completes, so the fade stays visible until
            // its end.
            receiver.SetActive(false);
            receiver.WhiteMask.SetActive(false);
        }
    }
}
