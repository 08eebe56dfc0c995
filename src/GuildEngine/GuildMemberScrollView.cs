/*
 * Builds a carousel of every member of the player's guild and advances it automatically.
 * CreateMemberJobs adds one GuildMemberScrollParts per guild user under the grid, then enables the
 * grid, centring and wrapping. When a child is centred, only that page is shown and loaded, and
 * every other page is hidden and unloaded. Update moves to the next page after two seconds without
 * dragging.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Menu;
using Nordatro;

namespace GuildEngine
{
	public class GuildMemberScrollView : MonoBehaviour
	{
		[SerializeField]
		private GameObject memberJobPrefab;
		[SerializeField]
		private UIScrollView scrollView;
		[SerializeField]
		private UIPanel panel;
		[SerializeField]
		private UIGrid grid;
		[SerializeField]
		private UIWrapContent wrapContent;
		[SerializeField]
		private UICenterOnChild centerOnChild;

		private List<int> memberJobIds = new List<int>();
		private List<GuildMemberScrollParts> partsList = new List<GuildMemberScrollParts>();

		private int childIndex;
		private float waitDelta;
		private bool autoScroll;

		public void Sort()
		{
			// Members sharing a job texture id keep only the first entry.
			Dictionary<int, GameObject> _storedJobs = partsList.GroupBy(v => v.TextureId).ToDictionary(g => g.Key, g => g.First().gameObject);

			// GuildSort receives the first object of each texture id, then the ids in descending
			// order, e.g. 30, 12, 5.
			GuildSort sort = new GuildSort(_storedJobs);
			sort.Rename(
				_storedJobs.OrderByDescending(n => n.Key).ToDictionary(m => m.Key, m => m.Value).Keys.ToArray()
			);
			sort.Sort();
		}


		public void CreateMemberJobs()
		{
			// Both lists are cleared together and filled together in InstantiateMember, so an
			// index in one matches the same member in the other.
			this.partsList.Clear();
			this.memberJobIds.Clear();
			foreach(Model.GuildUser user in SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_detail.guild_users)
			{
				InstantiateMember(user.user);
			}
			grid.enabled = true;
			grid.repositionNow = true;
			centerOnChild.enabled = true;
			centerOnChild.onCenter = new UICenterOnChild.OnCenterCallback(OnCenterCallback);
			centerOnChild.Recenter();

			wrapContent.enabled = true;

			// Auto-scrolling is turned on only when there are at least two pages.
			autoScroll = 1 < partsList.Count;
		}

		private void InstantiateMember(Model.User user) 
		{
			GameObject instance = Instantiate(memberJobPrefab);
			instance.transform.parent = this.grid.transform;
			instance.transform.localPosition = Vector3.zero;
			instance.transform.localScale = Vector3.one;

			GuildMemberScrollParts parts = instance.GetComponent<GuildMemberScrollParts>();
			UIDragScrollView drag = instance.GetComponent<UIDragScrollView>();
			drag.scrollView = this.scrollView;
			parts.Setup(user);

			this.partsList.Add(parts);
			this.memberJobIds.Add(user.job_texture_id);
		}

		void OnCenterCallback(GameObject centerObject)
		{
			GuildMemberScrollParts parts = centerObject.GetComponent<GuildMemberScrollParts>();
			SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.MemberName.text = parts.User.name;
			SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.MemberTitle.text = parts.User.title.name;
			
			
			if (parts != null)
			{
				for (int i = 0; i < memberJobIds.Count; i++)
				{
					if (partsList[i] == parts)
					{
						// The centred page's index is remembered so Update can advance from it.
						this.childIndex = i;
						partsList[i].Active(true);
						partsList[i].LoadImage();
					}
					else
					{
						partsList[i].Active(false);
						partsList[i].UnloadImage();
					}
				}
			}
		}
		
		void Update()
		{
			if (autoScroll)
			{
				// The idle timer restarts while the player drags, so the carousel moves only after
				// two seconds without touch.
				if (scrollView.isDragging)
				{
					waitDelta = 0f;
				}
				else
				{
					waitDelta += Time.deltaTime;
				}
				if (2f < waitDelta)
				{
					// Mathf.Repeat wraps from the last page to the first, e.g. childIndex 4 of 5
					// pages gives Repeat(5, 5) = 0.
					int index = (int)Mathf.Repeat(childIndex + 1, partsList.Count);
					centerOnChild.CenterOn(partsList[index].transform);
					waitDelta = 0f;
				}
			}
		}
	}
}
