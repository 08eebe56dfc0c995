/*
 * Applies damage, healing and revival to a weapon's data and exposes its passive skills.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine{

	public class Weapon{

		WeaponData data;
		public WeaponData Data		{get{return data;}}

		PassiveSkillList skills;
		public PassiveSkillList Skills	{get{return skills;}}

		public Weapon(){}
		public Weapon(WeaponData data,PassiveSkillList skills){
			this.data = data;
			this.skills = skills;
		}


		public void Damage(int damage){
			data.Hp -= damage;
			if(BattleManager.Data.Basic.IsTutee){
				// In tutee battles, damage never takes HP below 1.
				data.Hp = Mathf.Max(data.Hp,1);
			}
		}
		public void Recovery(int heal){
			// No upper cap is applied here.
			data.Hp += heal;
		}

		public void Resurrection(){
			// Revival refills HP to maximum only while LP remains.
			if(data.LpEmpty){return;}
			data.Hp = data.HpMax;
		}
	}
}
