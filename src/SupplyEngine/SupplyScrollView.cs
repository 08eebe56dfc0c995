/*
 * Builds the supply screen's scrollable list: one frame per deck that has weapons, a row per
 * weapon, and an equip-release entry. MakePartyFrame drives construction and registers each frame
 * and weapon with SupplyMaker and the frame's PartyObject, while weapon faces load in coroutines.
 * After a short delay, AfterProcess repositions the grid and sends LoadFinish to
 * SupplySceneManager, and that state is what lets each SupplyWeapon start refreshing itself every
 * frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Nordatro;

namespace SupplyEngine
{
	public class SupplyScrollView : MonoBehaviour
	{
		[SerializeField]
		UIGrid grid;
		[SerializeField]
		UICenterOnChild centerOnChild;
		[SerializeField]
		UIWrapContent wrapContent;
		[SerializeField]
		GameObject partyParent;
		[SerializeField]
		GameObject partyFramePrefab;
		[SerializeField]
		GameObject supplyWeaponPrefab;
		[SerializeField]
		UIButton allSelectButton;
		[SerializeField]
		UIScrollView scrollView;
		[SerializeField]
		GameObject equipExceptPrefab;
		[SerializeField]
		SupplyExecuteButton executeButton;
		[SerializeField]
		UIDragScrollView dragscrollview;

		Menu.Pagedots pagedots;
		public Menu.Pagedots Pagedots
		{
			get { return this.pagedots; }
			set { this.pagedots = value; }
		}

		const string majorFrameName = "header_equiplist_1st";
		const string minorFrameName = "header_equiplist";

		const string type1_seq1 = "party_edit_1";
		const string type2_seq2 = "party_edit_2";
		const string type2_seq3 = "party_edit_3";
		const string type2_seq4 = "party_edit_4";

		public UICenterOnChild CenterOnChild
		{
			get { return centerOnChild; }
			set { centerOnChild = value; }
		}

		/// <summary>
		/// Switches the grid object, its layout component and the centering together, so paging
		/// stays in step with the visible grid.
		/// </summary>
		public void GridEnable(bool value)
		{
			grid.gameObject.SetActive(value);
			grid.enabled = value;
			centerOnChild.enabled = value;
		}

		// パーティの枠を生成
		public void MakePartyFrame()
		{
			// Building runs only while partyParent has no children, so a second call only rewires
			// the drag scroll view; decks with zero weapons get no frame.
			if (partyParent.transform.childCount == 0)
			{
				foreach (var clientDeck in DeckManager.UserDecks.Values)
				{
					if (clientDeck.weapons.Count > 0)
					{
						var partyFrame = UnityEngine.Object.Instantiate<GameObject>(partyFramePrefab);
						partyFrame.transform.parent = partyParent.transform;
						partyFrame.transform.localScale = Vector3.one;
						partyFrame.transform.localPosition = new Vector3(0, 30 , 0);
						var deckName = partyFrame.transform.FindChild("Name").GetComponent<UILabel>();

						var deckKarmaValue = partyFrame.transform.FindChild("KarmaValue").GetComponent<UILabel>();
						deckKarmaValue.text = clientDeck.deck.mature.ToString();
						// Frames are stored in SupplyMaker.partyList by deck sequence, so a later
						// deck with the same sequence replaces the earlier entry.
						Nordatro.SingletonMonoBehaviour<SupplyMaker>.Instance.partyList[clientDeck.deckSequence] = partyFrame;

						deckName.text = clientDeck.deck.name;

						var partyGridObject = partyFrame.transform.FindChild("PartyGrid").gameObject;
						MakePartyWeapons(clientDeck, partyGridObject);
					}
				}

				// The equip-release entry is instantiated after all party frames.
				MakeEquipExcept(partyParent.transform);

				GridEnable(true);
				pagedots.Setup(centerOnChild ,false ,delegate(GameObject v)
				{
				});
				StartCoroutine(AfterProcess());
			}

			dragscrollview.scrollView = scrollView;
		}

		// パーティの武器を生成
		void MakePartyWeapons(ClientDeck deck, GameObject parent)
		{
			// Like MakePartyFrame, this does nothing if the grid already has children; the
			// PartyObject is taken from the grid's parent, the party frame.
			if (parent.transform.childCount == 0)
			{
				var partyObject = parent.transform.parent.GetComponent<PartyObject>();
				partyObject.canHunt = deck.NotHunting;

				foreach (var userWeapon in deck.weapons.Values)
				{
					// The row and its SupplyWeapon use the DeckManager.userWeapons entry for this
					// user weapon id.
					var userW = DeckManager.userWeapons[userWeapon.userWeapon.id];
					var wepon = GameObject.Instantiate(supplyWeaponPrefab) as GameObject;
					wepon.transform.parent = parent.transform;
					wepon.transform.localScale = Vector3.one;
					wepon.transform.localPosition = Vector3.zero;

					var supplyWeapon = wepon.GetComponent<SupplyWeapon>();
					supplyWeapon.weapon = userW;
					var statusObj = wepon.transform.FindChild("Status").GetComponent<SupplyWeaponStatus>();

					statusObj.SetupStatus(userW);

					partyObject.supplyWeaponList.Add(supplyWeapon);

					// The face loads in a coroutine while the rest of the row is filled at once.
					StartCoroutine(SetFace(userW.userWeapon.id, wepon));

					SetValues(userW, wepon);
				}

				// Deck sequence 1 passes true to SetupHeader; every other sequence, 2 included,
				// passes false.
				switch (deck.deckSequence)
				{
					case 1:
						partyObject.SetupHeader(true);
				        break;
					case 2:
					default:
						partyObject.SetupHeader(false);
				        break;
				}

				partyObject.SetupDeckNum(deck.deckSequence);
				// Cost total and grid layout run only after every weapon has been parented and
				// added to supplyWeaponList.
				partyObject.TotalCostSetup();
				parent.GetComponent<UIGrid>().Reposition();
			}
		}

		// 装備解除を生成
		void MakeEquipExcept(Transform parent)
		{
			var equipExcept = GameObject.Instantiate(equipExceptPrefab) as GameObject;
			equipExcept.transform.parent = parent;
			equipExcept.transform.localPosition = Vector3.zero;
			equipExcept.transform.localScale = Vector3.one;
			equipExcept.GetComponent<UIDragScrollView>().scrollView = scrollView;
			equipExcept.transform.FindChild("Filter").GetComponent<UIDragScrollView>().scrollView = scrollView;
			var equip = equipExcept.GetComponent<EquipExcept>();
			equip.Setup();

			allSelectButton.GetComponent<SupplyAllSelectButton>().EquipExcept = equip;
			executeButton.EquipExcept = equip;
		}

		void SetValues(ClientWeapon weapon, GameObject supplyWeapon)
		{
			// 武器名設定
			supplyWeapon.transform.FindChild("Name").GetComponent<UILabel>().text = weapon.userWeapon.weapon.name;

			// Mp ゲージ
			supplyWeapon.transform.FindChild("Mp")
                    .FindChild("MpGaugeParent")
                    .FindChild("MpGauge").GetComponent<UI2DSprite>().fillAmount = weapon.MpRate;

			// MpValue
			supplyWeapon.transform.FindChild("Mp")
                    .FindChild("MpGaugeParent")
                    .FindChild("Value").GetComponent<UILabel>().text = weapon.MpString;

			UISprite sprite = supplyWeapon.transform.FindChild("Rarity").GetComponent<UISprite>();
			sprite.spriteName = weapon.RarityLabel;
			sprite.MakePixelPerfect();
		}

		// 顔セット
		IEnumerator SetFace(int userWeaponId, GameObject supplyWeapon)
		{
			var cw = DeckManager.userWeapons[userWeaponId];
			var tex = supplyWeapon.transform.FindChild("Face").GetComponent <UITexture>();
			Nordatro.Cache.GirlsFace.Load(cw.userWeapon.weapon_id, cw.userWeapon.IsBreak());
			// Polls the face cache once per frame until it returns a texture; userWeaponId on the
			// SupplyWeapon is set only after that, so it keeps its default until the face appears.
			while (true)
			{
				tex.mainTexture = Nordatro.Cache.GirlsFace.Fetch(cw.userWeapon.weapon_id, cw.userWeapon.IsBreak());
				if (tex.mainTexture != null)
				{
					tex.MakePixelPerfect();
					break;
				}
				yield return null;
			}
			supplyWeapon.GetComponent<SupplyWeapon>().userWeaponId = userWeaponId;
		}

		// グリッドの微調整
		public IEnumerator AfterProcess()
		{
			// The 0.1-second wait comes before the reposition, and LoadFinish is sent last, after
			// wrapContent is enabled.
			yield return new WaitForSeconds(0.1f);
			grid.Reposition();
			wrapContent.enabled = true;
			SupplySceneManager.Instance.SendEvent(SupplySceneManager.SceneSendKey.LoadFinish);
		}

		void OnDestroy()
		{
			// Pagedots is set from outside through the property, so it can still be null here.
			if(pagedots != null)
			{
				pagedots.Destory();
			}
		}
	}
}
