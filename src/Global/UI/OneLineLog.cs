/*
 * Runs a one-line chat log. On start it fetches messages from the last defaultSpan seconds, then
 * polls for newer ones every fetchInterval seconds and adds each as a ChatMessage child of a grid.
 * Display runs as a cycle: the first visible message scrolls sideways or waits, its callback sets
 * scrolling, Update moves the view up one cell, and the next visible message starts. When no
 * message is visible, the cycle pauses with waitingForMessage set, and the next batch restarts it.
 * ChangeLogWindowSize switches the balloon, clip region and collider between home and other
 * widths.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using Nordatro;
using System.Collections.Generic;

namespace Global.UI
{
	public class OneLineLog : MonoBehaviour
	{
		[SerializeField] private GameObject logButton;
		[SerializeField] private GameObject logBalloon;
		[SerializeField] private GameObject logBalloonSimple;

		[SerializeField, Space(10)]
		private UILabel messageLabel;

		[SerializeField]
		private GameObject scrollViewObject;

		private UIScrollView messageScrollView;
		private UIPanel messagePanel;

		[SerializeField]
		private UIGrid messageGrid;

		[SerializeField]
		private Prefab messagePrefab;

		[SerializeField]
		private int speed = 2;

		[SerializeField]
		private float defaultFetchInterval = 30f;
		[SerializeField]
		private float fetchInterval = 30f;
		[SerializeField]
		private int defaultSpan = 1800;

		private float fetchTimer;
		private float updateTimer;
		private int lastFetchTime;

		private float scrolled;
		private bool scrolling;

		private bool waitingForMessage;

		/// <summary>
		/// True when the simple balloon is shown; ActiveLogButton and ChangeLogWindowSize always
		/// set it to the opposite of the full balloon.
		/// </summary>
		public bool IsLogBalloonSimple{ get { return logBalloonSimple.gameObject.activeSelf; }}

		[SerializeField, Space(10)]
		private int homeLogSize = 624;
		[SerializeField] private int otherLogSize = 524;

		private float homePosX;
		private float otherPosX = 55;
		private float homeScrollX = 600;
		private float otherScrollX = 498;

		//スクロールする初期位置を動的に調節
		private int homeOffsetX = 0;
		private int otherOffsetX = 55;

		private void Start()
		{
			this.Setup();
			// Starts with the button and full balloon hidden and the simple balloon shown.
			ActiveLogButton(false);
		}

		private void Update()
		{
			if (scrolling)
			{
				var moveVector = new Vector3(0, speed, 0);
				this.messageScrollView.MoveRelative(moveVector);
				scrolled += speed;

				// Once the view has moved a full cell height, the next message's sideways phase
				// begins; at speed 2 and a 38-high cell, that takes 19 frames.
				if (scrolled >= this.messageGrid.cellHeight)
				{
					scrolling = false;
					scrolled = 0;

					StartHorizontalScroll();
					this.messageGrid.Reposition();
				}
			}
		}

		public void ActiveLogButton(bool value)
		{
			logButton.SetActive(value);
			logBalloon.SetActive(value);
			logBalloonSimple.SetActive(!value);
		}

		public void Setup()
		{
			messagePanel = this.scrollViewObject.GetComponent<UIPanel>();
			messageScrollView = this.scrollViewObject.GetComponent<UIScrollView>();

			// Set first so that the first batch received starts the display cycle.
			waitingForMessage = true;

			// The first request reaches back defaultSpan seconds, 1800 by default. lastFetchTime
			// is then reset to now, so the polling loop asks only for later messages.
			lastFetchTime = System.DateTime.Now.UnixTime() - defaultSpan;
			ApiCall.GetRecentMessages(lastFetchTime, OnReceiveMessages);

			lastFetchTime = System.DateTime.Now.UnixTime();
			StartCoroutine(FetchMessages());
		}

		private void StartHorizontalScroll()
		{	
			var childList = this.messageGrid.GetChildList();
			
			// Children outside the panel's visible area are skipped.
			childList = childList.Where(m => this.messagePanel.IsVisible(m.GetComponent<UILabel>())).ToList();

			if (childList.Count > 0)
			{
				var first = childList.First();
				// The callback turns scrolling on, which hands control to Update for the vertical
				// step.
				first.GetComponent<ChatMessage>().EnableScroll(() => scrolling = true);
			}
			else
			{
				// With nothing visible, the cycle stops until OnReceiveMessages sees this flag.
				waitingForMessage = true;
			}
		}

		private IEnumerator FetchMessages()
		{
			while(true)
			{
				yield return new WaitForSeconds(fetchInterval);

				ApiCall.GetRecentMessages(lastFetchTime, OnReceiveMessages);
				// The timestamp is taken right after each request, so the next poll asks for
				// messages from this point on.
				lastFetchTime = System.DateTime.Now.UnixTime();
			}
		}

		private void OnReceiveMessages(Model.MessageList messageList)
		{


			// A null list adds nothing and leaves fetchInterval as it was.
			if (messageList == null)
				return;

			//アイテムのサイズを取る
			var messageGridWidth = messageGrid.cellWidth;

			foreach (var message in messageList.messages)
			{
				// Each message becomes a new child at half scale, set up against the grid's cell
				// width.
				GameObject obj = messagePrefab.CloneAsChildren(this.messageGrid.transform);
				
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one * 0.5f;
				obj.SetActive(true);
				obj.GetComponent<ChatMessage>().Setup(message, messageGridWidth);
			}

			// Restarts the display cycle only when it was idle; otherwise new messages wait in the
			// grid.
			if (waitingForMessage)
			{
				waitingForMessage = false;
				this.messageGrid.Reposition();
				this.StartHorizontalScroll();
			}
	

			fetchInterval = messageList.reload_interval;
			// The server's reload_interval becomes the next polling delay; values below 1, such as
			// 0, fall back to defaultFetchInterval.
			if (fetchInterval < 1)
			{
				fetchInterval = defaultFetchInterval;
			}
		}

		public void ChangeLogWindowSize(bool isHome)
		{
			//初期設定に戻す。
			this.logBalloon.SetActive(isHome);
			// The two balloons are set opposite each other as in ActiveLogButton, but the button
			// is left unchanged.
			this.logBalloonSimple.SetActive(!isHome);

			if (isHome)
			{
				//横幅設定
				var region = new Vector4(0, 0, homeScrollX, 38);
				// Home uses a 600-wide, 38-high clip region with x offset 0 and the grid at x 10.
				// Other screens use 498 wide, offset 55 and the grid at x 110.
				this.messageScrollView.panel.clipOffset = new Vector2(homeOffsetX, this.messageScrollView.panel.clipOffset.y);
				this.messageScrollView.panel.baseClipRegion = region;

				//ログウインドウの横幅拡張
				var logRect = logBalloon.GetComponent<RectTransform>();
				logRect.localPosition = new Vector3(this.homePosX, logRect.localPosition.y, logRect.localPosition.z);

				//メッセージを表示しているパネルの横幅拡張
				RectTransform messageRect = this.messageGrid.transform.GetComponent<RectTransform>();
				messageRect.anchoredPosition = new Vector2(10, 0);

				//当たり判定の横幅拡張
				UI2DSprite messageCollider = logBalloon.GetComponent<UI2DSprite>();
				// The collider is rebuilt after the width change so it matches the new 624 or 524
				// width.
				messageCollider.width = homeLogSize;
				NGUITools.UpdateWidgetCollider(messageCollider.gameObject);
			}
			else
			{
				//横幅設定
				var region = new Vector4(0, 0, otherScrollX, 38);
				this.messageScrollView.panel.clipOffset = new Vector2(otherOffsetX, this.messageScrollView.panel.clipOffset.y);
				this.messageScrollView.panel.baseClipRegion = region;

				//ログウインドウの横幅拡張
				var logRect = logBalloonSimple.GetComponent<RectTransform>();
				logRect.localPosition = new Vector3(this.otherPosX, logRect.localPosition.y, logRect.localPosition.z);

				//メッセージを表示しているパネルの横幅拡張
				RectTransform messageRect = this.messageGrid.transform.GetComponent<RectTransform>();
				messageRect.anchoredPosition = new Vector3(110, 0);

				//当たり判定の横幅拡張
				UI2DSprite messageCollider = logBalloonSimple.GetComponent<UI2DSprite>();
				messageCollider.width = otherLogSize;
				NGUITools.UpdateWidgetCollider(messageCollider.gameObject);
			}

		}
	}
}
