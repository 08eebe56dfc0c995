/*
 * Fills the profile panel from a user or user detail and handles its buttons. Setup(UserDetail)
 * keeps the detail for the guild button and adds guild, class and win/lose counts on top of
 * Setup(User). The edit flow also calls Setup(User) on its own with a renamed user. Job and weapon
 * textures load in two coroutines, and only the weapon one sets StatusMaker.statusLoadedFlag,
 * which StatusMaker polls before moving to the top state.
 */
using UnityEngine;
using System.Collections;
using GuildDetailEngine;
using Nordatro;
using AssetLoad;

namespace StatusEngine
{
	public class Status : MonoBehaviour 
	{
		[SerializeField] UILabel titleName;
		[SerializeField] UILabel playerName;
		[SerializeField] UILabel rankValue;
		[SerializeField] UILabel comment;
		[SerializeField] UILabel jobName;
		[SerializeField] UI2DSprite classStars;
		[SerializeField] UI2DSprite guildButton;
		[SerializeField] UITexture jobFace;
		[SerializeField] UITexture weaponFace;
		[SerializeField] StatusChange statusChange;
		[SerializeField] StatusEdit nameEdit;
		[SerializeField] GameObject titleEdit;
		[SerializeField] GameObject commentEdit;
		[SerializeField] GameObject password;
		[SerializeField] StatusBackground bg;

		[Space(5f)]
		[SerializeField] UILabel guildName;
		[SerializeField] UILabel className;
		[SerializeField] UILabel winValue;
		[SerializeField] UILabel loseValue;
		Texture jobTexture;
		Texture weaponTexture;
		Model.UserDetail _userDetail;

		public void BgEnable(bool value)
		{
			bg.SetActive (value);
		}

		public void Setup(Model.UserDetail detail)
		{
			// Stored before Setup(user) so OnGuildButton can read the guild later. Calling
			// Setup(User) on its own leaves this unchanged.
			_userDetail = detail;
			Setup (detail.user);

			guildName.text = detail.user.guild != null ? detail.user.guild.name : string.Empty;
			className.text = detail.user.pvp_class;
			winValue.text = detail.attack_win_count.ToString ();
			loseValue.text = detail.attack_lose_count.ToString ();
		}

		public void Setup(Model.User user)
		{
			titleName.text = user.title.name;
			playerName.text = user.name;
			rankValue.text = user.rank.ToString();
			comment.text = user.comment;
			jobName.text = user.current_job.name;
			// Stays false unless the guild-detail manager's action runs and reports a state other
			// than Standby. The guild button shows only for a user in a guild who was not reached
			// from guild detail.
			bool fromGuildDetail = false;
			SingletonMonoBehaviour<GuildDetailSceneManager>.TryAction (man => {
				fromGuildDetail = man.CurrentStateName != "Standby";
			});
			guildButton.gameObject.SetActive (user.guild != null && !fromGuildDetail);

			// StatusChange keeps the name and comment so the edit dialogs can prefill their input.
			statusChange.SetupPair (user.name, user.comment);
			SetupEdit ();

			SetupJob (user.current_job.rarity);
			StartCoroutine (LoadJobTexture (user.current_job.texture_id));
			StartCoroutine (LoadWeaponTexture (user.leader_weapon_id));
		}

		public void SetupTitle(string titleName)
		{
			this.titleName.text = titleName;
		}

		void SetupEdit()
		{
			SingletonMonoBehaviour<StatusSceneManager>.TryAction (manager => {
				titleEdit.SetActive(!manager.OtherFlag);
				nameEdit.gameObject.SetActive(!manager.OtherFlag);
				commentEdit.SetActive(!manager.OtherFlag);
				password.SetActive(!manager.OtherFlag);
			});
		}

		public void ConfirmEnable(bool value)
		{
			nameEdit.ChildActive(value);
		}

		public void ChangeName(string changed)
		{
			playerName.text = changed;
		}

		public void ChangeComment(string changed)
		{
			comment.text = changed;
		}

		void SetupJob(int rarity)
		{
			classStars.sprite2D = Nordatro.UI.IconAtlas.JobRarityIcon (rarity);
			classStars.MakePixelPerfect();
			// MakePixelPerfect first sizes the icon to its sprite, and the 1.7 scale then enlarges
			// that native size.
			classStars.transform.localScale = Vector3.one * 1.7f;
		}


		IEnumerator LoadWeaponTexture(int weaponId)
		{
			using(var parts = new AssetLoad.WeaponParts(weaponId))
			{
				yield return StartCoroutine (parts.LoadBundle());
				// The texture is kept in a field so TextureDisable can unload it after the using
				// block disposes the parts.
				weaponTexture = parts.LoadTexture("stand_ll");
				weaponFace.mainTexture = weaponTexture;
				weaponFace.MakePixelPerfect();
			}
			// Set only after the weapon texture is assigned, so StatusMaker.CheckStatusTop moves
			// to the top state once this load ends. The job texture may still be loading at that
			// point.
			SingletonMonoBehaviour<StatusMaker>.Instance.statusLoadedFlag = true;
		}
		IEnumerator LoadJobTexture(int textureId)
		{
			using(var parts = new AssetLoad.PartnerParts(textureId))
			{
				yield return StartCoroutine (parts.LoadBundle());
				jobTexture = parts.LoadTexture("stand_m");
				jobFace.mainTexture = jobTexture;
				jobFace.MakePixelPerfect();
			}
		}

		public void TextureDisable()
		{
			// The widgets drop their textures before the kept textures are passed to Unloader.
			jobFace.mainTexture = null;
			weaponFace.mainTexture = null;
			Unloader.Texture (jobTexture);
			Unloader.Texture (weaponTexture);
		}

		public void OnGuildButton()
		{
			SingletonMonoBehaviour<GuildDetailSceneManager>.TryAction (manager => {
				if(_userDetail.user.guild != null)
				{
					// The status camera goes to depth 95, and the guild id is set, before the Load
					// event is sent to guild detail.
					SingletonMonoBehaviour<StatusSceneManager>.Instance.SetCameraDepth(95f);
					manager.guildId = _userDetail.user.guild.id;
					manager.SendEvent(GuildDetailSceneManager.SceneSendKey.Load);
					manager.startFlag = true;
				}
			});
		}

		public void OnDeviceChange()
		{
			SingletonMonoBehaviour<StatusSceneManager>.Instance.SendEvent(StatusSceneManager.SceneSendKey.DeviceChangeIntro);
		}

		public void OnDetail()
		{
			SingletonMonoBehaviour<StatusSceneManager>.Instance.SendEvent(StatusSceneManager.SceneSendKey.BattleRecord);
		}
	}
}
