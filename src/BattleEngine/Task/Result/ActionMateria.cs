/*
 * Runs one materia step of the battle result sequence, chosen by type. Check finishes at once with
 * a flag. Show, Hide and Count build an iterator in OnExecute, and OnUpdate advances it one step
 * per update until it runs out, then ends the action. Show and Hide drive the reward panel and the
 * growth panel together, and Hide deactivates both panels once done.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using System.Collections.Generic;

namespace BattleEngine.Task.Result
{
	public class ActionMateria : ResultActionTask
	{
		public enum Type
		{
			Check,
			Show,
			Hide,
			Count,
		}

		public ActionMateria.Type type;

		private IEnumerator enumerator;

		protected override string info
		{
			get
			{
				return "Materia [" + this.type.ToString() + "]";
			}
		}

		protected override void OnExecute()
		{
			if (this.type == ActionMateria.Type.Check)
			{
				List<ResultPlayer> players = BattleManager.Data.Result.Players;
				// Ends immediately, passing the negation of whether AnyData finds a player holding
				// a materia with a MateriaId above zero.
				this.EndAction(new bool?(!players.AnyData((ResultPlayer p) => p.Materias.AnyData((ResultMateria m) => 0 < m.MateriaId))));
				return;
			}
			switch (this.type)
			{
			case ActionMateria.Type.Show:
				this.enumerator = this.ShowAction();
				break;
			case ActionMateria.Type.Hide:
				this.enumerator = this.HideAction();
				break;
			case ActionMateria.Type.Count:
				this.enumerator = this.CountAction();
				break;
			default:
				this.enumerator = null;
				break;
			}
		}

		protected override void OnUpdate()
		{
			if (this.type == ActionMateria.Type.Check)
			{
				// Check already ended inside OnExecute, so there is nothing to advance.
				return;
			}
			if (this.enumerator != null && !this.enumerator.MoveNext())
			{
				this.enumerator = null;
			}
			// This also covers the default case, where no iterator was built, so the action ends
			// on the first update.
			if (this.enumerator == null)
			{
				this.EndAction();
			}
		}

		private IEnumerator ShowAction()
		{
			UI.RewardMateria materia = BattleManager.UI.Root.Battle.Result.Materia;
			materia.SetActive(true);
			UI.MateriaGrowth growth = BattleManager.UI.Root.MateriaGrowth;
			growth.SetActive(true);
			growth.Setup();
			IEnumerator resultShow = materia.ShowReward();
			IEnumerator growthShow = growth.ShowGrowth();
			// Both iterators are stepped every frame without short-circuiting, so the longer one
			// keeps running after the shorter ends; the loop stops only when neither advanced.
			for (;;)
			{
				bool isShow = false;
				if (resultShow.MoveNext())
				{
					isShow = true;
				}
				if (growthShow.MoveNext())
				{
					isShow = true;
				}
				if (!isShow)
				{
					break;
				}
				yield return null;
			}
			yield break;
		}

		private IEnumerator HideAction()
		{
			UI.RewardMateria materia = BattleManager.UI.Root.Battle.Result.Materia;
			UI.MateriaGrowth growth = BattleManager.UI.Root.MateriaGrowth;
			IEnumerator resultHide = materia.HideReward();
			IEnumerator growthHide = growth.HideGrowth();
			for (;;)
			{
				bool isHide = false;
				if (resultHide.MoveNext())
				{
					isHide = true;
				}
				if (growthHide.MoveNext())
				{
					isHide = true;
				}
				if (!isHide)
				{
					break;
				}
				yield return null;
			}
			// The panels are turned off only after both hide animations have finished.
			materia.SetActive(false);
			growth.SetActive(false);
			yield break;
		}

		private IEnumerator CountAction()
		{
			UI.MateriaGrowth growth = BattleManager.UI.Root.MateriaGrowth;
			// Forwards the state's Result to the growth counter and yields once for each of its
			// steps.
			IEnumerator counter = growth.CountGrowth(base.state.Result);
			while (counter.MoveNext())
			{
				yield return null;
			}
			yield break;
		}
	}
}
