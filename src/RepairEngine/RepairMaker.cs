/*
 * Drives the repair menu. GetDocks fetches dock data and rebuilds DeckManager.userWeapons from it.
 * It then spawns one RepairDock per dock under dockParent, keyed by dock sequence, preloads weapon
 * face images and finally loads the two character part textures. GameData.RepairOrder, when set,
 * decides how weaponList is sorted; otherwise it falls back to RepairHpRate. The remaining methods
 * are show/hide switches that other repair scripts reach through Instance. Other scripts also read
 * dockSequence and lostEmeraldCount, which hold the chosen dock and the lost-repair price.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nordatro;
using MenuModel;
using Model;
using Menu;
using UnityEngine;
using Cutin;
using Furikuri;
using AssetLoad;

namespace RepairEngine
{
	public class RepairMaker : Menu.Maker<RepairMaker>
	{
		[SerializeField] GameObject dockParent;
		[SerializeField] GameObject effectRootObject;
		[SerializeField] GameObject fadeTexture;
		[SerializeField] GameObject dockPrefab;
		[SerializeField] GameObject headerObject;
		[SerializeField] GameObject backButtonObject;
		[SerializeField] GameObject shopHeader;
		[SerializeField] GameObject confirmObject;
		[SerializeField] GameObject lostConfirmObject;
		[SerializeField] Cranberry cranberry;
		[SerializeField] UITexture cranberryTexture;
		[SerializeField] UIDraggableCamera draggableCamera;
		[SerializeField] GameObject cranRoot;
		[SerializeField] RepairConfirm repairLostConfirm;
		[SerializeField] LostConfirmOkButton okButton;
		[SerializeField] RepairSortButton sortButton;
		[SerializeField] GameObject effectReceiver;
		[SerializeField] GameObject repairListRoot;
		[SerializeField] UIScrollView dockScrollView;
		[SerializeField] RepairScrollbar scrollbar;
		[SerializeField] GameObject scrollbartouchRoot;
		[SerializeField] RepairCarte repairCarte;

		public RepairCarte RepairCarte { get { return repairCarte; } set { repairCarte = value; } }
		public int dockSequence;
		public int lostEmeraldCount;
		/// <summary>
		/// Keyed by Dock.sequence; SetupLostOkButton and RepairWeapon.RepairStart index it with
		/// dockSequence, so the chosen sequence must already have a spawned dock.
		/// </summary>
		public Dictionary<int, RepairDock> repairDockList = new Dictionary<int, RepairDock>();
		public List<Dock> dockList = new List<Dock>();
		/// <summary>
		/// Set in GetDocks: true when every unlocked dock has a running repair.
		/// </summary>
		bool isFull;
		bool isLost;
		public bool IsFull { get { return isFull; } set { isFull = value; } }
		public bool IsLost { get { return isLost; } set { isLost = value; } }
		public bool makeEndFlag;
		Dictionary<string, Texture2D> partsTextures = new Dictionary<string, Texture2D> ();
		
		/// <summary>
		/// These strings are the keys of partsTextures and the texture names asked of the bundle;
		/// CranberryFaceChange looks them up by the same strings.
		/// </summary>
		List<string> partsList = new List<string>()
		{
			"chara_cran_repair",
			"chara_cran_repair_1",
		};

		public Dictionary<int, Dock> docks = new Dictionary<int, Dock>();
		
		/// <summary>
		/// Default sort keys and directions for the base Maker; sortIsAsk is also the fallback
		/// direction in UpdateSortedWeaponList.
		/// </summary>
		void Start ()
		{
			sortLabel = "HpRate";
			sortLabel2 = "IsRepair";
			
			sortIsAsk = true;
			sortIsAsk2 = true;
		}

		/// <summary>
		/// The bundle is created and loaded only on the first name, one frame per enumerator step,
		/// and the same asset then serves every later name.
		/// </summary>
		IEnumerator RepairPartsLoad ()
		{
			RepairParts asset = null;
			foreach (var partsName in partsList)
			{
				if (null == asset)
				{
					asset = new RepairParts ();
					IEnumerator load = asset.LoadBundle ();
					while (load.MoveNext ())
					{
						yield return null;
					}
				}
				partsTextures [partsName] = asset.LoadTexture (partsName);
			}
			
			// Shows the default face once both textures are stored.
			CranberryFaceChange (false);
		}
		
		/// <summary>
		/// Returns null for keys not loaded yet, so a face change before RepairPartsLoad finishes
		/// leaves the texture empty.
		/// </summary>
		Texture2D GetParts (string key)
		{
			if (partsTextures.ContainsKey (key))
			{
				return partsTextures [key];
			}
			return null;	
		}

		public void ScrollBarTouchRootEnable (bool value)
		{
			scrollbartouchRoot.SetActive (value);
		}

		public void RepairListRootEnable (bool value)
		{
			repairListRoot.SetActive (value);
		}

		public void SetupLostOkButton ()
		{
			// Requires a dock for the current dockSequence in repairDockList, or the indexer
			// throws.
			int dockSequence = RepairMaker.Instance.dockSequence;
			okButton.Setup (RepairMaker.Instance.repairDockList [dockSequence]);
		}
		
		public void RepairCarteEnable (bool value)
		{
			repairCarte.RootEnable (value);
		}

		public void SetupLostConfirm ()
		{
			repairLostConfirm.RequireEmerald.text = RepairMaker.Instance.lostEmeraldCount.ToString ();
			repairLostConfirm.LostConfirmSetup ();
		}
		
		public void SlideAreaColliderEnable (bool value)
		{
			tweenWindowObject.GetComponent<BoxCollider> ().enabled = value;
		}
		
		public override void BeforeMakeAction ()
		{
			
		}
		
		public override void MiddleAction ()
		{
			FlagManager.IsRepairMakeEnd = true;
		}
		
		public override void EndAction ()
		{

		}
		
		public override void GridReposition ()
		{
			UIGrid grid = objectsParent.GetComponent<UIGrid> ();
			// repositionEnd tells RepairScrollbar.Update that the grid layout is final and the bar
			// can be measured.
			UIGrid.OnReposition onReposition = () => { repositionEnd = true; };
			grid.onCustomSort = null; //OnReposition使うときはonCustomSortはセットしない
			grid.onReposition = onReposition;
			grid.Reposition ();
			// Zeroed positions make RepairScrollbar run SetupScrollbar again against the new
			// layout.
			scrollbar.ResetPosition ();
		}
		
		public void CranRootEnable (bool value)
		{
			cranRoot.SetActive (value);
		}
		
		public void ShopHeaderEnable (bool value)
		{
			shopHeader.SetActive (value);
		}

		public void sortButtonEnable (bool value)
		{
			sortButtonObject.SetActive (value);
		}

		public void FadeTextureEnable (bool value)
		{
			fadeTexture.SetActive (value);
		}

		public override void FirstSortAction ()
		{
			UpdateSortedWeaponList ();
		}
		
		void UpdateSortedWeaponList ()
		{
			WeaponSort weaponSort = new WeaponSort (DeckManager.userWeapons);
			string sortString = GameData.RepairOrder;
			// Stored order looks like "RepairHpRate,True": removing "Repair" gives "HpRate,True",
			// parsed as SortKind.HpRate and ascending true; "LpRate,True" passes through
			// unchanged.
			if (!string.IsNullOrEmpty (sortString))
			{
				sortString = sortString.Replace ("Repair", string.Empty);
				WeaponSort.SortKind sortKind = EnumCommon.Parse<WeaponSort.SortKind> (sortString.Split (',') [0]);
				bool isAsk = bool.Parse (sortString.Split (',') [1]);
				weaponList = weaponSort.SortDict (sortKind, isAsk);
			}
			else
			{
				// Without a saved order, weapons sort by RepairHpRate in the direction Start set.
				weaponList = weaponSort.SortDict (WeaponSort.SortKind.RepairHpRate, sortIsAsk);
			}
		}
		
		public void SetupSortButton ()
		{
			sortButton.SetupSort ();
		}
		
		public void SetBackButton (bool value)
		{
			headerObject.SetActive (value);
			backButtonObject.SetActive (value);
		}
		
		/// <summary>
		/// Coroutine: the API callback fills the weapon cache and the docks, while the code after
		/// the call clears old objects and then waits for the callback.
		/// </summary>
		public IEnumerator GetDocks ()
		{
			SceneManager.SetLoading (true);
			bool isApi = true;
			ApiCall.GetDockData (dockData =>
			{
				// Cleared first so weapons missing from the new response do not linger in the
				// shared cache.
				DeckManager.userWeapons.Clear ();
				foreach (UserWeapon userWeapon in dockData.user_weapons)
				{
					var weapon = new ClientWeapon (userWeapon); 
					weapon.userWeapon.weapon = MasterData.GetWeapon (weapon.userWeapon.weapon_id);
					DeckManager.userWeapons [userWeapon.id] = weapon;
				}
				// Re-sorts weaponList from the fresh cache and requests a face image for each
				// weapon.
				LoadWeaponTextures ();

				foreach (Dock dock in dockData.docks)
				{
					// Same response value on every pass; read later by SetupLostConfirm.
					lostEmeraldCount = dockData.lost_repair_emerald_cost;
					GameObject obj = GameObject.Instantiate (dockPrefab)as GameObject;
					obj.transform.parent = dockParent.transform;
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localScale = Vector3.one;
					obj.SetActive (true);
					int key = dock.sequence;
					RepairDock repairDock = obj.GetComponent<RepairDock> ();
					repairDock.Dock = dock;
					repairDock.dockSequence = key;
					repairDockList [key] = repairDock;
				}
				RepairMaker.Instance.LoadTextures (dockData.docks.Where ((v, i) => v.user_weapon_id > 0).ToArray ());
				// Example: 3 unlocked docks and 3 docks with finish_time > 0 give true; 3 and 2
				// give false.
				isFull = dockData.docks.Where (v => !v.locked).Count () == dockData.docks.Where (v => v.finish_time > 0).Count ();
			    
				//再配置
				dockParent.GetComponent<UIGrid> ().repositionNow = true;
				isApi = false;
			});
			
			// Runs right after the request is issued, before the wait loop below.
			RepairMaker.Instance.DestroyDocks ();
			RepairMaker.Instance.DestroyWeapons ();
			RepairMaker.Instance.Refresh ();
			RepairMaker.Instance.CranRootEnable (true);
			// Yields a frame at a time until the callback clears isApi.
			while (isApi)
			{ 
				yield return null;
			}

			// Character textures load only after dock data arrives; the loaded flag is raised
			// last.
			yield return StartCoroutine (RepairPartsLoad ());
			FlagManager.IsUserWeaponLoaded = true;
		}
		
		public override void LoadWeaponTextures ()
		{
			UpdateSortedWeaponList ();
			foreach (KeyValuePair<int, ClientWeapon> item in weaponList)
			{
				Nordatro.Cache.GirlsFace.Load (item.Value.userWeapon.weapon_id, item.Value.userWeapon.IsBreak ());
			}
		}
		
		public void SetupRepairDocks ()
		{
			foreach (var dock in repairDockList.Values)
			{
			    dock.Setup (dock.Dock);
			    // Dragging the dock, its mask or its "Open" child all scroll the same dock list.
			    dock.Mask.GetComponent<UIDragScrollView>().scrollView = dockScrollView;
			    dock.GetComponent<UIDragScrollView>().scrollView = dockScrollView;
			    dock.transform.FindChild("Open").GetComponent<UIDragScrollView>().scrollView = dockScrollView;
			}
			// Coming back from the MakeDock state, the list scroll is reset after layout.
			if (RepairSceneManager.Instance.LastStateName == "MakeDock")
		    {
			    StartCoroutine(DockScrollViewReposition());
		    }
		}
		
		void LoadTextures (Dock[] docks)
		{
			foreach (var dock in docks)
			{
				// 武器の画像だけは重いので最初にプリロード
				LoadTexure (dock.user_weapon_id);
			}
			// Raised once the preload requests have been issued for the docks passed in.
			RepairMaker.Instance.makeEndFlag = true;
		}
		
		public void LoadTexure (int userWeaponId)
		{
			ClientWeapon weapon;
			// Ids not in the cache are skipped silently.
			if (DeckManager.userWeapons.TryGetValue (userWeaponId, out weapon))
			{
				Nordatro.Cache.GirlsFace.Load (weapon.userWeapon.weapon_id, weapon.userWeapon.IsBreak ());
			}
		}

		public IEnumerator DockScrollViewReposition()
		{
			// Waits two frame ends so layout changes made this frame are in place before the
			// reset.
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			dockScrollView.ResetPosition();
		}

		public void ConfirmEnable (bool value)
		{
			confirmObject.SetActive (value);
		}

		public void LostConfirmEnable (bool value)
		{
			lostConfirmObject.SetActive (value);
		}
		
		public void DestroyDocks ()
		{
			// Unity destroys objects at frame end, so the children can still be walked in this
			// loop.
			foreach (Transform t in dockParent.transform)
			{
				GameObject.Destroy (t.gameObject);
			}
		}
		
		public void Sort (WeaponSort.SortKind kind, bool isAsk)
		{
			// Reorders the grid children in parentList by the chosen key, then refits the camera
			// to the new order.
			WeaponSort weaponSort = new WeaponSort (objectsParent.GetComponent<UIGrid> (), parentList, DeckManager.userWeapons);
			weaponSort.Sort (kind, isAsk);
			SetupCamera ();
		}
		
		public void EffectReceiverEnable (bool value)
		{
			effectReceiver.SetActive (value);
		}

		public void CranberryEnable (bool value)
		{
			cranberryTexture.gameObject.SetActive (value);
			cranberry.ReceiverEnable (value);
		}
		
		public void CranCutin ()
		{
			cranberry.CutIn (() => { });
			// Tells the effect controller the character stays on screen after the cut-in.
			RepairEffectController.Instance.cranStayFlag = true;
		}
		
		public void CranberryFaceChange (bool value)
		{
			// true shows the "_1" texture, false the base one.
			if (value)
			{
				cranberryTexture.mainTexture = GetParts ("chara_cran_repair_1");
			}
			else
			{
				cranberryTexture.mainTexture = GetParts ("chara_cran_repair");
			}
		}
	}
}
