/*
 * Shows the materia collection for one list type either as a list with one materia per row or as a
 * grid of several icons per row, chosen by a saved setting for each type. Setup fetches the sorted
 * ids, switches views, sets each row's list type, sizes the reusable scroll and applies the saved
 * grid label; ChangeGrid and SortClose save a new preference and then run Setup again. Refresh
 * resizes a scroll only when its item count changed, and otherwise redraws in place. Update keeps
 * the grind button disabled and grayed while the shared selection is empty.
 */
namespace Materia.UI
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;
    using Global.UI;

    /// <summary>
    /// マテリアリスト表示.
    /// </summary>
    public class MateriaList : MonoBehaviour
    {
        #region Field
        [SerializeField]
        private GameObject listView;

        [SerializeField]
        private GameObject gridView;

        [SerializeField]
        private GameObject buttonLayout;

        [SerializeField]
        private ButtonEvent grindButton;

        [SerializeField]
        private Material grayscale;

        [SerializeField]
        private Nordatro.ReuseScroll listScroll;

        [SerializeField]
        private Nordatro.ReuseScroll gridScroll;

        /// <summary>
        /// Button for cycling grid labels; hidden in list view and whenever the label is None.
        /// </summary>
        [SerializeField]
        private Image viewButton;

        [SerializeField]
        private Image viewLabel;

        [SerializeField]
        private Image gridButton;

        [SerializeField]
        private Image sortButton;

        /// <summary>
        /// Index 0 is used in list view and index 1 in grid view; sortSprites follows the same
        /// rule.
        /// </summary>
        [SerializeField]
        private Sprite[] gridSprites;

        [SerializeField]
        private Sprite[] sortSprites;

        /// <summary>
        /// Looked up by sprite name against the label's ImageName.
        /// </summary>
        [SerializeField]
        private Sprite[] labelSprites;

        private MateriaListType listType;

        /// <summary>
        /// Grid rows collected in Setup; SetGridLabel pushes the current label to each of them.
        /// </summary>
        private List<MateriaGridItem> gridItems = new List<MateriaGridItem>();

        private List<MateriaListItem> listItems = new List<MateriaListItem>();
        #endregion

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        private void Update()
        {
            // Checked only while the grind button is shown, which ButtonSetup limits to the Grind
            // list.
            if (grindButton.IsActive)
            {
                bool isNull = MateriaManager.Data.SelectUserMateriaIds.Count == 0;

                // Changes the button only when its state flips; an empty selection disables it
                // with the grayscale material, a non-empty one restores the default material.
                if (grindButton.IsTaboo != isNull)
                {
                    grindButton.SetTaboo(isNull);
                    grindButton.SetMaterial(isNull ? grayscale : null);
                }
            }
        }

        /// <summary>
        /// リストタイプセット処理.
        /// </summary>
        public void Setup(MateriaListType type)
        {
            listType = type;

            // Button visibility depends on listType, so it is set before the view is built.
            ButtonSetup();

            // Builds the sorted id array for this type; its length sizes the scroll, and the rows
            // read their ids through GetSortMateriaIds.
            var uIds = MateriaManager.Data.CreateSortMaterias(listType);

            if (MateriaManager.Data.GetMateriaGrid(listType))
            {
                gridButton.sprite = gridSprites[1];
                gridButton.SetNativeSize();
                sortButton.sprite = sortSprites[1];
                sortButton.SetNativeSize();

                listView.SetActive(false);
                gridView.SetActive(true);

                var mgi = gridScroll.ItemBase.GetComponent<MateriaGridItem>();

                gridScroll.InitPanel();
                // The rows take their list type before Setup fills them (new rows are cloned from the item base).
                foreach (var row in gridScroll.ListItems.Select(r => r.gameObject).Concat(new[] { gridScroll.ItemBase })) row.GetComponent<MateriaGridItem>().SetListType(listType);
                // One row per IconCount ids, rounded up: 10 ids at 4 icons per row give 3 rows,
                // and no ids give 0 rows.
                gridScroll.Setup(Mathf.CeilToInt((float)uIds.Length / (float)mgi.IconCount), 0);

                // Rebuilt on every Setup because the scroll may have created new rows; each one
                // gets the list type again.
                gridItems.Clear();
                foreach (var item in gridScroll.ListItems)
                {
                    var mi = item.GetComponent<MateriaGridItem>();
                    mi.SetListType(listType);
                    gridItems.Add(mi);
                }

                // Reapplies the label saved for this list type to the new rows.
                SetGridLabel(MateriaManager.Data.GetGridLabel(listType));
            }
            else
            {
                gridButton.sprite = gridSprites[0];
                gridButton.SetNativeSize();
                sortButton.sprite = sortSprites[0];
                sortButton.SetNativeSize();

                listView.SetActive(true);
                gridView.SetActive(false);

                listScroll.InitPanel();
                foreach (var row in listScroll.ListItems.Select(r => r.gameObject).Concat(new[] { listScroll.ItemBase })) row.GetComponent<MateriaListItem>().SetListType(listType);
                // The list view has exactly one row per id.
                listScroll.Setup(uIds.Length, 0);

                listItems.Clear();
                foreach (var item in listScroll.ListItems)
                {
                    var mi = item.GetComponent<MateriaListItem>();
                    mi.SetListType(listType);
                    listItems.Add(mi);
                }

                // None hides the label button, since labels apply only to grid cells.
                SetGridLabel(GridViewLabel.None);
            }
        }

        /// <summary>
        /// ボタンセットアップ
        /// </summary>
        private void ButtonSetup()
        {
            // Hides both, then shows them again only for the Grind list.
            buttonLayout.SetActive(false);
            grindButton.SetActive(false);

            if (listType == MateriaListType.Grind)
            {
                buttonLayout.SetActive(true);
                grindButton.SetActive(true);
            }
        }

        /// <summary>
        /// マテリア一覧の表示更新.
        /// </summary>
        public void Refresh()
        {
            // Recomputes the sorted ids so that added, removed or re-sorted materia are reflected.
            var uIds = MateriaManager.Data.CreateSortMaterias(listType);

            if (listView.activeSelf)
            {
                // Reset rebuilds when the count changed; Refresh only redraws the existing rows,
                // which is enough after a selection toggle.
                if (listScroll.ListCount != uIds.Length)
                {
                    listScroll.Reset(uIds.Length);
                }
                else
                {
                    listScroll.Refresh();
                }
            }

            if (gridView.activeSelf)
            {
                var mgi = gridScroll.ItemBase.GetComponent<MateriaGridItem>();
                // Same rounding as Setup so the counts compare; going from 8 to 9 ids with 4 icons
                // changes 2 rows to 3 and forces a Reset.
                int itemCount = Mathf.CeilToInt((float)uIds.Length / (float)mgi.IconCount);

                if (gridScroll.ListCount != itemCount)
                {
                    gridScroll.Reset(itemCount);
                }
                else
                {
                    gridScroll.Refresh();
                }
            }
        }

        /// <summary>
        /// グリッドビューラベルのセット処理.
        /// </summary>
        private void SetGridLabel(GridViewLabel label)
        {
            if (label == GridViewLabel.None)
            {
                viewButton.gameObject.SetActive(false);
                return;
            }

            viewButton.gameObject.SetActive(true);

            string imageName = label.ImageName();
            // Picks the sprite whose name equals the label's ImageName.
            viewLabel.sprite = labelSprites.FindData(sp => sp.name == imageName);
            viewLabel.SetNativeSize();

            // Grid rows are updated only while the grid scroll is active, because the list view
            // has no labels.
            if (gridScroll.isActiveAndEnabled)
            {
                for (int i = 0; i < gridItems.Count; i++)
                {
                    gridItems[i].ShowLabel(label);
                }
            }
        }

        /// <summary>
        /// グリッド表示切り替え処理.
        /// </summary>
        public void ChangeGrid()
        {
            bool grid = MateriaManager.Data.GetMateriaGrid(listType);
            // Flips and saves the view mode; Setup then rebuilds in the new mode.
            MateriaManager.Data.SaveMateriaGrid(listType, !grid);

            Setup(listType);
        }

        /// <summary>
        /// 表示切り替え.
        /// </summary>
        public void ChangeView()
        {
            var label = MateriaManager.Data.GetGridLabel(listType);
            // Moves to the label given by Next, saves it for this list type and applies it.
            label = label.Next();
            MateriaManager.Data.SaveGridLabel(listType, label);
            SetGridLabel(label);
        }

        /// <summary>
        /// ソートアクション.
        /// </summary>
        public void SortMenu()
        {
            var sort = MateriaManager.Data.GetMateriaSort(listType);
            // Opens the sort menu with the current setting; the result arrives in SortClose.
            MateriaManager.Front.MateriaSort.Show(sort, SortClose);
        }

        /// <summary>
        /// ソートメニュー閉じる時のイベント.
        /// </summary>
        private void SortClose(Nordatro.Sort.MateriaSort sort)
        {
            // キャンセルの場合は何もしない
            if (sort == null) return;

            // Saves the chosen sort and rebuilds, so the ids are sorted again.
            MateriaManager.Data.SaveMateriaSort(listType, sort);
            Setup(listType);
        }

        /// <summary>
        /// 研磨アクション.
        /// </summary>
        public void OnGrind()
        {
            // Hands the grind confirmation to MateriaManager.State as an event; the chosen ids
            // stay in SelectUserMateriaIds.
            MateriaManager.State.SendEvent(Task.EventKey.GrindConfirm);
        }
    }
}
