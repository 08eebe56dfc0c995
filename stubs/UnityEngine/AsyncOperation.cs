// Stand-in for the Unity engine: UnityEngine.AsyncOperation and its kinds, completed by the frame loop.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        bool done;
        float progressValue;
        Action<AsyncOperation> completedHandlers;
        internal Action onFinish;

        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : (allowSceneActivation ? progressValue : Math.Min(progressValue, 0.9f)); } }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed
        {
            add { if (done) { if (value != null) value(this); } else completedHandlers += value; }
            remove { completedHandlers -= value; }
        }

        internal void SetProgress(float p) { progressValue = p; }
        internal bool CanFinish { get { return allowSceneActivation; } }
        internal void Finish()
        {
            if (done) return;
            done = true;
            progressValue = 1f;
            if (onFinish != null) onFinish();
            if (completedHandlers != null) completedHandlers(this);
        }
    }
}
