/*
 * Base for the gacha graph actions: OnInit caches the agent's GachaState for subclasses, and
 * CreateGachaGroupList turns server gacha groups into GachaGroupData with at most one single and
 * one multi GachaData each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace GachaEngine
{
	[Category("Maken/Gacha")]
	public abstract class GachaActionTask : ActionTask
	{
		protected GachaState state;

		protected GachaActionTask()
		{
			;
		}

		protected override string OnInit()
		{
			state = ownerSystem.agent.GetComponent<GachaState>();
			// Returning null reports a successful init to NodeCanvas.
			return null;
		}

		protected List<GachaGroupData> CreateGachaGroupList(Model.GachaGroup[] gachaGroups)
		{
			List<GachaGroupData> groups = new List<GachaGroupData>();
			foreach (Model.GachaGroup group in gachaGroups) {
				GachaData singleGacha = null;
				if (!group.single_gachas.IsNullOrEmpty()) {
					// Price, draw count and discount come from the first single gacha only; every
					// entry then adds its own plan, so two single gachas give one GachaData with
					// two plans.
					Model.Gacha gacha = group.single_gachas [0];
					singleGacha = new GachaData(GachaDrawType.Single, gacha.price, gacha.draw_count, gacha.discount);
					foreach (var singleDraw in group.single_gachas) {
						singleGacha.AddPlan((GachaPlanType)singleDraw.plan_type, singleDraw.id);
					}
				}

				GachaData multiGacha = null;
				if (group.sequencial_gacha != null) {
					Model.Gacha gacha = group.sequencial_gacha;
					multiGacha = new GachaData(GachaDrawType.Multi, gacha.price, gacha.draw_count, gacha.discount);
					multiGacha.AddPlan(GachaPlanType.Sequential, gacha.id);
				}
				string[] banners = group.gacha_banners.Select((b) => b.url).ToArray();
				// A value of -1 marks no draw limit for the rest count and a hidden time limit for
				// the time left.
				GachaGroupData groupData = new GachaGroupData(group.id, group.name, group.type, group.user_point_amount, banners,
					(float)group.image_switch_interval, singleGacha, multiGacha, group.leaflet_id, group.personal_draw_limit,
					group.has_draw_limit ? group.rest_count : -1, group.show_time_limit ? group.time_left : -1);
				groups.Add(groupData);
			}
			return groups;
		}
	}
}
