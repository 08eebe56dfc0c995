/*
 * One selectable stamp in the stamp list. Setup records the ID, hides the image, shows the loading
 * indicator, requests the texture and makes one try without a fade. UpdateImage, polled every
 * frame by StampItem, fills the image once it has loaded, hides the loading indicator and fades
 * the image in. OnClick stores the ID in state, plays a sound and runs a press bounce.
 */
namespace WarRoom.UI
{
	using UnityEngine;
	using DG.Tweening;

	public class StampButton : MonoBehaviour
	{
		#region 編集用フィールド

		[SerializeField]
		private UnityEngine.UI.RawImage stamp;

		[SerializeField]
		private GameObject loading;

		#endregion

		#region プライベートフィールド

		private Tween fadeTween;

		private Tween clickTween;

		private int stampId;
		#endregion

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		private void OnDisable()
		{
			this.stampId = 0;
		}

		public void Setup(Model.Stamp data)
		{
			this.stampId = data.id;
			this.stamp.enabled = false;
			this.stamp.texture = null;
			this.loading.SetActive(true);

			WarRoomManager.Asset.LoadStamp(data.texture_id);
			this.UpdateImage(false);
		}

		public void UpdateImage(bool tween = true)
		{
			// Polling needs an active object, an image not yet shown and a set ID. OnDisable
			// resets the ID to 0, so hidden buttons stop polling.
			if (this.gameObject.activeSelf == true
				&& this.stamp.enabled == false
				&& 0 < this.stampId)
			{
				// The texture ID comes from the stamp data. If the stamp is missing, the button
				// stays in its loading state.
				var stamp = WarRoomManager.Data.GetStamp(this.stampId);

				if (stamp == null)
				{
					return;
				}

				this.stamp.texture = WarRoomManager.Asset.GetStamp(stamp.texture_id);

				if (this.stamp.texture != null)
				{
					this.stamp.enabled = true;
					this.stamp.SetNativeSize();
					this.loading.SetActive(false);

					if (tween)
					{
						this.stamp.color = new Color(1f, 1f, 1f, 0f);

						if (this.fadeTween == null)
						{
							// Auto-kill is off, so later loads restart this tween instead of
							// creating new ones.
							this.fadeTween = this.stamp.DOFade(1f, 0.3f)
								.SetAutoKill(false);
						}
						else
						{
							this.fadeTween.Restart();
						}
					}
					else
					{
						this.stamp.color = Color.white;
					}
				}
			}
		}

		public void OnClick()
		{
			if (0 < this.stampId)
			{
				Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
				WarRoomManager.State.StampId = this.stampId;

				// A bounce still playing is killed, so two scale sequences never run on the same
				// transform.
				if (this.clickTween != null && this.clickTween.IsPlaying())
				{
					this.clickTween.Kill();
				}

				var myT = this.transform;
				var sequence = DOTween.Sequence();
				// The button scales to 0.9 over 0.12 seconds and back to 1 over 0.21 seconds, 0.33
				// seconds in all.
				sequence.Append(myT.DOScale(new Vector3(0.9f, 0.9f, 1f), 0.12f));
				sequence.Append(myT.DOScale(new Vector3(1f, 1f, 1f), 0.21f));
				this.clickTween = sequence;
			}
		}

		private void OnDestroy()
		{
			// The fade tween never auto-kills, so it has to be killed here.
			if (this.fadeTween != null)
			{
				this.fadeTween.Kill();
				this.fadeTween = null;
			}
		}
	}
}
