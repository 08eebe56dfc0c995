/*
 * Runs the guild room's main screen. Setup fills in the guild name and card, and Update then
 * drives two independent displays every frame. The first cycles through the guild and personal
 * event item quantities on an interval read from UserManager. The second is a coroutine stepped by
 * hand that changes the showcased member: it fades the member panel out, loads that member's two
 * textures through GuildManager.Asset and fades the panel back in, then waits switchTime seconds
 * before the next member. OnDisable drops a half-run switch, so a fresh switch starts when the
 * object is enabled again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Guild.UI
{
	using Nordatro;
	using Model;

	public class UIRoom : MonoBehaviour
	{
		[SerializeField]
		Animator memberAnimator = null;

		[SerializeField]
		ItemQuantity itemQuantity = null;

		[SerializeField]
		GuildCard guildCard = null;

		[SerializeField]
		RawImage soulImage = null;

		[SerializeField]
		RawImage girlImage = null;

		[SerializeField]
		Text guildName = null;

		[SerializeField]
		Text userName = null;

		[SerializeField]
		Text userTitle = null;

		[SerializeField]
		float switchTime = 10f;

		/// <summary>
		/// -1 means the item panel is hidden. Any other value indexes the guild list first and then
		/// continues into the personal list.
		/// </summary>
		int itemIndex = -1;
		float itemTimer = 0f;

		IEnumerator switchMember;
		/// <summary>
		/// Seconds left before the next member switch. SwitchTimerReset zeroes it, so a switch
		/// begins on the next frame.
		/// </summary>
		float switchWait;
		/// <summary>
		/// Index of the member now shown. With -1, the next switch starts at member 0, because (-1
		/// + 1) % n is 0.
		/// </summary>
		int switchIndex = -1;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
			if (!value)
				itemQuantity.SetActive(false);
		}

		public void Setup()
		{
			var data = GuildManager.Data.MyGuild;
			var detail = data.guild_detail;

			guildName.text = data.guild_detail.guild.name;
			guildCard.Setup(detail);

			itemQuantity.SetActive(false);
			itemIndex = -1;
			itemTimer = 0f;

			SwitchTimerReset();
		}

		public void OpenMenu()
		{
			GuildManager.Front.RoomMenu.Show();
		}

		#region Button

		public void OnMember()
		{
			GuildManager.State.RoomState = RoomState.Member;
		}

		public void OnEmblem()
		{
			GuildManager.State.RoomState = RoomState.Emblem;
		}

		#endregion Button

		void OnDisable()
		{
			switchMember = null;
		}

		void Update()
		{
			UpdateItemQuantity();
			UpdateSwitchMember();
		}

		#region Method

		public void ClearSwitchIndex()
		{
			switchIndex = -1;
		}

		public void ItemTimerReset()
		{
			// A tiny positive value is counted down past zero almost at once. The display then
			// advances to the next item and redraws.
			itemTimer = 0.01f;
		}

		public void SwitchTimerReset()
		{
			switchWait = 0f;
		}

		void UpdateItemQuantity()
		{
			var data = GuildManager.Data.MyGuild;
			if (data == null)
				return;

			var guildCount = data.guild_event_item_quantities.CountData(null);
			var personalCount = data.personal_event_item_quantities.CountData(null);
			var count = guildCount + personalCount;

			// With no items, the panel is hidden once and marked hidden. Later frames with zero
			// items do nothing.
			if (count == 0)
			{
				if (0 <= itemIndex)
				{
					itemQuantity.Hide();
					itemIndex = -1;
				}
				return;
			}

			// On first appearance the timer is 0, so the countdown below is skipped and index 0 is
			// drawn immediately.
			if (itemIndex < 0)
			{
				itemQuantity.SetActive(true);
				itemIndex = 0;
				itemTimer = 0f;
			}

			if (0f < itemTimer)
			{
				itemTimer -= Time.deltaTime;
				if (0f < itemTimer)
					return;
				itemIndex ++;
				// Example with 2 guild items and 1 personal item: indices 0 and 1 show guild
				// entries, index 2 shows personal entry 2 - 2 = 0, and the next advance wraps to
				// 0. The wrap also catches a list that has shrunk.
				if (count <= itemIndex)
					itemIndex = 0;
			}

			itemTimer = Menu.UserManager.ItemSwitchInterval;

			if (itemIndex < guildCount)
			{
				var data1 = data.guild_event_item_quantities[itemIndex];
				itemQuantity.Setup(data1.item_id, data1.item_name, data1.quantity.ToString(), true);
			}
			else
			{
				var data2 = data.personal_event_item_quantities[itemIndex - guildCount];
				itemQuantity.Setup(data2.item_id, data2.item_name, data2.quantity.ToString(), false);
			}
		}

		void UpdateSwitchMember()
		{
			// A running switch is stepped once per frame, and when it finishes the wait restarts
			// at switchTime. With no switch running, the wait counts down, and a new switch
			// coroutine is created once it reaches zero.
			if (switchMember != null)
			{
				if (!switchMember.MoveNext())
				{
					switchMember = null;
					switchWait = switchTime;
				}
			}
			else if(0f < switchWait)
				switchWait -= Time.deltaTime;
			else if(switchWait <= 0f)
				switchMember = SwitchMember();
		}

		IEnumerator SwitchMember()
		{
			var myGuild = GuildManager.Data.MyGuild;
			if (myGuild == null)
				yield break;
			var detail = myGuild.guild_detail;
			if (detail == null)
				yield break;

			var nextIndex = (switchIndex + 1) % detail.guild_users.Length;
			// With a single member, nextIndex equals switchIndex after the first showing. The
			// switch is then skipped while the panel is already shown.
			if (nextIndex == switchIndex && memberAnimator.GetBool("IsShow"))
				yield break;
			switchIndex = nextIndex;

			var member = detail.guild_users[switchIndex];
			var user = member.user;

			// The panel is faded out, and content is swapped only after the Animator reaches its
			// Setup state.
			memberAnimator.SetBool("IsShow", false);
			AnimatorStateInfo info;
			do
			{
				yield return null;
				info = memberAnimator.GetCurrentAnimatorStateInfo(0);
			}
			while (!info.IsName("Setup"));

			soulImage.enabled = false;
			soulImage.texture = null;
			girlImage.enabled = false;
			girlImage.texture = null;

			// Each image is polled every frame until the asset manager supplies its texture. The
			// image's enabled flag marks that its texture has arrived.
			GuildManager.Asset.LoadGuildUser(user);

			while (!soulImage.enabled)
			{
				soulImage.texture = GuildManager.Asset.GuildUserJob;
				if (soulImage.texture != null)
				{
					soulImage.enabled = true;
					soulImage.SetNativeSize();
				}
				else
					yield return null;
			}

			while (!girlImage.enabled)
			{
				girlImage.texture = GuildManager.Asset.GuildUserWeapon;
				if (girlImage.texture != null)
				{
					girlImage.enabled = true;
					girlImage.SetNativeSize();
				}
				else
					yield return null;
			}

			userName.text = user.name;
			userTitle.text = user.title.name;

			// The coroutine ends when the Animator reaches Loop, and that is when
			// UpdateSwitchMember restarts the wait.
			memberAnimator.SetBool("IsShow", true);
			do
			{
				yield return null;
				info = memberAnimator.GetCurrentAnimatorStateInfo(0);
			}
			while (!info.IsName("Loop"));
		}

		#endregion Method
	}
}
