/*
 * Party deck carousel for the preparation screen. Setup orders user decks by sequence and reorders
 * them around the deck last chosen for quests. It clones one PartySelect per deck and fills each
 * face slot with partner and weapon textures. After enabling the grid, wrap and centering
 * components, it registers a center callback. That callback records the centered deck as selected
 * in scene and game data and locks entry for decks whose can_quest is false. The scroll position
 * indicator is set up with the deck sequences in plain ascending order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Nordatro.UI;
using Model;


namespace QuestEngine.UI
{
    public class DeckScroll : MonoBehaviour
    {
        [SerializeField]
        private Prefab deckPartsPrefab = null;

        [Space(5)]
        [SerializeField]
        private UIScrollView scrollView = null;

        [SerializeField]
        private UIPanel panel = null;

        [SerializeField]
        private UIGrid grid = null;
        
        [SerializeField]
        private UIWrapContent wrapContent = null;
        
        [SerializeField]
        private UICenterOnChild centerOnChild = null;


        public UIScrollView ScrollView
        {
            get { return scrollView; }
        }


        public void Init()
        {
            var rt = transform as RectTransform;
            rt.localScale = Vector3.one;
            rt.sizeDelta  = Vector2.zero;
            rt.anchoredPosition   = Vector2.zero;

            var clip = Vector4.zero;
            clip.z = rt.rect.width;
            clip.w = rt.rect.height;
            panel.baseClipRegion = clip;
        }


        /// <summary>
        /// 中央に位置したコールバック
        /// </summary>
        void OnCenterCallback(GameObject centeredObject)
        {
            // Runs whenever a child is centered. The sequence is written to both QuestScene.Data
            // and GameData, so the next Setup finds it through FindIndex on QuestDeckSelect.
            var select      = centeredObject.GetComponent<PartySelect>();
            var deckSequnce = select.UserDeck.sequence;

            QuestScene.UI.Preparation.EntryLock(!select.UserDeck.can_quest);
            QuestScene.UI.Preparation.ScrollPosition.ActiveNumber(deckSequnce);
            QuestScene.Data.SelectDeckSeq  = deckSequnce;
            Nordatro.GameData.QuestDeckSelect = deckSequnce;
        }


        /// <summary>
        /// 設定
        /// </summary>
        public void Setup()
        {
            var parentTrans = grid.transform;

            // 最初にセンターへ持っていく値でソートを行います
            var sortedDecks = QuestScene.Data.UserDecks.Values.OrderBy(d => d.sequence).ToList();
            // Finds the position of the last chosen deck in the sorted list. For example,
            // sequences 1, 2, 3 with QuestDeckSelect 2 give index 1, which is then passed to
            // CenterSort.
            var index       = sortedDecks.FindIndex(d => (d.sequence == Nordatro.GameData.QuestDeckSelect));
            var sorted      = Nordatro.ArrayManager.CenterSort(index, sortedDecks);
            
            foreach(UserDeck deck in sorted)
            {
                // クローン
                var clone = deckPartsPrefab.CloneAsChildren(parentTrans, CloneMode.FollowParent);

                // 設定
                clone.transform.localScale = Vector3.one;
                var select     = clone.GetComponent<PartySelect>();
                select.Setup(deck, scrollView);

                // Every face slot is set. Slots beyond the deck's partner or weapon count get null
                // textures; for example, with 3 faces and 2 partners, the third face gets no
                // partner texture.
                for(int i = 0; i < select.Faces.Length; i++)
                {
                    Texture2D texSB = null;
                    Texture2D texDB = null;

                    if (i < deck.user_partners.Length)
                    {
                        // キャラスタンドビュー
                        int partnerId = deck.user_partners[i].partner.texture_id;
                        texSB         = QuestScene.Asset.PartnerBattle(partnerId);
                    }

                    if (i < deck.user_weapons.Length)
                    {
                        int weaponId = deck.user_weapons[i].weapon_id;
                        
                        // Broken weapons show their damaged stand image instead of the normal one.
                        if (deck.user_weapons[i].IsBreak())
                        {
                            // 破損武器スタンドビュー
                            texDB = QuestScene.Asset.WeaponDamageSB(weaponId);
                        }
                        else
                        {
                            // 武器スタンドビュー
                            texDB = QuestScene.Asset.WeaponStandSB(weaponId);
                        }
                    }

                    select.Faces[i].SetTexture(texSB, texDB);
                }
            }
            
            grid.enabled          = true;
            wrapContent.enabled   = true;
            centerOnChild.enabled = true;

            centerOnChild.onCenter = OnCenterCallback;
            
            // The indicator uses the ascending sequence order, not the reordered clone order.
            var deckSequences = (from deck in sortedDecks
                                select deck.sequence).ToArray();
            
            QuestScene.UI.Preparation.ScrollPosition.Setup(deckSequences);
        }


        public void Recenter()
        {
            centerOnChild.Recenter();
        }
    }
}
