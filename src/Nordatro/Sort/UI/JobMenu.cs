/*
 * Drives the job sort panel. Setup copies the caller's sort into a working instance, so the button
 * handlers change only that copy and the caller's object stays as it was until a listener takes
 * the result. Every handler writes one field and then redraws all buttons from the copy. OnClose
 * stores the reverse flag and hands the copy to onClose, while OnCancel hands over null.
 */
using UnityEngine;
using System;
using Nordatro.Sort;

namespace Nordatro.Sort.UI
{
	public class JobMenu : MonoBehaviour
	{
		public Action<JobSort> onClose;

		[SerializeField] private SelectElement selectAll = default;
		[SerializeField] private SelectElement[] selectElements = default;
		[SerializeField] private SelectType[] selectTypes = default;
		[SerializeField] private SelectJob[] selectJobs = default;

		private JobSort jobSort = new JobSort();

		public void Setup(JobSort sort)
		{
			jobSort = sort.Copy();
			Refresh();
		}

		/// <summary>
		/// Clears both filters but leaves the chosen order as it is.
		/// </summary>
		public void SelectAll()
		{
			jobSort.element = ElementType.None;
			jobSort.type = WeaponType.None;
			Refresh();
		}

		public void OnElement(SelectElement order)
		{
			jobSort.element = order.element;
			Refresh();
		}

		public void OnType(SelectType order)
		{
			jobSort.type = order.type;
			Refresh();
		}

		public void OnJob(SelectJob order)
		{
			jobSort.order = order.order;
			Refresh();
		}

		private void Refresh()
		{
			// The all button is lit only while neither an element nor a weapon type is chosen.
			selectAll.SetPress(jobSort.element == ElementType.None && jobSort.type == WeaponType.None);
			foreach (SelectElement element in selectElements)
				element.SetPress(jobSort.element == element.element);
			foreach (SelectType type in selectTypes)
				type.SetPress(jobSort.type == type.type);
			foreach (SelectJob job in selectJobs)
				job.SetPress(jobSort.order == job.order);
		}

		public void OnClose(bool reverse)
		{
			jobSort.reverse = reverse;
			onClose?.Invoke(jobSort);
		}

		public void OnCancel()
		{
			// A null argument marks a cancel, so listeners must check for it before using the
			// sort.
			onClose?.Invoke(null);
		}
	}
}
