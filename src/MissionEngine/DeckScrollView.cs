/*
 * Builds the centering deck picker for the mission party screen. AddDeck clones one PartySelect
 * per deck, ordered around the last chosen deck, fills each face slot with partner and weapon
 * textures, then turns on the grid, wrap and center components. Each time a deck is centered,
 * OnCenterCallback pushes its sequence into the scene state, the position indicator and
 * GameData.MissionDeckSelect, and sets the start button from that deck. The next AddDeck reads
 * that stored sequence to pick the starting deck.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MissionEngine
{
	public class DeckScrollView : MonoBehaviour
	{
		[SerializeField]
		private Prefab scrollPartsPrefab;
		[Space(5)]
		[SerializeField]
		private UIPanel panel;
		[SerializeField]
		private UIGrid grid;
		[SerializeField]
		private UIWrapContent wrapContent;
		[SerializeField]
		private UICenterOnChild centerOnChild;
		[SerializeField]
		private UIScrollView scrollView;

		public UIScrollView ScrollView
		{
			get
			{
				return scrollView;
			}
		}

		/// <summary>
		/// Zeroes scale, size delta and position, then sets the panel's clip region to the rect's
		/// full width and height at its origin. UIDeckSelect.Make calls this before AddDeck.
		/// </summary>
		public void Init()
		{
			var rt = transform as RectTransform;
			rt.localScale = Vector3.one;
			rt.sizeDelta = Vector2.zero;
			rt.anchoredPosition = Vector2.zero;
			var vec4 = Vector4.zero;
			vec4.z = rt.rect.width;
			vec4.w = rt.rect.height;
			panel.baseClipRegion = vec4;
		}

		private void OnCenterCallback(GameObject centeredObject)
		{
			var partySelect = centeredObject.GetComponent<Nordatro.UI.PartySelect>();
			var sequence = partySelect.UserDeck.sequence;
			MissionScene.State.DeckSeq = sequence;
			MissionScene.UI.Deck.ScrollPosition.ActiveNumber(sequence);
			// The start button is usable only when the centered deck's can_hunt is true.
			MissionScene.UI.Deck.StartButton.SetEnable(partySelect.UserDeck.can_hunt);

			Nordatro.GameData.MissionDeckSelect = sequence;
		}

		public void AddDeck(List<Model.UserDeck> userDecks)
		{
			var parent = grid.transform;

			// FindIndex returns -1 when no deck matches the saved selection, and that index is
			// passed to CenterSort as is.
			var index = userDecks.FindIndex(d => d.sequence == Nordatro.GameData.MissionDeckSelect);
			var decks = Nordatro.ArrayManager.CenterSort(index, userDecks);

			foreach (var deck in decks)
			{
				var gameObject = scrollPartsPrefab.CloneAsChildren(parent, CloneMode.FollowParent);
				gameObject.transform.localScale = Vector3.one;
				var partySelect = gameObject.GetComponent<Nordatro.UI.PartySelect>();
				partySelect.Setup(deck, scrollView);

				// Each face slot gets the partner and weapon at the same index; slots past the end
				// of either array get null for that texture.
				for (int i = 0; i < partySelect.Faces.Length; i++)
				{
					Texture2D texturePartner = null;
					Texture2D textureWeapon = null;

					if (i < deck.user_partners.Length)
					{
						var textureId = deck.user_partners[i].partner.texture_id;
						texturePartner = MissionScene.Asset.PartnerBattle(textureId);
					}

					if (i < deck.user_weapons.Length)
					{
						var weaponId = deck.user_weapons[i].weapon_id;
						// Broken weapons use the damaged image instead of the standing one.
						if (deck.user_weapons[i].IsBreak())
						{
							textureWeapon = MissionScene.Asset.WeaponDamageSB(weaponId);
						}
						else
						{
							textureWeapon = MissionScene.Asset.WeaponStandSB(weaponId);
						}
					}

					partySelect.Faces[i].SetTexture(texturePartner, textureWeapon);
				}
			}

			grid.enabled = true;
			grid.Reposition();
			wrapContent.enabled = true;
			centerOnChild.enabled = true;
			// The callback is attached before Recenter, so the deck centered there already updates
			// the scene state and the start button.
			centerOnChild.onCenter = OnCenterCallback;
			centerOnChild.Recenter();

			// The indicator gets the sequences in the original list order, not the centered order
			// used for the clones.
			int[] seqs = userDecks.Select(deck => deck.sequence).ToArray();
			MissionScene.UI.Deck.ScrollPosition.Setup(seqs);
		}
	}
}
