/*
 * Shows one room member card: name, title, rank, karma, rank icons, a job stand image, a girl face
 * image and an optional stamp balloon. Setup blanks the card for a null user. For any other user
 * it refreshes the stamp and guild flag on every call, but rebuilds text and images only when the
 * user ID changes. Images arrive asynchronously: Setup asks WarRoomManager.Asset to load them, and
 * UpdateImage, called again later, fills any image that is still empty once its texture is ready,
 * with an optional fade. The layout passed to Setup decides which of the three balloons
 * UpdateStamp uses.
 */
namespace WarRoom.UI
{
	using UnityEngine;
	using UnityEngine.UI;
	using Extensions;
	using DG.Tweening;
	using Nordatro.UI.Extensions;

	public class Member : MonoBehaviour
	{
		/// <summary>
		/// None hides every balloon, and Owner and Top each pick one balloon. Bottom and any other
		/// value fall to the last branch of UpdateStamp.
		/// </summary>
		public enum StampLayout
		{
			None,

			/// <summary>部屋の所有者.</summary>
			Owner = 1,

			/// <summary>上</summary>
			Top,

			/// <summary>下</summary>
			Bottom,
		}
		#region 編集用フィールド

		[SerializeField]
		private GameObject root;

		#region テキスト

		[SerializeField]
		private Text titleText;

		[SerializeField]
		private Text nameText;

		[SerializeField]
		private Text rankText;

		[SerializeField]
		private Text karma;

		#endregion

		#region 画像

		[SerializeField]
		private Image flame;

		[SerializeField]
		private Image rankIcon;

		[SerializeField]
		private Image atkRank;

		[SerializeField]
		private Image defRank;

		[SerializeField]
		private Image jobRarity;

		[SerializeField]
		private RawImage jobImage;

		[SerializeField]
		private RawImage girlImage;

		[SerializeField]
		private GameObject guildMember;

		#endregion

		#region ステート別配列

		[SerializeField]
		private Sprite[] flameSprites;

		#endregion

		#region スタンプ

		[Header("スタンプ")]
		[SerializeField]
		private StampBalloon ownerStamp;

		[SerializeField]
		private StampBalloon topStamp;

		[SerializeField]
		private StampBalloon bottomStamp;

		#endregion

		#endregion

		#region プロパティ

		public int UserId
		{
			get
			{
				// The property returns 0 while no member is shown.
				return this.member == null ? 0 : this.member.id;
			}
		}
		#endregion

		#region プライベートフィールド

		/// <summary>表示するユーザーデータ.</summary>
		private Model.RoomUser member;

		private StampLayout stampLayout;

		private Tween girlFade;

		private Tween jobFade;

		#endregion

		#region MonoBehaviour

		/// <summary>
		/// データがnullならDisableにする
		/// nullじゃなければデータからパーツを更新
		/// </summary>
		/// <param name="user">User.</param>
		public void Setup(Model.RoomUser user)
		{
			// The one-argument overload passes None, so no stamp balloon appears.
			this.Setup(user, StampLayout.None);
		}

		public void Setup(Model.RoomUser user, StampLayout layout)
		{
			if (user == null)
			{
				// flameSprites[0] is the empty-card frame, while SetParts uses index 1. member is
				// cleared so that the next non-null user is always fully rebuilt.
				this.root.SetActive(false);
				this.flame.sprite = this.flameSprites[0];
				this.stampLayout = StampLayout.None;
				this.member = null;
				return;
			}

			this.stampLayout = layout;

			// The stamp and guild flag are updated before the ID check, so they also refresh for
			// the same user.
			this.UpdateStamp(user.stamp_texture_id);
			this.guildMember.SetActive(user.is_guild_member);

			// For the same user the method returns early, which keeps the loaded images and any
			// running fade.
			if (this.member != null && this.member.id == user.id)
			{
				return;
			}

			this.member = user;
			this.SetParts();

			// Running fades are killed so a fade started for the previous user cannot change the
			// alpha of the images reset below.
			if (this.girlFade != null)
			{
				this.girlFade.Kill();
				this.girlFade = null;
			}

			if (this.jobFade != null)
			{
				this.jobFade.Kill();
				this.jobFade = null;
			}

			// The images are cleared to transparent white, so UpdateImage can fade them from alpha
			// 0. A null texture is also the marker UpdateImage uses for an image that is not
			// loaded yet.
			var clearColor = new Color(1f, 1f, 1f, 0f);
			this.jobImage.enabled = false;
			this.jobImage.texture = null;
			this.jobImage.color = clearColor;
			this.girlImage.enabled = false;
			this.girlImage.texture = null;
			this.girlImage.color = clearColor;

			var weapon = user.leader_user_weapon;
			// These calls only request the loads. The UpdateImage call below shows the textures
			// that are already available, and later calls fill in the rest.
			WarRoomManager.Asset.LoadGirlFace(weapon);

			var job = Nordatro.MasterData.GetJob(user.current_job_id);
			WarRoomManager.Asset.LoadPartnerStand(job.texture_id);
			this.UpdateImage();
		}

