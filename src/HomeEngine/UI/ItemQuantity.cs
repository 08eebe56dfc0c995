/*
 * A small panel showing an item's icon, name and quantity, faded in and out with DOTween. Only one
 * tween is tracked at a time. Each Setup or Hide kills the previous tween, completing it first, so
 * its end values still apply.
 */
namespace HomeEngine.UI {
	using DG.Tweening;
	using UnityEngine;
	using UnityEngine.UI;

	public class ItemQuantity : MonoBehaviour {
		[SerializeField] private CanvasGroup flameGroup = null;
		[SerializeField] private CanvasGroup textGroup = null;
		[SerializeField] private GameObject itemRect = null;
		[SerializeField] private Image itemIcon = null;
		[SerializeField] private Text itemName = null;
		[SerializeField] private Text quantity = null;

		private Tween tween;

		public bool IsActive { get { return gameObject.activeSelf; } }

		public void SetActive(bool value) {
			// Only on a fresh activation is the frame made invisible, so the next Setup fades it
			// in.
			if (!gameObject.activeSelf) {
				if (value) {
					flameGroup.alpha = 0.0f;
					textGroup.alpha = 1.0f;
				}
			}
			if (!value) {
				if (tween != null) {
					tween.Kill(true);
					tween = null;
				}
				// Empty texts make the next Setup never match the early return.
				quantity.text = itemName.text = string.Empty;
			}
			gameObject.SetActive(value);
		}

		public void Setup(int itemId, string item, string num) {
			// Identical content returns early, so repeated calls don't restart the fade.
			if (itemName.text == item && quantity.text == num) {
				return;
			}
			if (tween != null) {
				tween.Kill(true);
			}
			Sequence sequence = DOTween.Sequence();
			// With the frame visible, the text fades out over 0.25 s, changes at the midpoint and
			// fades back in; otherwise the text is set at once and the frame fades in.
			if (0.0f < flameGroup.alpha) {
				if (0.0f < textGroup.alpha) {
					sequence.Append(textGroup.DOFade(0.0f, 0.25f));
				}
				sequence.AppendCallback(() => {
					itemName.text = item;
					quantity.text = num;
					SetIcon(itemId);
				});
				sequence.Append(textGroup.DOFade(1.0f, 0.25f));
			} else {
				itemName.text = item;
				quantity.text = num;
				SetIcon(itemId);
				sequence.Append(flameGroup.DOFade(1.0f, 0.25f));
			}
			sequence.OnComplete(() => tween = null);
			tween = sequence;
		}

		private void SetIcon(int id) {
			Sprite icon = AssetLoad.ItemIcon.GetIcon(id);
			// A null icon, or one named item_none, hides the icon area.
			if (icon != null && icon.name != "item_none") {
				itemRect.SetActive(true);
				itemIcon.sprite = icon;
			} else {
				itemRect.SetActive(false);
			}
		}

		public void Hide() {
			if (tween != null) {
				tween.Kill(true);
			}
			tween = flameGroup.DOFade(0.0f, 0.25f);
			tween.OnComplete(() => {
				quantity.text = itemName.text = string.Empty;
				tween = null;
			});
		}
	}
}
