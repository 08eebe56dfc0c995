/*
 * Displays one deck: a label sprite chosen by deck sequence, its mature value, and images for its
 * jobs and weapons. Setup queues the deck's assets for loading and draws whatever textures are
 * already available. UpdatePartnerImage is then called again to fill slots whose texture has since
 * loaded, fading each new image in. The finished flag stops these repeat calls once every occupied
 * slot has an image.
 */
namespace Note.UI
{
	using System;
	using UnityEngine;
	using UnityEngine.UI;
	using DG.Tweening;

	public class DeckParts : MonoBehaviour
	{
		[SerializeField]
		private Image listLabel = null;

		[SerializeField]
		private Text karmaText = null;

		[SerializeField]
		private RawImage[] jobImages = null;

		[SerializeField]
		private RawImage[] weaponImages = null;

		[SerializeField, Space(10)]
		private Sprite[] labelSprites = null;
		
		private Model.UserDeck uDeck;

		private bool finished;

		private Tween[] jobTweens = new Tween[3];

		private Tween[] weaponTweens = new Tween[3];

		public int Sequence
		{
			get
			{
				return uDeck.sequence;
			}
		}

		public void Setup(Model.UserDeck userDeck)
		{
			Clear();

			uDeck = userDeck;

			// Sequence counts from 1 and is clamped into the sprite array: sequence 1 picks index
			// 0, and with 4 sprites sequence 7 picks index 3.
			int sequence = Mathf.Clamp(uDeck.sequence - 1, 0, labelSprites.Length - 1);
			listLabel.sprite = labelSprites[sequence];
			listLabel.SetNativeSize();
			karmaText.text = uDeck.mature.ToString();

			NoteManager.Asset.LoadDeckQueue(userDeck);
			
			// Nothing fades on the first draw; only images that appear on later calls fade in.
			UpdatePartnerImage(false);
		}

		public void Refresh()
		{
			if (uDeck != null)
			{
				Setup(uDeck);
			}
		}

		public void Clear()
		{
			uDeck = null;
			finished = false;
			
			foreach (var image in jobImages)
			{
				image.enabled = false;
			}
			
			foreach (var image in weaponImages)
			{
				image.enabled = false;
			}
		}
		
		public void UpdatePartnerImage(bool tween = true)
		{
			if (finished || uDeck == null)
			{
				return;
			}
			
			NoteAsset note = NoteManager.Asset;
			// The deck counts as complete unless an occupied slot still lacks a texture, which
			// clears the flag so the next call tries again.
			finished = true;

			for (int i = 0; i < uDeck.user_jobs.Length; i++)
			{
				// Images already shown are skipped, so repeat calls only touch slots that are
				// still waiting.
				if (!jobImages[i].enabled && uDeck.user_jobs[i] != null)
				{
					jobImages[i].texture = note.GetJobCircle(uDeck.user_jobs[i]);
					
					if (jobImages[i].texture != null)
					{
						jobImages[i].enabled = true;
						jobImages[i].SetNativeSize();
						
						if (tween)
						{
							this.TweenImage(i, 
								this.jobImages, this.jobTweens);
						}
					}
					else
					{
						finished = false;
					}
				}
			}

			for (int i = 0; i < uDeck.user_weapons.Length; i++)
			{
				if (!weaponImages[i].enabled && uDeck.user_weapons[i] != null)
				{
					weaponImages[i].texture = note.GetWeaponSmall(uDeck.user_weapons[i]);

					if (weaponImages[i].texture != null)
					{
						weaponImages[i].enabled = true;
						weaponImages[i].SetNativeSize();

						if (tween)
						{
							this.TweenImage(i, 
								this.weaponImages, this.weaponTweens);
						}
					}
					else
					{
						finished = false;
					}
				}
			}
		}

		private void TweenImage(int index, RawImage[] images, Tween[] tweens)
		{
			if (tweens.Length < index)
			{
				Array.Resize(ref tweens, index + 1);
			}
			
			// The image starts fully transparent and fades to opaque over 0.3 seconds. The tween
			// is kept alive after it finishes, so later fades restart it instead of creating a new
			// one.
			images[index].color = new Color(1.0f, 1.0f, 1.0f, 0f);
			
			if(tweens[index] == null)
			{
				tweens[index] = images[index].DOFade(1.0f, 0.3f).SetAutoKill(false);
			}
			else
			{
				tweens[index].Restart(true);
			}
		}

		private void OnDestroy()
		{
			// Tweens with auto kill turned off are not removed when they finish, so they are
			// killed here along with the object.
			for(int i = 0; i < jobTweens.Length; i++)
			{
				if(jobTweens[i] != null)
				{
					jobTweens[i].Kill();
					jobTweens[i] = null;
				}
			}

			for(int i = 0; i < weaponTweens.Length; i++)
			{
				if(weaponTweens[i] != null)
				{
					weaponTweens[i].Kill();
					weaponTweens[i] = null;
				}
			}
		}
	}
}