		public void UpdateStamp(int textureId)
		{
			// A texture ID of 0 means no stamp, so every balloon is hidden whatever the layout.
			if (this.stampLayout == StampLayout.None || textureId == 0)
			{
				this.ownerStamp.SetActive(false);
				this.topStamp.SetActive(false);
				this.bottomStamp.SetActive(false);
			}
			else if (this.stampLayout == StampLayout.Owner)
			{
				this.ownerStamp.Setup(textureId);
				this.topStamp.SetActive(false);
				this.bottomStamp.SetActive(false);
			}
			else if (this.stampLayout == StampLayout.Top)
			{
				this.topStamp.Setup(textureId);
				this.ownerStamp.SetActive(false);
				this.bottomStamp.SetActive(false);
			}
			else
			{
				this.bottomStamp.Setup(textureId);
				this.ownerStamp.SetActive(false);
				this.topStamp.SetActive(false);
			}
		}

		/// <summary>
		/// パーツのデータを更新
		/// </summary>
		private void SetParts()
		{
			// 表示
			this.root.SetActive(true);

			// フレーム
			this.flame.sprite = this.flameSprites[1];

			// ユーザー名
			this.nameText.text = this.member.name;

			// 称号
			this.titleText.text = "[" + this.member.title.name + "]";

			// ランク
			this.rankText.text = this.member.rank.ToString();

			// 業
			this.karma.text = this.member.leader_user_weapon.mature.ToString();

			// ランクアイコン
			var rank = Nordatro.UI.IconAtlas.RankIcon(this.member.pvp_class_id);
			// When the PVP class has no icon, the icon's whole parent is hidden, not just the
			// image.
			var parent = this.rankIcon.transform.parent.gameObject;

			if (rank != null)
			{
				parent.SetActive(true);
				this.rankIcon.sprite = rank;
				this.rankIcon.SetNativeSize();
			}
			else
			{
				parent.SetActive(false);
			}

			// 攻撃力レアリティ
			this.atkRank.sprite = Nordatro.UI.IconAtlas.ParameterRank(
				this.member.leader_user_weapon.attack_rank);
			this.atkRank.SetNativeSize();

			// 防御力レアリティ
			this.defRank.sprite = Nordatro.UI.IconAtlas.ParameterRank(
				this.member.leader_user_weapon.defense_rank);
			this.defRank.SetNativeSize();

			// JOBのレアリティ
			this.jobRarity.sprite = Nordatro.UI.IconAtlas.JobRarityIcon(
				Nordatro.MasterData.GetJob(this.member.current_job_id).rarity);
			this.jobRarity.SetNativeSize();
		}

		public void UpdateImage(bool fade = false)
		{
			if (this.member == null)
			{
				return;
			}

			// 画像
			if (this.jobImage.texture == null)
			{
				var job = Nordatro.MasterData.GetJob(this.member.current_job_id);
				this.jobImage.texture = WarRoomManager.Asset.PartnerStand(job.texture_id);

				if (this.jobImage.texture != null)
				{
					this.jobImage.enabled = true;
					this.jobImage.SetNativeSize();

					if (fade)
					{
						// The fade runs from the alpha 0 set in Setup to 1 over 0.2 seconds. Its
						// callback clears the field, so Setup does not kill a finished tween.
						this.jobFade = this.jobImage.DOFade(1f, 0.2f)
							.OnComplete(() =>
							{
								this.jobFade = null;
							});
					}
					else
					{
						this.jobImage.color = Color.white;
					}
				}
			}

			if (this.girlImage.texture == null)
			{
				this.girlImage.texture = WarRoomManager.Asset.GetGirlFace(
					this.member.leader_user_weapon);

				if (this.girlImage.texture != null)
				{
					this.girlImage.enabled = true;
					this.girlImage.SetNativeSize();

					if (fade)
					{
						this.girlFade = this.girlImage.DOFade(1f, 0.2f)
							.OnComplete(() =>
							{
								this.girlFade = null;
							});
					}
					else
					{
						this.girlImage.color = Color.white;
					}
				}
			}

			// Each balloon fetches its own stamp texture here once it has loaded.
			this.ownerStamp.UpdateStamp();
			this.topStamp.UpdateStamp();
			this.bottomStamp.UpdateStamp();
		}
		#endregion
	}
}
