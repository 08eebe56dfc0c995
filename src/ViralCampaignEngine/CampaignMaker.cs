/*
 * Fetches the player's invite serial data through ApiCall, then builds one CampaignItem row per
 * serial under the grid and turns the list, history and detail screens on or off. PartsLoad has to
 * finish before MakeCampaignObjects or MessageTemplates find any data; it waits for the callback
 * and then sends CampaignTop to the scene manager. The rows made are kept in campaigns, so a
 * rebuild removes the old rows first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Nordatro;
using Model;

namespace ViralCampaignEngine
{
	/// <summary>
	/// キャンペーン(招待シリアル)一覧の生成と表示を行う.
	/// </summary>
	public class CampaignMaker : MonoBehaviour
	{
		[SerializeField]
		GameObject campaignPrefab;		// キャンペーン一行のプレハブ(CampaignItem).
		[SerializeField]
		UIGrid campaignGrid;			// キャンペーンの並び.
		[SerializeField]
		UIScrollView scrollView;
		[SerializeField]
		GameObject topObject;			// 一覧画面.
		[SerializeField]
		GameObject historyObject;		// 履歴画面.
		[SerializeField]
		GameObject detailObject;		// 詳細画面.
		[SerializeField]
		GameObject cameraScrollRoot;	// 一覧のスクロールルート.

		UserInviteSerialData data;
		List<CampaignItem> campaigns = new List<CampaignItem>();

		/// <summary>
		/// 招待テンプレート一覧. Read only after PartsLoad has received the data.
		/// </summary>
		public string[] MessageTemplates
		{
			get { return data.message_templates; }
		}

		/// <summary>
		/// Requests the user's invite serials and sends CampaignTop once they have arrived.
		/// </summary>
		public IEnumerator PartsLoad()
		{
			// The answer arrives by callback, so the coroutine checks this flag once per frame;
			// CampaignTop is sent only after the callback has run.
			bool received = false;
			SceneFront.TryShowLoading(true, true);
			ApiCall.GetUserInviteSerialData((UserInviteSerialData res) => {
				data = res;
				received = true;
			});
			while (!received)
			{
				yield return null;
			}
			SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.SendEvent(ViralCampaignSceneManager.SceneSendKey.CampaignTop);
		}

		/// <summary>
		/// 受け取ったシリアルごとにキャンペーンを生成.
		/// </summary>
		public void MakeCampaignObjects()
		{
			// Clearing first means a second call shows each serial once, not twice.
			DestroyCampaigns();
			if (data == null || data.user_invite_serials == null)
			{
				return;
			}
			foreach (UserInviteSerial serial in data.user_invite_serials)
			{
				GameObject obj = (GameObject)Instantiate(campaignPrefab);
				// Position and scale are reset after reparenting so each row starts at the grid's
				// origin at unit scale before the grid lays it out.
				obj.transform.parent = campaignGrid.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				CampaignItem item = obj.GetComponent<CampaignItem>();
				item.Setup(serial);
				StartCoroutine(item.TableReposition());
				campaigns.Add(item);
			}
			// The grid lays the new rows out again, and the scroll view goes back to its start.
			campaignGrid.repositionNow = true;
			scrollView.ResetPosition();
		}

		/// <summary>
		/// 生成したキャンペーンを削除.
		/// </summary>
		public void DestroyCampaigns()
		{
			foreach (CampaignItem item in campaigns)
			{
				if (item != null)
				{
					Destroy(item.gameObject);
				}
			}
			campaigns.Clear();
		}

		public void TopEnable(bool value)
		{
			topObject.SetActive(value);
		}

		public void HistoryEnable(bool value)
		{
			historyObject.SetActive(value);
		}

		public void DetailEnable(bool value)
		{
			detailObject.SetActive(value);
		}

		public void CameraScrollRootEnable(bool value)
		{
			cameraScrollRoot.SetActive(value);
		}

		/// <summary>
		/// 読み込んだデータを破棄.
		/// </summary>
		public void Unload()
		{
			data = null;
		}
	}
}
