/*
 * Draws one room card from a Model.Room: owner title and name, quest name, karma, difficulty and
 * rank icons, a senior frame variant, and guild, divergent and lock markers. Setup hides the face
 * image, so SetFace can be called again and again until a texture arrives. After that it returns
 * true without changing anything. Clicks pass through OnClickAction to the onClick delegate set by
 * the owning row. The face fade tween is kept and reused, and it is killed in OnDestroy.
 */
namespace WarRoom.UI
{
	using System;
	using UnityEngine;
	using UnityEngine.UI;
	using Extensions;
	using DG.Tweening;

	public class RoomParts : MonoBehaviour
	{
		#region 編集用フィールド

		#region 個別アイコン

		[SerializeField]
		private GameObject guildIcon;

		[SerializeField]
		private GameObject divergentIcon;

		[SerializeField]
		private GameObject lockFilter;
		#endregion

		#region テキスト

		[SerializeField]
		private Text titleName;

		[SerializeField]
		private Text questName;

		[SerializeField]
		private Text karma;
		#endregion

		#region 画像

		[SerializeField]
		private Image baseFlame;

		[SerializeField]
		private Image titleFlame;

		[SerializeField]
		private Image rankIcon;

		[SerializeField]
		private Image difficultyIcon;

		[SerializeField]
		private RawImage faceImage;
		#endregion

		/// <summary>スクロールビュー.</summary>
		[SerializeField]
		private UIDragScrollView dragView;

		[SerializeField]
		private Global.UI.ButtonEvent buttonEven;

		#region ステート別配列

		[SerializeField]
		private Sprite[] flameSprites;

		[SerializeField]
		private Sprite[] titleSprites;

		[SerializeField]
		private Sprite[] difficultySprites;
		#endregion

		#endregion

		#region プライベートフィールド

		#region パブリック変数

		public Action onClick;
		#endregion

		/// <summary>
		/// {0} is the owner's title, shown in brackets, and {1} is the owner's name, each in its
		/// own rich-text color.
		/// </summary>
		private const string NameFormat = "<color=#D34948>[{0}]</color><color=#623838>{1}</color>";

		private Tween faceTween;

		#endregion

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void Setup(Model.Room room)
		{
			// Hiding the face makes SetFace's enabled check treat the card as faceless for the new
			// room.
			this.faceImage.enabled = false;
			this.faceImage.texture = null;
			this.titleName.text = string.Format(NameFormat, room.owner_user.title.name, room.owner_user.name);
			this.questName.text = room.quest.name;

			this.karma.text = room.owner_user.leader_user_weapon.mature.ToString();

			// Difficulty 1 to 3 selects sprite 0 to 2. Any other value leaves the previous sprite
			// in place.
			switch (room.difficulty)
			{
				case 1:
					this.difficultyIcon.sprite = this.difficultySprites[0];
					break;

				case 2:
					this.difficultyIcon.sprite = this.difficultySprites[1];
					break;

				case 3:
					this.difficultyIcon.sprite = this.difficultySprites[2];
					break;
			}

			this.difficultyIcon.SetNativeSize();

			var rank = Nordatro.UI.IconAtlas.RankIcon(room.owner_user.pvp_class_id);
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

			// A room for seniors uses index 1 of both the base and the title frame arrays.
			if (true == room.for_senior)
			{
				this.baseFlame.sprite = this.flameSprites[1];
				this.titleFlame.sprite = this.titleSprites[1];
			}
			else
			{
				this.baseFlame.sprite = this.flameSprites[0];
				this.titleFlame.sprite = this.titleSprites[0];
			}

			this.divergentIcon.SetActive(room.quest.divergent);
			this.guildIcon.SetActive(room.guild_member_hosting);
			this.lockFilter.SetActive(room.forbidden);
			// A forbidden room shows the lock filter, and the same flag is passed to the button.
			this.buttonEven.SetTaboo(room.forbidden);
		}

		public void SetScrollView(UIScrollView scrollView)
		{
			this.dragView.scrollView = scrollView;
		}

		public bool SetFace(Texture2D texture, bool tween = false)
		{
			// Once a face is shown, later calls return true without replacing it until Setup hides
			// the image again.
			if (this.faceImage.enabled)
			{
				return true;
			}

			this.faceImage.texture = texture;

			if (this.faceImage.texture != null)
			{
				this.faceImage.enabled = true;
				this.faceImage.SetNativeSize();

				if (tween)
				{
					// Alpha is set to 0 first, so the fade always starts from transparent.
					this.faceImage.color = new Color(1f, 1f, 1f, 0f);

					if (this.faceTween == null)
					{
						// Auto-kill is off, so the same tween can be restarted for later faces
						// instead of creating a new one each time.
						this.faceTween = this.faceImage.DOFade(1f, 0.2f).SetAutoKill(false);
					}
					else
					{
						this.faceTween.Restart();
					}
				}

				return true;
			}

			// false tells the caller that the texture is not ready and it should try again later.
			return false;
		}

		public void OnClickAction()
		{
			if (this.onClick != null)
			{
				this.onClick();
			}
		}

		/// <summary>
		/// The face tween is never auto-killed, so it has to be killed here.
		/// </summary>
		private void OnDestroy()
		{
			if (this.faceTween != null)
			{
				this.faceTween.Kill();
				this.faceTween = null;
			}
		}
	}
}
