/*
 * Drives one list row's visuals for a user materia: name, description, level against the maximum,
 * weight, purity, rarity, rank, the new, record and lock markers, a selection badge and a black
 * mask for shaded rows. Setup hides the materia icon and the girl image; SetIcon and SetGirl show
 * them once a sprite or texture exists, optionally fading in, and report whether they are shown so
 * the row can poll. Tap events call OnClickAction and OnLongPressAction, which forward
 * UserMaterialId to the row's callbacks.
 */
namespace Materia.UI
{
    using System;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// マテリアリストパーツ.
    /// </summary>
    public class MateriaListParts : MonoBehaviour
    {
        #region Field
        /// <summary>
        /// A raw image because SetGirl receives a Texture2D rather than a sprite.
        /// </summary>
        [SerializeField]
        private RawImage equipGirl;

        [SerializeField]
        private Image materiaIcon;

        [SerializeField]
        private Image materiaRarity;

        [SerializeField]
        private Image effectRank;

        [SerializeField]
        private Text materiaName;

        [SerializeField]
        private Text materiaWeight;

        [SerializeField]
        private Text materiaKarat;

        [SerializeField]
        private Text materiaLevel;

        [SerializeField]
        private Text description;

        [SerializeField]
        private Text selectNumber;

        [SerializeField]
        private GameObject newIcon;

        [SerializeField]
        private GameObject newRecord;

        [SerializeField]
        private GameObject lockKey;

        [SerializeField]
        private GameObject blackMask;

        [SerializeField]
        private GameObject selectBase;

        [SerializeField]
        private UIDragScrollView dragView;

        [SerializeField]
        private Global.UI.TapEvent tapEvent;

        public Action<int> onClick;
        public Action<int> onLongPress;

        /// <summary>
        /// Both are created with auto-kill off so they can be restarted, and both are killed in
        /// OnDestroy.
        /// </summary>
        private Tween iconTween;
        private Tween girlTween;
        #endregion

        #region PublicMethod
        public int UserMaterialId
        {
            get;
            private set;
        }
        #endregion

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// マテリアパーツのセットアップ処理.
        /// </summary>
        public void Setup(Model.UserMaterial uMateria, bool showLock, bool showNew, bool showRecord)
        {
            Model.Material m = uMateria.Material();
            UserMaterialId = uMateria.id;

            // Both images start hidden, so SetIcon and SetGirl return early only once they have
            // been shown for this materia.
            equipGirl.enabled = false;
            materiaIcon.enabled = false;

            materiaRarity.sprite = Nordatro.UI.IconAtlas.MateriaRarity(m.rarity);
            materiaRarity.SetNativeSize();
            effectRank.sprite = Nordatro.UI.IconAtlas.ParameterRank(uMateria.value_rank);
            effectRank.SetNativeSize();
            // Each marker needs both the caller's flag and the materia's own flag.
            newIcon.SetActive(showNew && uMateria.is_new);
            newRecord.SetActive(showRecord && uMateria.new_weight_record);
            lockKey.SetActive(showLock && uMateria.protect);
            materiaName.text = m.name;
            description.text = m.description;
            // Level is shown against the maximum, e.g. level 3 of 10 reads "3/10".
            materiaLevel.text = uMateria.level + "/" + m.max_level;
            materiaWeight.text = uMateria.weight.ToString("F1");
            materiaKarat.text = uMateria.purity.ToString("F2");
            Select(false);
        }

        /// <summary>
        /// アイコンセット処理.
        /// </summary>
        public bool SetIcon(Sprite icon, bool tween = false)
        {
            // Already shown: keeps the current sprite and reports success.
            if (materiaIcon.enabled)
            {
                return true;
            }

            if (icon != null)
            {
                materiaIcon.enabled = true;
                materiaIcon.sprite = icon;
                materiaIcon.SetNativeSize();

                if (tween)
                {
                    // Fades from transparent white to opaque; shading here uses blackMask, so no
                    // tint has to be kept.
                    materiaIcon.color = new Color(1f, 1f, 1f, 0f);

                    if (iconTween == null)
                    {
                        // Later calls restart this tween instead of building a new one.
                        iconTween = materiaIcon.DOFade(1f, 0.2f).SetAutoKill(false);
                    }
                    else
                    {
                        iconTween.Restart(true);
                    }
                }
            }

            // Reports false while no sprite has arrived, so the caller retries.
            return materiaIcon.enabled;
        }

        /// <summary>
        /// 装備Girlセット処理.
        /// </summary>
        public bool SetGirl(Texture2D image, bool tween = false)
        {
            // Same flow as SetIcon, applied to the girl texture for the equipped weapon.
            if (equipGirl.enabled)
            {
                return true;
            }

            if (image != null)
            {
                equipGirl.enabled = true;
                equipGirl.texture = image;
                equipGirl.SetNativeSize();

                if (tween)
                {
                    equipGirl.color = new Color(1f, 1f, 1f, 0f);

                    if (girlTween == null)
                    {
                        girlTween = equipGirl.DOFade(1f, 0.2f).SetAutoKill(false);
                    }
                    else
                    {
                        girlTween.Restart(true);
                    }
                }
            }

            return equipGirl.enabled;
        }

        /// <summary>
        /// ドラッグビュー用のスクロールビューセット処理.
        /// </summary>
        public void SetScrollView(UIScrollView scrollView)
        {
            dragView.scrollView = scrollView;
        }

        /// <summary>
        /// セレクトの表示.
        /// </summary>
        public void Select(bool value, int number = 0)
        {
            // Only the number decides the badge; 0 or less hides it.
            if (0 < number)
            {
                selectBase.SetActive(true);
                selectNumber.text = number.ToString();
            }
            else
            {
                selectBase.SetActive(false);
            }
        }

        /// <summary>
        /// クリック判定の切り替え.
        /// </summary>
        public void EnableClick(bool value)
        {
            tapEvent.enabled = value;
        }

        public void EnableShadow(bool value)
        {
            // Shading is an overlay object here rather than a color tint.
            blackMask.SetActive(value);
        }

        /// <summary>
        /// クリックアクション.
        /// </summary>
        public void OnClickAction()
        {
            // When no callback is assigned, the tap does nothing.
            if (onClick != null)
            {
                onClick(UserMaterialId);
            }
        }

        /// <summary>
        /// 長押しアクション.
        /// </summary>
        public void OnLongPressAction()
        {
            if (onLongPress != null)
            {
                onLongPress(UserMaterialId);
            }
        }

        private void OnDestroy()
        {
            // Needed because the tweens are not auto-killed and would otherwise outlive the row.
            if (iconTween != null)
            {
                iconTween.Kill();
                iconTween = null;
            }

            if (girlTween != null)
            {
                girlTween.Kill();
                girlTween = null;
            }
        }
    }
}
