/*
 * Runs up to three banner image loads side by side. It takes BannerImage entries from the queue
 * that HomeAsset fills and steps each load once per update, but only during setup or on the home
 * top. It also steps the layoff enumerator on every update until it ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace HomeEngine.Task
{
	public class ActionConcurrent : HomeActionTask
	{
		protected override string info { get { return "Update"; } }

		const int workMax = 3;
		int workCount;
		int index;
		BannerImage banner;
		IEnumerator[] works;
		Queue<BannerImage> queue;

		protected override void OnExecute()
		{
			works = new IEnumerator[workMax];
			queue = state.Asset.LoadBannerQueue;
		}

		protected override void OnUpdate()
		{
			if (state.IsSetup || state.IsHomeTop)
			{
				if ( 0 < workCount || 0 < queue.Count)
				{
					for (index = 0; index < workMax; ++index)
					{
						if (works[index] == null && 0 < queue.Count)
						{
							banner = queue.Dequeue();
							works[index] = banner.LoadImage();
							workCount++;
						}
						// A load started in this pass is stepped at once, and a slot that finishes
						// is refilled on the next update.
						if (works[index] != null && works[index].MoveNext() == false)
						{
							works[index] = null;
							workCount--;
						}
					}
				}
			}
			if (layoff != null && layoff.MoveNext() == false)
			{
				layoff = null;
			}
		}
	}
}
