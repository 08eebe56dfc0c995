/*
 * A debug log panel that lists enemy attack decisions and skills as text rows. Each row is cloned
 * from a hidden template and placed at the top of the scroll content. Rows are not added while the
 * panel's object is inactive, and OnSwitch toggles the scroll view.
 */
using BattleEngine;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
	public class BehaviorDebug : MonoBehaviour
	{
		[SerializeField]
		private GameObject uiScroll;

		[SerializeField]
		private RectTransform uiContent;

		[SerializeField]
		private Text uiText;

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
			if (value)
			{
				// Turning the panel on starts with the list collapsed and the template hidden, so
				// only the clones are visible.
				this.uiScroll.SetActive(false);
				this.uiText.gameObject.SetActive(false);
			}
		}

		public void OnSwitch()
		{
			this.uiScroll.SetActive(!this.uiScroll.activeSelf);
		}

		public void Add(EnemyState state)
		{
			// No rows are made while the panel is inactive, so entries from that time are not
			// kept.
			if (!this.gameObject.activeSelf)
			{
				return;
			}
			Text text = this.Create();
			text.text = string.Format("enemy:{0} num:{1} [{2},{3},{4},{5}{6}/{7}] {8}", new object[]
			{
				state.Enemy.Data.WaveEnemyId,
				state.AttackAction.Number,
				state.AttackCondition.FirstType,
				state.AttackCondition.FirstValue,
				state.AttackCondition.SecondType,
				state.AttackCondition.SecondValue,
				state.AttackCondition.UseCount,
				state.AttackCondition.LimitCount,
				state.AttackAction.Name
			});
		}

		public void Add(EnemySkill skill)
		{
			if (!this.gameObject.activeSelf)
			{
				return;
			}
			Text text = this.Create();
			text.text = string.Format("skill:{0} [{1},{2}] action:{3}", new object[]
			{
				skill.Number,
				skill.Type,
				skill.Value,
				skill.ActionNumber
			});
		}

		private Text Create()
		{
			Text text = UnityEngine.Object.Instantiate<Text>(this.uiText);
			text.gameObject.SetActive(true);
			RectTransform rectTransform = text.rectTransform;
			rectTransform.SetParent(this.uiContent);
			// Making the row the first sibling puts the newest entry at the top.
			rectTransform.SetAsFirstSibling();
			// Reset after reparenting, because SetParent keeps the world scale by default and
			// would otherwise leave the clone scaled by the content's transform.
			rectTransform.localScale = Vector3.one;
			return text;
		}
	}
}
