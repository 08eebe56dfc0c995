/*
 * Fills the guild card with rank textures, the master name and the member count, then animates one
 * effect gauge per guild emblem. Gauges in the list are reused, and extra ones are cloned from the
 * first, so at least one gauge must be assigned. Each gauge's tween joins one sequence, which is
 * played at the end.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Guild.UI
{
	public class GuildCard : MonoBehaviour
	{
		[SerializeField]
		private RawImage cardImage;
		[SerializeField]
		private RawImage rankImage;
		[SerializeField]
		private Text masterName;
		[SerializeField]
		private Text memberCount;
		[Header("エンブレム効化")]
		[SerializeField]
		private RectTransform gaugeRoot;
		[SerializeField]
		private List<EffectGauge> gauges;

		private Sequence gaugeTween;

		public void Setup (Model.GuildDetail detail)
		{
			cardImage.texture = GuildManager.Asset.GuildRankCard;
			cardImage.SetNativeSize ();
			rankImage.texture = GuildManager.Asset.GuildRankIcon;
			rankImage.SetNativeSize ();
			masterName.text = detail.guild.master_user_name;
			memberCount.text = detail.guild.member_count + "/" + detail.guild.max_member_count;
			// Kills an earlier sequence that is still playing before building a new one.
			if (gaugeTween != null && gaugeTween.IsPlaying ())
				gaugeTween.Kill (false);
			gaugeTween = DOTween.Sequence ();
			for (var i = 0; i < detail.guild_emblems.Length; i++) {
				EffectGauge gauge;
				if (i < gauges.Count) {
					gauge = gauges [i];
				} else {
					// Clones the first gauge, parents it under gaugeRoot and keeps it in the list
					// for later calls.
					gauge = Instantiate (gauges [0]);
					gauge.SetParent (gaugeRoot);
					gauges.Add (gauge);
				}
				gaugeTween.Join (gauge.Setup (detail.guild_emblems[i]));
			}
			gaugeTween.Play ();
		}
	}
}
