using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
	/// <summary>
	/// 仲間・応援の参戦表示: the friend's weapon girl, name and (for a cheer) the number of cheering
	/// players. ShowEntry plays the entry animation; IsWait turns true once it has finished, and
	/// the finishing task then calls Clear.
	/// </summary>
	public class FriendEntry : MonoBehaviour
	{
		private const string ShowTrigger = "Show";
		private const string ShowStateName = "Show";

		[SerializeField] Animator animator;
		[SerializeField] RawImage weaponImage;
		[SerializeField] Text playerName;
		[SerializeField] GameObject countRoot;
		[SerializeField] Text countText;

		/// <summary>
		/// The effect that the friend's hits play (the main partner's, or the cheer's element).
		/// </summary>
		public int EffectId { get; private set; }

		/// <summary>
		/// True once the entry has been shown to the end.
		/// </summary>
		public bool IsWait { get; private set; }

		public void Setup(FriendPlayer friend)
		{
			FriendPartner partner = friend.Data.MainPartner;
			EffectId = (int)partner.EffectId;
			Setup((int)partner.WeaponId, false, friend.Data.PlayerName, 0);
		}

		/// <summary>
		/// Sets up the front cheering player; the entry shows at once, the other attackers are
		/// counted in size.
		/// </summary>
		public void Setup(CheerPlayer attacker, int size)
		{
			EffectId = attacker.Type.EffectId();
			Setup(attacker.WeaponId, attacker.IsBreak, attacker.PlayerName, size);
			StartCoroutine(ShowEntry());
		}

		private void Setup(int weaponId, bool isBreak, string name, int size)
		{
			IsWait = false;

			weaponImage.texture = isBreak ? BattleManager.Asset.WeaponDamageM(weaponId) : BattleManager.Asset.WeaponStandM(weaponId);
			weaponImage.SetNativeSize();
			playerName.text = name;

			countRoot.SetActive(1 < size);
			countText.text = size.ToString();
		}

		public IEnumerator ShowEntry()
		{
			IsWait = false;
			gameObject.SetActive(true);
			animator.SetTrigger(ShowTrigger);

			// Waits for the entry state to start, then for it to play to the end.
			yield return null;
			while (animator.GetCurrentAnimatorStateInfo(0).IsName(ShowStateName) &&
				animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
			{
				yield return null;
			}

			IsWait = true;
		}

		public void Clear()
		{
			StopAllCoroutines();
			IsWait = false;
			weaponImage.texture = null;
			playerName.text = string.Empty;
			gameObject.SetActive(false);
		}
	}
}
