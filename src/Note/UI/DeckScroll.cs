/*
 * Builds the scrolling row of deck parts and reports which deck is centred. Init resets the
 * transform's scale, position and size delta and sizes the panel's clip region to the resulting
 * rect. Make replaces all grid children with one part per deck sequence. Centring a part stores
 * its sequence in State.DeckSequence and lets the detail view update its buttons.
 */
namespace Note.UI
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class DeckScroll : MonoBehaviour
	{
		[SerializeField]
		private Prefab partsPrefab = null;

		[SerializeField]
		private UIPanel uiPanel = null;

		[SerializeField]
		private UIGrid uiGrid = null;

		private List<DeckParts> partsList = new List<DeckParts>();

		public void Init()
		{
			RectTransform rect = this.transform as RectTransform;
			rect.localScale = Vector3.one;
			rect.anchoredPosition = Vector2.zero;
			rect.sizeDelta = Vector3.zero;

			var region = Vector4.zero;
			region.z = rect.rect.width;
			region.w = rect.rect.height;
			uiPanel.baseClipRegion = region;
		}

		public void Make(int[] decks)
		{
			foreach (Transform child in uiGrid.transform)
			{
				UnityEngine.Object.Destroy(child.gameObject);
			}

			partsList.Clear();

			var parent = uiGrid.transform;

			// 装備リストを表示する数分オブジェクトを生成
			foreach (int seq in decks)
			{
				var gameObj = partsPrefab.CloneAsChildren(parent);
				gameObj.transform.localScale = Vector3.one;
				var parts = gameObj.GetComponent<DeckParts>();

				partsList.Add(parts);
				var userDeck = NoteManager.Data.GetUserDeck(seq);
				parts.Setup(userDeck);
			}

			var center = uiGrid.GetComponent<UICenterOnChild>();
			// The centring callback is attached once the parts exist. OnCenter ignores objects
			// that have no DeckParts component.
			center.onCenter = this.OnCenter;
		}
		
		/// <summary>
		/// 表示を更新する
		/// </summary>
		public void Refresh()
		{
			foreach (var part in this.partsList)
			{
				part.Refresh();
			}
		}

		private void OnCenter(GameObject obj)
		{
			var parts = obj.GetComponent<DeckParts>();
			if (parts != null)
			{
				NoteManager.State.DeckSequence = parts.Sequence;

				NoteManager.Front.Detail.CheckButton();
			}
		}

		/// <summary>
		/// パートナー画像の更新
		/// </summary>
		public void UpdatePartnersImage()
		{
			int count = partsList.Count;

			// Lets each part retry images whose textures were still loading when it was set up.
			for (int i = 0; i < count; i++)
			{
				partsList[i].UpdatePartnerImage();
			}
		}
	}
}
