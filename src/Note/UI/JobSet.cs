/*
 * One scroll row of the job list, filled by row index: it maps its JobParts slots onto a window of
 * SortJobIds, wires their handlers, requests stand images, then retries portraits through
 * UpdateImage until every slot has one.
 */
using Nordatro;
using Nordatro.Sort;
using Model;
using Note;
using UnityEngine;

namespace Note.UI
{
	public class JobSet : MonoBehaviour, IReuseItem
	{
		[SerializeField] private JobParts[] jobs = null;

		private bool finished = false;
		/// <summary>
		/// このセットに入っているジョブのID
		/// </summary>
		private int[] ids = null;

		public void UpdateItem(int index)
		{
			var data = NoteManager.Data;
			int sortCount = data.SortJobIds.Length;
			int itemCount = jobs.Length;
			// With three slots, row 2 covers positions 6 to 8; if only 7 ids exist, slots for 7
			// and 8 are hidden and their ids set to 0, which UpdateImage skips.
			int min = index * itemCount;
			int max = min + itemCount;
			if (ids == null)
			{
				ids = new int[itemCount];
			}

			int arrayIndex = 0;
			for (int sortIndex = min; sortIndex < max; sortIndex++)
			{
				if (sortIndex < sortCount)
				{
					ids[arrayIndex] = data.SortJobIds[sortIndex];

					var uJob = data.GetUserJob(ids[arrayIndex]);
					// The handlers capture this slot's user job, and are replaced each time the
					// row is reused.
					jobs[arrayIndex].onClick = () => 
					{
						SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
						NoteManager.State.ChangeJobId = uJob.job_id;
					};
					jobs[arrayIndex].onLongPress = () =>
					{
						SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
						JobStatus.StatusManager.Show(uJob);
					};
					jobs[arrayIndex].SetActive(true);
					jobs[arrayIndex].Setup(uJob);
					NoteManager.Asset.LoadJobStand(uJob);
				}
				else
				{
					ids[arrayIndex] = 0;
					jobs[arrayIndex].SetActive(false);
				}
				arrayIndex++;
			}

			// Clears the retry flag and shows already loaded textures at once, without fading.
			finished = false;
			UpdateImage(false);
		}

		public void UpdateImage(bool tween = true)
		{
			if (finished || ids == null) return;
			// Stays true only if every filled slot's SetTexture returns true; one missing texture
			// leaves it false so the next call retries.
			finished = true;

			for (int i = 0; i < ids.Length; i++)
			{
				if (0 < ids[i])
				{
					var tex = NoteManager.Asset.GetJobStand(NoteManager.Data.GetUserJob(ids[i]));
					finished &= jobs[i].SetTexture(tex, tween);
				}
			}
		}

		public void SetScrollView(UIScrollView scrollView)
		{
			foreach(var js in jobs)
				js.SetScrollView(scrollView);
		}

		public void SetType(JobView view)
		{
			foreach (var js in jobs)
				js.SetType(view);
		}
	}
}
