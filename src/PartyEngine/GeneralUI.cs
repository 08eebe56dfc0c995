/*
 * Controls the party screen's shared chrome: header, footer, arrow, sort button and the soul
 * header, plus the button handlers behind them. The sort and back handlers branch on PartyScene's
 * current state name, so the same buttons act differently in WeaponList, WeaponSort, SoulList and
 * Top. The screen change button steps the soul list through six display modes in a fixed ring,
 * swapping the header label sprite to match and refreshing the list each time.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using Model;

namespace PartyEngine
{
	public class GeneralUI : MonoBehaviour
	{
		[SerializeField] private GameObject footer;
		[SerializeField] private GameObject header;
		[SerializeField] private Text headerText;
		[SerializeField] private SortParts weaponSortParts;
		[SerializeField] private SortParts soulSortParts;
		[SerializeField] private Image sortButton;
		[SerializeField] private GameObject soulHeaderRoot;
		[SerializeField] private Image headerLabel;
		/// <summary>
		/// Indexed 0 to 5 by OnScreenChangeButton, matching ShowDetail, ShowParam, ShowGradeUp,
		/// ShowAttachAura, ShowSkill and ShowSell in that order, so it needs at least six entries.
		/// </summary>
		[SerializeField] private Sprite[] headerLabels;
		[SerializeField] private GameObject arrowObject;

		public SortParts WeaponSortParts
		{
			get { return weaponSortParts; }
		}

		public SortParts SoulSortParts
		{
			get { return soulSortParts; }
		}

		public void SoulHeaderActive(bool value)
		{
			soulHeaderRoot.SetActive(value);
		}

		public void FooterActive(bool value)
		{
			footer.SetActive(value);
		}

		public void HeaderActive(bool value)
		{
			header.SetActive(value);
		}

		public void ArrowActive(bool value)
		{
			arrowObject.SetActive(value);
		}

		public void SetHeaderText(string _text)
		{
			headerText.text = _text;
		}

		public void SortButtonActive(bool value)
		{
			sortButton.gameObject.SetActive(value);
		}

		/// <summary>
		/// In WeaponList the scene moves to a separate sort state; in SoulList the soul sort panel
		/// opens over the list instead; any other state ignores the press.
		/// </summary>
		public void OnSortButton()
		{
			switch (PartyScene.Instance.CurrentStateName)
			{
				case "WeaponList":
                    PartyScene.Instance.SendEvent(PartyScene.SceneSendKey.WeaponSort);
					break;
				case "SoulList":
					// Setup runs before the panel is shown so the saved sort button is highlighted
					// and the list snapshot exists when the panel appears.
					PartyScene.Instance.SoulSort.Setup();
					soulSortParts.gameObject.SetActive(true);
					soulSortParts.TweenEnable(true);
					break;
				
			}
		}

		public void OnSoulFilterButton()
		{
			PartyScene.Instance.SoulSort.Setup();
			soulSortParts.gameObject.SetActive(true);
			soulSortParts.TweenEnable(true);
		}

		/// <summary>
		/// Advances one step around the ring, for example ShowSkill goes to ShowSell with
		/// headerLabels[5], and ShowSell wraps back to ShowDetail with headerLabels[0]; a state
		/// outside the six keeps its label but the list still refreshes.
		/// </summary>
		public void OnScreenChangeButton()
		{
			switch (PartyScene.Instance.SoulListUI.ListState)
			{
				case SoulList.ShowDetail:
					PartyScene.Instance.SoulListUI.ListState = SoulList.ShowParam;
					headerLabel.sprite = headerLabels[1];
					break;
				case SoulList.ShowParam:
					PartyScene.Instance.SoulListUI.ListState = SoulList.ShowGradeUp;
					headerLabel.sprite = headerLabels[2];
					break;
				case SoulList.ShowGradeUp:
					PartyScene.Instance.SoulListUI.ListState = SoulList.ShowAttachAura;
					headerLabel.sprite = headerLabels[3];
					break;
				case SoulList.ShowAttachAura:
					PartyScene.Instance.SoulListUI.ListState = SoulList.ShowSkill;
					headerLabel.sprite = headerLabels[4];
					break;
				case SoulList.ShowSkill:
					PartyScene.Instance.SoulListUI.ListState = SoulList.ShowSell;
					headerLabel.sprite = headerLabels[5];
					break;
				case SoulList.ShowSell:
					PartyScene.Instance.SoulListUI.ListState = SoulList.ShowDetail;
					headerLabel.sprite = headerLabels[0];
					break;
			}

            // Resizes the label to the newly assigned sprite's own pixel size.
            headerLabel.SetNativeSize();
            PartyScene.Instance.SoulListUI.Refresh();
		}

		public void OnBackButton()
		{
			switch (PartyScene.Instance.CurrentStateName)
			{
				case "Top":
					SceneManager.TryAction(manager =>
					{
						manager.SendEvent(SceneSendKey.FormationMenu);
					});
					break;
				case "WeaponList":
                    PartyScene.Instance.SendEvent(PartyScene.SceneSendKey.Top);
					break;
				case "WeaponSort":
                    PartyScene.Instance.SendEvent(PartyScene.SceneSendKey.WeaponList);
					break;
				case "SoulList":
					// Back first closes an open soul sort panel and stays in SoulList; only a
					// second press, with the panel hidden, returns to Top.
					if (soulSortParts.gameObject.activeSelf)
					{
						soulSortParts.gameObject.SetActive(false);
					}
					else
					{
                        PartyScene.Instance.SendEvent(PartyScene.SceneSendKey.Top);
                    }
                    break;
				// Top and any state not listed above leave the party screen for the formation
				// menu.
				default:
					SceneManager.TryAction(manager =>
					{
						manager.SendEvent(SceneSendKey.FormationMenu);
					});
					break;
			}
		}
	}
}
