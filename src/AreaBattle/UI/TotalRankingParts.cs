/*
 * Shows one player on the total ranking canvas and loads that player's portraits only while the
 * item is on screen. RankingCanvas calls Setup after cloning; it writes the texts, rank display,
 * frame and battle button state, and stores the ids for loading later. Each frame, Update shows or
 * hides root to match the two WillRender markers and restarts the animator setup whenever root
 * becomes visible. Only after that setup finishes does it start and step the weapon and NPC
 * loaders for any image still without a texture. OnBattle stores the chosen user id before sending
 * MatchView.
 */
using AreaBattle.Task;
using AssetLoad;
using Global.UI;
using LogChatEngine.UI;
using Nordatro;
using Menu;
using Model;
using StatusEngine;
using System.Collections;
using UnityEngine;
using Material = UnityEngine.Material;
using UnityEngine.UI;

namespace AreaBattle.UI
{
    /// <summary>
    /// 世界ランキングのキャンバスアイテム.
    /// </summary>
    public class TotalRankingParts : MonoBehaviour
    {
        [SerializeField]
        private GameObject root;
        [SerializeField]
        private UIDragCamera battleDrag;
        [SerializeField]
        private UIDragCamera statusDrag;
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private RawImage girlImage;
        [SerializeField]
        private RawImage jobImage;
        /// <summary>
        /// ステータスのフレーム.
        /// </summary>
        [SerializeField]
        private Image statusFlame;
        /// <summary>
        /// 順位未設定の場合のスプライト.
        /// </summary>
        [SerializeField]
        private Image numberNone;
        /// <summary>
        /// 順位表示.
        /// </summary>
        [SerializeField]
        private Text numberText;
        [SerializeField]
        private Text titleText;
        [SerializeField]
        private Text nameText;
        [SerializeField]
        private Text fameValue;
        [SerializeField]
        private Text winCount;
        [SerializeField]
        private Text loseCount;
        /// <summary>
        /// 対戦ボタン.
        /// </summary>
        [SerializeField]
        private ButtonEvent battleButton;
        /// <summary>
        /// If either marker reports IsRender, the item counts as rendered.
        /// </summary>
        [SerializeField]
        private WillRender renderLT;
        [SerializeField]
        private WillRender renderRB;
        /// <summary>
        /// Fonts for the rank number: grayFont80 for ranks 1 to 10, and grayFont48 for ranks above
        /// 10.
        /// </summary>
        [SerializeField]
        private Font grayFont48;
        [SerializeField]
        private Font grayFont80;
        /// <summary>
        /// 自分側のフレーム.
        /// </summary>
        [SerializeField]
        private Sprite selfFlame;
        /// <summary>
        /// 他のユーザー側のフレーム.
        /// </summary>
        [SerializeField]
        private Sprite otherFlame;
        /// <summary>
        /// 対戦ボタン無効時のグレイスケール.
        /// </summary>
        [SerializeField]
        private Material grayscale;
        /// <summary>
        /// テクスチャの画像サイズ.
        /// AssetBundleからテクスチャを新しく取得するとき用.
        /// </summary>
        [SerializeField]
        private ImageType imageType;

        /// <summary>
        /// Stepped by hand in Update and null when idle or finished; initAnimator always runs
        /// before the two loaders.
        /// </summary>
        private IEnumerator initAnimator;
        private IEnumerator setupWeapon;
        private IEnumerator setupNPC;

        private int userId;
        /// <summary>
        /// Stored by Setup so the loaders can start later, once the item is rendered; jobId holds
        /// the job's texture id, not the job id.
        /// </summary>
        private int weaponId;
        private int jobId;
        
        /// <summary>
        /// 有効中か.
        /// </summary>
        private bool IsRender
        {
            get { return renderLT.IsRender || renderRB.IsRender; }
        }

