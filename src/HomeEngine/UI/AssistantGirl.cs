/*
 * Shows the assistant character and plays its weapon voices. Setup assigns the texture and creates
 * an enumerator that Update advances each frame. IsEffectChange reacts to taps that land on opaque
 * pixels of the character, and Reset stops the voice and clears the image. Static fields keep the
 * login-voice flag and the tap-voice rotation across instances.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Nordatro;
using Menu;

namespace HomeEngine.UI {

	public class AssistantGirl : MonoBehaviour, ITapEffectChange {

		[SerializeField]
		Animator animator = null;
		[SerializeField]
		RawImage girlImage = null;
		[SerializeField]
		bool playAutoVoice = false;
		IEnumerator autoVoice;
		int weaponId;
		float waitDelta;
		/// <summary>
		/// Static, so the login voice plays once per app run; it is cleared only when PlayVoice
		/// actually played.
		/// </summary>
		static bool playLoginVoice = true;
		/// <summary>
		/// Starts at -1 so that the first increment yields index 0.
		/// </summary>
		static int playVoiceIndex = -1;
		static readonly int[] mypageVoice = new[] { 5, 6, 7 };

		public bool ExistTexture
		{
			get { return girlImage.texture != null; }
		}

		public bool PlayAutoVoice {
			get { return playAutoVoice;	}
			set { playAutoVoice = value; }
		}

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		void Update()
		{
			if (autoVoice != null && !autoVoice.MoveNext()) {
				autoVoice = null;
			}
		}

		public void Setup(int weaponId, Texture2D texture)
		{
			this.weaponId = weaponId;
			girlImage.enabled = true;
			girlImage.texture = texture;
			animator.SetBool("OnStage", true);
			autoVoice = AutoVoice();
		}

		public void Reset()
		{
			// A weaponId of 0 or less means Setup has not assigned a weapon, so no voice is
			// stopped.
			if (0 < weaponId) {
				WeaponVoice.Stop(weaponId);
			}
			if (autoVoice != null) {
				autoVoice = null;
			}
			if (girlImage.texture != null) {
				girlImage.texture = null;
				girlImage.enabled = false;
			}
		}

		public bool IsEffectChange(RaycastHit hit)
		{
			if (0 < GameData.AssistantWeaponId) {
				var texture = girlImage.texture as Texture2D;
				if (texture == null) {
					return false;
				}
				// Adding half the texture size moves the origin from the centre to the corner
				// GetPixel expects, assuming one local unit per texel; for example, a 512×512
				// texture hit at local (0,0) reads pixel (256,256).
				Vector2 pos = transform.InverseTransformPoint(hit.point);	// local座標に変換する（これでcanvas上の座標として使えるように）
				pos.x += texture.width * 0.5f;
				pos.y += texture.height * 0.5f;
				var color = texture.GetPixel((int)pos.x, (int)pos.y);
				// Only taps on pixels with nonzero alpha count as hitting the character.
				if (0 < color.a) {
					PlayVoice(mypageVoice[IncrementVoiceId()]);
					return true;
				}
			}
			return false;
		}

		IEnumerator AutoVoice()
		{
			if (0 < GameData.AssistantWeaponId) {
				while (true) {
					if (playLoginVoice) {
						if (PlayVoice(4)) {
							playLoginVoice = false;
						}
					}
					else {
						waitDelta += Time.deltaTime;
						// After 300 s without a voice, plays voice 31; PlayVoice zeroes waitDelta
						// only while auto voice is enabled.
						if (5 * 60f < waitDelta) {
							PlayVoice(31);
						}
					}

					yield return null;
				}
			}
		}

		bool PlayVoice(int id)
		{
			if (playAutoVoice) {
				waitDelta = 0;
				WeaponVoice.Play(weaponId, id);
				return true;
			}
			return false;
		}

		static int IncrementVoiceId()
		{
			playVoiceIndex++;
			// Wraps the index 0, 1, 2, 0, … over the three tap voices.
			if (mypageVoice.Length <= playVoiceIndex) {
				playVoiceIndex = 0;
			}
			return playVoiceIndex;
		}
	}
}
