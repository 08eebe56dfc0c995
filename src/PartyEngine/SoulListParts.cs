/*
 * Draws one soul card with portrait, element and weapon-type ranks, rarity, level, skill count and
 * party icons, and applies the player's choice when tapped. Setup creates a SetupJob enumerator
 * that Update advances one step per frame, so the portrait can load over several frames; a new
 * Setup disposes the one still running. A null job makes the card the remove slot instead. Click
 * edits the decks through a DeckCache, sends every deck with ApiCall.UpdateUserDecks and, in the
 * response, refreshes the affected party pairs and the soul list before returning to the top
 * screen.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nordatro;
using Nordatro.UI;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace PartyEngine
{
	using AssetLoad;

	public class SoulListParts : MonoBehaviour
	{
		[SerializeField]
		private RawImage soulImage;

		[SerializeField]
		private Image fireRank;

		[SerializeField]
		private Image waterRank;

		[SerializeField]
		private Image windRank;

		[SerializeField]
		private Image lightRank;

		[SerializeField]
		private Image darkRank;

		[Space(5)]
		[SerializeField]
		private Image[] weaponTypeLabels1;

		[SerializeField]
		private Image[] weaponTypeLabels2;

		[SerializeField]
		private Image[] weaponTypeValues1;

		[SerializeField]
		private Image[] weaponTypeValues2;

		[Space(5)]
		[SerializeField]
		private Image rarity;

		[Space(5)]
		[SerializeField]
		private Text soulLevel;

		[Space(5)]
		[SerializeField]
		private Text skillCount;

		[Space(5)]
		[SerializeField]
		private UIDragScrollView dragView;

		[SerializeField]
		private GameObject rootObject;

		[SerializeField]
		private GameObject removeRoot;

		[Space(5)]
		[SerializeField]
		private GameObject partyIconPrefab;

		[SerializeField]
		private UIGrid partyIconRoot;

		[SerializeField]
		private Sprite[] mainPartyIcons;

		[SerializeField]
		private Sprite[] subPartyIcons;

		[Space(5)]
		[SerializeField]
		private GameObject levelRoot;

		[SerializeField]
		private GameObject classRoot;

		[SerializeField]
		private GameObject elementRoot;

		[SerializeField]
		private GameObject type1Root;

		[SerializeField]
		private GameObject type2Root;

		[SerializeField]
		private GameObject skillCountRoot;

		/// <summary>
		/// Element rank icons are set to native size and then scaled to 70 percent.
		/// </summary>
		private float sizeRate = 0.7f;

		private ClientJob _job;

		private int number;

		private IEnumerator setup;

		public int Number
		{
			get { return number; }
			set { number = value; }
		}

		/// <summary>
		/// Advances the setup enumerator once per frame and drops it when it finishes, so later
		/// frames skip it.
		/// </summary>
		private void Update()
		{
			if (setup != null)
			{
				if (!setup.MoveNext())
				{
					setup = null;
				}
			}
		}

		private void AllDisable()
		{
			levelRoot.SetActive(false);
			classRoot.SetActive(false);
			elementRoot.SetActive(false);
			type1Root.SetActive(false);
			type2Root.SetActive(false);
			skillCountRoot.SetActive(false);
		}

		/// <summary>
		/// ListState 1 to 6 shows level, class, element, type 1, type 2 or skill count; any other
		/// value leaves every root hidden after AllDisable.
		/// </summary>
		private void Enable(int num)
		{
			switch (num)
			{
				case 1:
					levelRoot.SetActive(true);
					break;
				case 2:
					classRoot.SetActive(true);
					break;
				case 3:
					elementRoot.SetActive(true);
					break;
				case 4:
					type1Root.SetActive(true);
					break;
				case 5:
					type2Root.SetActive(true);
					break;
				case 6:
					skillCountRoot.SetActive(true);
					break;
			}
		}

		public void Setup(ClientJob job)
		{
			if (job != null)
			{
				Nordatro.SingletonMonoBehaviour<PartyScene>.TryAction((PartyScene party) =>
				{
					// Disposing the previous iterator runs its pending finally blocks, so a
					// portrait load cut short still disposes its PartnerParts through the using
					// block.
					var previous = setup as System.IDisposable;
					if (previous != null)
					{
						previous.Dispose();
					}
					setup = SetupJob(job);
				});
			}
			else
			{
				SetupRemove();
			}
		}

		/// <summary>
		/// Clearing _job sends the next Click down the remove branch.
		/// </summary>
		public void SetupRemove()
		{
			_job = null;
			rootObject.SetActive(false);
			removeRoot.SetActive(true);
		}

		private void SetPartyIcons()
		{
			foreach (Transform tr in partyIconRoot.transform)
			{
				Destroy(tr.gameObject);
			}

			if (_job.userJob.user_deck_sequences != null)
			{
				foreach (int i in _job.userJob.user_deck_sequences)
				{
					GameObject p = Instantiate(partyIconPrefab);
					p.transform.SetParent(partyIconRoot.transform);
					p.transform.localPosition = Vector3.zero;
					p.transform.localScale = Vector3.one;

					// Sequence 1 maps to mainPartyIcons[0]; any higher sequence uses subPartyIcons
					// with the same index, so sequences 1 and 3 give mainPartyIcons[0] and
					// subPartyIcons[2], and subPartyIcons[0] is never read.
					int m = i - 1;
					Image img = p.GetComponent<Image>();
					img.sprite = m < 1 ? mainPartyIcons[m] : subPartyIcons[m];
					img.SetNativeSize();
				}
			}
			partyIconRoot.repositionNow = true;
		}

		private IEnumerator SetupJob(ClientJob job)
		{
			removeRoot.SetActive(false);
			_job = job;
			// Master job data is loaded before anything below reads weapon ranks, skills, rarity
			// or texture id from userJob.job.
			_job.userJob.job = Nordatro.MasterData.GetJob(_job.userJob.job_id);
			InitializeWeaponTypeLabel();
			AllDisable();
			Enable(Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.SoulListUI.ListState);
			this.soulLevel.text = job.LevelString;
			// Element indices 1 to 5 feed fire, water, wind, light and dark in that order.
			this.fireRank.sprite = IconAtlas.ParameterRank(job.ElementRankString(1));
			this.waterRank.sprite = IconAtlas.ParameterRank(job.ElementRankString(2));
			this.windRank.sprite = IconAtlas.ParameterRank(job.ElementRankString(3));
			this.lightRank.sprite = IconAtlas.ParameterRank(job.ElementRankString(4));
			this.darkRank.sprite = IconAtlas.ParameterRank(job.ElementRankString(5));

			fireRank.SetNativeSize();
			waterRank.SetNativeSize();
			windRank.SetNativeSize();
			lightRank.SetNativeSize();
			darkRank.SetNativeSize();

			fireRank.transform.localScale = Vector3.one * sizeRate;
			waterRank.transform.localScale = Vector3.one * sizeRate;
			windRank.transform.localScale = Vector3.one * sizeRate;
			lightRank.transform.localScale = Vector3.one * sizeRate;
			darkRank.transform.localScale = Vector3.one * sizeRate;

			this.skillCount.text = _job.userJob.job.job_skills.Length.ToString();
			this.rarity.sprite = IconAtlas.JobRarityIcon(job.userJob.job.rarity);
			this.rarity.SetNativeSize();

			// The portrait stays hidden until the new texture is assigned, so the previous job's
			// image is not shown meanwhile.
			this.soulImage.enabled = false;

			SetPartyIcons();

			// SoulTextures is a scene-wide cache keyed by texture id; if the key exists with a
			// null value, this waits a frame at a time until the value is filled.
			if (Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.SoulTextures.ContainsKey(job.userJob.job.texture_id))
			{
				while (Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.SoulTextures[job.userJob.job.texture_id] == null)
				{
					yield return null;
				}

				soulImage.texture = Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.SoulTextures[job.userJob.job.texture_id];
				soulImage.SetNativeSize();
			}
			else
			{
				// On a cache miss the bundle is loaded one step per frame, its "stand_m" texture
				// is stored in the cache for other cards with the same texture id, and the bundle
				// is disposed when the block ends.
				using (var asset = new PartnerParts(job.userJob.job.texture_id))
				{
					var load = asset.LoadBundle();

					while (load.MoveNext())
					{
						yield return null;
					}

					var tex = asset.LoadTexture("stand_m");
					Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.SoulTextures[job.userJob.job.texture_id] = tex;
					soulImage.texture = tex;
					soulImage.SetNativeSize();
				}
			}

			// The card root is shown only at the end, once every field and the portrait are set.
			this.soulImage.enabled = true;
			rootObject.SetActive(true);
		}

		public void OnLongTap()
		{
			JobStatus.StatusManager.Show(_job.userJob);
		}

		public void Click()
		{
			Nordatro.SingletonMonoBehaviour<PartyScene>.TryAction((PartyScene scene) =>
			{
				// The loading overlay is shown here and hidden only in the response callbacks.
				SceneFront.TryShowLoading(true, true);
				if (_job == null)
				{
					Debug.Log("remove ");
					// 解除
					var tmpCache = new DeckCache();
					// The slot is captured now, so the callback refreshes the slot that was chosen
					// at tap time.
					var pair = scene.PartySelectPair;
					var tmpKey = pair.Position;
					// The slot's weapon and job are removed, then the deck is rebuilt for that
					// position.
					tmpCache.RemoveDeckWeapon(pair.Weapon, pair.Position.deckSequence, pair.Position.position);
					tmpCache.RemoveDeckJob(pair.Job, pair.Position.deckSequence);
					tmpCache.RebuildDeck(pair.Position);
					Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.WeaponUI.SelectedWeapon = null;
					Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.SoulListUI.SelectedSoul = null;

					ApiCall.UpdateUserDecks(Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.DeckConvertAll(),
						(EmptyResponse v) =>
						{
							// Position 1 refreshes pairs 1 to 3, position 2 refreshes pairs 2 and
							// 3, and position 3 refreshes only pair 3.
							switch (tmpKey.position)
							{
								case 1:
									scene.TopUI.GetPartyPair(tmpKey.deckSequence, 1).UpdatePair();
									scene.TopUI.GetPartyPair(tmpKey.deckSequence, 2).UpdatePair();
									scene.TopUI.GetPartyPair(tmpKey.deckSequence, 3).UpdatePair();
									break;
								case 2:
									scene.TopUI.GetPartyPair(tmpKey.deckSequence, 2).UpdatePair();
									scene.TopUI.GetPartyPair(tmpKey.deckSequence, 3).UpdatePair();
									break;
								case 3:
									scene.TopUI.GetPartyPair(tmpKey.deckSequence, 3).UpdatePair();
									break;
							}

							// PartsList is indexed by deck sequence minus one, so deck 2 uses
							// PartsList[1]; the card's mature value comes from the weapon at
							// position 1, or 0 when that slot has no weapon.
							var parts = scene.TopUI.PartsList[tmpKey.deckSequence - 1];
							if (scene.TopUI.GetPartyPair(tmpKey.deckSequence, 1).Weapon != null)
							{
								parts.SetMature(scene.TopUI.GetPartyPair(tmpKey.deckSequence, 1).Weapon.mature);
							}
							else
							{
								parts.SetMature(0);
							}

							scene.SoulListUI.SetClientJob(tmpCache.GetSoulList());
							SceneFront.TryShowLoading(false, true);
							scene.SendEvent(PartyScene.SceneSendKey.Top);
						}
					);
					return;
				}

				// A new DeckCache is used for the edit, and SelectedSoul is set before the request
				// is sent.
				var cache = new DeckCache();
				scene.SoulListUI.SelectedSoul = _job;

				var cpKey = scene.PartySelectPair.Position;
				// 配置先
				var toPosition = cpKey.position;
				// デッキ
				var deckNumber = cpKey.deckSequence;
				// 選択したソウルがデッキに組み込まれてるか
				var indeckPosition = cache.GetPosition(deckNumber, _job.userJob);

				if (indeckPosition > 0)
				{
					// 組み込まれてたら交換
					cache.ChangeSoulPosition(deckNumber, toPosition, indeckPosition);
				}
				else
				{
					// 組み込まれてなかったら付け替え
					cache.SetSoul(_job.userJob, deckNumber, toPosition);
				}

				ApiCall.UpdateUserDecks(Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.DeckConvertAll(),
					(EmptyResponse v) =>
					{
						var movePair = Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.TopUI.GetPartyPair(deckNumber, cpKey.position);
						movePair.UpdatePair();
						// On a swap the soul's former slot changed as well, so its pair is
						// refreshed too.
						if (indeckPosition > 0)
						{
							var changePair = Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.TopUI.GetPartyPair(deckNumber, indeckPosition);
							changePair.UpdatePair();
						}
						scene.SoulListUI.SetClientJob(cache.GetSoulList());
						SceneFront.TryShowLoading(false, true);
						scene.SendEvent(PartyScene.SceneSendKey.Top);
					}
				);
			});
		}

		public void SetScroll(UIScrollView scrollView)
		{
			dragView.scrollView = scrollView;
		}

		private void InitializeWeaponTypeLabel()
		{
			// The first label row shows weapon types from 1 upward and the second from 7 upward,
			// so weaponTypeLabels2[0] shows type 7; the value rows use the same numbering.
			foreach (var p in weaponTypeLabels1.Select((v, i) => new { v, i }))
			{
				p.v.sprite = IconAtlas.WeaponTypeLabel(p.i + 1);
				p.v.SetNativeSize();
			}

			foreach (var p in weaponTypeLabels2.Select((v, i) => new { v, i }))
			{
				p.v.sprite = IconAtlas.WeaponTypeLabel(p.i + 7);
				p.v.SetNativeSize();
			}

			foreach (var p in weaponTypeValues1.Select((v, i) => new { v, i }))
			{
				// Reads _job.userJob.job, so this must run after SetupJob has assigned _job and
				// loaded the master job.
				p.v.sprite = IconAtlas.ParameterRank(_job.userJob.job.GetWeaponTypeAbilityRank(p.i + 1));
				p.v.SetNativeSize();
			}

			foreach (var p in weaponTypeValues2.Select((v, i) => new { v, i }))
			{
				p.v.sprite = IconAtlas.ParameterRank(_job.userJob.job.GetWeaponTypeAbilityRank(p.i + 7));
				p.v.SetNativeSize();
			}
		}
	}
}
