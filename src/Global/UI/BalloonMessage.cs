/*
 * Shows chat and notice messages one at a time as a sliding ticker and polls the server for new
 * ones in the background. Update steps two enumerators by hand each frame. ShowMessage animates
 * the head of a static queue, and FetchMessages refills that queue from ApiCall.GetRecentMessages.
 * A fetch starts only when the reload wait has run out and fewer than three messages are queued.
 * The queue and the fetch time are static, so all instances share them, and InitFetchTime limits
 * how far back the next fetch reaches after start or resume.
 */
using DG.Tweening;
using Nordatro;
using Model;
using ModelExtension;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Global.UI
{
	public class BalloonMessage : MonoBehaviour
	{
		[SerializeField]
		Animator animator;

		[SerializeField]
		RectTransform balloon;

		[SerializeField]
		Text messageText;

		[SerializeField]
		Text timeText;

		const int MessageMaxLength = 40;

		const int FetchInitialSec = 1800;

		static Queue<Message> messages = new Queue<Message>();

		/// <summary>
		/// -1 means not yet set; otherwise this is the Unix time passed to the next fetch.
		/// </summary>
		static int fetchTime = -1;

		float waitCounter;

		IEnumerator showMessage;

		IEnumerator fetchMessages;

		public bool IsReducedSize
		{
			get
			{
				return balloon.sizeDelta.x < 0;
			}
		}

		void Start()
		{
			InitFetchTime();

			messageText.gameObject.SetActive(false);
		}

		void OnApplicationPause(bool pauseStatus)
		{
			if (!pauseStatus)
			{
				InitFetchTime();
			}
		}

		/// <summary>
		/// Keeps the fetch window within the last 1800 seconds. With now at 10000 the floor is
		/// 8200: a stored 8000 is raised to 8200 and the queue is cleared as stale, while a stored
		/// 9500 is kept.
		/// </summary>
		void InitFetchTime()
		{
			var time = DateTime.Now.UnixTime() - FetchInitialSec;

			if (fetchTime == -1)
			{
				fetchTime = time;
			}
			else
			{
				if (fetchTime < time)
				{
					messages.Clear();
					fetchTime = time;
				}
			}
		}

		void Update()
		{
			if (showMessage != null)
			{
				// Moves the running animation one step per frame; the next message is dequeued
				// only after this one finishes.
				if (!showMessage.MoveNext())
				{
					showMessage = null;
				}
			}
			else if (0 < messages.Count)
			{
				showMessage = ShowMessage(messages.Dequeue());
			}

			if (fetchMessages == null)
			{
				if (0 < waitCounter)
				{
					waitCounter -= Time.deltaTime;
				}
				else if (messages.Count < 3)
				{
					fetchMessages = FetchMessages();
				}
			}
			else
			{
				if (!fetchMessages.MoveNext())
				{
					fetchMessages = null;
				}
			}
		}

		public void SetShowLog(bool value)
		{
			if (animator.isActiveAndEnabled && animator.GetBool("IsShow") != value)
			{
				animator.SetBool("IsShow", value);
			}
		}

		IEnumerator FetchMessages()
		{
			bool isApi = true;

			MessageList list = null;

			ApiCall.GetRecentMessages(fetchTime, data =>
			{
				list = data;
				isApi = false;
			});

			while (isApi)
			{
				yield return null;
			}

			// Taken after the response arrives, so the next request starts from this moment; a
			// null result still moves it forward.
			fetchTime = DateTime.Now.UnixTime();

			if (list != null)
			{
				if (list.messages != null)
				{
					foreach (var message in list.messages)
					{
						messages.Enqueue(message);
					}
				}

				waitCounter = list.reload_interval;
			}

			// A missing list, or an interval under one second, falls back to a 30 second wait.
			if (waitCounter < 1)
			{
				waitCounter = 30f;
			}
		}

		IEnumerator ShowMessage(Message message)
		{
			var msgTrans = messageText.transform as RectTransform;

			msgTrans.gameObject.SetActive(true);
			msgTrans.anchoredPosition = new Vector2(20f, -22f);
			msgTrans.pivot = Vector2.zero;
			// Only the first line is shown, cut to 40 characters plus an ellipsis, so a 50
			// character line becomes 43 characters.
			var body = message.body.Split('\n')[0];
			if (body.Length > MessageMaxLength)
			{
				body = body.Substring(0, MessageMaxLength);
				body += "...";
			}

			string messageType = null;

			switch (message.class_name)
			{
				case "ShoutMessage":
				{
					messageType = "ワールド";
					break;
				}

				case "ChatMessage":
				{
					messageType = "エリア";
					break;
				}

				case "GuildMessage":
				{
					messageType = "ギルド";
					break;
				}

				case "SerialMessage":
				{
					messageType = "呪文募集";
					break;
				}

				case "PrivateMessage":
				{
					messageType = "お知らせ";
					break;
				}

				default:
				{
					break;
				}
			}

			var buffer = new StringBuilder();
			buffer.Append("<color=#1bec19>");
			if (!string.IsNullOrEmpty(messageType))
			{
				buffer.AppendFormat("[{0}]", messageType);
			}
			if (!string.IsNullOrEmpty(message.name))
			{
				buffer.AppendFormat("({0})", message.name);
			}
			buffer.Append("</color>");
			buffer.Append("<color=#ffffff>");
			buffer.Append(body);
			buffer.Append("</color>");

			messageText.text = buffer.ToString();
			timeText.text = message.TimeInWords();

			Debug.LogFormat("ShowMessage {0}", messageText.text);

			var width = timeText.preferredWidth + 10f;
			var showPosition = new Vector2(20f, 10f);
			var hidePosition = new Vector2(-width, 10f);
			// The exit time grows with the text: a 400 pixel message with a 50 pixel time label
			// gives (400 + 60) / 100 = 4.6 seconds.
			var time = (messageText.preferredWidth + width) / 100f;

			var showMove = msgTrans.DOAnchorPos(showPosition, 0.5f);
			var hideMove = msgTrans.DOAnchorPos(hidePosition, time);
			var hidePivot = DOTween.To(
			() => msgTrans.pivot,
			(value) => msgTrans.pivot = value,
			new Vector2(1f, 0f),
			time);
			var sequence = DOTween.Sequence();
			sequence.Append(showMove);
			// Both exit tweens start at 1.2 seconds, after the 0.5 second slide-in, and run
			// linearly so position and pivot stay in step.
			sequence.Insert(1.2f, hideMove.SetEase(Ease.Linear));
			sequence.Insert(1.2f, hidePivot.SetEase(Ease.Linear));
			sequence.Play();

			while (sequence.IsPlaying())
			{
				yield return null;
			}

			msgTrans.gameObject.SetActive(false);
		}

		/// <summary>
		/// A negative width shrinks the balloon by 112 pixels, and IsReducedSize reads this back.
		/// </summary>
		public void SetReducedSize(bool value)
		{
			balloon.sizeDelta = new Vector2(
			value ? -112f : 0f,
			balloon.sizeDelta.y);
		}
	}
}
