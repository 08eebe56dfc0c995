/*
 * Fills one member entry with a user's data. Setup is a coroutine: it hides both textures, loads
 * the weapon face and then the job stand texture one after the other, shows the textures again,
 * and writes the name, title, rank, karma value and the rank, parameter and job-rarity icons. The
 * two loaders are stepped by hand with MoveNext, yielding once per step, so they run inside the
 * caller's coroutine without a separate StartCoroutine. ParentActive toggles a separately assigned
 * parent object rather than this component's own object.
 */
using Nordatro;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace MultiQuestEngine
{
    /// <summary>
    /// メンバー用プレハブ.
    /// </summary>
    public class MatchingUser : MonoBehaviour
    {
        /// <summary>ユーザー名.</summary>
        [SerializeField]
        private Text userName;

        /// <summary>ユーザータイトル.</summary>
        [SerializeField]
        private Text title;

        /// <summary>ランクアイコン.</summary>
        [SerializeField]
        private Image rankIcon;

        /// <summary>ランクアイコンのRectTransfrom.</summary>
        [SerializeField]
        private RectTransform rankRect;

        /// <summary>キャラクターテクスチャー.</summary>
        [SerializeField]
        private RawImage weaponTexture;

        /// <summary>職テクスチャー.</summary>
        [SerializeField]
        private RawImage jobTexture;

        /// <summary>ランク数値.</summary>
        [SerializeField]
        private Text rankValue;

        /// <summary>攻撃力ランク.</summary>
        [SerializeField]
        private Image attackValue;

        /// <summary>防御力ランク.</summary>
        [SerializeField]
        private Image defenseValue;

        /// <summary>値.</summary>
        [SerializeField]
        private Text karmaValue;

        /// <summary>希少性.</summary>
        [SerializeField]
        private Image jobRarity;

        /// <summary>親ゲームオブジェクト.</summary>
        [SerializeField]
        private GameObject parent;

        /// <summary>ParentのSetActiveメソッド.</summary>
        public void ParentActive(bool value)
        {
            this.parent.SetActive(value);
        }

        /// <summary>初期設定.</summary>
        public System.Collections.IEnumerator Setup(User user)
        {
            // The textures stay hidden while loading, so images left over from a previous user are
            // not shown mid-load.
            this.jobTexture.enabled = false;
            this.weaponTexture.enabled = false;
            // Stepping the nested iterator and yielding null once per step lets this coroutine
            // wait until the load finishes.
            var iter = LoadWeaponTexture(user.leader_user_weapon);
            while (iter.MoveNext()) yield return null;
            iter = LoadJobTexture(MasterData.GetJob(user.current_job_id));
            while (iter.MoveNext()) yield return null;
            this.jobTexture.enabled = true;
            this.weaponTexture.enabled = true;
            this.userName.text = user.name;
            // The title is wrapped in square brackets; a title named "Hero" displays as "[Hero]".
            this.title.text = "[" + user.title.name + "]";
            this.rankValue.text = user.rank.ToString();
            this.karmaValue.text = user.leader_user_weapon.mature.ToString();
            Sprite rankSprite = Nordatro.UI.IconAtlas.RankIcon(user.pvp_class_id);
            // With a rank sprite, the icon takes the sprite's native size. Without one, the icon
            // is hidden and its width shrinks to 6 while its height is kept.
            if (rankSprite != null)
            {
                this.rankIcon.enabled = true;
                this.rankIcon.sprite = rankSprite;
                this.rankIcon.SetNativeSize();
            }
            else
            {
                this.rankIcon.enabled = false;
                this.rankRect.sizeDelta = new Vector2(6.0f, this.rankRect.sizeDelta.y);
            }

            this.attackValue.sprite = Nordatro.UI.IconAtlas.ParameterRank(user.leader_user_weapon.attack_rank);
            this.attackValue.SetNativeSize();
            this.defenseValue.sprite = Nordatro.UI.IconAtlas.ParameterRank(user.leader_user_weapon.defense_rank);
            this.defenseValue.SetNativeSize();
            // The job is looked up again by the same id that was used for the job texture.
            this.jobRarity.sprite = Nordatro.UI.IconAtlas.JobRarityIcon(MasterData.GetJob(user.current_job_id).rarity);
            this.jobRarity.SetNativeSize();
        }

        private System.Collections.IEnumerator LoadWeaponTexture(UserWeapon userWeapon)
        {
            // The break state is read once and used for both the load request and the fetch, so
            // both refer to the same cache entry.
            bool isBreak = userWeapon.IsBreak();
            Nordatro.Cache.GirlsFace.Load(userWeapon.weapon_id, isBreak);
            // After the load request, the cache is polled once per frame. The loop ends only when
            // a texture comes back, so a load that never yields a texture keeps this coroutine
            // waiting.
            while (true)
            {
                this.weaponTexture.texture = Nordatro.Cache.GirlsFace.Fetch(userWeapon.weapon_id, isBreak);
                if (this.weaponTexture.texture != null)
                {
                    break;
                }
                yield return null;
            }
        }

        private System.Collections.IEnumerator LoadJobTexture(Job job)
        {
            // The bundle is fully loaded before the stand texture is taken from it, and the using
            // block disposes the parts once the texture has been assigned.
            using (AssetLoad.PartnerParts parts = new AssetLoad.PartnerParts(job.texture_id))
            {
                var iter = parts.LoadBundle();
                while (iter.MoveNext()) yield return null;
                this.jobTexture.texture = parts.LoadTexture("stand_m");
            }
        }
    }
}
