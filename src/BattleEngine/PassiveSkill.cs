/*
 * Holds passive skill effects and folds them into one number per stat. Each PassiveSkill has a
 * range, parameter, math type, optional element and value. PassiveSkillList.AggregateValue filters
 * the list and combines the matching values with the math type's operation. SkillMathTypeExtension
 * supplies that operation and the identity value used when nothing matches.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System.Linq;			// Linq

namespace BattleEngine{

	public class PassiveSkill{

		// -------------------------------------------------
		// Constructor

		public PassiveSkill(){}

		/// <summary>
		/// Uses element id 0, which AggregateValue treats as matching any element.
		/// </summary>
		public PassiveSkill(Skill.Range range,Skill.Parameter parameter,Skill.MathType mathType,float value):this(range,parameter,mathType,0,value){
		}
		public PassiveSkill(Skill.Range range,Skill.Parameter parameter,Skill.MathType mathType,int elementId,float value){
			Range		= range;
			Parameter	= parameter;
			MathType	= mathType;
			ElementId	= elementId;
			Value		= value;
		}

		// -------------------------------------------------
		// Variable

		public Skill.MathType	MathType{
			get;private set;
		}
		public Skill.Parameter	Parameter{
			get;private set;
		}
		public Skill.Range		Range{
			get;private set;
		}
		public ObscuredInt		ElementId{
			get;private set;
		}
		public ObscuredFloat	Value{
			get;private set;
		}
	}

	public class PassiveSkillList{

		// -------------------------------------------------
		// Variable
		private List<PassiveSkill>	list = new List<PassiveSkill>();

		// -------------------------------------------------
		// Accessor
		public IList<PassiveSkill>	List		{get{return list;}}

		public void Add(PassiveSkill skill){
			list.Add(skill);
		}

		public float AggregateValue(Skill.Range range,Skill.Parameter parameter,Skill.MathType type,int elementId){
			// A skill with ElementId 0 applies to every element; others apply only to their own
			// element.
			var values = from skill in list
							where skill.MathType	== type
							&& skill.Range			== range
							&& skill.Parameter		== parameter
							&& (skill.ElementId == 0 || skill.ElementId == elementId)
							select skill.Value;
			// With no match, returns the operation's identity (0 for Addition, 1 for Multiply), so
			// callers can apply the result without changing the base value.
			if(values.Count() == 0){return type.DefaultValue();}

			// Values fold left to right; e.g. Multiply over 1.2 and 1.5 gives 1.8, and Addition
			// over 10 and 5 gives 15. A single match is returned unchanged.
			return (float)values.Aggregate((ObscuredFloat now,ObscuredFloat next) => type.Compute(now,next));
		}
	}

	// 能力算出
	public static class SkillMathTypeExtension{
		public static float Compute(this Skill.MathType type,float value1,float value2){
			switch(type){
				case Skill.MathType.Addition:
					return value1+value2;
				case Skill.MathType.Multiply:
					return value1*value2;
				default:
					// Other math types keep the first value, so aggregation yields the first
					// matching skill's value.
					return value1;
			}
		}

		public static float DefaultValue(this Skill.MathType type){
			switch(type){
				case Skill.MathType.Addition:
					return 0;
				case Skill.MathType.Multiply:
					return 1;
				default:
					return 0;
			}
		}
	}

}
