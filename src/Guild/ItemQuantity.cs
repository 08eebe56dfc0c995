/*
 * Shows an item's name, icon and quantity inside a frame whose sprite marks guild ownership
 * (flames[1] when guild is true, else flames[0]), with DOTween fades on every change. Setup picks
 * one of three transitions: a frame swap, a text-only swap, or a first appearance from an
 * invisible frame. Content is written inside sequence callbacks, so it changes while faded out.
 * Only one tween is tracked at a time; starting a new one first completes the previous one. Hide
 * fades the frame out and marks the item hidden, so the next Setup redraws even when the values
 * are the same.
 */
using UnityEngine;
using UnityEngine.UI;

using Model;
using AssetLoad;
using DG.Tweening;

namespace Guild
{
	namespace UI
	{
		//----------------------------------------------------
		/// <summary>
		/// 所持数
		/// </summary>
		//----------------------------------------------------
		public class ItemQuantity : MonoBehaviour
		{
			[SerializeField] Image		uiFlame			= null;
			[SerializeField] CanvasGroup flameGroup		= null;
			[SerializeField] GameObject	itemRect		= null;
			[SerializeField] Image		itemIcon		= null;
			[SerializeField] Text		itemName		= null;
			[SerializeField] Text		quantity		= null;
			[SerializeField] CanvasGroup textGroup		= null;
			[SerializeField] Sprite[]	flames			= null;

			/// <summary>
			/// The OnComplete handlers reset this to null, so a non-null tween means an animation
			/// is still running.
			/// </summary>
			Tween				tween;
			bool				hidden;

			public void SetActive( bool value )
			{
				if ( !this.gameObject.activeSelf && value )
				{
					// When the object is turned on, the frame starts invisible and the text
					// opaque, so the next Setup takes the fade-in path.
					flameGroup.alpha = 0f;
					textGroup.alpha = 1f;
				}

				if (!value)
				{
					if (tween != null)
					{
						tween.Kill(true);
						tween = null;
					}
					// Clearing the texts keeps Setup's no-change check from skipping the next
					// identical call after a reactivation.
					quantity.text = itemName.text = string.Empty;
				}

				this.gameObject.SetActive( value );
			}

			public void Setup( int itemId, string item, string num, bool guild )
			{
				Sprite	flameSprite = ( guild ) ? flames[1] : flames[0];

				// Returns early only when nothing would change. Any difference in name, number or
				// frame, or an earlier Hide, causes a redraw.
				if ( !hidden && itemName.text == item && quantity.text == num && uiFlame.sprite == flameSprite )
				{
					return;
				}
				hidden = false;

				if ( tween != null )
				{
					// Kill(true) completes the old tween and runs its callbacks, so the alpha
					// checks below read final values, not values from the middle of a fade.
					tween.Kill(true);
				}

				Sequence	seq = DOTween.Sequence();
				// When the frame sprite changes, the frame fades out over 0.25s if visible, the
				// content swaps, and the frame fades back in.
				if ( uiFlame.sprite != flameSprite )
				{
					if ( 0f < flameGroup.alpha )
					{
						seq.Append( flameGroup.DOFade( 0f, 0.25f ) );
					}
					seq.AppendCallback( () =>
					{
						itemName.text = item;
						quantity.text = num;
						textGroup.alpha = 1f;
						uiFlame.sprite = flameSprite;
						SetIcon( itemId );
					});
					seq.Append( flameGroup.DOFade( 1f, 0.25f ));
				}
				else if ( 0f < flameGroup.alpha )
				{
					if ( 0f < textGroup.alpha )
					{
						seq.Append( textGroup.DOFade( 0f, 0.25f ) );
					}
					seq.AppendCallback( () =>
					{
						itemName.text	= item;
						quantity.text	= num;
						SetIcon( itemId );
					});
					seq.Append( textGroup.DOFade( 1f, 0.25f ) );
				}
				else
				{
					// The frame is invisible, so the content is written at once and only the
					// fade-in is animated.
					itemName.text	= item;
					quantity.text	= num;
					SetIcon( itemId );
					seq.Append( flameGroup.DOFade( 1f, 0.25f ));
				}

				tween = seq;
				tween.OnComplete( () =>
				{
					tween = null;
				});
			}

			void SetIcon( int id )
			{
				Sprite	sprite = AssetLoad.ItemIcon.GetIcon( id );
				// The "item_none" sprite is treated the same as having no icon, and the icon area
				// is hidden.
				if ( sprite != null && sprite.name != "item_none" )
				{
					itemRect.SetActive(true);
					itemIcon.sprite = sprite;
				}
				else
				{
					itemRect.SetActive(false);
				}
			}

			public void Hide()
			{
				if ( tween != null )
				{
					tween.Kill(true);
				}

				hidden = true;
				// hidden is set before the fade, so a Setup call during or after the fade redraws
				// even with the same values.
				tween = flameGroup.DOFade( 0f, 0.25f );
				tween.OnComplete( () =>
				{
					tween = null;
				});
			}
		}
	}
}
