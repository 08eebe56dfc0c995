/*
 * Holds the supply screen's shared selection state and builds or toggles its UI. supplyTargetList
 * maps a user weapon id to the MP it needs; it is summed for the required-MP label and by the
 * execute button. The gauge dictionary uses the same id as key. The target, gauge and weapon
 * dictionaries are cleared together after a supply or by SupplyClean. The static nextMp and
 * reduceMp are reset to the player's MP by InitMyData and ResetPlayerMp.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Nordatro;
using Menu;

namespace SupplyEngine
{
	public class SupplyMaker : SingletonMonoBehaviour<SupplyMaker>
	{
		//データ
		public Dictionary<int, int> supplyTargetList = new Dictionary<int, int>();
		public static int nextMp;
		public static int reduceMp;
		public Dictionary<int, GameObject> supplytargetGaugeList = new Dictionary<int, GameObject>();
		public Dictionary<int, GameObject> supplyWeaponList = new Dictionary<int, GameObject>();
		public Dictionary<int, GameObject> partyList = new Dictionary<int, GameObject>();
		public bool repositionEnd;

		//UIオブジェクト
		[SerializeField] GameObject supplyScrollViewPrefab;
		[SerializeField] GameObject supplyRoot;
		[SerializeField] GameObject partyParent;
		[SerializeField] GameObject footerObject;
		[SerializeField] GameObject uiTopObject;
		[SerializeField] GameObject loadingObject;
		[SerializeField] SupplyExecuteButton supplyExecuteButton;
		[SerializeField] GameObject headerObject;
		[SerializeField] GameObject backButtonObject;
        [SerializeField] SupplyAllSelectButton allSelectButton;
		[SerializeField] GameObject scrollViewRoot;
		[SerializeField] GameObject pagedotsPrefab;
		[SerializeField] GameObject pagedotsRoot;
		[SerializeField] GameObject supplyCamera;

		/// <summary>
		/// Page dots are linked to the scroll view before it builds its party frames. The scroll
		/// view's UICenterOnChild is then handed to the execute and select-all buttons, which both
		/// read it.
		/// </summary>
		public void MakePartyFrame()
		{
			GameObject supplyScrollViewObj = Instantiate(supplyScrollViewPrefab);
			supplyScrollViewObj.transform.parent = scrollViewRoot.transform;
			supplyScrollViewObj.transform.localPosition = Vector3.zero;
			supplyScrollViewObj.transform.localScale = Vector3.one;

			GameObject pagedotsObj = Instantiate(pagedotsPrefab);
			pagedotsObj.transform.parent = pagedotsRoot.transform;
			pagedotsObj.transform.localPosition = Vector3.zero;
			pagedotsObj.transform.localScale = Vector3.one;

			SupplyScrollView supplyScrollView = supplyScrollViewObj.GetComponent<SupplyScrollView>();
			supplyScrollView.Pagedots = pagedotsObj.GetComponent<Menu.Pagedots>();
			supplyScrollView.MakePartyFrame();

			supplyExecuteButton.CenterOnChild = supplyScrollView.CenterOnChild;
			allSelectButton.CenterOnChild = supplyScrollView.CenterOnChild;
		}

		public void SupplyRootEnable(bool value)
		{
			supplyRoot.SetActive(value);
		}

		public void ScrollViewEnable(bool value)
		{
			scrollViewRoot.SetActive(value);
		}

		public void PartyParentEnable(bool value)
		{
			partyParent.SetActive(value);
		}

		public void UiTopEnable(bool value)
		{
			uiTopObject.SetActive(value);
		}

        /// <summary>
        /// The back button is shown and hidden together with the header.
        /// </summary>
        public void HeaderEnable(bool value)
        {
            headerObject.SetActive(value);
            backButtonObject.SetActive(value);
        }

		public void InitMyData()
		{
			nextMp = UserManager.mp;
        	reduceMp = UserManager.mp;
		}


		/// <summary>
		/// Finds the footer labels by child name, so renaming Supply, MpValue, NextMpValue or
		/// MpRequireValue breaks this. Required MP is the sum of all queued costs; for example, 30
		/// and 15 show 45.
		/// </summary>
		public void LoadMydata()
		{
			GameObject right = footerObject.transform.FindChild("Supply").gameObject;
			UILabel mpValue = right.transform.FindChild("MpValue").GetComponent<UILabel>();
			UILabel nextMpValue = right.transform.FindChild("NextMpValue").GetComponent<UILabel>();
			UILabel mpRequireValue = right.transform.FindChild("MpRequireValue").GetComponent<UILabel>();
			mpValue.text = UserManager.mp.ToString();
			nextMpValue.text = nextMp.ToString();
			mpRequireValue.text = SingletonMonoBehaviour<SupplyMaker>.Instance.supplyTargetList.Sum(n => n.Value).ToString();
		}

		/// <summary>
		/// Destroy takes effect at the end of the frame, so the children still exist under
		/// partyParent for the rest of this frame.
		/// </summary>
		public void DestroyChildren()
		{
			foreach(Transform child in partyParent.transform)
			{
				Destroy(child.gameObject);
			}
		}

		public void DestroyScrollView()
		{
			foreach(Transform child in scrollViewRoot.transform)
			{
				Destroy(child.gameObject);
			}
		}

        /// <summary>
        /// Unlike LoadMydata, this does not sum the queue; the required label is forced to 0,
        /// matching the queue once SupplyExecute clears it.
        /// </summary>
        public void ResetPlayerMp(int mp)
        {
            nextMp = mp;
            reduceMp = mp;

            GameObject right = footerObject.transform.FindChild("Supply").gameObject;
            UILabel mpValue = right.transform.FindChild("MpValue").GetComponent<UILabel>();
            UILabel nextMpValue = right.transform.FindChild("NextMpValue").GetComponent<UILabel>();
            UILabel mpRequireValue = right.transform.FindChild("MpRequireValue").GetComponent<UILabel>();
            mpValue.text = mp.ToString();
            nextMpValue.text = mp.ToString();
            mpRequireValue.text = "0";
        }


		//補充管理パーティー削除時のゴミ掃除
        public void SupplyClean()
        {
        	// partyList is not cleared here.
        	supplyWeaponList.Clear();
        	supplyTargetList.Clear();
            supplytargetGaugeList.Clear();
        }

    }
}
