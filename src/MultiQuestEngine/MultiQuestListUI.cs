/*
 * Holds the multi-quest list's scroll view, unlock panel and spawned entries. RootEnable shows or
 * hides the list root, SetupScroll returns clipping and position to zero, and DestroyQuests
 * empties the tracked list and destroys each child under objectsParent. Scroll and
 * MultiQuestUnlock expose serialized references that other code can read or replace.
 */
using UnityEngine;
using System.Collections.Generic;
using Model;
using Nordatro;
using Global.UI;

namespace MultiQuestEngine {
	public class MultiQuestListUI : MonoBehaviour {
		[SerializeField]
		private GameObject       multiQuestPrefab = null;
		[SerializeField]
		private GameObject       listRoot = null;
		[SerializeField]
		private UIScrollView     scrollView = null;
		[SerializeField]
		private GameObject       objectsParent = null;
		[SerializeField]
		private UIPanel          scrollViewPanel = null;
		[SerializeField]
		private RectTransform    scrollViewRectTransform = null;
		[SerializeField]
		private MultiQuestUnlock multiQuestUnlock = null;
		[SerializeField]
		private MultiQuestScrollView scroll;

		private List<MultiQuestParts> multiQuestList = new List<MultiQuestParts>();

		public MultiQuestScrollView Scroll{
			get{ return scroll; }
			set{ scroll = value; }
		}

		public MultiQuestUnlock MultiQuestUnlock{
			get{ return multiQuestUnlock; }
			set{ multiQuestUnlock = value; } 
		}

		#region UIObject
		public void RootEnable(bool value){
			listRoot.SetActive(value);
		}

		private void SetupScroll(){
			scrollViewPanel.clipOffset = Vector2.zero;
			scrollViewRectTransform.localPosition = Vector3.zero;
		}

		public void DestroyQuests(){
			multiQuestList.Clear();
			// Destroy takes effect at the end of the frame, so the children remain under
			// objectsParent until then.
			foreach(Transform trans in objectsParent.transform){
				Destroy(trans.gameObject);
			}
		}
		#endregion
	}
}
