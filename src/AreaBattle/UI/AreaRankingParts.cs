using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using StatusEngine;
using Nordatro;
using Menu;

namespace AreaBattle.UI
{
	/// <summary>
	/// One row of the area ranking. UpdateItem reads the entry at the scroll index and starts two
	/// image coroutines: the equipped weapon's character art and the job thumbnail. Each is stepped
	/// once at once and then from Update until its texture is available. It also sets the rank
	/// display, the frame (own row or other player) and the stat texts. The status button opens the
	/// player's own status or the other player's status, keyed by the stored user id.
	/// </summary>
	public class AreaRankingParts : MonoBehaviour, IReuseItem
	{
		[SerializeField]
		private Sprite selfFlame;
		[SerializeField]
		private Sprite otherFlame;
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private Image flameImage;
		[SerializeField]
		private RawImage jobImage;
		[SerializeField]
		private RawImage girlImage;
		[SerializeField]
		private Image numberNone;
		[SerializeField]
		private Text numberText;
		[SerializeField]
		private Text titleText;
		[SerializeField]
		private Text nameText;
		[SerializeField]
		private Text fameValue;
		[SerializeField]
		private Text winCount;
		[SerializeField]
		private Text loseCount;
		[SerializeField]
		private UIDragScrollView statusDrag;

		private IEnumerator setupWeapon;
		private IEnumerator setupNPC;
		private int userId;

		public void UpdateItem(int count)
		{
			var user = AreaBattleManager.Data.AreaRanks[count];
			this.userId = user.user_id;
			//-------------------------------
			this.setupWeapon = this.SetupWeapon(user.weapon_id);
			// Priming the coroutine lets an image that is already cached appear without a frame of
			// delay. Replacing the field also stops stepping a coroutine left from the item's
			// previous index.
			this.setupWeapon.MoveNext();

			var job = MasterData.GetJob(user.job_id);
			this.setupNPC = this.SetupNPC(job.texture_id);
			this.setupNPC.MoveNext();
			//-------------------------------
			if (user.rank == 0)
			{
				this.numberNone.gameObject.SetActive(true);
				this.numberText.gameObject.SetActive(false);
			}
			else
			{
				this.numberNone.gameObject.SetActive(false);
				this.numberText.gameObject.SetActive(true);
				this.numberText.text = user.rank.ToString();
				Transform trans = this.numberText.transform;
				// Ranks 1 to 30 use full scale and all others 0.65. Example: 30 gives 1.0 and 31
				// gives 0.65.
				if (0 < user.rank && user.rank <= 30)
				{
					trans.localScale = Vector3.one;
				}
				else  trans.localScale = Vector3.one * 0.65f;
			}

			//-------------------------------
			if (user.user_id == UserManager.userId)
			{
				this.flameImage.sprite = this.selfFlame;
			}
			else  this.flameImage.sprite = this.otherFlame;
			//-------------------------------
			this.titleText.text = string.Format("[{0}]", user.title_name);
			this.nameText.text = user.name;
			this.fameValue.text = user.score.ToString();
			this.winCount.text = user.daily_attack_win_count.ToString();
			this.loseCount.text = user.daily_attack_lose_count.ToString();
		}

		public void SetScrollView(UIScrollView scroll)
		{
			this.statusDrag.scrollView = scroll;
		}

		private void Update()
		{
			if (this.setupWeapon != null && !this.setupWeapon.MoveNext())
			{
				this.setupWeapon = null;
			}

			if (this.setupNPC != null && !this.setupNPC.MoveNext())
			{
				this.setupNPC = null;
			}
		}

		private IEnumerator SetupWeapon(int id)
		{
			var asset = AreaBattleManager.Asset;

			this.girlImage.texture = asset.WeaponStandS1(id);

			// When the texture is not available yet, the image stays hidden while a load is
			// queued, and the texture is polled once per frame until it is not null.
			if (this.girlImage.texture == null)
			{
				this.animator.SetBool("SetGirl", false);
				this.girlImage.enabled = false;

				asset.LoadEnqueueWeaponStandS1(id);
				while (this.girlImage.texture == null)
				{
					yield return null;
					this.girlImage.texture = asset.WeaponStandS1(id);
				}
			}

			this.girlImage.enabled = true;
			this.girlImage.SetNativeSize();
			this.animator.SetBool("SetGirl", true);
		}

		private IEnumerator SetupNPC(int id)
		{
			var asset = AreaBattleManager.Asset;

			this.jobImage.texture = asset.NPCThumbnail(id);

			// Same wait as in SetupWeapon, with the job thumbnail and the "SetJob" animator flag.
			if (this.jobImage.texture == null)
			{
				this.animator.SetBool("SetJob", false);
				this.jobImage.enabled = false;

				asset.LoadEnqueueNPCThumbnail(id);
				while (this.jobImage.texture == null)
				{
					yield return null;
					this.jobImage.texture = asset.NPCThumbnail(id);
				}
			}

			this.jobImage.enabled = true;
			this.jobImage.SetNativeSize();
			this.animator.SetBool("SetJob", true);
		}

		public void OnStatus()
		{
			var manager = SingletonMonoBehaviour<StatusSceneManager>.Instance;
			// Does nothing when no status scene manager instance exists.
			if (manager != null)
			{
				if (this.userId == UserManager.userId) manager.StartStatus();
				else manager.StartOtherStatus(this.userId);
			}
		}
	}
}
