/*
 * Prepares and opens the status screen. OnExecute switches on the camera, the canvas and its
 * panels and resets the canvas animator to Hide. The LoadSetup coroutine then loads the
 * background, the sprite atlas and the job picture one after another and fills the panels from
 * StatusData. It then plays the entrance: canvas Show first, then the job picture and the chart
 * tween. OnUpdate steps the coroutine once per frame and ends the action once it is exhausted and
 * the load queue is empty.
 */
namespace JobStatus.Task
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;

    using AssetLoad;
    using Nordatro;

    /// <summary>
    /// ステータス画面の準備を行うアクション.
    /// </summary>
    public class ActionSetup : CustomAcrionTask
    {
        private IEnumerator enumerator;
        private Queue<IEnumerator> loadQueue = new Queue<IEnumerator>();

        protected override string info { get { return "LoadSetup"; } }

        protected override void OnExecute()
        {
            // Panels are activated here, before LoadSetup runs, so that Character.SetActive and
            // AnimatorEnable put their animators into the hidden state before any Show bool is
            // set.
            StatusManager.Instance.SetActive(true);
            StatusManager.UI.Character.SetActive(true);
            StatusManager.UI.Header.SetActive(true);
            StatusManager.UI.Parameter.SetActive(true);
            StatusManager.UI.Skill.SetActive(true);
            StatusManager.UI.AnimatorEnable(true);
            this.enumerator = this.LoadSetup();
        }

        protected override void OnUpdate()
        {
            if (this.enumerator != null && !this.enumerator.MoveNext())
                this.enumerator = null;

            if (0 < this.loadQueue.Count)
            {
                if (!this.loadQueue.Peek().MoveNext())
                    this.loadQueue.Dequeue();
            }
            else if (this.enumerator == null)
                this.EndAction();
        }

        private IEnumerator LoadSetup()
        {
            StatusData data = StatusManager.Data;
            StatusAsset asset = StatusManager.Asset;

            // 背景を読み込む.
            IEnumerator load = asset.LoadBG();
            while (load.MoveNext())
                yield return null;

            // The background is activated before SetMaterial because SetMaterial restarts the Show
            // animation only while the animator is active and enabled.
            StatusManager.UI.BG.SetActive(true);
            StatusManager.UI.BG.SetMaterial(asset.Background());

            // スプライトを読み込む.
            load = asset.LoadSprites();
            while (load.MoveNext())
                yield return null;

            if (StatusManager.IsDebug)
            {
                load = this.LoadDebug();
                while (load.MoveNext())
                    yield return null;
            }

            // ジョブを読み込む.
            load = asset.LoadJob(data.Job.texture_id);
            // LoadJob was given Data.Job.texture_id, so StatusManager.Show must have set the job
            // before setup starts.
            while (load.MoveNext())
                yield return null;

            // ジョブページ情報を更新する.
            StatusManager.UI.Character.SetPicture(asset.JobStandLL());
            // Header, Parameter and Skill all read the shared Data and Asset, so they run only
            // after all three loads have finished.
            StatusManager.UI.Header.UpdateData();
            StatusManager.UI.Parameter.UpdateData();
            StatusManager.UI.Skill.UpdateData();
            StatusManager.UI.SetShow(true);

            // UIの登場演出が終わるまで待つ.
            Animator animator = StatusManager.UI.UIAnimator;
            while (true)
            {
                yield return null;

                var info = animator.GetCurrentAnimatorStateInfo(0);
                // Waits until the canvas Show state has played through; the picture and chart
                // start only after that.
                if (info.IsName("Show") && 1f <= info.normalizedTime)
                    break;
            }

            // ジョブ画像とチャートの表示開始.
            StatusManager.UI.Character.SetShow(true);
            // The chart begins growing together with the picture's entrance, not after it.
            StatusManager.UI.Parameter.StartTween();

            // ジョブ画像登場演出が終わるまで待つ.
            animator = StatusManager.UI.Character.Animator;
            while (true)
            {
                yield return null;

                var info = animator.GetCurrentAnimatorStateInfo(0);
                if (info.IsName("Show") && 1f <= info.normalizedTime)
                    break;
            }
        }

        private IEnumerator LoadDebug()
        {
            Model.UserJob[] jobs = null;
            ApiCall.GetUserJobs(data => { jobs = data.user_jobs; });
            while (jobs == null)
                yield return null;

            StatusManager.Data.SetUserjob(jobs[Random.Range(0, jobs.Length)]);

            yield break;
        }
    }
}
