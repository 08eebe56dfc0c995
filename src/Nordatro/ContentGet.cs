/*
 * Shows a popup with an icon, two text lines and an optional header image, then plays queued
 * follow-up views one after another. Show fills the first view and stores the close callback,
 * Enqueue adds later views, and Close only sets the animator flag. Update polls the animator each
 * frame. Once the Hide state has played through, it either loads the next queued view and restarts
 * Show, or, with the queue empty, deactivates the popup, unloads the cached headers and calls the
 * callback once.
 */
using System;
using System.Collections.Generic;
using Nordatro;
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro
{
	public class ContentGet : MonoBehaviour
	{
		[SerializeField] Animator animator;
		[SerializeField] TouchReceiver receiver;
		[SerializeField] Text textTop;
		[SerializeField] Text textBottom;
		[SerializeField] Image contentIcon;
		[SerializeField] RawImage headerImage;

		Action onClose;

		AnimatorStateInfo info;
		/// <summary>
		/// Header textures loaded through Resources. They are kept so that repeated header names
		/// reuse one load, and so that UnloadHeader can release them all when the popup finally
		/// closes.
		/// </summary>
		List<Texture2D> headers = new List<Texture2D>();
		Queue<ViewData> views = new Queue<ViewData>();

		public class ViewData
		{
			public Sprite sprite;
			public string top;
			public string bottom;
		}

		void Update()
		{
			info = animator.GetCurrentAnimatorStateInfo(0);
			// normalizedTime reaches 1 when the Hide clip has played once, so this branch runs
			// only after the close animation finishes.
			if (info.IsName("Hide") && 1f <= info.normalizedTime)
			{
				if (0 < views.Count)
				{
					var data = views.Dequeue();
					Setup(data.sprite, data.top, data.bottom);
					// Close set IsClose to true; it is reset here before the next view starts
					// playing.
					animator.SetBool("IsClose", false);
					animator.Play("Show", 0, 0f);
				}
				else
				{
					receiver.SetActive(false);
					SetActive(false);
					views.Clear();
					UnloadHeader();
					if (onClose != null)
					{
						// The field is cleared before the call, so a callback that opens this
						// popup again through Show keeps its new onClose.
						var callback = onClose;
						onClose = null;
						callback();
					}
				}
			}
		}

		void UnloadHeader()
		{
			foreach (var header in headers)
			{
				Resources.UnloadAsset(header);
			}
			headers.Clear();
		}

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Show(Sprite icon, string header, string top, string bottom, Action onClose)
		{
			Texture2D headerTexture = null;
			if (!string.IsNullOrEmpty(header))
			{
				// Looks for an already loaded texture whose name equals the header key. For
				// example, "a" loads "PopupHeader/a" once, and later calls with "a" reuse that
				// texture.
				headerTexture = headers.FindData(tex => tex.name == header);
				if (headerTexture == null)
				{
					headerTexture = Resources.Load<Texture2D>("PopupHeader/" + header);
					if (headerTexture != null)
					{
						headers.Add(headerTexture);
					}
				}
			}

			Show(icon, headerTexture, top, bottom, onClose);
		}

		/// <summary>
		/// A null header hides the header image; otherwise the image is shown at the texture's own
		/// pixel size.
		/// </summary>
		public void Show(Sprite icon, Texture2D header, string top, string bottom, Action onClose)
		{
			receiver.SetActive(true);

			SetActive(true);
			if (header != null)
			{
				headerImage.gameObject.SetActive(true);
				headerImage.texture = header;
				headerImage.SetNativeSize();
			}
			else
			{
				headerImage.gameObject.SetActive(false);
			}
			this.onClose = onClose;
			Setup(icon, top, bottom);
		}

		public void Enqueue(Sprite icon, string top, string bottom)
		{
			var data = new ViewData();
			data.sprite = icon;
			data.top = top;
			data.bottom = bottom;
			views.Enqueue(data);
		}

		void Setup(Sprite icon, string top, string bottom)
		{
			contentIcon.sprite = icon;
			textTop.text = top;
			textBottom.text = bottom;

			// Every view, including each dequeued one, plays the same sound effect when it is
			// filled.
			SoundController.PlaySE(Sound.SE.LevelUp);
		}

		// 外部から呼ぶ
		public void Close()
		{
			animator.SetBool("IsClose", true);
		}
	}
}
