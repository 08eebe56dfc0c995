/*
 * Shows one row of the joinable guild list: the guild's name, master, member count, plan and join
 * type, a join button whose sprite depends on IsAutoJoin, and the master's weapon face icon. Setup
 * asks GuildManager.Asset to load the face and hides the icon. Update then polls every frame until
 * GetWeaponFace returns a texture, and then shows it with a DOTween fade. The row keeps only
 * guildId and weaponId, so OnJoin looks the guild up again in GuildManager.Data.Guilds, and a
 * confirmed choice is stored as JoinGuildId.
 */
using DG.Tweening;
using Global.UI;
using Nordatro;
using UnityEngine;
using UnityEngine.UI;

namespace Guild.UI
{
	/// <summary>
	/// 加入ギルドアイテム
	/// </summary>
	public class GuildJoinItem : MonoBehaviour
	{
		[SerializeField]
		private RawImage faceIcon = null;

		[SerializeField]
		private Text guildName = null;

		[SerializeField]
		private Text masterName = null;

		[SerializeField]
		private Text memberCount = null;

		[SerializeField]
		private Text planType = null;

		[SerializeField]
		private Text joinType = null;

		[SerializeField]
		private ButtonEvent joinButton = null;

		/// <summary>
		/// Index 0 is used for auto-join guilds and index 1 for all others.
		/// </summary>
		[SerializeField]
		private Sprite[] joinSprites = null;

		/// <summary>
		/// Created once with auto-kill turned off so it can be restarted when the row is reused,
		/// and killed in OnDestroy.
		/// </summary>
		private Tween fadeTween;

		private int guildId;

		private int weaponId;
		
        /// <summary>
        /// SetFace returns at once after the icon has been shown, so once the face is loaded each
        /// frame costs one check.
        /// </summary>
        private void Update()
        {
            this.SetFace(true);
        }

        public void Setup(Model.Guild guild)
		{
			this.guildId = guild.id;

			this.guildName.text = guild.name;
			this.masterName.text = guild.master_user_name;
			// For example, 8 members out of 30 shows as 8/30.
			this.memberCount.text = guild.member_count + "/" + guild.max_member_count;
			this.planType.text = GuildManager.Data.GetGuildPlanName(guild.plan_type);
			this.joinType.text = GuildManager.Data.GetGuildJoinName(guild.join_type);

			// 参加方法で表示するボタンを変更。
			this.joinButton.SetImage(!guild.IsAutoJoin() ? this.joinSprites[1] : this.joinSprites[0], true);
			
			// The icon is hidden and cleared before loading, so a recycled row does not keep
			// showing the previous guild's face.
			this.faceIcon.enabled = false;
            this.faceIcon.texture = null;

            this.weaponId = guild.master_weapon_id;
            GuildManager.Asset.LoadWeaponFace(this.weaponId);

            // This call has no fade: a face that has already loaded is shown at full opacity
            // immediately.
            this.SetFace(false);
        }

        /// <summary>
        /// An enabled icon means the face has already been applied, so nothing is done again.
        /// </summary>
        private void SetFace(bool tween)
        {
            if (this.faceIcon.enabled) return;

            this.faceIcon.texture = GuildManager.Asset.GetWeaponFace(this.weaponId);
            if (this.faceIcon.texture != null)
            {
                this.faceIcon.enabled = true;
                this.faceIcon.SetNativeSize();

                if (tween)
                {
                    // Tween中になる前に、アセットが読み込まれた場合
                    this.faceIcon.color = new Color(1, 1, 1, 0);

                    // 再生
                    if (this.fadeTween == null)
                    {
                        this.fadeTween = this.faceIcon.DOFade(1, 0.3f).SetAutoKill(false);
                    }
                    else
                    {
                        // Restart(true) replays the same fade, including its delay, on a reused
                        // row.
                        this.fadeTween.Restart(true);
                    }
                }
                else
                {
                    this.faceIcon.color = Color.white;
                }
            }
        }

        private void OnDestroy()
        {
            if (this.fadeTween != null)
            {
                this.fadeTween.Kill();
                this.fadeTween = null;
            }
        }

        public void OnDetail()
		{
			GuildDetailEngine.GuildDetailSceneManager.Show(this.guildId);
		}

		public void OnJoin()
		{
			// The guild is looked up again by guildId, so if it is no longer in the list, no
			// dialog is shown.
			Model.Guild guild = GuildManager.Data.Guilds.FindData(g=> g.id == this.guildId );

			if (guild != null)
			{
				string message = !guild.IsAutoJoin() ? "[{0}]へ\n加入申請しますか？" : "[{0}]に\n加入しますか？";
				message = string.Format(message, guild.name);

				SceneFront.TryShowSelect(message, string.Empty, this.SelectJoin);
			}
		}

		private void SelectJoin(bool flag)
		{
			// Only a confirmed choice with a positive id is stored.
			if (flag && 0 < this.guildId)
			{
				GuildManager.State.JoinGuildId = this.guildId;
			}
		}
	}
}
