/*
 * Fills one scroll row of job parts from an array of jobs. Each part gets the player's owned
 * record (null when the job is not owned), and parts past the array's end or with null entries are
 * hidden.
 */
using Model;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CollectionEngine.UI
{
	public class JobUnit : MonoBehaviour, IJobScrollItem
	{
		[SerializeField]
		private Nordatro.UI.UIScrollRect scroll;
		[SerializeField]
		private JobParts[] parts;

		public void Setup(Model.Job[] data)
		{
			for (int i = 0; i < parts.Length; i++)
			{
				if (i < data.Length && data[i] != null)
				{
					parts[i].SetActive(true);
					parts[i].Setup(CollectionScene.Data.GetUserJob(data[i].id));
					parts[i].SetScroll(scroll);
				}
				else parts[i].SetActive(false);
			}
		}
	}
}
