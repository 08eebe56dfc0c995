/*
 * Builds and runs the weapon book. CalcWeaponList picks the entries into collections. MakeWeapons
 * makes one parent per entry and fills the entries over coroutines, registering each in
 * contentsList. LoadWeaponTextures fills weaponTextures for owned entries. SetFaces, started by
 * EndAction, waits on both maps before setting each face. Filtering, the sort window and the
 * header toggles are driven by the scene's actions and buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nordatro;
using SharedData;
using Menu;
using Global.UI;

namespace CollectionEngine
{
	public class CollectionMaker : Maker<CollectionMaker>
	{
		/// <summary>
		/// Entries chosen by CalcWeaponList, keyed by weaponId. The same keys index parentList,
		/// contentsList and weaponTextures.
		/// </summary>
		private Dictionary<int, WeaponCollection> collections = new Dictionary<int, WeaponCollection>();
		[SerializeField]
		private GameObject headerObject;
		[SerializeField]
		private GameObject backButtonObject;
		[SerializeField]
		private GameObject sortObject;
		[SerializeField]
		private GameObject sortRoot;

		/// <summary>
		/// Lists from WeaponListSplitter; only the first two are built.
		/// </summary>
		List<Dictionary<int, WeaponCollection>> weaponLists;

		/// <summary>
		/// Face used for entries whose weapon the player does not own.
		/// </summary>
		[SerializeField]
		private Texture noface;

		/// <summary>
		/// One entry of the book (face, element, rarity and frame), made under each parent.
		/// </summary>
		[SerializeField]
		private GameObject contentsPrefab;

		/// <summary>
		/// Stand textures of the owned weapons by weapon id, loaded by LoadWeaponTextures.
		/// </summary>
		private Dictionary<int, Texture2D> weaponTextures = new Dictionary<int, Texture2D>();

		public void HeaderObjectEnable(bool value)
		{
			backButtonObject.SetActive(value);
			headerObject.SetActive(value);
		}

		public void SortButtonEnable(bool value)
		{
			sortObject.SetActive(value);
		}

		public void SortRootEnable(bool value)
		{
			sortRoot.SetActive(value);
		}

		/// <summary>
		/// Enables or disables the sort receiver, then plays the window tween forward to open it or
		/// in reverse to close it.
		/// </summary>
		public void SortWindowTween(bool value)
		{
			SortReceiverEnable(value);
			if (value)
			{
				sortWindowTween.PlayForward();
			}
			else
			{
				sortWindowTween.PlayReverse();
			}
		}

		public override void FirstSortAction()
		{
		}

		public override void BeforeMakeAction()
		{
		}

		public override void MiddleAction()
		{
		}

		public override void EndAction()
		{
			// SetFaces runs in the background, so the scene moves to Top while faces are still
			// being filled in.
			StartCoroutine(SetFaces());
			SingletonMonoBehaviour<CollectionSceneManager>.Instance
					.SendEvent<CollectionSceneManager.SceneSendKey>(CollectionSceneManager.SceneSendKey.Top);
		}

		public void SetupCamera()
		{
	      scrollCameraObject.transform.localPosition = new Vector3(-4706.195f, 294.318f, 0f);
		}

		/// <summary>
		/// For each book entry, the owned weapons with the same base id are found. If any are
		/// owned, only the entry whose weaponId equals the highest owned weapon_id is kept;
		/// otherwise only entries with evolveCount 0 are kept. Example: owning ids 101 and 103 of a
		/// base with entries 101, 102 and 103 keeps 103 alone. If the highest owned id has no
		/// entry, that base shows nothing.
		/// </summary>
		public void CalcWeaponList()
		{
			Dictionary<int, WeaponCollection> dicWeaponCollection = new Dictionary<int, WeaponCollection>();
			var weaponCollectionList = WeaponCollection.GetList();
			foreach (var weaponCollection in weaponCollectionList.Values)
			{
				WeaponCollection wc = weaponCollection;
				var v = from weapon
				          in DeckManager.userWeapons.Values
					      where weapon.userWeapon.weapon.base_id == wc.baseId
				          select weapon;
				if (v.Count() > 0)
				{
					if (weaponCollection.weaponId == v.OrderByDescending(s => s.userWeapon.weapon_id).First().userWeapon.weapon_id)
					{
						dicWeaponCollection[weaponCollection.weaponId] = weaponCollection;
					}
				}
				else
				{
					if (weaponCollection.evolveCount == 0)
					{
						dicWeaponCollection[weaponCollection.weaponId] = weaponCollection;
					}
				}
			}
			collections = new Dictionary<int, WeaponCollection>(dicWeaponCollection);
		}

		public void MakeWeapons()
		{
			// Building happens only while parentList is empty. Otherwise only the camera is reset
			// and the window tween is played.
			if (parentList.Count == 0)
			{
				defaultDisplayCount = 20;
				MakeParents();
				// Both of the first two lists are indexed, so the splitter has to return at least
				// two.
				weaponLists = ClientDataUtil.WeaponListSplitter(collections, defaultDisplayCount);
				rootCoroutine = MakeStart(weaponLists[0], weaponLists[1]);
				StartCoroutine(rootCoroutine);
			}
	        SetupCamera();
			ObjectsWindowTween(true, () =>{});
		}

		private void MakeParents()
		{
			// One parent per entry, in collections order. Its detail opener gets the entry's user
			// weapon id, and the parent is stored under weaponId so MakeWeapons can find it.
			foreach (var v in collections.Values.Select((v, i) => new { v, i }))
			{
				var obj = Instantiate(parentPrefab) as GameObject;
				obj.transform.parent = objectsParent.transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = Vector3.zero;
				obj.GetComponent<UIDragCamera>().draggableCamera = scrollCameraObject.GetComponent<UIDraggableCamera>();
				obj.GetComponent<FormationEngine.OpenWeaponDetail>().uniqueId = v.v.userWeapon.id;
				obj.layer = 8;
				parentList[v.v.weaponId] = obj;
			}
			GridReposition();
		}

		private IEnumerator MakeStart(Dictionary<int, WeaponCollection> firstList, Dictionary<int, WeaponCollection> secondList)
		{
			// The first list is built at a 0.05-second gap per entry and is awaited. The second,
			// at a 0.2-second gap, is started only if both lists together hold more than 20
			// entries, and it is not awaited.
			yield return StartCoroutine(MakeWeapons(firstList, 0.05f));
			if (firstList.Count + secondList.Count > defaultDisplayCount)
			{
				StartCoroutine(MakeWeapons(secondList, 0.2f));
			}
		}

		private IEnumerator MakeWeapons(Dictionary<int, WeaponCollection> weapons, float wait)
		{
			foreach (var v in weapons.Values.Select((v, i) => new { v, i }))
			{
				var contentsObject = Instantiate(contentsPrefab) as GameObject;
				contentsObject.transform.parent = parentList[v.v.weaponId].transform;
				contentsObject.transform.localScale = Vector3.one;
				contentsObject.transform.localPosition = Vector3.zero;
				// Registered before its contents are set; SetFaces waits for this key.
				contentsList[v.v.weaponId] = contentsObject;
				yield return StartCoroutine(ContentsSetValue<CollectionMaker>(contentsObject, v.v, weapons));
				yield return new WaitForSeconds(wait);
			}
		}

		public override void GridReposition()
		{
			objectsParent.GetComponent<UIGrid>().Reposition();
		}

		public IEnumerator ContentsSetValue<CollectionMaker>(GameObject contentsObject, WeaponCollection cw, Dictionary<int, WeaponCollection>weapons)
		{
			Transform trans = contentsObject.transform;
			trans.FindChild("Element").GetComponent<UI2DSprite>().sprite2D = Nordatro.UI.IconAtlas.ElementIcon(cw.elementId);
			if (cw.userWeapon.heart)
			{
				trans.FindChild("Memory").gameObject.SetActive(true);
			}
			else
			{
				trans.FindChild("Memory").gameObject.SetActive(false);
			}
			if (cw.evolveCount > 0)
			{
				trans.FindChild("Frame").FindChild("Remodel").gameObject.SetActive(true);
			}
			else
			{
				trans.FindChild("Frame").FindChild("Remodel").gameObject.SetActive(false);
			}
			var rarityLabelSprite = trans.FindChild("Frame").FindChild("Rarity").GetComponent<UI2DSprite>();
			// A userWeapon.id above 0 marks an owned weapon, which gets a loading icon and a
			// rarity icon. Otherwise the parent's collider is turned off so the entry cannot be
			// clicked, the face object is shown and the rarity and frame are hidden.
			if (cw.userWeapon.id > 0)
			{
				AddLoadingIcon(cw.weaponId, trans);
				rarityLabelSprite.sprite2D = Nordatro.UI.IconAtlas.RarityIcon(Nordatro.MasterData.GetWeapon(cw.weaponId).rarity_code);
				rarityLabelSprite.MakePixelPerfect();
			}
			else
			{
				trans.parent.GetComponent<BoxCollider>().enabled = false;
				trans.FindChild("Face").gameObject.SetActive(true);
				rarityLabelSprite.gameObject.SetActive(false);
				trans.FindChild("Frame").gameObject.SetActive(false);
			}
			yield return null;
		}

		/// <summary>
		/// Loads one bundle at a time, for owned entries only, in collections order. It keeps each
		/// stand_s1 texture under weaponId and disposes the parts object after each one.
		/// </summary>
		public IEnumerator LoadWeaponTextures()
		{
			Texture2D texture = null;
			foreach (var cw in collections.Values)
			{
				if (cw.userWeapon.id > 0)
				{
					using (var parts = new AssetLoad.WeaponParts(cw.weaponId))
					{
						yield return StartCoroutine(parts.LoadBundle());
						texture = parts.LoadTexture("stand_s1");
						weaponTextures[cw.weaponId] = texture;
					}
				}
			}
			yield return null;
		}

		/// <summary>
		/// Walks collections in order and waits frame by frame for each entry's contents object,
		/// and for owned entries also its texture. One slow entry therefore holds back every face
		/// after it, and a texture that never arrives keeps the walk waiting.
		/// </summary>
		public IEnumerator SetFaces()
		{
			foreach (var cw in collections.Values)
			{
				if (cw.userWeapon.id > 0)
				{
					while (!contentsList.ContainsKey(cw.weaponId))
					{
						yield return null;
					}
					var tex = contentsList[cw.weaponId].transform.FindChild("Face").GetComponent<UITexture>();
					while (!weaponTextures.ContainsKey(cw.weaponId))
					{
						yield return null;
					}
					tex.mainTexture = (Texture)weaponTextures[cw.weaponId];
					tex.MakePixelPerfect();
					DestroyLoadingIcon(cw.weaponId);
					tex.gameObject.SetActive(true);
				}
				else
				{
					while (!contentsList.ContainsKey(cw.weaponId))
					{
						yield return null;
					}
					var tex = contentsList[cw.weaponId].transform.FindChild("Face").GetComponent<UITexture>();
					tex.mainTexture = noface;
					tex.MakePixelPerfect();
					DestroyLoadingIcon(cw.weaponId);
					tex.gameObject.SetActive(true);
				}
			}
			yield return null;
		}

		public void Filtering(int elementId)
		{
			// Hands the grid, parents and collections to WeaponFilter, with a callback that puts
			// the camera back at its start position.
			WeaponFilter f = new WeaponFilter(objectsParent.GetComponent<UIGrid>(), parentList, collections);
			System.Action action = () => { SingletonMonoBehaviour<CollectionMaker>.Instance.SetupCamera(); };
			f.CollectionFiltering(elementId, action);
		}
	}
}
