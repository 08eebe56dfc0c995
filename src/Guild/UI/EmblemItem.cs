/*
 * Fills one emblem row from guild emblem data and master emblem levels: name with level,
 * description, current effect percentage, icon and label. The enhance button and the next-level
 * label are enabled only when master data has a next level. Pressing enhance records the emblem id
 * in guild state and opens the enhance dialog for that emblem.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Guild.UI
{
	public class EmblemItem : MonoBehaviour
	{
		[SerializeField]
		private Image emblemIcon;
		[SerializeField]
		private Image effectLabel;
		[SerializeField]
		private Text nameText;
		[SerializeField]
		private Text description;
		[SerializeField]
		private Text effectValue;
		[SerializeField]
		private Text nextLvText;
		[SerializeField]
		private GameObject nextLvLabel;
		[SerializeField]
		private Global.UI.ButtonEvent enhanceButton;
		[SerializeField]
		private Nordatro.UI.UIDragRect drag;

		private int emblemId;

		public void Setup (Model.GuildEmblem gEmblem, Nordatro.UI.UIScrollRect scroll)
		{
			emblemId = gEmblem.emblem_id;
			drag.uiScrollRect = scroll;
			nameText.text = gEmblem.emblem.name + " Lv." + gEmblem.level;
			description.text = gEmblem.emblem.description;
			// EmblemLevel reads emblemId, so the assignment at the start of Setup must stay first.
			var level = EmblemLevel (gEmblem.level);
			effectValue.text = "+" + level.effect_percentage.ToString ("0.0") + "%";
			emblemIcon.sprite = GuildManager.Asset.GuildEmblemIcon (gEmblem.emblem_id);
			emblemIcon.SetNativeSize ();
			effectLabel.sprite = GuildManager.Asset.EmblemLabel (gEmblem.emblem_id);
			effectLabel.SetNativeSize ();

			// A null next level means the emblem is at its highest level, so enhancing is blocked
			// and the button is greyed out.
			var next = EmblemLevel (gEmblem.level + 1);
			if (next != null) {
				enhanceButton.SetTaboo (false);
				enhanceButton.SetColor (Color.white);
				nextLvLabel.SetActive (true);
				nextLvText.text = gEmblem.exp_to_next_level.ToString();
			} else {
				enhanceButton.SetTaboo (true);
				enhanceButton.SetColor (Color.gray);
				nextLvLabel.SetActive (false);
			}
		}

		private Model.EmblemLevel EmblemLevel (int level)
		{
			return Nordatro.MasterData.GetEmblemLevel (emblemId, level);
		}

		public void OnEnhance()
		{
			GuildManager.State.EmblemId = emblemId;
			GuildManager.Front.EmblemEnhance.Show (emblemId);
		}
	}
}
