/*
 * Runs a data-loading coroutine frame by frame as a wave action and ends the action once that
 * coroutine finishes. Each step that continues also pumps a pool of slots holding queued load
 * coroutines, so several loaders advance in the same frame.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine.Task.Wave
{
    public partial class ActionDataSet : WaveActionTask
    {
        IEnumerator enumerator;
        /// <summary>
        /// Five slots, so at most five loaders advance per frame; the rest wait in loadQueue in
        /// order.
        /// </summary>
        IEnumerator[] loadArray = new IEnumerator[5];
        Queue<IEnumerator> loadQueue = new Queue<IEnumerator>();

        public ActionDataSet()
        {
        }

        bool IsLoadAsset
        {
            get { return 0 < this.loadQueue.Count || this.loadArray.Any(load => load != null); }
        }

        protected override void OnExecute()
        {
            this.enumerator = DataSet();
        }

        protected override void OnUpdate()
        {
            if (this.enumerator != null)
            {
                if (this.enumerator.MoveNext())
                {
                    ExecuteLoadQueue();
                }
                else
                {
                    this.enumerator = null;
                }
            }
            if (this.enumerator == null)
            {
                EndAction();
            }
        }

        void ExecuteLoadQueue()
        {
            // An empty slot takes the next queued loader before advancing it, and a loader whose
            // MoveNext returns false frees its slot for the next frame.
            for (int i = 0, max = this.loadArray.Length; i < max; i++)
            {
                if (this.loadArray[i] == null && 0 < this.loadQueue.Count)
                {
                    this.loadArray[i] = this.loadQueue.Dequeue();
                }
                if (this.loadArray[i] != null && !this.loadArray[i].MoveNext())
                {
                    this.loadArray[i] = null;
                }
            }
        }

        /// <summary>
        /// Yields each frame until the sound-effect load callback clears isLoad, so as a queued
        /// loader it holds a slot until loading completes.
        /// </summary>
        IEnumerator LoadSound(params int[] ids)
        {
            bool isLoad = true;
            Nordatro.SoundController.LoadSE(() => isLoad = false, ids);

            while (isLoad)
                yield return null;
        }
    }
}
