/*
 * Draws the wave counter as sprite digits for three two-digit numbers: the current wave, the next
 * wave and the maximum, each with a normal and a secret sprite set. Init is called first; it reads
 * the maximum count, places the slash and resets every sprite to the normal set. Setup then reads
 * the current wave count each time, switches to the secret set once the wave data reports it, and
 * redraws current and next. ChangeSecret swaps every label, border and digit over to the secret
 * sprites.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
	public class RouteHeader : MonoBehaviour
	{
		[SerializeField]
		RouteCounter counter;

		[SerializeField]
		Image waveLabel;

		[SerializeField]
		Image border;

		[SerializeField]
		Image underLabel;

		[SerializeField]
		Image[] currentImage;

		[SerializeField]
		Image[] nextImage;

		[SerializeField]
		Image[] maximumImage;

		[SerializeField]
		Image slash;

		[SerializeField, Space(10)]
		Sprite normalWave;

		[SerializeField]
		Sprite secretWave;

		[SerializeField]
		Sprite normalBorder;

		[SerializeField]
		Sprite secretBorder;

		[SerializeField]
		Sprite normalUnder;

		[SerializeField]
		Sprite secretUnder;

		[SerializeField]
		Sprite normalSlash;

		[SerializeField]
		Sprite secretSlash;

		[SerializeField]
		Sprite[] normalSmallNumbers;

		[SerializeField]
		Sprite[] normalLargeNumbers;

		[SerializeField]
		Sprite[] secretSmallNumbers;

		[SerializeField]
		Sprite[] secretLargeNumbers;

		/// <summary>
		/// Set by ChangeSecret and cleared only by Init, so Setup switches to the secret look at
		/// most once between Init calls.
		/// </summary>
		bool isSecret = false;

		/// <summary>
		/// Each array holds the ones digit at index 0 and the tens digit at index 1; digits above
		/// the tens are dropped, so 123 shows as 23.
		/// </summary>
		int[] current = new int[2];

		int[] next = new int[2];

		int[] maximum = new int[2];

		public RouteCounter Counter{ get{ return counter; } }

		/// <summary>
		/// Redraws the digits already stored, so the numbers stay unchanged while only their sprite
		/// set changes.
		/// </summary>
		public void ChangeSecret()
		{
			isSecret = true;
			SetNumber(currentImage, secretLargeNumbers, current);
			SetNumber(nextImage, secretLargeNumbers, next);
			SetNumber(maximumImage, secretSmallNumbers, maximum);

			waveLabel.sprite = secretWave;
			waveLabel.SetNativeSize();

			border.sprite = secretBorder;
			border.SetNativeSize();

			underLabel.sprite = secretUnder;
			underLabel.SetNativeSize();

			slash.sprite = secretSlash;
			slash.SetNativeSize();
		}

		public void Setup()
		{
			var data = BattleManager.Data.Wave;

			if( !isSecret && data.Data.IsSecret )
			{
				isSecret = true;
				// This draws the previous digits; the redraw below then shows the new ones.
				ChangeSecret();
			}
			
			// Example: WaveCount 9 gives current {9,0} and next 10 gives {0,1}, so the current
			// tens digit is hidden.
			var tmp = ( int )data.Data.WaveCount;
			var tmp2 = tmp + 1;
			
			current[0] = tmp % 10;
			tmp /= 10;
			
			current[1] = tmp % 10;
			tmp /= 10;
			
			next[0] = tmp2 % 10;
			tmp2 /= 10;
			
			next[1] = tmp2 % 10;
			tmp2 /= 10;

			if( isSecret )
			{
				SetNumber(currentImage, secretLargeNumbers, current);
				SetNumber(nextImage, secretLargeNumbers, next);
			}
			else
			{
				SetNumber(currentImage, normalLargeNumbers, current);
				SetNumber(nextImage, normalLargeNumbers, next);
			}
		}

		public void Init()
		{
			var tmp = ( int )BattleManager.Data.Wave.Data.MaxCount;
			
			maximum[0] = tmp % 10;
			tmp /= 10;
			
			maximum[1] = tmp % 10;
			tmp /= 10;

			// A one-digit maximum moves the slash nearer, to -62, instead of -84, closing the gap
			// left by the hidden tens digit.
			if( maximum[1] == 0 )
			{
				slash.rectTransform.anchoredPosition = new Vector2(-62, 34);
			}
			else
			{
				slash.rectTransform.anchoredPosition = new Vector2(-84, 34);
			}
			
			// Before the first Setup, current and next still hold zeros, so both show 0.
			SetNumber(currentImage, normalLargeNumbers, current);
			SetNumber(nextImage, normalLargeNumbers, next);
			SetNumber(maximumImage, normalSmallNumbers, maximum);

			isSecret = false;
			waveLabel.sprite = normalWave;
			waveLabel.SetNativeSize();

			border.sprite = normalBorder;
			border.SetNativeSize();

			underLabel.sprite = normalUnder;
			underLabel.SetNativeSize();

			slash.sprite = normalSlash;
			slash.SetNativeSize();
		}

		/// <summary>
		/// Places the ones digit half its width right of its anchor and the tens digit half its
		/// width left, so the two sit on either side of the anchor.
		/// </summary>
		void SetNumber(Image[] images, Sprite[] numbers, int[] values)
		{
			images[0].sprite = numbers[values[0]];
			images[0].SetNativeSize();

			var rect = images[0].rectTransform;
			var pos = rect.anchoredPosition;
			pos.x = rect.sizeDelta.x * 0.5f;

			rect.anchoredPosition = pos;

			// A tens digit of zero is hidden rather than drawn as a leading 0.
			images[1].enabled = 0 < values[1];

			if (images[1].enabled)
			{
				images[1].sprite = numbers[values[1]];
				images[1].SetNativeSize();

				rect = images[1].rectTransform;
				pos = rect.anchoredPosition;
				pos.x = rect.sizeDelta.x * -0.5f;
				rect.anchoredPosition = pos;
			}
		}
	}
}
