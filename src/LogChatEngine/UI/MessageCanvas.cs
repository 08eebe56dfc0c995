/*
 * Scrolling message list that merges fetched message batches, makes one view per new message id
 * from the mine, other or info prefab, and keeps at most limitCount views by destroying the
 * oldest. The messages dictionary and the queue hold the same ids in arrival order, so Setup and
 * Clear change both together. It also keeps the layout element's minimum height equal to its own
 * rect height and resets the draggable content when shown or cleared.
 */
namespace LogChatEngine.UI
{
	using Model;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;

	[ExecuteInEditMode]
	public class MessageCanvas : UIBehaviour
	{
		[SerializeField]
		private Prefab mineMessage;
		[SerializeField]
		private Prefab otherMessage;
		[SerializeField]
		private Prefab infoMessage;
		[SerializeField]
		private int limitCount = 300;
		[SerializeField]
		private LayoutElement layout;
		[SerializeField]
		private RectTransform makeParent;
		[SerializeField]
		private UIDraggableCamera draggable;
		private RectTransform selfRect;
		private Dictionary<string, IMessage> messages = new Dictionary<string, IMessage>();
		private Queue<string> queue = new Queue<string>();

		public RectTransform SelfRect
		{
			get
			{
				if (this.selfRect == null)
				{
					this.selfRect = base.GetComponent<RectTransform>();
				}
				return this.selfRect;
			}
		}

		public int FetchTime { get; private set; }

		public void SetActive(bool value)
		{
			if (this.draggable.gameObject.activeSelf != value)
			{
				this.draggable.gameObject.SetActive(value);
				if (value)
				{
					this.ResetPosition();
				}
			}
			this.makeParent.gameObject.SetActive(value);
		}

		/// <summary>
		/// Sorting by created_time puts older messages in the queue first, so they are evicted
		/// first. With limitCount 300 and 300 views, a new id makes num 301 and the oldest queued
		/// view is destroyed before the new one is added; ids already shown are skipped and not
		/// counted.
		/// </summary>
		public void Setup(MessageList list, int fetchTime)
		{
			int num = this.messages.Count;
			IEnumerable<Message> ordered = from m in list.messages
			orderby m.created_time
			select m;
			foreach (Message current in ordered)
			{
				if (!this.messages.ContainsKey(current.message_gid))
				{
					num++;
					if (this.limitCount < num)
					{
						IMessage message;
						string key = this.queue.Dequeue();
						if (this.messages.TryGetValue(key, out message))
						{
							message.ObjectDestroy();
							this.messages.Remove(key);
						}
					}
					IMessage message2 = this.MakeMessage(current);
					this.queue.Enqueue(current.message_gid);
					this.messages.Add(current.message_gid, message2);
				}
			}
			this.FetchTime = fetchTime;
		}

		private IMessage MakeMessage(Message data)
		{
			Prefab prefab = this.otherMessage;
			// The match ignores case; any type other than Mine or Info uses the other-message
			// prefab.
			if (string.Compare(data.message_type, "Mine", true) == 0)
			{
				prefab = this.mineMessage;
			}
			if (string.Compare(data.message_type, "Info", true) == 0)
			{
				prefab = this.infoMessage;
			}
			GameObject gameObject = prefab.CloneAsChildren(this.makeParent, CloneMode.FollowParent);
			RectTransform rectTransform = gameObject.transform as RectTransform;
			rectTransform.localScale = Vector3.one;
			IMessage message = gameObject.GetComponent(typeof(IMessage)) as IMessage;
			message.Setup(data, this.draggable);
			return message;
		}

		protected override void OnEnable()
		{
			this.UpdateLayoutHeight();
			base.OnEnable();
		}

		protected override void OnRectTransformDimensionsChange()
		{
			if (base.gameObject.activeInHierarchy)
			{
				this.UpdateLayoutHeight();
			}
			base.OnRectTransformDimensionsChange();
		}

		private void UpdateLayoutHeight()
		{
			this.layout.minHeight = this.SelfRect.sizeDelta.y;
		}

		public void ResetPosition()
		{
			this.draggable.transform.localPosition = Vector3.zero;
		}

		public void Clear()
		{
			// Destroys the child views, then empties both collections so the count in Setup starts
			// from zero again.
			foreach (Transform transform in this.makeParent)
			{
				UnityEngine.Object.Destroy(transform.gameObject);
			}
			this.messages.Clear();
			this.queue.Clear();
			this.FetchTime = 0;
			Transform transform2 = this.draggable.transform;
			transform2.localPosition = Vector3.zero;
		}
	}
}
