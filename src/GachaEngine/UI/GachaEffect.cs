/*
 * Plays a gacha animation inside this object. Setup clones an animation prefab under this
 * transform, stretches it to fill the rect, routes its animation events to sound effects and keeps
 * it hidden. Play shows it, IsPlaying reads the animator's flag and Clear destroys the clone, so
 * Setup must run before any of those three.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.UI
{
	public class GachaEffect : MonoBehaviour
	{
		private GachaAnimator gachaAnimator;

		public void Setup(GameObject obj, Sprite bgSprite)
		{
			GameObject animator = (GameObject)Object.Instantiate(obj);

			RectTransform root = animator.transform as RectTransform;
			// SetParent keeps the world position by default, so the lines below reset scale,
			// anchors, size and position to make the clone fill this rect exactly.
			root.SetParent(this.transform);
			root.localScale = Vector3.one;
			root.anchorMin = Vector2.zero;
			root.anchorMax = Vector2.one;
			root.sizeDelta = Vector2.zero;
			root.anchoredPosition3D = Vector3.zero;

			this.gachaAnimator = animator.GetComponent<GachaAnimator>();
			this.gachaAnimator.SetEventAction(this.AnimatorEvent);
			animator.SetActive(false);

			this.SetBackground(root, bgSprite);
		}

		/// <summary>
		/// Does nothing when no sprite is given, or when the clone has no child named basement
		/// carrying an Image. Otherwise it swaps that sprite and resizes the image to the sprite.
		/// </summary>
		private void SetBackground(RectTransform root, Sprite bgSprite)
		{
			if (bgSprite == null)
				return;

			Transform bgObj = root.FindChild("basement");
			if (bgObj == null)
				return;
			Image image = bgObj.GetComponent<Image>();
			if (image == null)
				return;

			image.sprite = bgSprite;
			image.SetNativeSize();
		}

		// Animator Event Callback
		private void AnimatorEvent(string key)
		{
			// Keys not listed here are ignored.
			switch (key) {
			case "se_coin":
				Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.GachaCoin);
				break;
			case "se_lever":
				Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.GachaLever);
				break;
			case "se_open":
				Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.GachaOpen);
				break;
			case "se_change":
				Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.MakenAcquisition);
				break;
			}
		}

		public void Play()
		{
			this.gachaAnimator.gameObject.SetActive(true);
		}

		public bool IsPlaying()
		{
			return this.gachaAnimator.IsPlaying;
		}

		public void Clear()
		{
			Object.Destroy(this.gachaAnimator.gameObject);
		}
	}
}
