/*
 * Owns the mission list screen. Make clones a MissionScrollView under the drag area, wires the
 * drag area to its UIScrollView, then sizes the view and fills it with missions. DestroyScrollView
 * removes it, and Prefabricated is true only while one exists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MissionEngine
{
	public class UIMission : MonoBehaviour
	{
		[SerializeField]
		private Prefab scrollViewPrefab;
		[Space(5)]
		[SerializeField]
		private MissionScrollView scrollView;
		[SerializeField]
		private UIDragScrollView dragView;

		public bool Prefabricated
		{
			get
			{
				return (scrollView != null);
			}
		}

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Make(List<Mission> missions)
		{
			var clone = scrollViewPrefab.CloneAsChildren(dragView.transform, CloneMode.FollowParent);
			clone.transform.localScale = Vector3.one;

			var scroll = clone.GetComponent<UIScrollView>();
			dragView.scrollView = scroll;
			scrollView = clone.GetComponent<MissionScrollView>();
			scrollView.Init();
			scrollView.AddMission(missions);
		}

		public void DestroyScrollView()
		{
			if (scrollView != null)
			{
				Destroy(scrollView.gameObject);
				// Clearing the reference makes Prefabricated false again.
				scrollView = null;
			}
		}
	}
}
