/*
 * One reusable row of a recycled soul list, showing up to three SoulListParts cells for the row
 * index it is given. UpdateItem stores the index and fetches that row's jobs from
 * SoulListUI.SoulLineList. SetScroll must be called before the row is filled so each shown cell
 * forwards drags to the list's scroll view. Cells past the row's job count are hidden.
 */
using System;
using Nordatro;
using Model;
using UnityEngine;

namespace PartyEngine
{
	public class SoulLineParts : MonoBehaviour, IReuseItem
	{
		[SerializeField]
		private SoulListParts[] partsList;

		private UIScrollView scrollView;

		private Int32 number;

		public Int32 Number
		{
			get { return number; }
			set { number = value; }
		}

		public void UpdateItem(Int32 count)
		{
			number = count;
			Nordatro.SingletonMonoBehaviour<PartyScene>.TryAction((PartyScene party) =>
			{
				Setup(party.SoulListUI.SoulLineList[count], count);
			});
		}

		private void SetupRemove()
		{
			partsList[0].SetupRemove();
		}

		private void Setup(System.Collections.Generic.List<ClientJob> jobs, Int32 count)
		{
			Nordatro.SingletonMonoBehaviour<PartyScene>.TryAction((PartyScene party) =>
			{
				if (count > 0)
				{
					// Rows after the first fill cells straight from jobs and ignore remove mode.
					for (int i = 0; i < 3; ++i)
					{
						if (jobs.Count > i)
						{
							partsList[i].gameObject.SetActive(true);
							partsList[i].Setup(jobs[i]);
							partsList[i].SetScroll(scrollView);
						}
						else
						{
							partsList[i].gameObject.SetActive(false);
						}
					}
				}
				else
				{
					for (int i = 0; i < 3; ++i)
					{
						// In row zero, remove mode with a non-leader slot turns cell 0 into the
						// remove cell while cells 1 and 2 still read jobs[1] and jobs[2]; for
						// example, two jobs give a remove cell, jobs[1], then a hidden cell.
						if (i == 0 && party.SoulListUI.IsRemove && !party.PartySelectPair.Position.IsLeader)
						{
							SetupRemove();
						}
						else if (jobs.Count > i)
						{
							partsList[i].gameObject.SetActive(true);
							partsList[i].Setup(jobs[i]);
							partsList[i].SetScroll(scrollView);
						}
						else
						{
							partsList[i].gameObject.SetActive(false);
						}
					}
				}
			});
		}

		public void SetScroll(UIScrollView scrollView)
		{
			this.scrollView = scrollView;
		}
	}
}
