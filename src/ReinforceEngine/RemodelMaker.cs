/*
 * Drives the remodel and evolve execute panel for the weapon held in selectedWeapon on the shared
 * ReinforceMaker singleton. SetupExecute and SetupRemodelButton read that weapon's evolution
 * recipe and fill the before and after parameter panel, the required-item slots, and the start
 * button's texture and enabled state. StartEvolve disables the button and sends the evolve API
 * call. Its callback Evolve updates DeckManager, subtracts the recipe items locally, refreshes the
 * list entry, and sets FlagManager flags that other code polls. The effect chain runs uiEffect,
 * then cutinEffect, then sends RemodelEffectFinish to the scene manager, and RemodelEffectFinish
 * hides the panels and clears selectedWeapon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssetLoad;
using Nordatro;
using Menu;
using Model;

using DG.Tweening;

namespace ReinforceEngine
{
	public class RemodelMaker : MonoBehaviour
	{
		/// <summary>
		/// 強化スタートボタン
		/// </summary>
		private const string remodelOk = "btn_modify_enter";

		/// <summary>
		/// さっかボタンのスプライト名テクスチャ
		/// </summary>
		private const string evolveOk = "btn_evolve_enter";

		/// <summary>
		///さっかできないよボタンのスプライト名テクスチャ
		/// </summary>
		private const string evolveItemNotEnough = "btn_modify_not_material";

		/// <summary>
		/// Texture name for the disabled start button when the weapon's level is below the recipe's
		/// required_level.
		/// </summary>
		private const string evolveLvNotEnough = "btn_modify_not_satisfy";

		/// <summary>
		/// Texture name for the disabled start button when the weapon's mature value is below the
		/// recipe's required_mature.
		/// </summary>
		private const string evolveMatureNotEnough = "btn_evolve_not_karma";
		
		/// <summary>
		/// Texture name that ReinforceButtonEnable fetches through GetParts each time it runs.
		/// </summary>
		private const string reinforceButtonLabel = "btn_toreinforce";

		private const string parameterParamPrefix = "parameter_list_";

		[SerializeField] private GameObject executeUI;
		[SerializeField] private UIButton evolveStartButton;
		[SerializeField] private UITexture evolveStartSprite;
		[SerializeField] private GameObject sortCamera;
		[SerializeField] private GameObject sortWindow;
		/// <summary>
		/// Item slots for the evolve_count 0 path. SetupRemodelUI passes the recipe to it, and
		/// Evolve later calls its ConsumeItem, which uses that stored recipe.
		/// </summary>
		[SerializeField] private RemodelRequireItems requireItems;


		/// <summary>
		/// エフェクト本体
		/// </summary>
		[SerializeField] private GameObject effectRootObject;

		/// <summary>
		/// 強化する編成全部
		/// </summary>
		[SerializeField] private GameObject remodelRoot;

		[SerializeField] private GameObject reinforceButton;
		[SerializeField] private RemodelSelectAfterEffect selectedEffect;//選んで強化する時に出てくるやつのスクリプト
		[SerializeField] private RemodelCutinEffect cutinEffect;
		[SerializeField] private RemodelUIEffect uiEffect;
		[SerializeField] private GameObject faceObject;
		
		[SerializeField] private GameObject beforeObject;//進化前
		[SerializeField] private GameObject afterObject;//進化後
		[SerializeField] private GameObject effectCameraObject;
		[SerializeField] private GameObject sortButtonObject;

		[SerializeField] private GameObject touchReceiver;

		[SerializeField] private GameObject requireItemsRoot;

		/// <summary>
		/// Evolve sets this from the API result, and RemodelEffectFinish passes it to
		/// WeaponStatus.StatusManager.Show. It holds whatever the last Evolve stored, or null if
		/// none has run.
		/// </summary>
		public Model.UserWeapon evolvedUserWeapon;

		public RemodelSelectAfterEffect SelectedEffect{
			get {return this.selectedEffect;}
			set {this.selectedEffect = value;}
		}




		/// <summary>
		/// Name of the child under each parentList entry. UpdateWeapon looks up the Face,
		/// ListWeapon and WeaponContents under this child.
		/// </summary>
		private string contentsObjectName = "Contents";


		/// <summary>
		/// Acts only while a weapon is selected. With none selected nothing changes, so objects
		/// that are already active stay active.
		/// </summary>
		public void WindowObjectEnable(bool value){
			if (SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon != null){
				beforeObject.SetActive(value);
				afterObject.SetActive(value);
			}
		}

		public void FaceObjectEnable(bool value){
			faceObject.SetActive(value);
		}

		/// <summary>
		/// The button is disabled before the request so that repeated taps cannot send a second
		/// evolve call while the first is pending. In this class only StartButtonActive turns it
		/// back on.
		/// </summary>
		public void StartEvolve(){
			this.evolveStartButton.isEnabled = false;
			ApiCall.EvolveUserWeapon(SingletonMonoBehaviour<ReinforceMaker>.Instance.userWeaponId, Evolve);
			
		}

		public void EffectRootEnable(bool value){
			this.effectRootObject.SetActive(value);
		}

		public void RemodelRootEnable(bool value){
			this.remodelRoot.SetActive(value);
		}

		public void ReinforceButtonEnable(bool value){
			// The texture is fetched again from GetParts on every call, including calls that hide
			// the button.
			reinforceButton.GetComponent<UITexture>().mainTexture = (Texture)SingletonMonoBehaviour<ReinforceMaker>.Instance.GetParts(reinforceButtonLabel);
			reinforceButton.SetActive(value);
		}

		public void ReceiverEnable(bool value){
			this.touchReceiver.SetActive(value);
		}

		public void SortButtonEnable(bool value){
			this.sortButtonObject.SetActive(value);
		}


		
		/// <summary>
		/// Callback for the evolve API. It stores the new weapon in DeckManager, rebuilds the
		/// existing list cell from contentsList, deducts the items, and picks a texture set from
		/// the new evolve_count. It then starts UpdateWeapon on the stored copy. RemodelApiEndFlag
		/// is set at once, while UpdateWeapon is still running; the end of that coroutine is
		/// signalled separately by RemodelTextureLoadFlag.
		/// </summary>
		private void Evolve(Model.EvolutionResult result){
			DeckManager.UpdateUserWeapon(result.user_weapon);
			this.evolvedUserWeapon = result.user_weapon;

		
			GameObject weaponObject = SingletonMonoBehaviour<ReinforceMaker>.Instance.contentsList[result.user_weapon.id];
			ClientWeapon cw = new ClientWeapon(result.user_weapon);
			this.UpdateWeaponInfo(weaponObject, cw);
			// Deducts the items of the recipe last given to requireItems.Setup from the local
			// counts only, so the shown quantities drop without another GetUserItems call.
			this.requireItems.ConsumeItem();
			// An evolve_count of 2 or more after evolving loads the second texture set. A count of
			// 0 or 1 loads the first.
			if (2 <= result.user_weapon.weapon.evolve_count){
				SingletonMonoBehaviour<ReinforceMaker>.Instance.LoadRemodel2Textures();
			}else{
				SingletonMonoBehaviour<ReinforceMaker>.Instance.LoadRemodelTextures();
			}
			
			DeckManager.UpdateUserWeapon(result.user_weapon);
			// The weapon is read back from DeckManager.userWeapons by id after the update, so the
			// coroutine gets the stored ClientWeapon and not the raw API result.
			StartCoroutine(this.UpdateWeapon(DeckManager.userWeapons[result.user_weapon.id]));

			FlagManager.RemodelApiEndFlag = true;

		}


		private void UpdateWeaponInfo(GameObject weaponObject, ClientWeapon cw){
			weaponObject.GetComponent<ListWeapon>().SetupWeapon(cw);
		}

		/// <summary>
		/// With evolve_count 0, the remodel item list is shown and the evolve root is hidden. With
		/// 1, the remodel list is hidden and the evolve root and its EvolveRequireItems are shown.
		/// Other counts match no case and leave both as they were. With no weapon selected, both
		/// item lists are hidden. executeUI follows value in every case.
		/// </summary>
		public void ExecuteUIActive(bool value){
			if (SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon != null){
				switch(SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon.userWeapon.weapon.evolve_count){
					//強化
					case 0:
						SingletonMonoBehaviour<ReinforceMaker>.Instance.ReinforceUIParts.SetupRemodelUI();
						SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelRequireItemsActive(true);
						SingletonMonoBehaviour<ReinforceMaker>.Instance.EvolveRootActive(false);
						break;

					case 1:
						//進化
						SingletonMonoBehaviour<ReinforceMaker>.Instance.ReinforceUIParts.SetupEvolveUI();
						SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelRequireItemsActive(false);
						SingletonMonoBehaviour<ReinforceMaker>.Instance.EvolveRootActive(true);
						SingletonMonoBehaviour<ReinforceMaker>.Instance.EvolveRoot.EvolveRequireItems.gameObject.SetActive(true);
						break;


				}
			}else{
				SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelRequireItemsActive(false);
				SingletonMonoBehaviour<ReinforceMaker>.Instance.EvolveRoot.EvolveRequireItems.gameObject.SetActive(false);
			}

			
			executeUI.SetActive(value);
		}

		public void SetupUserItems(){
			ApiCall.GetUserItems(CallbackUserItems);
		}

		/// <summary>
		/// Copies each returned quantity into UserManager and then sets IsSetupUserItems.
		/// SetupRemodelButton's item check reads these counts, so it reflects the server only after
		/// this callback has run.
		/// </summary>
		private void CallbackUserItems(Model.UserItemList results){
			foreach (Model.UserItem item in results.user_items){
				UserManager.SetItem(item.item_id,item.quantity);
			}
			FlagManager.IsSetupUserItems = true;
		}


		/// <summary>
		/// 強化・さっか側の武器のパラメータを表示・非表示
		/// キャンセルしたときはテクスチャをnullにしておく
		/// </summary>
		/// <param name="value">If set to <c>true</c> value.</param>
		public void ParametersEnable(bool value){
			// Without a selected weapon this does nothing, including the texture reset.
			if (SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon != null){
				requireItemsRoot.SetActive(value);

				if (!value){
					faceObject.GetComponent<UITexture>().mainTexture = null;
				}
			}
		}

		/// <summary>
		/// Clears the start button's texture before Setup runs, so no old button image stays
		/// visible until a later SetupRemodelButton assigns a new one. Does nothing when no weapon
		/// is selected.
		/// </summary>
		public void SetupExecute(){

			ClientWeapon cw = SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon;
			
			if (cw != null){
				this.evolveStartSprite.mainTexture = null;
			
				this.Setup(cw);
			}
		}

		/// <summary>
		/// The button is enabled only when mature, level, BeforeRemodel and every item check pass.
		/// Otherwise the disabled texture is chosen in this order: missing items, then low level,
		/// then low mature, else remodelOk. Example: required_level 20, level 15, enough items and
		/// mature give evolveLvNotEnough. With level 25, low mature and one item short, the result
		/// is evolveItemNotEnough, because items are checked first.
		/// </summary>
		public void SetupRemodelButton(){
			
			ClientWeapon cw = SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon;

			
			// With no selection the recipe lookup uses id 0. When that returns null, the button is
			// disabled with the remodelOk texture.
			int weaponId = 0;
			if(cw != null){
				weaponId = cw.userWeapon.weapon_id;
			}
					
			EvolutionRecipe er = MasterData.GetEvolutionRecipe(weaponId);
			
			
			if (er != null){
				bool m = er.required_mature <= cw.userWeapon.mature;
				bool l = er.required_level <= cw.userWeapon.level;
				
				bool itemCheck = true;
				
				// Stops at the first item the user holds fewer of than required. For example, 2
				// owned against 3 required sets itemCheck to false.
				foreach(EvolutionRecipe_ItemQuantity item in MasterData.SafeEnumerable(er.item_quantities)){
					int have = UserManager.ItemQuantity(item.item_id);
					
					if (have < item.quantity){
						itemCheck = false;
						break;
					}
				}
				
				if (m && l && cw.BeforeRemodel && itemCheck){
					// evolve_count 0 shows the remodel texture. 1 and every higher count show the
					// evolve texture.
					switch(cw.userWeapon.weapon.evolve_count){
						case 0: StartButtonActive(true, remodelOk);
							break;
						
						case 1: StartButtonActive(true, evolveOk);
							break;
						
						default: StartButtonActive(true, evolveOk);
							break;
				
					}
				}else if(!itemCheck){
						StartButtonActive(false, evolveItemNotEnough);
				}else if (er.required_level > cw.userWeapon.level){
						StartButtonActive(false, evolveLvNotEnough);
				}else if (er.required_mature > cw.userWeapon.mature){
						StartButtonActive(false, evolveMatureNotEnough);
				}else{StartButtonActive(false, remodelOk);}
			}else{
				StartButtonActive(false, remodelOk);
		}
		}

		
		/// <summary>
		/// Sets the texture and the enabled state together, so the button's look always matches
		/// whether it can be pressed.
		/// </summary>
		private void StartButtonActive(bool value, string spriteName){
			this.evolveStartSprite.mainTexture = (Texture)SingletonMonoBehaviour<ReinforceMaker>.Instance.GetParts(spriteName);
			this.evolveStartButton.isEnabled = value;
		}


		/// <summary>
		/// The UI mode switches only when a recipe exists and its after_weapon_id is positive.
		/// Otherwise the item panels are left as they were. The parameters and the face image are
		/// refreshed in every case.
		/// </summary>
		private void Setup(ClientWeapon weapon){
			Transform parameters = this.executeUI.transform.FindChild("Parameters");
			int weaponId = weapon.userWeapon.weapon_id;
			EvolutionRecipe er = MasterData.GetEvolutionRecipe(weaponId);

			if (er != null){
				if (0 < er.after_weapon_id){
					switch(weapon.userWeapon.weapon.evolve_count){
						case 0:

							SingletonMonoBehaviour<ReinforceMaker>.Instance.ReinforceUIParts.SetupRemodelUI();


							this.SetupRemodelUI(weaponId);
							
							
							break;
						
						case 1:
						
							SingletonMonoBehaviour<ReinforceMaker>.Instance.ReinforceUIParts.SetupEvolveUI();

							this.SetupEvolveUI(weaponId);
							
							
							break;
						
						default:
							//念のため
							SingletonMonoBehaviour<ReinforceMaker>.Instance.ReinforceUIParts.SetupEvolveUI();
							
							this.SetupEvolveUI(weaponId);
							
							
							break;
					}		
				}

				
			}
		
			this.SetupParameters(weapon, parameters);
			StartCoroutine(this.UpdateFace(weapon));
		}

		
		/// <summary>
		/// Params:
		///   beforeWeaponId - Weapon id
		/// </summary>
		private void SetupRemodelUI(int beforeWeaponId){
			// Fetches the same recipe that Setup already checked is not null. requireItems keeps
			// it for a later ConsumeItem.
			EvolutionRecipe er = MasterData.GetEvolutionRecipe(beforeWeaponId);
			requireItems.Setup(er);
			requireItems.gameObject.SetActive(true);
			
			SingletonMonoBehaviour<ReinforceMaker>.Instance.EvolveRootActive(false);
		}
		
		
		/// <summary>
		/// The evolve path hides the remodel slots and fills EvolveRequireItems on the evolve root
		/// instead.
		/// </summary>
		private void SetupEvolveUI(int beforeWeaponId){

		
			requireItems.gameObject.SetActive(false);
			

			
			SingletonMonoBehaviour<ReinforceMaker>.Instance.EvolveRootActive(true);
			SingletonMonoBehaviour<ReinforceMaker>.Instance.EvolveRoot.EvolveRequireItems.Setup(MasterData.GetEvolutionRecipe(beforeWeaponId));
		}


		/// <summary>
		/// Before values come from the selected weapon. After values come from the master weapon at
		/// weapon_id + 1, taken as the next form. If that id is missing, the After labels show
		/// question marks and the After rank sprites keep their previous names.
		/// </summary>
		private void SetupParameters(ClientWeapon selectedWeapon, Transform parameters) {
			UISprite beforeAttackRank = parameters.FindChild("Status").FindChild("Before").FindChild("Attack").FindChild("AttackRank").GetComponent<UISprite>();
			UISprite beforeDefenseRank = parameters.FindChild("Status").FindChild("Before").FindChild("Defense").FindChild("DefenseRank").GetComponent<UISprite>();
			UISprite afterAttackRank = parameters.FindChild("Status").FindChild("After").FindChild("Attack").FindChild("AttackRank").GetComponent<UISprite>();
			UISprite afterDefenseRank = parameters.FindChild("Status").FindChild("After").FindChild("Defense").FindChild("DefenseRank").GetComponent<UISprite>();
			parameters.FindChild("Status").FindChild("Before").FindChild("CurrentLv").FindChild("Value").GetComponent<UILabel>().text = selectedWeapon.LvString;
			parameters.FindChild("Status").FindChild("Before").FindChild("Lv").FindChild("Value").GetComponent<UILabel>().text = selectedWeapon.userWeapon.level.ToString();
			parameters.FindChild("Status").FindChild("Before").FindChild("Lp").FindChild("Value").GetComponent<UILabel>().text = selectedWeapon.userWeapon.max_lp.ToString("N0");
			parameters.FindChild("Status").FindChild("Before").FindChild("Hp").FindChild("Value").GetComponent<UILabel>().text = selectedWeapon.userWeapon.max_hp.ToString("N0");
			parameters.FindChild("Status").FindChild("Before").FindChild("Attack").FindChild("Value").GetComponent<UILabel>().text = selectedWeapon.userWeapon.raw_attack.ToString("N0");
			parameters.FindChild("Status").FindChild("Before").FindChild("Defense").FindChild("Value").GetComponent<UILabel>().text = selectedWeapon.userWeapon.raw_defense.ToString("N0");
			beforeAttackRank.spriteName = selectedWeapon.RawAttackRank;
			beforeDefenseRank.spriteName = selectedWeapon.RawDefenseRank;
			int num = selectedWeapon.userWeapon.weapon_id + 1;
			if(MasterData.Weapons.ContainsKey(num)) {


				Weapon weapon = MasterData.Weapons[num];
				int value = 0;
				int value2 = 0;
				int value3 = 0;
				int level = selectedWeapon.userWeapon.level;
				int num2;
				value = this.NextValueCalc(weapon.initial_hp, weapon.max_hp, level, weapon.max_max_level);
				value2 = this.NextValueCalc(weapon.initial_attack, weapon.max_attack, level, weapon.max_max_level);
				value3 = this.NextValueCalc(weapon.initial_defense, weapon.max_defense, level, weapon.max_max_level);
				// The level cap grows by 5 per limit break and is clamped to max_max_level.
				// Example: initial_max_level 50 with 2 breaks gives 60; with 7 breaks, 85 is
				// clamped to a max_max_level of 80.
				int num3 = weapon.initial_max_level + selectedWeapon.userWeapon.limit_break_count * 5;
				num2 = ((num3 >= weapon.max_max_level) ? weapon.max_max_level : (weapon.initial_max_level + selectedWeapon.userWeapon.limit_break_count * 5));
				
				
				parameters.FindChild("Status").FindChild("After").FindChild("Lv").FindChild("Value").GetComponent<UILabel>().text = level + "/" + num2;
				
				parameters.FindChild("Status").FindChild("After").FindChild("Lp").FindChild("Value").GetComponent<UILabel>().text = weapon.max_lp.ToString("N0");
				parameters.FindChild("Status").FindChild("After").FindChild("Hp").FindChild("Value").GetComponent<UILabel>().text = value.ToString("N0");
				parameters.FindChild("Status").FindChild("After").FindChild("Attack").FindChild("Value").GetComponent<UILabel>().text = value2.ToString("N0");
				parameters.FindChild("Status").FindChild("After").FindChild("Defense").FindChild("Value").GetComponent<UILabel>().text = value3.ToString("N0");
				// The rank sprite name is the same prefix as parameterParamPrefix plus the rank
				// computed from the interpolated value.
				afterAttackRank.spriteName = "parameter_list_" + WeaponParameterRank.GetAttackRank(value2);
				afterDefenseRank.spriteName = "parameter_list_" + WeaponParameterRank.GetDefenseRank(value3);
			}else{
				parameters.FindChild("Status").FindChild("After").FindChild("Lv").FindChild("Value").GetComponent<UILabel>().text = "????";
				parameters.FindChild("Status").FindChild("After").FindChild("Lp").FindChild("Value").GetComponent<UILabel>().text = "????";
				parameters.FindChild("Status").FindChild("After").FindChild("Hp").FindChild("Value").GetComponent<UILabel>().text = "????";
				parameters.FindChild("Status").FindChild("After").FindChild("Attack").FindChild("Value").GetComponent<UILabel>().text = "????";
				parameters.FindChild("Status").FindChild("After").FindChild("Defense").FindChild("Value").GetComponent<UILabel>().text = "????";
			}
		
			// Called after the sprite names change, so each rank sprite is resized to its new
			// image.
			beforeAttackRank.MakePixelPerfect();
			beforeDefenseRank.MakePixelPerfect();
			afterAttackRank.MakePixelPerfect();
			afterDefenseRank.MakePixelPerfect();


		}

		/// <summary>
		/// Linear interpolation from baseValue at level 1 to max at maxMaxLevel, truncated toward
		/// zero when cast to int. Example: base 100, max 1000, maxMaxLevel 81, level 41 gives 900 /
		/// 80 * 40 = 450, which returns 550. Level 1 always returns baseValue.
		/// </summary>
		private int NextValueCalc(int baseValue, int max, int level, int maxMaxLevel){
			float subAtAll = (float)(max - baseValue);
			float headArray = (float)(maxMaxLevel - 1);
			float atLevelAll = (float)(level - 1);
			float answer = subAtAll / headArray * atLevelAll;
			return (int)(answer + (float)baseValue);
		}

		/// <summary>
		/// (武器プレゼンテーションの左端の立ち絵
		/// </summary>
		/// <param name="weapon">Weapon.</param>
		public IEnumerator UpdateFace(ClientWeapon weapon){
			// The using block disposes the parts loader after the texture is assigned. The bundle
			// must finish loading before the texture request, so LoadBundle is awaited first.
			using (AssetLoad.WeaponParts parts = new AssetLoad.WeaponParts(weapon.userWeapon.weapon_id)) {
				UITexture tex = faceObject.GetComponent<UITexture>();




				yield return StartCoroutine(parts.LoadBundle());
				IEnumerator<Texture2D> texture = parts.LoadTextureAsync("stand_s1");
				// Advances the texture loader by one step per frame. When it ends, Current holds
				// the loaded texture.
				while(texture.MoveNext()) {
					yield return null;
				}
				if(texture != null) {
					faceObject.SetActive(true);
					tex.mainTexture = (Texture)texture.Current;
					tex.MakePixelPerfect();
				}

				// The scale is reset after loading, so the stand image keeps its pixel-perfect
				// size at scale 1.
				faceObject.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}



//一覧側の変更を保存してるらしい
		private IEnumerator UpdateWeapon(ClientWeapon cw) {
			// Clears the list cell's face, asks the GirlsFace cache to load by weapon_id and break
			// state, then polls Fetch once per frame until it returns a texture. The ListWeapon
			// and WeaponContents updates and RemodelTextureLoadFlag wait until that texture
			// arrives.
			GameObject parent = SingletonMonoBehaviour<ReinforceMaker>.Instance.parentList[cw.userWeapon.id];
			Transform trans = parent.transform.FindChild(contentsObjectName);

			Transform face = trans.transform.FindChild("Face");
			face.localScale = Vector3.one;

			UITexture tex = face.GetComponent<UITexture>();
			if (tex.mainTexture != null){
				tex.mainTexture = null;
			}
		
			Nordatro.Cache.GirlsFace.Load(cw.userWeapon.weapon_id, cw.userWeapon.IsBreak());
			while(true) {
				tex.mainTexture = Nordatro.Cache.GirlsFace.Fetch(cw.userWeapon.weapon_id, cw.userWeapon.IsBreak());
				if(tex.mainTexture != null) {
					tex.MakePixelPerfect();
					break;
				}
				yield return null;
			}


			ListWeapon lw = trans.GetComponent<ListWeapon>();
			lw.SetupWeapon(cw);
			lw.SetMask(true);
			
			WeaponContents contents = trans.GetComponent<WeaponContents>();
			contents.SetWeapon(cw);
			
			// Stores the Contents child in contentsList, so a later Evolve for this weapon id
			// finds this updated cell.
			SingletonMonoBehaviour<ReinforceMaker>.Instance.contentsList[cw.userWeapon.id] = trans.gameObject;

			FlagManager.RemodelTextureLoadFlag = true;
		}
		
		/// <summary>
		/// Reorders the grid's children through WeaponSort using parentList and filteredWeaponList,
		/// then calls SetupCamera to refit the view to the new order.
		/// </summary>
		public void Sort(Menu.WeaponSort.SortKind kind, bool isAsk){
			new Menu.WeaponSort(SingletonMonoBehaviour<ReinforceMaker>.Instance.objectsParent.GetComponent<UIGrid>(), 
			                    SingletonMonoBehaviour<ReinforceMaker>.Instance.parentList, 
			                    SingletonMonoBehaviour<ReinforceMaker>.Instance.filteredWeaponList)
				.Sort(kind, isAsk);

			SingletonMonoBehaviour<ReinforceMaker>.Instance.SetupCamera();
		}

		/// <summary>
		/// When opening, the sort camera is turned on at once, and the window tween's finish
		/// callback resets the scroll bar and refits the scroll camera. EventDelegate.Set replaces
		/// any earlier onFinished callbacks. When closing, the camera is turned off after 0.2
		/// seconds, so it stays on while the window slides back.
		/// </summary>
		public void SortStart(bool value){
			if (value){
				EventDelegate.Callback del = delegate(){
					SingletonMonoBehaviour<ReinforceMaker>.Instance.ResetScrollBarPosition();
					StartCoroutine(SingletonMonoBehaviour<ReinforceMaker>.Instance.ScrollCameraFit());
					
					return;
				};
				TweenPosition anchor = sortWindow.GetComponent<TweenPosition>();
				EventDelegate.Set(anchor.onFinished, del);
				StartCoroutine(this.SetCamera(value, 0f));
				anchor.PlayForward();
			}else{
				sortWindow.GetComponent<TweenPosition>().PlayReverse();
				StartCoroutine(this.SetCamera(value, 0.2f));
			}
			
			
		}

		private IEnumerator SetCamera(bool value, float wait){
			yield return new WaitForSeconds(wait);
			
			sortCamera.SetActive(value);
		}
		
		public void SortReceiverActive(bool value){
			SingletonMonoBehaviour<ReinforceMaker>.Instance.sortReceiverObject.SetActive(value);
		}

		public void MochiScaleSetup(){
			this.uiEffect.InitMochi();
		}
		
		public void SelectedEffectStart(){
			// ToRemodelExecute is passed as the continuation and only waits one frame.
			this.selectedEffect.EffectStart(this.ToRemodelExecute());
		}
	
		
		private IEnumerator ToRemodelExecute(){
			yield return null;
		}
		
		
		
	
		public void FaceTextureReset(){
			UITexture filterTarget = executeUI.transform.FindChild("Parameters").FindChild("Face").GetComponent<UITexture>();
			filterTarget.mainTexture = null;
		}
		
		
		/// <summary>
		/// Starts the effect chain: the effect camera is turned on, uiEffect receives ToEffect as
		/// its continuation, ToEffect starts cutinEffect with ToExecute, and ToExecute sends
		/// RemodelEffectFinish after 0.2 seconds.
		/// </summary>
		public void EvolveEffectStart(){
			this.effectCameraObject.SetActive(true);
			this.uiEffect.EffectStart(this.ToEffect(0f));
		}
	
	
		private IEnumerator ToEffect(float wait){
			yield return new WaitForSeconds(wait);
			cutinEffect.EffectStart(this.ToExecute());
		}
	
	
		private IEnumerator ToExecute(){
			yield return new WaitForSeconds(0.2f);
			Debug.Log("finish?");
			SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.RemodelEffectFinish);
			StartCoroutine(cutinEffect.InitSetup(delegate(){ 
				return;
			}));

		}


		/// <summary>
		/// 演出終了後にボタンを押させれるようにする為の処理
		/// 
		/// 
		/// </summary>
		public IEnumerator RemodelEffectFinish(){
			// The effect camera is turned off first, then the status view is shown for the weapon
			// that Evolve stored.
			effectCameraObject.SetActive(false);

			WeaponStatus.StatusManager.Show(this.evolvedUserWeapon);
	
			
			WindowObjectEnable(false);
			ParametersEnable(false);
			SingletonMonoBehaviour<ReinforceMaker>.Instance.EvolveRoot.MatureRootActive(false);
			SingletonMonoBehaviour<ReinforceMaker>.Instance.EvolveRoot.EvolveRubyActive(false);
			SingletonMonoBehaviour<ReinforceMaker>.Instance.RemodelRequireItemsActive(false);
			// Cleared only after the calls above, because WindowObjectEnable and ParametersEnable
			// do nothing once selectedWeapon is null.
			SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon = null;
			yield return new WaitForEndOfFrame();
			// Set after the end of the frame, so code polling this flag sees the panels already
			// hidden.
			FlagManager.RemodelFinishFlag = true;
		}
	}
}
