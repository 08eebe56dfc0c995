/*
 * Runs the weapon reinforce screen. It loads UI part textures and thunder sprites from the remodel
 * bundle into two dictionaries, fills the current and next status columns for the chosen weapon,
 * and shows or hides scene objects depending on ReinforceSceneManager status strings. SetValues,
 * reached through MakeReinforceExecuteWindow, stores the weapon and resets currentLevel, nextLevel
 * and cost, so it must run before UpdateValues. The plus and minus button scripts then change
 * nextLevel and cost on the singleton instance and call UpdateValues to redraw the next column.
 * RemodelPartsLoad must finish before GetParts, GetThunderSprite or RemodelButtonEnable can return
 * loaded assets, and TextureDestroy unloads them.
 */
using Nordatro;
using Menu;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ReinforceEngine
{
    public class ReinforceMaker : Maker<ReinforceMaker>
    {
        [SerializeField]
        GameObject fadeTexture;
        [SerializeField]
        GameObject uiTopObject;
        [SerializeField]
        GameObject backButton;
        [SerializeField]
        GameObject statusObject;
        [SerializeField]
        GameObject headerObject;
        [SerializeField]
        GameObject subRootObject;
        [SerializeField]
        GameObject mochiObject;
        [SerializeField]
        UITexture droppingWeaponTexture;
        [SerializeField]
        SelectAfterEffect effect;
        [SerializeField]
        GameObject currentRubyObject;
        [SerializeField]
        GameObject viewportRoot;
        [SerializeField]
        GameObject scrollCameraRoot;
        [SerializeField]
        GameObject ridyReceiver;
        [SerializeField]
        GameObject remodelButton;
        [SerializeField]
        GameObject reinforceRoot;
        [SerializeField]
        GameObject remodelRoot;
        [SerializeField]
        GameObject damagedEffectObject;
        [SerializeField]
        UILabel headerLabel;
        [SerializeField]
        GameObject balloonObject;
        [SerializeField]
        UISprite nextAttackRank;
        [SerializeField]
        UISprite nextDefenseRank;
        [SerializeField]
        SelectAfterEffect selectedEffect;
        [SerializeField]
        UIButton plusButton;
        [SerializeField]
        UIButton minusButton;
        [SerializeField]
        UIButton executeButton;
        [SerializeField]
        RemodelMaker remodelMaker;
        [SerializeField]
        ReinforceScrollbar scrollbar;
        [SerializeField]
        RemodelUIParts remodelUIParts;
        [SerializeField]
        ReinforceUI reinforceUIParts;
        [Space(5)]
        [SerializeField]
        EvolveRoot evolveRoot;
        public EvolveRoot EvolveRoot { get { return evolveRoot; } }

        [SerializeField]
        RemodelRequireItems remodelRequireItems;

        public void RemodelRequireItemsActive(bool value)
        {
            remodelRequireItems.gameObject.SetActive(value);
        }

        public void EvolveRootActive(bool value)
        {
            evolveRoot.gameObject.SetActive(value);
        }

        public void EvolveUIFadeIn()
        {
            evolveRoot.FadeIn();
        }

        [SerializeField]
        GameObject scrollbarTouchRoot;
        /// <summary>
        /// Set by UpdateFace and read by UnloadStand1Texture, so it holds the face texture
        /// component from the most recent UpdateFace call.
        /// </summary>
        UITexture tex;

        const string parameterParamPrefix = "parameter_list_"; //ゲージ表示BGの接頭辞

        public ReinforceUI ReinforceUIParts
        {
          set
          {
            reinforceUIParts = value;
          }
          get
          {
            return reinforceUIParts;
          }
        }

        public RemodelUIParts RemodelUIParts
        {
          set
          {
            remodelUIParts = value;
          }
          get
          {
            return remodelUIParts;
          }
        }



        //RemodelUI用のリスト
        List<string> partsList = new List<string>()
        {
            "mochi_enhance_gba",
            "mochi_enhance_kiri",
            "mochi_enhance_nomal",
            "mochi_modify_after",
            "mochi_modify_gba",
            "mochi_modify_normal",
            "mochi_modify_thunder",
            "effect_mochi_modify_flair",
            "arrow_status",
            "bg_enhance_frame",
            "bg_enhance_status",
            "btn_change_mini",
            "btn_enhance_enter",
            "btn_enhance_ruby_minus",
            "btn_enhance_ruby_plus",
            "btn_tomodify",
            "btn_toreinforce",
            "chara_ridy_no_mochi",
            "chara_ridy_no_mochi_1",
            "cutin_enhance_lvup_en_l",
            "cutin_enhance_lvup_en_r",
            "cutin_enhance_lvup_ja",
            "cutin_enhance_lvup_line_l",
            "cutin_enhance_lvup_line_r",
            "effect_3_all",
            "label_enhance_ruby",
            "bg_modify_frame",
            "bg_modify_status",
            "btn_modify_enter",
            "btn_modify_not_material",
            "btn_modify_not_satisfy",
            "cutin_modify_en_l",
            "cutin_modify_en_r",
            "cutin_modify_ja",
            "cutin_modify_line_l",
            "cutin_modify_line_r",
            "cutin_evolve_en_l",
            "cutin_evolve_en_r",
            "cutin_evolve_ja",
            "cutin_evolve_line_l",
            "cutin_evolve_line_r",
            "label_status_lv_current",
            "label_stock",
            "mask_modify",
            "unit_item_number_brown_14",
            "bg_evolve_frame_bottom",
            "bg_evolve_frame_top",
            "btn_evolve_enter",
            "label_evolve_ruby",
            "label_evolve_karma",
            "btn_evolve_not_karma",
        };

        //雷演出のリスト
        List<string> thunderList = new List<string>()
        {
            "effect_modify_thunder_1",
            "effect_modify_thunder_2",
            "effect_modify_thunder_3",
        };

        /// <summary>
        /// Filled by RemodelPartsLoad, with one entry for each name in partsList and one for each
        /// name in thunderList, keyed by that name; both stay empty until that coroutine has
        /// finished.
        /// </summary>
        Dictionary<string, Texture2D> partsTextures = new Dictionary<string, Texture2D>();
        Dictionary<string, Sprite> thunderTextures = new Dictionary<string, Sprite>();

        /// <summary>
        /// Returns null rather than throwing for an unknown key or one not yet loaded, so callers
        /// such as RemodelButtonEnable may assign null before RemodelPartsLoad completes.
        /// </summary>
        public Texture2D GetParts(string key)
        {
            if (partsTextures.ContainsKey(key))
            {
                return partsTextures[key];
            }

            return null;
        }

        /// <summary>
        /// Unlike GetParts, this uses the indexer directly, so a key missing from thunderTextures
        /// throws KeyNotFoundException.
        /// </summary>
        public Sprite GetThunderSprite(string key)
        {
            return thunderTextures[key];
        }
        public RemodelMaker RemodelMaker
        {
            get
            {
                return remodelMaker;
            }
            set
            {
                remodelMaker = value;
            }
        }

        public void ScrollBarRootEnable(bool value)
        {
            scrollbarTouchRoot.SetActive(value);
        }

        /// <summary>
        /// plusButton is set to disabled whatever the argument is, while the minus and execute
        /// buttons follow value; ReinforcePlusButton.Update sets the plus button's state again on
        /// frames where the status is Execute and a weapon is selected.
        /// </summary>
        public void ButtonEnable(bool value)
        {
            plusButton.isEnabled = false;
            minusButton.isEnabled = value;
            executeButton.isEnabled = value;
        }

        public SelectAfterEffect SelectedEffect
        {
            set
            {
                selectedEffect = value;
            }
            get
            {
                return selectedEffect;
            }
        }

        public void ReinforceRootEnable(bool value)
        {
            reinforceRoot.SetActive(value);
        }

        public void RemodelRootEnable(bool value)
        {
            remodelRoot.SetActive(value);
        }


        public void SwitchButtonEnable(bool value)
        {
            remodelButton.GetComponent<UIButton>().isEnabled = value;
        }

        /// <summary>
        /// Takes its texture from partsTextures on every call, so before RemodelPartsLoad has
        /// loaded it the button gets a null texture.
        /// </summary>
        public void RemodelButtonEnable(bool value)
        {
            var texture = GetParts("btn_tomodify");
            remodelButton.GetComponent<UITexture>().mainTexture = texture;
            remodelButton.SetActive(value);
        }

        public void RidyReceiverEnable(bool value)
        {
            ridyReceiver.SetActive(value);
        }

        public void ScrollBarEnable(bool value)
        {
            scrollCameraRoot.SetActive(value);
        }

        public void MochiEnable(bool value)
        {
            mochiObject.SetActive(value);
        }

        /// <summary>
        /// Clearing onCustomSort means the grid applies no custom comparison. repositionNow asks
        /// the grid to lay out its children again, and the onReposition callback raises the
        /// inherited repositionEnd flag once that layout finishes. The scrollbar is reset straight
        /// away, without waiting for the callback.
        /// </summary>
        public override void GridReposition()
        {
            UIGrid grid = objectsParent.GetComponent<UIGrid>();

            UIGrid.OnReposition onReposition = () =>
            {
                repositionEnd = true;
            };

            grid.onCustomSort = null;
            grid.onReposition = onReposition;
            grid.repositionNow = true;

            scrollbar.ResetPosition();

        }

        public void ResetScrollBarPosition()
        {
            scrollbar.ResetPosition();
        }

        public void HeaderEnable(bool value)
        {
            backButton.SetActive(value);
            headerObject.SetActive(value);
        }

        /// <summary>
        /// Runs the bundle enumerator and then the texture enumerator by hand, calling MoveNext and
        /// yielding one frame per step, so the caller's coroutine waits until both are done before
        /// ridyTexture receives the result.
        /// </summary>
        public IEnumerator LoadRidy()
        {
            AssetLoad.CharacterParts parts = new AssetLoad.CharacterParts(3);
            var coroutine = parts.LoadBundle();
            while (coroutine.MoveNext()) { yield return null; }

            var enumTexture = parts.LoadTextureAsync("0003_000");

            while (enumTexture.MoveNext()) { yield return null; }

            ridyTexture.mainTexture = enumTexture.Current;
        }

        public override void BeforeMakeAction()
        {

        }

        /// <summary>
        /// The cut-in only plays when the previous status was DataLoad or MiddleTop; from any other
        /// status the receiver is hidden instead. In both cases the MiddleTop event is sent
        /// afterwards.
        /// </summary>
        public override void MiddleAction()
        {
            if (Nordatro.SingletonMonoBehaviour<ReinforceSceneManager>.Instance.LastStatus == "DataLoad" || Nordatro.SingletonMonoBehaviour<ReinforceSceneManager>.Instance.LastStatus == "MiddleTop")
            {
                Nordatro.SingletonMonoBehaviour<ObjectController>.Instance.RidyCutin();
            }
            else
            {
                ridyReceiver.SetActive(false);
            }

            Nordatro.SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.MiddleTop);
        }

        public override void EndAction()
        {
            Menu.FlagManager.IsReinforceMakeEnd = true;
        }

        /// <summary>
        /// Loads every partsList and thunderList entry one after another from a single bundle,
        /// yielding each frame until the current load completes. Because Dictionary.Add throws on a
        /// key it already holds, running this twice without emptying the dictionaries raises
        /// ArgumentException on the first repeated name.
        /// </summary>
        public IEnumerator RemodelPartsLoad()
        {
            AssetLoad.RemodelParts param = new AssetLoad.RemodelParts();
            var coroutine = param.LoadBundle();
            while (coroutine.MoveNext()) { yield return null; }

            {
                //パーツ読み込み
                foreach (var key in partsList)
                {
                    {
                        var enumTexture = param.LoadTextureAsync(key);

                        while (enumTexture.MoveNext()) { yield return null; }

                        Texture2D texture = enumTexture.Current;

                        partsTextures.Add(key, texture);
                    }
                }

                //雷演出読み込み
                foreach (var key in thunderList)
                {
                    var enumTexture = param.LoadTextureAsync(key);

                    while (enumTexture.MoveNext()) { yield return null; }

                    Texture2D texture = enumTexture.Current;

                    //スプライト化
                    thunderTextures.Add(key, Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
                }
            }
        }

        public void LoadRemodelTextures()
        {
            reinforceUIParts.SetupRemodel();
        }

        public void LoadRemodel2Textures()
        {
            reinforceUIParts.SetupEvolve();
        }



        public void BalloonEnable(bool value)
        {
            balloonObject.SetActive(value);
        }

        public void UiEnable(bool value)
        {
            viewportRoot.SetActive(value);
        }

        public void ScrollRootEnable(bool value)
        {
            scrollCameraRoot.SetActive(value);
        }

        /// <summary>
        /// Only the three listed statuses change anything; any other CurrentStatus leaves the
        /// header and balloon as they are. In Execute the balloon is shown only when the previous
        /// status was RemodelExecute, and otherwise its visibility is left unchanged.
        /// </summary>
        public void ChangeMode()
        {
            ReinforceSceneManager manager = Nordatro.SingletonMonoBehaviour<ReinforceSceneManager>.Instance;

            switch (manager.CurrentStatus)
            {
                case "Execute":
                    headerLabel.text = "強化";
                    if (manager.LastStatus == "RemodelExecute")
                    {
                        balloonObject.SetActive(true);
                    }
                    break;
                case "RemodelExecute":
                    balloonObject.SetActive(false);
                    headerLabel.text = "改造";
                    break;
                case "RemodelTop":
                    balloonObject.SetActive(false);
                    headerLabel.text = "改造";
                    break;
            }
        }

        /// <summary>
        /// Forwards the press as a Sort event from Top or a RemodelSort event from RemodelTop; in
        /// every other status the press is ignored.
        /// </summary>
        public void OnSortButton()
        {
            switch (Nordatro.SingletonMonoBehaviour<ReinforceSceneManager>.Instance.CurrentStatus)
            {
                case "Top":
                    Nordatro.SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.Sort);
                    break;
                case "RemodelTop":
                    Nordatro.SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.RemodelSort);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// With an empty or null GameData.ReinforceOrder the inherited weaponList is left as it is.
        /// Otherwise only entries whose userWeapon.id is above 0 are sorted, and weaponList is
        /// rebuilt from that result, so entries with an id of 0 or less are left out of it.
        /// </summary>
        public override void FirstSortAction()
        {
            string kind = GameData.ReinforceOrder;
            if (!string.IsNullOrEmpty(kind))
            {
                var sortedList = Nordatro.SingletonMonoBehaviour<ReinforceSceneManager>.Instance.Sort.SortedList(weaponList.Where((v, i) => (v.Value.userWeapon.id > 0)).ToList(), kind);
                weaponList = sortedList.ToDictionary(m => m.Key, m => m.Value);
            }
        }

        /// <summary>
        /// The remodel switch button is enabled only for a weapon whose BeforeRemodel is true, and
        /// SetValues then fills the status panel.
        /// </summary>
        public void MakeReinforceExecuteWindow(ClientWeapon weapon)
        {
            Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon = weapon;
            SwitchButtonEnable(weapon.BeforeRemodel);
            SetValues(statusObject, weapon);
        }

        /// <summary>
        /// Resets the session so that cost is 0 and currentLevel and nextLevel both equal the
        /// weapon's level, which leaves the minus button disabled. Both columns are filled with the
        /// same current values, and the "#,0" format adds group separators, so 12345 shows as
        /// 12,345. The face image is loaded only when the status is RemodelTop.
        /// </summary>
        public void SetValues(GameObject obj, ClientWeapon weapon)
        {
            reinforceWeapon = weapon;
            userWeaponId = reinforceWeapon.userWeapon.id;

            cost = 0;
            currentLevel = weapon.userWeapon.level;//レベル初期化
            nextLevel = weapon.userWeapon.level;
            selectedWeapon = weapon;
            Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon = weapon;
            Transform currentValue = obj.transform.FindChild("CurrentValue");
            Transform nextValue = obj.transform.FindChild("NextValue");

            currentValue.FindChild("Lv").GetComponent<UILabel>().text = currentLevel.ToString("#,0");
            currentValue.FindChild("Lp").GetComponent<UILabel>().text = weapon.userWeapon.max_lp.ToString("#,0");
            currentValue.FindChild("Hp").GetComponent<UILabel>().text = weapon.userWeapon.max_hp.ToString("#,0");
            currentValue.FindChild("Attack").GetComponent<UILabel>().text = weapon.userWeapon.raw_attack.ToString("#,0");
            currentValue.FindChild("Defense").GetComponent<UILabel>().text = weapon.userWeapon.raw_defense.ToString("#,0");
            currentValue.FindChild("AttackRank").GetComponent<UISprite>().spriteName = weapon.RawAttackRank;
            currentValue.FindChild("DefenseRank").GetComponent<UISprite>().spriteName = weapon.RawDefenseRank;
            currentValue.FindChild("AttackRank").GetComponent<UISprite>().MakePixelPerfect();
            currentValue.FindChild("DefenseRank").GetComponent<UISprite>().MakePixelPerfect();

            nextValue.FindChild("Lv").GetComponent<UILabel>().text = currentLevel.ToString("#,0");
            nextValue.FindChild("Lp").GetComponent<UILabel>().text = weapon.userWeapon.max_lp.ToString("#,0");
            nextValue.FindChild("Hp").GetComponent<UILabel>().text = weapon.userWeapon.max_hp.ToString("#,0");
            nextValue.FindChild("Attack").GetComponent<UILabel>().text = weapon.userWeapon.raw_attack.ToString("#,0");
            nextValue.FindChild("Defense").GetComponent<UILabel>().text = weapon.userWeapon.raw_defense.ToString("#,0");
            nextValue.FindChild("AttackRank").GetComponent<UISprite>().spriteName = weapon.RawAttackRank;
            nextValue.FindChild("DefenseRank").GetComponent<UISprite>().spriteName = weapon.RawDefenseRank;
            nextValue.FindChild("AttackRank").GetComponent<UISprite>().MakePixelPerfect();
            nextValue.FindChild("DefenseRank").GetComponent<UISprite>().MakePixelPerfect();
            currentRubyObject.GetComponent<UILabel>().text = cost.ToString("#,0");

            if (Nordatro.SingletonMonoBehaviour<ReinforceSceneManager>.Instance.CurrentStatus == "RemodelTop")
            {
                StartCoroutine(UpdateFace(subRootObject.transform.FindChild("face").gameObject, weapon));
            }
        }

        /// <summary>
        /// Redraws only the next column from nextLevel and cost. HP, attack and defense are
        /// interpolated from the weapon's initial and max values by NextValueCalc, while LP is
        /// shown as the weapon's max_lp. Each rank sprite name is parameterParamPrefix followed by
        /// the rank string that WeaponParameterRank returns. reinforceWeapon must already be set by
        /// SetValues.
        /// </summary>
        public void UpdateValues()
        {
            Transform nextValue = statusObject.transform.FindChild("NextValue");

            nextValue.FindChild("Lv").GetComponent<UILabel>().text = nextLevel.ToString("#,0");

            currentRubyObject.GetComponent<UILabel>().text = cost.ToString("#,0");
            int hp = NextValueCalc(reinforceWeapon.userWeapon.weapon.initial_hp, reinforceWeapon.userWeapon.weapon.max_hp);
            int lp = reinforceWeapon.userWeapon.weapon.max_lp;//lpはupしない
            int attack = NextValueCalc(reinforceWeapon.userWeapon.weapon.initial_attack, reinforceWeapon.userWeapon.weapon.max_attack);
            int defense = NextValueCalc(reinforceWeapon.userWeapon.weapon.initial_defense, reinforceWeapon.userWeapon.weapon.max_defense);

            nextValue.FindChild("Lp").GetComponent<UILabel>().text = lp.ToString("#,0");
            nextValue.FindChild("Hp").GetComponent<UILabel>().text = hp.ToString("#,0");
            nextValue.FindChild("Attack").GetComponent<UILabel>().text = attack.ToString("#,0");
            nextValue.FindChild("Defense").GetComponent<UILabel>().text = defense.ToString("#,0");

            //ランク変更
            nextAttackRank.spriteName =  parameterParamPrefix + WeaponParameterRank.GetAttackRank(attack);
            nextDefenseRank.spriteName = parameterParamPrefix + WeaponParameterRank.GetDefenseRank(defense);
            nextAttackRank.MakePixelPerfect();
            nextDefenseRank.MakePixelPerfect();
        }

        /// <summary>
        /// The using block disposes the weapon parts once the coroutine has finished. The bundle
        /// load is awaited through a nested StartCoroutine, while the texture enumerator is
        /// advanced by hand. The face object's scale is reset to 1 whether or not a texture was
        /// assigned.
        /// </summary>
        public IEnumerator UpdateFace(GameObject faceObject, ClientWeapon weapon)
        {
            using (AssetLoad.WeaponParts parts = new AssetLoad.WeaponParts(weapon.userWeapon.weapon_id))
            {
                tex = faceObject.GetComponent<UITexture>();

                yield return StartCoroutine(parts.LoadBundle());

                var texture = parts.LoadTextureAsync("stand_s1");
                while (texture.MoveNext()) { yield return null; }

                if (texture != null)
                {
                    faceObject.SetActive(true);
                    tex.mainTexture = texture.Current;
                }

                faceObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
        }

        /// <summary>
        /// Does nothing until UpdateFace has stored a texture component in tex.
        /// </summary>
        public void UnloadStand1Texture()
        {
            if (tex != null) AssetLoad.Unloader.Texture(tex.mainTexture);
        }

        /// <summary>
        /// Linear interpolation between the starting value at level 1 and the maximum at
        /// max_max_level. For example, with baseValue 100, max 1000, max_max_level 10 and nextLevel
        /// 4, eachLevel is 900 / 9 = 100, value is 100 × 3 = 300, and the result is 400. The float
        /// result is truncated toward zero by the int cast.
        /// </summary>
        private int NextValueCalc(int baseValue, int max)
        {
            float eachLevel = (float)(max - baseValue) / (float)(reinforceWeapon.userWeapon.weapon.max_max_level - 1);
            float value = eachLevel * (nextLevel - 1);

            return (int)(value + baseValue);
        }

        /// <summary>
        /// Filters the table by element id and gives SetupCamera to the filter as a callback to
        /// run.
        /// </summary>
        public void Filtering(int elementId)
        {
            new WeaponFilter(objectsParent.GetComponent<UITable>(), parentList, DeckManager.userWeapons).Filtering(elementId, () =>
            {
                Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.SetupCamera();
            });
        }

        /// <summary>
        /// Sorts the grid children by the chosen kind and direction, then calls SetupCamera once
        /// the sort call has returned.
        /// </summary>
        public void Sort(Menu.WeaponSort.SortKind kind, bool isAsk)
        {
            new Menu.WeaponSort(objectsParent.GetComponent<UIGrid>(), parentList, DeckManager.userWeapons).Sort(kind, isAsk);
            SetupCamera();
        }

        public void Sort()
        {
            string kind = GameData.ReinforceOrder;
            if (!string.IsNullOrEmpty(kind))
            {
                var sortedList = Nordatro.SingletonMonoBehaviour<ReinforceSceneManager>.Instance.Sort.SortedList(weaponList.Where((v, i) => (v.Value.userWeapon.id > 0)).ToList(), kind);
                weaponList = sortedList.ToDictionary(m => m.Key, m => m.Value);
            }
        }

        /// <summary>
        /// The effect receives the ReadyFlagOn enumerator, which sets
        /// FlagManager.ReinforceReadyFlag on its first MoveNext.
        /// </summary>
        public void WeaponInEffectStart()
        {
            effect.EffectStart(ReadyFlagOn());
        }

        public void UnloadEffect()
        {
            selectedEffect.UnloadEffect();
        }

        IEnumerator ReadyFlagOn()
        {
            Menu.FlagManager.ReinforceReadyFlag = true;
            yield return null;
        }

        public ClientWeapon selectedWeapon = null; //選択中の武器controller

        /// <summary>
        /// SetValues sets both levels to the weapon's level. After that, the minus button only
        /// lowers nextLevel while it is above currentLevel.
        /// </summary>
        public int currentLevel; //今のレベル
        public int nextLevel; //次のレベル
        public int cost; //今の強化にかかるコスト
        public int nextCost; //次に強化する際にかかるコスト

        public UITexture ridyTexture;

        /// <summary>
        /// Set by SetValues and read by UpdateValues and NextValueCalc.
        /// </summary>
        ClientWeapon reinforceWeapon;

        //アセットの破棄
        public void TextureDestroy()
        {
            foreach(Texture2D texture in partsTextures.Values)
            {
                AssetLoad.Unloader.Texture(texture);
            }

            foreach(Sprite sprite in thunderTextures.Values)
            {
                AssetLoad.Unloader.Sprite(sprite);
            }
        }
    }
}
