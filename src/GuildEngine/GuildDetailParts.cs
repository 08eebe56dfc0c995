/*
 * Shows one guild's full detail on a card with a front and back face, and lets the player join or
 * apply to it. Setup copies a GuildDetail into the labels, looks up plan and join text on the
 * scene manager's LaunchTypeSelectUI, and starts a coroutine that loads the guild master's
 * portrait from an asset bundle. SetActive opens or closes the panel and sets the general scroll
 * camera to the opposite state. After a confirmed join or application, the panel held by GeneralUI
 * is closed and a scene event tells GuildSceneManager to reload or return to the top.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Nordatro;
using Model;
using AssetLoad;

namespace GuildEngine
{
	public class GuildDetailParts : MonoBehaviour
	{
		/// <summary>
		/// Tracks which face is showing; Setup resets it to true and OnSwitchButton flips it.
		/// </summary>
		private bool isFront = true;

		[SerializeField]
		private GameObject rootObject;
		[SerializeField]
		private UI2DSprite rankIcon;
		[SerializeField]
		private UILabel guildNameLabel;
		[SerializeField]
		private UILabel masterNameLabel;
		[SerializeField]
		private UILabel memberCountLabel;
		[SerializeField]
		private UILabel ranking;
		[SerializeField]
		private UILabel planType;
		[SerializeField]
		private UILabel joinType;
		[SerializeField]
		private UILabel hpLevel;
		[SerializeField]
		private UILabel atkLevel;
		[SerializeField]
		private UILabel defLevel;
		[SerializeField]
		private UILabel spdLevel;
		[SerializeField]
		private UILabel descriptionLabel;
		[SerializeField]
		private UI2DSprite submitButtonSprite;
		[SerializeField]
		private UITexture cardTexture;
		[SerializeField]
		private UITexture masterSoulTexture;
		[SerializeField]
		private GameObject receiverObject;
		[SerializeField]
		private Camera guildDetailCamera;
		[SerializeField, Space(5)]
		private GameObject front;
		[SerializeField]
		private GameObject back;
		[SerializeField, Space(5)]
		private Sprite requestButtonSprite;
		[SerializeField]
		private Sprite joinButtonSprite;

		private Model.Guild _guild;

		/// <summary>
		/// Shows or hides the detail camera, panel and tap receiver together, and sets the general
		/// scroll camera to the opposite state so it is off while the detail is open.
		/// </summary>
		public void SetActive(bool value)
		{
			this.guildDetailCamera.gameObject.SetActive(value);
			this.rootObject.SetActive(value);
			this.receiverObject.SetActive(value);

			GuildSceneManager manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
			manager.GeneralUI.ScrollCameraActive(!value);
		}

		public void Setup(GuildDetail guildDetail)
		{
			this._guild = guildDetail.guild;

			this.guildNameLabel.text = this._guild.name;
			// Member count is shown as current over maximum, e.g. 12 of 30 gives "12/30".
			this.memberCountLabel.text = this._guild.member_count + "/" + this._guild.max_member_count;
			this.masterNameLabel.text = this._guild.master_user_name;
			this.ranking.text = this._guild.ranking.ToString();
			this.descriptionLabel.text = this._guild.description;

			GuildSceneManager manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
			// plan_type and join_type are used directly as indexes into the lists on
			// LaunchTypeSelectUI, so they must fall within those lists.
			this.planType.text = manager.LaunchTypeSelectUI.typeList[this._guild.plan_type];
			this.joinType.text = manager.LaunchTypeSelectUI.joinSystemList[this._guild.join_type];
			// join_type 1 gets the join button sprite; any other value gets the request button
			// sprite.
			this.submitButtonSprite.sprite2D = (this._guild.join_type == 1) ? this.joinButtonSprite : this.requestButtonSprite;

			// Emblems are read in the order HP, attack, defence, speed; with fewer than four, the
			// level labels keep their previous text.
			if (4 <= guildDetail.guild_emblems.Length)
			{
				this.hpLevel.text = guildDetail.guild_emblems[0].level.ToString();
				this.atkLevel.text = guildDetail.guild_emblems[1].level.ToString();
				this.defLevel.text = guildDetail.guild_emblems[2].level.ToString();
				this.spdLevel.text = guildDetail.guild_emblems[3].level.ToString();
			}

			this.StartCoroutine(this.LoadTexture());

			this.cardTexture.mainTexture = manager.GetCardTexture("c");

			// Every Setup starts on the front face, whatever face the previous guild was left on.
			this.isFront = true;
			this.front.SetActive(true);
			this.back.SetActive(false);
		}

		/// <summary>
		/// Loads the bundle for the master's job texture id, then takes its "stand_ll" texture and
		/// sizes the widget to the texture's pixels; it needs _guild, which Setup sets before
		/// starting it.
		/// </summary>
		private IEnumerator LoadTexture()
		{
			PartnerParts parts = new PartnerParts(this._guild.master_job_texture_id);

			yield return StartCoroutine(parts.LoadBundle());

			masterSoulTexture.mainTexture = parts.LoadTexture("stand_ll");
			masterSoulTexture.MakePixelPerfect();
		}

		public void OnTapReceiver()
		{
			this.SetActive(false);
		}

		public void OnSwitchButton()
		{
			this.isFront = !this.isFront;

			this.front.SetActive(this.isFront);
			this.back.SetActive(!this.isFront);
		}

		/// <summary>
		/// join_type 1 joins at once, join_type 2 sends an application, and any other value does
		/// nothing. Both paths ask first and call ApiCall.JoinGuild only when the player confirms.
		/// </summary>
		public void OnRequestButton()
		{
			switch (this._guild.join_type)
			{
				case 1:
					SceneFront.TryShowSelect(this._guild.id + " " + this._guild.name + "に加入しますか？", new Action<bool>
					(
						flag =>
						{
							if (flag)
							{
								ApiCall.JoinGuild(this._guild.id, (Model.GuildJoinResult result) =>
								{
									SceneFront.TryShowConfirm(result.guild.name + "に加入しました", () =>
									{
										SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.DetailParts.SetActive(false);

										Menu.UserManager.Guild = result.guild;
										SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.Load);
									});
								});
							}
						}
					));
					break;

				case 2:
					SceneFront.TryShowSelect(this._guild.id + " " + this._guild.name + "へ加入申請しますか？", new Action<bool>
					(
						flag =>
						{
							if (flag)
							{
								ApiCall.JoinGuild(this._guild.id, (Model.GuildJoinResult result) =>
								{
									// On success the panel closes and the scene returns to Top; on
									// an error the message is shown, the panel closes and the
									// scene reloads with Load.
									if (string.IsNullOrEmpty(result.error_message))
									{
										SceneFront.TryShowConfirm(result.guild.name + "へ加入申請しました", () =>
										{
											SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.DetailParts.SetActive(false);

											SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.Top);
										});
									}
									else
									{
										SceneFront.TryShowConfirm(result.error_message, () =>
										{
											SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.DetailParts.SetActive(false);

											SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.Load);
										});
									}
								});
							}
						}
					));
					break;
			}
		}
	}
}