        /// <summary>
        /// Sets data and visuals only; the textures are loaded in a later Update, once IsRender is
        /// true.
        /// </summary>
        public void Setup(RankingUser data, UIDraggableCamera camera)
        {
            var job = MasterData.GetJob(data.job_id);
            userId = data.user_id;
            jobId = job.texture_id;
            weaponId = data.weapon_id;
            
            titleText.text = string.Format("[{0}]", data.title_name);
            nameText.text = data.name;
            fameValue.text = data.score.ToString();
            winCount.text = data.daily_attack_win_count.ToString();
            loseCount.text = data.daily_attack_lose_count.ToString();
            // 未設定なら0.
            if(data.rank == 0)
            {
                // 順位未設定用のスプライト.
                if(numberNone != null)
                {
                    numberNone.gameObject.SetActive(true);
                }
                // Rank 0 means no rank: the number is hidden and the placeholder image, when
                // assigned, is shown instead.
                numberText.gameObject.SetActive(false);
            }
            else
            {
                // 順位未設定用のスプライト.
                if(numberNone != null)
                {
                    numberNone.gameObject.SetActive(false);
                }
                
                numberText.gameObject.SetActive(true);
                numberText.text = data.rank.ToString();
                var trans = numberText.transform;
                // Example: rank 7 uses grayFont80 at full scale, rank 25 uses grayFont48 at full
                // scale, and rank 150 uses grayFont48 scaled to 0.65.
                if(1 <= data.rank && data.rank <= 10)
                {
                    numberText.font = grayFont80;
                    trans.localScale = Vector3.one;
                }
                else if(11 <= data.rank && data.rank <= 30)
                {
                    numberText.font = grayFont48;
                    trans.localScale = Vector3.one;
                }
                else
                {
                    numberText.font = grayFont48;
                    trans.localScale = Vector3.one * 0.65f;
                }
            }

            // Both drag handlers are optional; when assigned, they are pointed at the canvas
            // camera so a drag over them moves that camera.
            if(battleDrag != null)
            {
                battleDrag.draggableCamera = camera;
            }
            if(statusDrag != null)
            {
                statusDrag.draggableCamera = camera;
            }

            
            // 自分のユーザーだったら闇の炎.
            if(data.user_id == UserManager.userId)
            {
                // The local player's own entry gets the self frame and a disabled battle button.
                statusFlame.sprite = selfFlame;
                // 自分はバトル出来ない.
                SetBattleButton(false);
            }
            else
            {
                statusFlame.sprite = otherFlame;
                SetBattleButton(true);
            }
            
            // イベントクエストが買われいない場合は常に対戦ボタン削除.
            if(!UserManager.EnableEventQuest || !AreaBattleData.Timer.opened)
            {
                // Checked last, so it overrides the choice above: with event quests disabled or
                // the timer not open, no entry can be battled.
                SetBattleButton(false);
            }
            
        }

        /// <summary>
        /// Disabling locks the button through SetTaboo and applies the grayscale material; enabling
        /// unlocks it and sets the material back to null.
        /// </summary>
        private void SetBattleButton(bool value)
        {
            // 対戦ボタン状態適応.
            if(battleButton != null)
            {
                battleButton.SetTaboo(!value);
                battleButton.SetMaterial(value ? null : grayscale);
            }
            
        }
        
        /// <summary>
        /// Runs each time the object is enabled and queues the animator setup for the next Update.
        /// </summary>
        public void OnEnable()
        {
            initAnimator = InitActiveAnimator();
        }
        
        private void Update()
        {
            // アクティブを切り替える.
            if(root.activeSelf != IsRender)
            {
            	// Update has to keep running while root is hidden, so root must be a different
            	// object from this component's own.
            	root.SetActive(IsRender);
                if(IsRender)
                {
                    // Becoming visible restarts the setup, so the animator bools are applied again
                    // from each image's current enabled state.
                    initAnimator = InitActiveAnimator();
                }
            }

            // 必ず通すので優先.
            if(initAnimator != null)
            {
                // While the setup is pending, Update returns early, so no loader is started or
                // stepped until the animator is active and its bools are set.
                if(!initAnimator.MoveNext())
                {
                    initAnimator = null;
                }
                return;
            }

            if(IsRender)
            {
                // A loader starts only while rendered and only for an image without a texture. A
                // loader that is already running keeps being stepped below even after the item
                // leaves the screen.
                if(setupWeapon == null && girlImage.texture == null)
                {
                    setupWeapon = SetupWeapon(weaponId);
                }
                if(setupNPC == null && jobImage.texture == null)
                {
                    setupNPC = SetupNPC(jobId);
                }
            }
            
            if(setupWeapon != null)
            {
                if(!setupWeapon.MoveNext())
                {
                    setupWeapon = null;
                }
            }
            
            if(setupNPC != null)
            {
                if(!setupNPC.MoveNext())
                {
                    setupNPC = null;
                }
            }
        }
        
        private IEnumerator InitActiveAnimator()
        {
            // Waits, one Update step at a time, until the animator is active and enabled before
            // setting anything on it.
            while(!animator.isActiveAndEnabled)
            {
                yield return null;
            }
            // The loaders disable an image while they wait, so these flags show whether each
            // portrait has finished loading.
            animator.SetBool("SetGirl", girlImage.enabled);
            animator.SetBool("SetJob", jobImage.enabled);
            
            // もし読み込めなかったらセットされているのでアニメーションスキップ.
            if(girlImage.enabled && jobImage.enabled)
            {
                // With both images already loaded, Play jumps to the end of "Show" (normalized
                // time 1), so an item scrolled back into view appears at once instead of replaying
                // its entrance.
                animator.Play("Show", 0, 1f);
            }
        }

