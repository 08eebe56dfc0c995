/*
 * Shows one loading tip. StartTips turns the object on, runs SetTips to load the two pictures and
 * fill in the text, and then plays the Show animation and waits for it to end. SetTips remembers
 * the weapon and the character/face of the images on screen, loads a picture only when its key
 * changes, and unloads the texture it replaces. Reset clears those keys and the images. TipsData
 * carries a tip's text and image keys, and IsRead is set once the tip is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace Nordatro
{
	public class TipsAnimator : MonoBehaviour
	{
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private Text titleText;
		[SerializeField]
		private Text bodyText;
		[SerializeField]
		private RawImage girlImage;
		[SerializeField]
		private RawImage standImage;
		
		/// <summary>
		/// Keys of the images now shown; SetTips compares the new keys with these to skip
		/// reloading.
		/// </summary>
		private int _weapon;
		private string _character;
		private string _face;
		

		public IEnumerator StartTips (TipsData data, int weapon)
		{
			gameObject.SetActive (true);
			
			// ２枚絵の読み込み
			IEnumerator setTips = SetTips (data, weapon);
			// Steps SetTips directly inside this coroutine, yielding one frame per step.
			while (setTips.MoveNext ()) {
				yield return null;
			}


			animator.Play ("Show", 0, 0f);

			AnimatorStateInfo info;
			// Reads the state only after a frame has passed, because Play takes effect on the next
			// update. The loop ends when Show reaches normalizedTime 1 or the animator leaves that
			// state.
			do {
				yield return null;
				info = animator.GetCurrentAnimatorStateInfo (0);
			} while (info.IsName ("Show") && info.normalizedTime < 1f);
		}
		

		public IEnumerator SetTips (TipsData data, int weapon)
		{
			Texture2D girlTexture = null, ridieTexture = null;
			
			if (_weapon != weapon) {
				// The asset wrapper is disposed once the texture has been taken from it.
				using (AssetLoad.WeaponParts asset = new AssetLoad.WeaponParts (weapon)) {
					IEnumerator load = asset.LoadBundle ();
					while (load.MoveNext ()) {
						yield return null;
					}
					
					IEnumerator<Texture2D> async = asset.LoadTextureAsync ("stand_ll");
					while (async.MoveNext ()) {
						yield return null;
					}
					
					girlTexture = async.Current;
				}

				_weapon = weapon;
			}


			if (_character != data.Character || _face != data.Face) {
				// The texture name joins character and face, for example character "a" with face
				// "smile" gives "a_smile".
				string image = data.Character + "_" + data.Face;
				
				
				using (AssetLoad.CharacterParts asset = new AssetLoad.CharacterParts (data.Character)) {
					IEnumerator load = asset.LoadBundle ();
					while (load.MoveNext()) {
						yield return null;
					}
					
					
					IEnumerator<Texture2D> async = asset.LoadTextureAsync (image);
					while (async.MoveNext()) {
						yield return null;
					}
					
					
					ridieTexture = async.Current;
				}
				
				_character = data.Character;
				_face = data.Face;
			}
			
			
			// Only a newly loaded texture replaces the image; the old one is unloaded first.
			if (girlTexture != null) {
				if(girlImage.texture != null) {
					AssetLoad.Unloader.Texture(girlImage.texture);
				}
				
				girlImage.enabled = true;
				girlImage.texture = girlTexture;
				girlImage.SetNativeSize();
			}
			
			
			if (ridieTexture != null) {
				if(standImage.texture != null) {
					AssetLoad.Unloader.Texture(standImage.texture);
				}
				
				standImage.enabled = true;
				standImage.texture = ridieTexture;
				standImage.SetNativeSize ();
			}


			titleText.text = data.Title;
			bodyText.text = data.Body;

			// Marks the tip as shown once its text and images are set.
			data.IsRead = true;
		}
		
		
		public void Reset ()
		{
			// Clears the keys that SetTips compares against, then unloads and hides both images.
			_weapon = -1;
			_character = string.Empty;
			_face = string.Empty;
			
			AssetLoad.Unloader.Texture (girlImage.texture);
			girlImage.texture = null;
			girlImage.enabled = false;
			
			AssetLoad.Unloader.Texture (standImage.texture);
			standImage.texture = null;
			standImage.enabled = false;
		}
	}

	public class TipsData
	{
		public string Title { get; private set; }
		public string Body { get; private set; }
		public string Character { get; private set; }
		public string Face { get; private set; }
		public bool IsRead { get; set; }
		

		public TipsData (string title, string body, string character, string face)
		{
			Title = title;
			Body = body;
			Character = character;
			Face = face;
			
			IsRead = false;
		}
	}
}
