/*
 * One row of the job list made of several JobParts. Setup binds each part to a job, to the remove
 * tile, or hides it, and records the job ids while queueing the stand textures. UpdateImage then
 * runs every frame from Update until every bound part has its texture, and stays idle until the
 * next Setup. A click stores the job id, or -1, on the state machine; a long press opens the
 * status screen.
 */
using JobStatus;
using Nordatro;
using Nordatro.Sort;
using Model;
using Note.UI;
using UnityEngine;

namespace Formation.UI
{
    public class JobItem : MonoBehaviour
    {
        #region member

        [SerializeField]
        private JobParts[] jobs;
        [SerializeField]
        private Nordatro.UI.UIScrollRect scroll;

        private bool finished = false;
        private int[] ids = null;

        #endregion member

        private void Update()
        {
            UpdateImage();
        }

        #region public method

        public void Setup(UserJob[] uJobs, JobView view)
        {
            // Reused when the size matches, since the scroll recycles row objects and calls Setup
            // on them again.
            if(ids == null || ids.Length != jobs.Length) { ids = new int[jobs.Length]; }

            for (var i = 0; i < jobs.Length; i++)
            {
                if (i < uJobs.Length && uJobs[i] != null)
                {
                    // Copied to a per-iteration local, so each lambda keeps its own job's id.
                    var id = uJobs[i].job_id;
                    jobs[i].onClick = () => { OnClickAction(id); };
                    jobs[i].onLongPress = () => { OnJobStatus(id); };
                    jobs[i].SetActive(true);
                    jobs[i].Setup(uJobs[i]);
                    jobs[i].SetType(view);
                    jobs[i].SetScrollRect(scroll);

                    ids[i] = id;
                    FormationManager.Asset.LoadJobStand(uJobs[i]);
                }
                else if(i == 0)
                {
                    jobs[i].onClick = () => { OnClickAction(-1); };
                    jobs[i].onLongPress = null;
                    jobs[i].SetActive(true);
                    jobs[i].Setup(null);
                    jobs[i].SetType(view);
                    jobs[i].SetScrollRect(scroll);

                    ids[i] = 0;
                }
                else
                {
                    jobs[i].SetActive(false);
                    ids[i] = 0;
                }
            }

            // Forces a new texture pass. The first pass runs without tween, so textures already
            // loaded appear at once.
            finished = false;
            UpdateImage(false);
        }

        public void UpdateImage(bool tween = true)
        {
            // finished stays true only if every SetTexture returns true. For example, if one of
            // three textures is still loading, the pass is repeated next frame.
            if (finished || ids == null) { return; }
            finished = true;

            Texture2D texture;
            for (var i = 0; i < ids.Length; i++)
            {
                // Id 0 marks the remove tile or a hidden part, which have no texture.
                if (ids[i] == 0) { continue; }

                texture = FormationManager.Asset.GetJobStand(FormationManager.Data.GetUserJob(ids[i]));
                finished &= jobs[i].SetTexture(texture, tween);
            }
        }
        #endregion public method

        #region private method

        void OnClickAction(int jobId)
        {
            SoundController.PlaySE(Nordatro.Sound.SE.TapNext);

            // Only writes the id to the blackboard; nothing in this method moves the screen
            // forward.
            FormationManager.State.JobId = jobId;
        }

        void OnJobStatus(int jobId)
        {
            SoundController.PlaySE(Nordatro.Sound.SE.TapNext);

            var userJob = FormationManager.Data.GetUserJob(jobId);
            StatusManager.Show(userJob);
        }

        #endregion private method
    }
}
