/*
 * Runs the emblem screen, which shows a scrolling list of the guild's emblems, the user's platinum
 * count, card, background and mascot textures, and sparkle effects on level-up. Setup and Refresh
 * both size the InfiniteScroll from guild_emblems on GuildManager.Data.MyGuild, and OnUpdateItem
 * fills each recycled row from that same array by index. Callers drive the Animator with the Eat
 * and LevelUp triggers, and they can poll IsEatState and IsLevelUpState to see whether those
 * states are playing or coming next. SetLevelUp clears old sparkles, spawns one BrightObject copy
 * under each brilliant anchor, and sorts each copy above the parent canvas.
 */
namespace Guild.UI
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// エンブレム画面
    /// </summary>
    public class GuildEmblem : MonoBehaviour
    {
        /// <summary>
        /// StateCheck reads the Eat state on layer 0 and the LevelUp state on layer 1.
        /// </summary>
        [SerializeField]
		private Animator animator = null;

        [SerializeField]
        private RawImage background = null;

        [SerializeField]
        private RawImage mascot = null;

        [SerializeField]
        private RawImage card = null;
		
        /// <summary>
        /// Shows Menu.UserManager.platinum using the "N0" format with group separators, so 12345 is
        /// shown as 12,345 in cultures that use a comma separator.
        /// </summary>
        [SerializeField]
        private Text quantity = null;

        [SerializeField]
        private InfiniteScroll scroll = null;

        /// <summary>
        /// This is handed to each EmblemItem in OnUpdateItem.
        /// </summary>
        [SerializeField]
        private Nordatro.UI.UIScrollRect scrollRect = null;

        /// <summary>
        /// SetLevelUp spawns sparkle effects under this anchor and the other two, and Clear
        /// destroys them.
        /// </summary>
        [SerializeField]
        private RectTransform brilliant1 = null;

        [SerializeField]
        private RectTransform brilliant2 = null;

        [SerializeField]
        private RectTransform brilliant3 = null;

        /// <summary>
        /// SetLevelUp finds this canvas before spawning effects, and SetEffect reads its sorting
        /// layer and order.
        /// </summary>
        private Canvas canvas;

        /// <summary>
        /// Returns true while Eat is the current state or the next state on layer 0, so it is
        /// already true during a transition into Eat.
        /// </summary>
        public bool IsEatState
        {
            get
            {
                return this.StateCheck(0, "Eat");
            }
        }

        public bool IsLevelUpState
        {
            get
            {
                return this.StateCheck(1, "LevelUp");
            }
        }

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        /// <summary>
        /// Does a full rebuild of the scroll count, the platinum text, the card and background
        /// textures, and the mascot, which goes back to its default face.
        /// </summary>
        public void Setup()
        {
            Model.GuildDetail guild = GuildManager.Data.MyGuild.guild_detail;
            int count = guild.guild_emblems.Length;

            this.scroll.Setup(count);

            this.quantity.text = Menu.UserManager.platinum.ToString("N0");

            // ブロックで背景と地の色が変わった場合対応のため、わざとSetupに変更。
            
            // 背景の設定
            this.card.texture = GuildManager.Asset.GuildRankCardSmall;
            // SetNativeSize after each texture swap resizes the RawImage to fit the new texture.
            this.card.SetNativeSize();

            this.background.texture = GuildManager.Asset.EmblemBG;
            this.background.SetNativeSize();

            // マスコット設定
            this.DefaultMascot();
            this.mascot.SetNativeSize();
        }

        /// <summary>
        /// A lighter update than Setup that leaves the textures and the mascot as they are.
        /// </summary>
        public void Refresh()
        {
            // 個数だけ確認
            Model.GuildDetail guild = GuildManager.Data.MyGuild.guild_detail;
            int count = guild.guild_emblems.Length;

            this.quantity.text = Menu.UserManager.platinum.ToString("N0");

            // Setupされるカウントが違う場合は、Refreshせず、Setupで再度準備をおこなう
            if (this.scroll.maximumItemCont != count)
            {
                // The stored row count differs from guild_emblems, for example 4 rows against 5
                // emblems, so the list is rebuilt. When the counts match, the else branch only
                // redraws the existing rows.
                this.scroll.Setup(count);
            }
            else
            {
                this.scroll.Refresh();
            }
        }
        
        /// <summary>
        /// Runs for each visible row. The index goes straight into guild_emblems, and a null emblem
        /// or a row without an EmblemItem is skipped.
        /// </summary>
        public void OnUpdateItem(int index, GameObject obj)
        {
            Model.GuildDetail guild = GuildManager.Data.MyGuild.guild_detail;
            Model.GuildEmblem emblem = guild.guild_emblems[index];

            EmblemItem item = obj.GetComponent<EmblemItem>();

            if (emblem != null && item != null)
            {
                item.Setup(emblem, this.scrollRect);
            }
        }
        
        /// <summary>
        /// 食べるアニメーションのトリガーを送る。
        /// </summary>
        public void SetEatTrigger()
        {
            if (this.animator.isActiveAndEnabled)
            {
                this.animator.SetTrigger("Eat");
            }
        }

        /// <summary>
        /// Checks both the current and the next state on the layer, so a state counts while the
        /// animator is moving into it, and a disabled animator always gives false.
        /// </summary>
        private bool StateCheck(int layer, string name)
        {
            if (this.animator.isActiveAndEnabled)
            {
                var info = this.animator.GetCurrentAnimatorStateInfo(layer);
                var info2 = this.animator.GetNextAnimatorStateInfo(layer);

                return info.IsName(name) || info2.IsName(name);
            }
            return false;
        }

        public void DefaultMascot()
        {
            this.mascot.texture = GuildManager.Asset.MochiMamaNormal;
        }

        /// <summary>
        /// Only swaps the texture. Setup calls SetNativeSize after DefaultMascot, but nothing here
        /// resizes the image after this swap.
        /// </summary>
        public void EatMascot()
        {
            this.mascot.texture = GuildManager.Asset.MochiMamaEat;
        }
        
        /// <summary>
        /// Clear runs first so that effects from an earlier call are destroyed. The canvas must be
        /// assigned before SetEffect runs, because SetEffect reads its sorting values.
        /// </summary>
        public void SetLevelUp()
        {
            this.Clear();

            this.canvas = GetComponentInParent<Canvas>();
            GameObject obj = GuildManager.Asset.BrightObject;

            this.SetEffect(obj, this.brilliant1);
            this.SetEffect(obj, this.brilliant2);
            this.SetEffect(obj, this.brilliant3);

            // LevelUp再生
            if (this.animator.isActiveAndEnabled)
            {
                this.animator.SetTrigger("LevelUp");
            }
        }

        /// <summary>
        /// Places the copy at the anchor's origin at three times its scale. The SpriteRenderer
        /// takes the canvas's sorting layer and the canvas order plus one, so a canvas order of 10
        /// gives 11 and the effect draws above that canvas.
        /// </summary>
        private void SetEffect(GameObject obj, RectTransform parent)
        {
            // gameObjectを生成
            GameObject effect = GameObject.Instantiate(obj);

            Transform tf = effect.transform;
            tf.SetParent(parent);
            tf.localPosition = Vector3.zero;
            tf.localScale = Vector3.one * 3f;

            SpriteRenderer sp = effect.GetComponent<SpriteRenderer>();
            sp.sortingLayerID = this.canvas.sortingLayerID;
            sp.sortingOrder = this.canvas.sortingOrder + 1;

        } 

        /// <summary>
        /// Destroys every child of the three anchors. Destroy takes effect at the end of the frame,
        /// so the children remain until then.
        /// </summary>
        public void Clear()
        {
            foreach (Transform t in this.brilliant1)
            {
                Destroy(t.gameObject);
            }

            foreach (Transform t in this.brilliant2)
            {
                Destroy(t.gameObject);
            }

            foreach (Transform t in this.brilliant3)
            {
                Destroy(t.gameObject);
            }
        }
    }	
}
