/*
 * Gathers the panels of a battle result screen. Thirteen components are wired in the Unity
 * inspector through serialized private fields, and callers reach each one through a matching
 * read-only property. SetActive shows or hides the whole screen by toggling the host GameObject,
 * which hides every panel parented under it.
 */
using UnityEngine;

namespace BattleEngine.UI
{
	public class BattleResult : MonoBehaviour
	{
		[SerializeField]
		BattleRecord		record;
		[SerializeField]
		BattleBonus			bonus;
		[SerializeField]
		BattleAchieve		achieve;
		[SerializeField]
		BattleFame			fame;
		[SerializeField]
		BattleCharacter		character;
		[SerializeField]
		RewardItem			item;
		[SerializeField]
		RewardWeapon		weapon;
		[SerializeField]
		BattleDefeat		defeat;
		[SerializeField]
		RewardMulti			multi;
		[SerializeField]
		RewardAssist		assist;
		[SerializeField]
		BattleBrave			brave;
		[SerializeField]
		BattleDamage		damage;
		[SerializeField]
		RewardMateria		materia;

		/// <summary>
		/// These properties only return the inspector references, so a field left unassigned in the
		/// scene returns null.
		/// </summary>
		public BattleRecord	Record			{ get { return record; } }
		public BattleBonus	Bonus			{ get { return bonus; } }
		public BattleAchieve	Achieve		{ get { return achieve; } }
		public BattleFame	Fame			{ get { return fame; } }
		public BattleCharacter	Character	{ get { return character; } }
		public RewardItem	Item			{ get { return item; } }
		public RewardWeapon	Weapon			{ get { return weapon; } }
		public BattleDefeat	Defeat			{ get { return defeat; } }
		public RewardMulti	Multi			{ get { return multi; } }
		public RewardAssist	Assist			{ get { return assist; } }
		public BattleBrave	Brave			{ get { return brave; } }
		public BattleDamage	Damage			{ get { return damage; } }
		public RewardMateria	Materia		{ get { return materia; } }

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}
	}
}
