/*
 * Animates a dungeon map. Each icon slides down from 20 units (times its scale) above its spot
 * while fading in, and the player icon then travels from the previous to the current position.
 * Setup builds a paused icon sequence that ShowIcons later plays, so Setup must come first.
 * MovePlayer starts a separate endless loop. SetActive(false) kills both tweens. Update reorders
 * siblings every frame so icons lower on the map draw above higher ones.
 */
using UnityEngine;
using DG.Tweening;
using System.Linq;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

namespace EventQuestEngine.UI
{
	public class DungeonMap : MonoBehaviour  {

		[SerializeField]
		private Animator animator;

		[SerializeField]
		private RawImage mapImage;

		[SerializeField]
		private RectTransform playerIcon;

		[SerializeField]
		private List<RectTransform> nextIcons;

		public Animator Animator { get { return animator; } }

		public bool IsClose { get; set; }

		Vector2 startPosition;
		Vector2 endPosition;
		List<RectTransform> icons = new List<RectTransform>();

		Tween iconTween;
		Tween moveTween;

		public  void SetActive(bool value)
		{
			gameObject.SetActive(value);

			if(value == false)
			{
				if(iconTween != null)
				{
					iconTween.Kill();
					iconTween = null;
				}
				if(moveTween != null)
				{
					moveTween.Kill();
					moveTween = null;
				}
			}
		}

		public void Setup(MapData mapData, Texture2D mapTexture)
		{
			// The list is rebuilt on each Setup with the player first; Update sorts exactly these
			// icons.
			icons.Clear();
			icons.Add(playerIcon);

			startPosition = mapData.PreviousPosition;
			endPosition = mapData.CurrentPosition;

			mapImage.texture = mapTexture;
			mapImage.SetNativeSize();

			var seq = DOTween.Sequence();

			Color color = Color.white;
			color.a = 0;

			// プレイヤーアイコン
			var pos = mapData.PreviousPosition;
			pos.y += (20 * mapData.PlayerIconScale);
			playerIcon.anchoredPosition = pos;
			playerIcon.localScale = Vector3.one * mapData.PlayerIconScale;
			var pImg = playerIcon.GetComponent<Image>();
			pImg.color = color;

			seq.AppendInterval(0.1f);
			seq.Append(playerIcon.DOAnchorPos(startPosition, 0.3f));
			seq.Join(pImg.DOFade (1.0f, 0.3f));


			// ネクストアイコン
			var count = Mathf.Max(0, mapData.NextPositions.Length - nextIcons.Count);
			for(var i=0; i<count; ++i)
			{
				var obj = GameObject.Instantiate(nextIcons[0]);
				obj.SetParent(nextIcons[0].parent);
				obj.transform.localPosition = Vector3.zero;
				nextIcons.Add(obj);
			}
			foreach(var next in nextIcons)
			{
				next.gameObject.SetActive(false);
			}

			float iconInterval = 0;
			var nextSeq = DOTween.Sequence();

			// Each icon starts 0.1s after the previous one, at times 0, 0.1, 0.2 and so on.
			for (int i=0;i< mapData.NextPositions.Length;++i)
			{
				var next = nextIcons[i];
				var conPos = mapData.NextPositions[i];
				var pos2 = mapData.NextPositions[i];
				pos2.y += (20 * mapData.NextIconScale);

				// ネクストアイコン
				next.gameObject.SetActive(true);
				next.anchoredPosition = pos2;
				next.localScale = Vector3.one * mapData.NextIconScale;
				var nImg = next.GetComponent<Image>();
				nImg.color = color;
				nextSeq.Insert (iconInterval, next.DOAnchorPos(conPos, 0.3f));
				nextSeq.Insert (iconInterval, nImg.DOFade(1.0f, 0.3f));
				icons.Add (next);
				iconInterval += 0.1f;
			}
			if (0 < mapData.NextPositions.Length)
			{
				seq.AppendInterval(0.1f);
				seq.Append (nextSeq);
			}
			// Kept paused so ShowIcons decides when it runs.
			iconTween = seq.Pause<DG.Tweening.Sequence>();

		}

		public Tween ShowIcons()
		{
			return iconTween.Play<Tween>();
		}
		public void MovePlayer()
		{
			playerIcon.anchoredPosition = startPosition;

			var dist = (startPosition - endPosition).magnitude;
			// Travel time is distance / 300 with a 1s floor. A distance of 600 takes 2s, and 150
			// takes 1s.
			var moveTime = dist/300;
			moveTime = Mathf.Max(1.0f, moveTime);

			var seq = DOTween.Sequence();
			seq.Append(playerIcon.DOAnchorPos(endPosition, moveTime));
			seq.AppendInterval(0.5f);
			// Repeats forever, holding 0.5s at the end of each pass.
			seq.SetLoops(-1);
			seq.SetEase (Ease.InOutSine);

			moveTween = seq.Play<DG.Tweening.Sequence>();
		}

		public void OnClose()
		{
			IsClose = true;
		}

		public void Update()
		{
			// Ascending y, each moved to sibling index 0, leaves the lowest icon last and so drawn
			// on top. For y 10 then 50, the order becomes 50, 10.
			var ordered = icons.OrderBy(icon => icon.anchoredPosition.y);
			foreach(var icon in ordered)
			{
				icon.SetSiblingIndex(0);
			}
		}
	}

}
