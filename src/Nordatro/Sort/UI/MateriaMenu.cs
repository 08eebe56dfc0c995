/*
 * Drives the materia sort panel on a working copy taken in Setup, so changes reach the caller only
 * through onClose. Element and type buttons toggle membership in sets, allowing several choices at
 * once. The order buttons pick a single order, and the condition button steps through its values.
 * After each change Refresh redraws every button from the copy. OnClose stores the reverse flag
 * and passes the copy; OnCancel passes null instead.
 */
using UnityEngine;
using System;

namespace Nordatro.Sort.UI
{
	public class MateriaMenu : MonoBehaviour
	{
		public Action<MateriaSort> onClose;

		[SerializeField] private SelectMateria materiaAll = default;
		[SerializeField] private SelectElement elementAll = default;
		[SerializeField] private SelectMateria[] selectMaterias = default;
		[SerializeField] private SelectElement[] selectElements = default;
		[SerializeField] private SortMateria[] sortMaterias = default;
		[SerializeField] private SwitchCondition sortCondition = default;
		
		private MateriaSort materiaSort = new MateriaSort();

		public void Setup(MateriaSort sort)
		{
			materiaSort = sort.Copy();
			Refresh();
		}

		/// <summary>
		/// A None type empties the set, meaning all types; any other type is toggled. For example,
		/// with types holding only A, pressing A removes it, the set becomes empty and the all
		/// button lights.
		/// </summary>
		public void OnType(SelectMateria order)
		{
			if (order.type == MateriaType.None)
			{
				materiaSort.types.Clear();
			}
			else
			{
				if (materiaSort.types.Contains(order.type))
					materiaSort.types.Remove(order.type);
				else
					materiaSort.types.Add(order.type);
			}
			Refresh();
		}

		public void OnElement(SelectElement order)
		{
			// Same rule as types: None clears the set, any other element is toggled in or out.
			if (order.element == ElementType.None) 
			{
				materiaSort.elements.Clear();
			}
			else
			{
				if (materiaSort.elements.Contains(order.element))
					materiaSort.elements.Remove(order.element);
				else
					materiaSort.elements.Add(order.element);
			}
			Refresh();
		}

		public void OnMateria(SortMateria order)
		{
			materiaSort.order = order.order;
			Refresh();
		}

		public void OnCondition()
		{
			// Cycles All, Yes, No and back to All through the Next extension.
			materiaSort.condition = materiaSort.condition.Next();
			Refresh();
		}

		public void Refresh()
		{
			// Each all button is pressed exactly when its set is empty, matching the None handling
			// above.
			elementAll.SetPress(materiaSort.elements.Count == 0);
			foreach (SelectElement element in selectElements)
				element.SetPress(materiaSort.elements.Contains(element.element));
			materiaAll.SetPress(materiaSort.types.Count == 0);
			foreach (SelectMateria materia in selectMaterias)
				materia.SetPress(materiaSort.types.Contains(materia.type));
			foreach (SortMateria materia in sortMaterias)
				materia.SetPress(materiaSort.order == materia.order);
			sortCondition.SetCondition(materiaSort.condition);
		}

		public void OnClose(bool reverse)
		{
			materiaSort.reverse = reverse;
			onClose?.Invoke(materiaSort);
		}

		public void OnCancel()
		{
			// Listeners receive null here and must treat it as a cancel.
			onClose?.Invoke(null);
		}
	}
}
