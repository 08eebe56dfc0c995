/*
 * One job tile, shown either as an owned job with its rank icon and portrait or as the unknown
 * image. Each Setup stores the data and calls Init, which starts SetJobImage for an owned job.
 * Update steps that coroutine once a frame, so the portrait appears once the manager's
 * LoadJobImages has cached the texture for the job's texture_id. Taps open the job status only for
 * owned jobs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Model;

namespace CollectionEngine.UI
{
	public class JobParts : MonoBehaviour
	{
		[SerializeField] UIDragCamera dragCamera;
		[SerializeField] RawImage jobImage;
		[SerializeField] Image rankIcon;
		[SerializeField] GameObject unknownImage;
		[SerializeField] GameObject loadingIcon;
		/// <summary>
		/// Passes drags on this tile to the scroll of the row (JobUnit) that holds it.
		/// </summary>
		[SerializeField] Nordatro.UI.UIDragRect drag;

		public Job Job { get; private set; }
		//--- User ---
		UserJob userJob;

		//――フレーム分割コルーチン
		IEnumerator setJobImage;

		//--- Public ---
		public void Setup(Job job, UIDraggableCamera draggable)
		{
			dragCamera.draggableCamera = draggable;

			// Data
			userJob = null;
			// Job is kept even when the job is unowned, so the list can still sort and filter this
			// tile.
			Job = job;
			Init();
		}

		public void Setup(UserJob userJob, UIDraggableCamera draggable)
		{
			dragCamera.draggableCamera = draggable;

			// Data
			this.userJob = userJob;
			Job = userJob.job;
			Init();
		}

		/// <summary>
		/// A tile of a scroll row: the owned job, or the unknown image when userJob is null.
		/// </summary>
		public void Setup(UserJob userJob)
		{
			this.userJob = userJob;
			Job = userJob != null ? userJob.job : null;
			Init();
		}

		public void SetActive(bool value) { gameObject.SetActive(value); }

		public void SetScroll(Nordatro.UI.UIScrollRect scroll) { drag.uiScrollRect = scroll; }

		//--- Private ---
		void Init()
		{
			jobImage.enabled = false;
			// Clearing setJobImage here stops any portrait poll left from an earlier Setup.
			if (userJob == null)
			{
				// UnKnownパーツ
				setJobImage = null;
				unknownImage.SetActive(true);
				loadingIcon.SetActive(false);
				rankIcon.gameObject.SetActive(false);
			}
			else
			{
				// Normalパーツ
				unknownImage.SetActive(false);
				loadingIcon.SetActive(true);
				rankIcon.gameObject.SetActive(true);
				rankIcon.sprite = Nordatro.UI.IconAtlas.JobRarityIcon(Job.rarity);
				rankIcon.SetNativeSize();

				setJobImage = SetJobImage();
			}
		}

		void Update()
		{
			if (setJobImage != null)
			{
				if (!setJobImage.MoveNext()) setJobImage = null;
			}
		}

		void OnClick()
		{
			if (userJob != null)
			{
				Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
				JobStatus.StatusManager.Show(userJob);
			}
		}

		IEnumerator SetJobImage()
		{
			if(userJob == null) yield return null;
			// Polls the cache every frame until the texture exists; the loading icon stays until
			// then.
			while (true)
			{
				jobImage.texture = CollectionScene.Manager.GetJobImage(Job.texture_id);
				if (jobImage.texture != null) break;
				yield return null;
			}
			loadingIcon.SetActive(false);
			jobImage.enabled = true;
			jobImage.SetNativeSize();
		}
	}
}
