/*
 * Shows the first line of a chat message in a label. After EnableScroll it either scrolls the
 * label left until it has moved past its own width or just waits, then reports through the
 * callback that it is done.
 */
using UnityEngine;
using System.Collections;
using Model;
using ModelExtension;
using System;
using Nordatro;

namespace Global.UI
{
	public class ChatMessage : MonoBehaviour 
	{
		[SerializeField] private int speed = 10;

		private UILabel messageLabel;
		private bool needScroll;
		private bool scrolling;
		private float scrolled;
		private int maxLength = 40;
		private float parentWidth;

		private Action scrolledOutCallback;

		public void Setup(Model.Message message, float _parentWidth)
		{
			messageLabel = gameObject.GetComponent<UILabel>();
			// Only the text before the first newline is shown; anything longer than 40 characters
			// is cut to 40 and gets an ellipsis.
			var messageText = message.body.Split('\n')[0];
			if(messageText.Length > this.maxLength)
			{
				messageText = messageText.Substring(0, this.maxLength);
				messageText += "...";
			}
			messageLabel.text = string.Format("{0} {1} {2}", messageText , message.name, message.TimeInWords());
			this.parentWidth = _parentWidth;
			// Scrolling is needed only when the formatted label is wider than the width the parent
			// passes in.
			needScroll = this.parentWidth < messageLabel.width;
		}

		private void Update()
		{
			if (scrolling)
			{
				var moveVector = new Vector3(-speed, 0, 0);
				this.transform.localPosition += moveVector;
				scrolled += speed;

				// The label moves speed units per frame, so with speed 10 and a 300-wide label the
				// callback fires on the 31st frame, when scrolled reaches 310.
				if (scrolled > messageLabel.width)
				{
					scrolling = false;
					if (scrolledOutCallback != null)
					{
						scrolledOutCallback();
					}
				}
			}
		}

		public void EnableScroll(Action onScrolledOut)
		{
			scrolledOutCallback = onScrolledOut;

			StartCoroutine(StartScroll());
		}

		private IEnumerator StartScroll()
		{
			if (needScroll)
			{
				yield return new WaitForSeconds(1f);
				scrolling = true;
			}
			else
			{
				// A message that fits stays still for three seconds and then reports done; a
				// message that needs scrolling starts moving after one second instead.
				yield return new WaitForSeconds(3f);
				scrolling = false;

				if (scrolledOutCallback != null)
				{
					scrolledOutCallback();
				}
			}

		}
	} 
}
