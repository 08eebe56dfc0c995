/*
 * Root of the gacha screen. It exposes its serialized panels, state machine and a per-instance
 * GachaAsset through static properties that read the singleton Instance, so other UI classes reach
 * them as GachaScene.State, GachaScene.Asset and so on. It also tracks three flags: LoadStart sets
 * loading and clears ready, LoadFinish sets ready, and SetEnable(false) clears both.
 */
using UnityEngine;
using Nordatro;
using GachaEngine.UI;


namespace GachaEngine
{
    // ガチャシーン本体
    public class GachaScene : SingletonMonoBehaviour<GachaScene>, ISceneRootEnable
    {
        [SerializeField] private GachaState gachaState;
        [SerializeField] private GachaSelect gachaSelect;
        [SerializeField] private GachaDrop gachaDrop;
        [SerializeField] private GachaEffect gachaEffect;
        [SerializeField] private GachaFront gachaFront;
        [SerializeField] private SpellUI spellUI;

        /// <summary>
        /// Created with the component, not serialized, so each scene instance starts with an empty
        /// asset holder.
        /// </summary>
        private GachaAsset asset = new GachaAsset();

        [SerializeField] private bool isLoad;
        [SerializeField] private bool isReady;
        [SerializeField] private bool isEnable;


        public SpellUI SpellUI {get {return spellUI;}}


        public static GachaAsset Asset {get {return Instance.asset;}}
        public static GachaState State {get {return Instance.gachaState;}}
        public static GachaSelect UISelect {get {return Instance.gachaSelect;}}
        public static GachaDrop UIDrop {get {return Instance.gachaDrop;}}
        public static GachaEffect UIEffect {get {return Instance.gachaEffect;}}
        public static GachaFront UIFront {get {return Instance.gachaFront;}}
        public static SpellUI UISpell {get {return Instance.spellUI;}}


        /// <summary>道具一覧を表示する</summary>
        public static bool ForceItemShowOpen { get; set; }

        /// <summary>メダル交換所を表示する</summary>
        public static bool ForceMedalShopOpen { get; set; }

        /// <summary>呪文ボタンを表示する</summary>
        public static bool ForceSpellSelect { get; set; }


        public bool IsLoad {get {return isLoad;}}
        public bool IsReady {get {return isReady;}}
        public bool IsEnable {get {return isEnable;}}


        // 読み込み開始
        public void LoadStart()
        {
            isLoad = true;
            isReady = false;
        }

        // 読み込み完了
        public void LoadFinish()
        {
            // isLoad is left set, so once a load finishes both IsLoad and IsReady report true.
            isReady = true;
        }

        // シーンの有効無効が切り替わった時に何かする場所
        public void SetEnable(bool value)
        {
            isEnable = value;
            // Disabling resets both load flags so the next enable starts from the unloaded state;
            // enabling leaves them untouched.
            if(value == false)
            {
                isLoad = false;
                isReady = false;
            }
        }
    }
}
