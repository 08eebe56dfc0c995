/*
 * Drives a loading screen that shows a background and a rotating tip. SetActive(true) hides the
 * tips animator and queues the background load, and Update advances up to three hand-stepped
 * coroutines one step per frame. Init shows a random unread cached tip, or fetches hints from the
 * API when none are unread. TipsRead acts only when loading and setup are idle: it closes the
 * screen if IsClose is set, otherwise it shows another tip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace Nordatro
{
	public class TipsLoading : MonoBehaviour
	{
		[SerializeField]
		TipsAnimator tipsAnimator;
		[SerializeField]
		NowLoading nowLoading;
		[SerializeField]
		GameObject touchStart;
		[SerializeField]
		RawImage background;

		/// <summary>
		/// Each iterator is stepped by Update and set to null when it finishes, so a non-null value
		/// means that stage is still running, which the Is* properties report.
		/// </summary>
		IEnumerator loadBG, loadTips, setupTips;
		List<TipsData> tipsList = new List<TipsData>();
		int weaponId;

		public bool IsCompleted
		{
			get{ return !IsLoadTips && !IsSetupTips; }
		}

		public bool IsLoadTips
		{
			get{ return loadTips != null; }
		}

		public bool IsSetupTips
		{
			get{ return setupTips != null; }
		}

		public bool IsActive
		{
			get{ return gameObject.activeSelf; }
		}

		public bool IsClose { get; set; }

		public void SetActive(bool value)
		{
			if (value)
			{
				IsClose = false;
				tipsAnimator.gameObject.SetActive(false);
				loadBG = LoadBG();
			}
			else
			{
				loadBG = null;
				tipsAnimator.Reset();
				background.enabled = false;
				AssetLoad.Unloader.Material(background.material);
				background.material = null;
			}
			// Showing the screen shows the loading indicator and hides the touch-start object;
			// hiding it does the reverse.
			LoadingEnable(value);
			gameObject.SetActive(value);
		}

		IEnumerator LoadBG()
		{
			if (background != null)
			{
				using (var asset = new AssetLoad.BackgroundParts(0))
				{
					var load = asset.LoadBundle();
					while (load.MoveNext()) yield return null;

					var name = "tactics_bar";
					background.enabled = true;
					background.material = asset.LoadYCgACo(name);
				}
			}
		}

		public void LoadingEnable(bool value)
		{
			nowLoading.SetActive(value);
			nowLoading.SetShadow(!value);
			touchStart.SetActive(!value);
		}

		public void Init(int weaponId)
		{
			this.weaponId = weaponId;

			var unreadList = tipsList.Where(tips => !tips.IsRead).ToArray();
			if (0 < unreadList.Length)
			{
				var index = Random.Range(0, unreadList.Length);
				SetTips(unreadList[index]);
			}
			else
			{
				loadTips = LoadTips();
			}
		}

		void SetTips(TipsData data)
		{
			// An animator that is already active swaps its tip through SetTips; an inactive one,
			// as after SetActive(true), is started through StartTips.
			if (tipsAnimator.gameObject.activeSelf)
			{
				setupTips = tipsAnimator.SetTips(data, weaponId);
			}
			else
			{
				setupTips = tipsAnimator.StartTips(data, weaponId);
			}
		}

		void Update()
		{
			if (loadBG != null && !loadBG.MoveNext()) loadBG = null;
			if (loadTips != null && !loadTips.MoveNext()) loadTips = null;
			if (setupTips != null && !setupTips.MoveNext()) setupTips = null;
		}

		public void TipsRead()
		{
			if (!IsCompleted) return;

			if (IsClose)
			{
				SetActive(false);
				return;
			}

			var unreadList = tipsList.Where(tips => !tips.IsRead).ToArray();
			if (0 < unreadList.Length)
			{
				var index = Random.Range(0, unreadList.Length);
				SetTips(unreadList[index]);
			}
			else
			{
				// Once every tip is read, a random tip from the whole list is shown again.
				var index = Random.Range(0, tipsList.Count);
				SetTips(tipsList[index]);
			}
		}

		IEnumerator LoadTips()
		{
			bool isApi = true;
			Model.Hint[] hints = null;
			ApiCall.GetHints((data) =>
			{
				hints = data.hints;
				isApi = false;
			});
			while (isApi) yield return null;

			tipsList.Clear();
			foreach (var hint in hints)
			{
				// The face id is formatted as three zero-padded digits, so 7 becomes "007".
				TipsData tips = new TipsData(hint.title, hint.body, hint.ridy_character_id, hint.ridy_face_id.ToString("D3"));
				tipsList.Add(tips);
			}

			if (0 < tipsList.Count)
			{
				var index = Random.Range(0, tipsList.Count);
				SetTips(tipsList[index]);
			}
		}
	}
}
