/*
 * Controls the menu's path label, both its text and its vertical position. SetPathPosition kills
 * any running move tween first, so only one tween drives the frame. It then either tweens to the
 * new position over 0.4 seconds or sets it at once.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace WarRoom.UI
{
	/// <summary>
	/// メニュー情報
	/// </summary>
	public class UIMenu : MonoBehaviour
	{
		[SerializeField] private RectTransform pathFlame = null;
		[SerializeField] private Text pathName = null;
		[SerializeField] private EventItem eventItem = null;

		public EventItem Item { get { return eventItem; } }

		Tween pathMove = null;

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void SetPathName(string name)
		{
			pathName.text = name;
		}

		public void ResetPathName()
		{
			pathName.text = "討滅作戦";
		}

		public void SetPathPosition(PathPosition posType, bool tween = false)
		{
			if(pathMove != null)
			{
				pathMove.Kill();
				pathMove = null;
			}

			var pos = pathFlame.anchoredPosition;
			switch (posType)
			{
				case PathPosition.Top:
					// Only y changes, to -50 for Top and -200 for Bottom; x keeps its current
					// value.
					pos.y = -50.0f;
					break;
				case PathPosition.Bottom:
					pos.y = -200.0f;
					break;
			}

			if (tween)
			{
				pathMove = pathFlame.DOAnchorPos(pos, 0.4f);

			}
			else
			{
				pathFlame.anchoredPosition = pos;
			}
		}

	}
}