        private IEnumerator SetupWeapon(int id)
        {
            var asset = AreaBattleManager.Asset;
            // imageType chooses the texture: Stand uses the LL weapon stand and Thumbnail the S1
            // one. The same choice is used for the lookup, the queued load and the polling.
            if(imageType == ImageType.Stand)
            {
                girlImage.texture = asset.WeaponStandLL(id);
            }
            if(imageType == ImageType.Thumbnail)
            {
                girlImage.texture = asset.WeaponStandS1(id);
            }
            // テクスチャがなかったらAssetBundle読み込み.
            if(girlImage.texture == null)
            {
                // On a miss, the image is hidden, the matching bundle load is queued, and the loop
                // polls the cache on every step until a texture appears, with no limit on
                // attempts.
                girlImage.enabled = false;
                if(imageType == ImageType.Stand)
                {
                    asset.LoadEnqueueWeaponStandLL(id);
                }
                if(imageType == ImageType.Thumbnail)
                {
                    asset.LoadEnqueueWeaponStandS1(id);
                }
                while(girlImage.texture == null)
                {
                    yield return null;
                    if(imageType == ImageType.Stand)
                    {
                        girlImage.texture = asset.WeaponStandLL(id);
                    }
                    if(imageType == ImageType.Thumbnail)
                    {
                        girlImage.texture = asset.WeaponStandS1(id);
                    }
                }
            }
            girlImage.enabled = true;
            girlImage.SetNativeSize();
            // SetGirl is only set while root is shown; when root is hidden, InitActiveAnimator
            // takes the flag from girlImage.enabled once root is shown again.
            if(root.activeSelf)
            {
                animator.SetBool("SetGirl", true);
            }
        }

        /// <summary>
        /// Mirrors SetupWeapon for the job image, using NPC stand or thumbnail textures and the
        /// SetJob flag.
        /// </summary>
        private IEnumerator SetupNPC(int id)
        {
            var asset = AreaBattleManager.Asset;
            if(imageType == ImageType.Stand)
            {
                jobImage.texture = asset.NPCStand(id);
            }
            if(imageType == ImageType.Thumbnail)
            {
                jobImage.texture = asset.NPCThumbnail(id);
            }
            // テクスチャがなかったらAssetBundle読み込み.
            if(jobImage.texture == null)
            {
                jobImage.enabled = false;
                if(imageType == ImageType.Stand)
                {
                    asset.LoadEnqueueNPCStand(id);
                }
                if(imageType == ImageType.Thumbnail)
                {
                    asset.LoadEnqueueNPCThumbnail(id);
                }
                while(jobImage.texture == null)
                {
                    yield return null;
                    if(imageType == ImageType.Stand)
                    {
                        jobImage.texture = asset.NPCStand(id);
                    }
                    if(imageType == ImageType.Thumbnail)
                    {
                        jobImage.texture = asset.NPCThumbnail(id);
                    }
                }
            }
            jobImage.enabled = true;
            jobImage.SetNativeSize();
            if(root.activeSelf)
            {
                animator.SetBool("SetJob", true);
            }
        }
        
        public void OnBattle()
        {
            // SelectUserId must be written before MatchView is sent, because the event itself
            // carries no id.
            AreaBattleManager.Data.SelectUserId = userId;
            AreaBattleManager.FSM.SendEvent(EventKey.MatchView);
        }

        /// <summary>
        /// ステータスに飛ばす.
        /// </summary>
        public void OnStatus()
        {
            // The local user's own id opens StartStatus and any other id opens StartOtherStatus;
            // nothing happens when no status manager instance exists.
            var status = SingletonMonoBehaviour<StatusSceneManager>.Instance;
            if(status != null)
            {
                // 自分のもの.
                if(userId == UserManager.userId)
                {
                    status.StartStatus();
                }
                else{
                    status.StartOtherStatus(userId);
                }
            }
        }

        /// <summary>
        /// Chooses which texture family both loaders use for lookup and loading; it is set on each
        /// prefab in the inspector.
        /// </summary>
        public enum ImageType
        {
            /// <summary>
            /// スタンド.
            /// </summary>
            Stand,
            /// <summary>
            /// サムネイル.
            /// </summary>
            Thumbnail,
        }
    }
}
