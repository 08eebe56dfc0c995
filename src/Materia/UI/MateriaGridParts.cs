/*
 * Drives one grid cell: rarity, level, weight, karat, effect label and rank, plus equip, lock,
 * shading and selection markers. Setup hides the icon image and clears the selection, so the cell
 * can be refilled for another materia; SetIcon then shows the sprite once it exists and reports
 * whether it is shown, which lets the owning row poll until it has loaded. Taps and long presses
 * from the tap component reach OnClickAction and OnLongPressAction, which pass UserMaterialId to
 * whatever callbacks the row assigned.
 */
namespace Materia.UI
{
    using System;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// マテリアグリッドパーツ.
    /// </summary>
    public class MateriaGridParts : MonoBehaviour
    {
        #region Field
        [SerializeField]
        private Image materiaIcon;

        [SerializeField]
        private Image materiaRarity;

        [SerializeField]
        private Text materiaLevel;

        [SerializeField]
        private Text materiaWeight;

        [SerializeField]
        private Text materiaKarat;

        [SerializeField]
        private Text selectNumber;

        [SerializeField]
        private Image effectType;

        [SerializeField]
        private Image effectRank;

        [SerializeField]
        private GameObject equipIcon;

        [SerializeField]
        private GameObject lockKey;

        [SerializeField]
        private GameObject selectBase;

        [SerializeField]
        private GameObject selectGlow;

        [SerializeField]
        private GameObject viewBase;

        [SerializeField]
        private GameObject viewLevel;

        [SerializeField]
        private GameObject viewEffect;

        [SerializeField]
        private GameObject viewWeight;

        [SerializeField]
        private GameObject viewKarat;

        [SerializeField]
        private UIDragScrollView dragView;

        [SerializeField]
        private Global.UI.TapEvent tapEvent;

        /// <summary>
        /// Assigned by the owning row on each update; both receive the user materia id.
        /// </summary>
        public Action<int> onClick;
        public Action<int> onLongPress;

        /// <summary>
        /// Kept between uses because it is created with auto-kill off and can be restarted; killed
        /// in OnDestroy.
        /// </summary>
        private Tweener iconTween;
        #endregion

        #region PublicMethod
        /// <summary>
        /// Id of the user materia last passed to Setup; used for the callbacks and the selection
        /// lookup.
        /// </summary>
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
        public void Setup(Model.UserMaterial uMateria, Sprite effectLabel)
        {
            Model.Material m = uMateria.Material();
            UserMaterialId = uMateria.id;

            // Hidden until SetIcon supplies a sprite; this makes SetIcon's early return apply only
            // to the materia set up here.
            materiaIcon.enabled = false;

            materiaRarity.sprite = Nordatro.UI.IconAtlas.MateriaRarity(m.rarity);
            materiaRarity.SetNativeSize();
            lockKey.SetActive(uMateria.protect);
            materiaLevel.text = uMateria.level.ToString();
            // Weight shows one decimal and purity two, e.g. 3.456 becomes "3.5" and "3.46".
            materiaWeight.text = uMateria.weight.ToString("F1");
            materiaKarat.text = uMateria.purity.ToString("F2");
            effectType.sprite = effectLabel;
            effectType.SetNativeSize();
            effectRank.sprite = Nordatro.UI.IconAtlas.ParameterRank(uMateria.value_rank);
            effectRank.SetNativeSize();
            Select(false);
        }

        public void EnableEquip(bool value)
        {
            equipIcon.SetActive(value);
        }

        /// <summary>
        /// アイコンセット処理.
        /// </summary>
        public bool SetIcon(Sprite icon, bool tween = false)
        {
            // Once shown, the icon is not replaced, so repeated polling does nothing further and
            // returns true.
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
                    // The fade starts from the current color with alpha 0, which keeps the gray
                    // tint set by EnableShadow.
                    var c = materiaIcon.color;
                    c.a = 0f;
                    materiaIcon.color = c;

                    if (iconTween == null)
                    {
                        // The first fade builds a tweener that stays alive because auto-kill is
                        // off, so later fades can restart it.
                        iconTween = materiaIcon.DOFade(1f, 0.2f).SetAutoKill(false);
                    }
                    else
                    {
                        Color end = c;
                        end.a = 1f;
                        // Later fades retarget the stored tweener to the current color, so the
                        // present shade is used rather than the color from when it was created.
                        iconTween.ChangeValues(c, end);
                        iconTween.Restart(true);
                    }
                }

                return true;
            }

            // No sprite yet: the icon stays hidden and the caller retries.
            return false;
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
            // The glow follows value, while the numbered badge appears only for a positive number.
            selectGlow.SetActive(value);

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
        /// ラベルの表示切り替え処理.
        /// </summary>
        public void ShowLabel(GridViewLabel label)
        {
            // Every label is reset first so at most one is visible; Rarity hides the whole label
            // base, and a label with no case leaves the base showing with no label.
            viewBase.SetActive(true);
            viewLevel.SetActive(false);
            viewEffect.SetActive(false);
            viewWeight.SetActive(false);
            viewKarat.SetActive(false);

            switch (label)
            {
                case GridViewLabel.Level:
                    viewLevel.SetActive(true);
                    break;
                case GridViewLabel.Effect:
                    viewEffect.SetActive(true);
                    break;
                case GridViewLabel.Weight:
                    viewWeight.SetActive(true);
                    break;
                case GridViewLabel.Karat:
                    viewKarat.SetActive(true);
                    break;
                case GridViewLabel.Rarity:
                    viewBase.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// クリック判定の切り替え.
        /// </summary>
        public void EnableClick(bool value)
        {
            tapEvent.enabled = value;
        }

        /// <summary>
        /// シャドウの切り替え
        /// </summary>
        public void EnableShadow(bool value)
        {
            // Shading tints the icon gray instead of using an overlay object.
            materiaIcon.color = !value ? Color.white : Color.gray;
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
            if (iconTween != null)
            {
                // Needed because auto-kill is off; otherwise the tween would outlive the image.
                iconTween.Kill();
                iconTween = null;
            }
        }
    }
}
