/*
 * Holds the client-side state behind the material screens: owned user-material ids, non-depot
 * weapon ids, purity ranks, recipes and user items, plus one sort setting and one cached sorted id
 * array per list type. Item details are not kept here. Ids are resolved through Nordatro.DeckData,
 * which the setters also feed, so SetMateriaList or SetUserWeapon must run before the matching
 * Create method reads its id array. The result handlers FuseMaterials, CrushMaterials and
 * ComposeMaterial apply server results to both DeckData and the local id array. Sort orders and
 * grid and view choices are written to Nordatro.GameData, and Clear reloads sort orders from
 * there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Materia
{
    /// <summary>素材データ</summary>
    public class MateriaData
    {
        /// <summary>素材選択上限数</summary>
        public const int SelectMaximum = 10;

        /// <summary>
        /// There is one sort setting for each list type. GetMateriaSort and SaveMateriaSort choose
        /// among these four, and materiaSort serves every type other than Slave, Master and Grind.
        /// </summary>
        private Nordatro.Sort.MateriaSort materiaSort = new Nordatro.Sort.MateriaSort();
        private Nordatro.Sort.MateriaSort masterSort = new Nordatro.Sort.MateriaSort();
        private Nordatro.Sort.MateriaSort slaveSort = new Nordatro.Sort.MateriaSort();
        private Nordatro.Sort.MateriaSort grindSort = new Nordatro.Sort.MateriaSort();
        private Nordatro.Sort.WeaponSort weaponSort = new Nordatro.Sort.WeaponSort();
        private Nordatro.Sort.RecipeSort recipeSort = new Nordatro.Sort.RecipeSort();

        /// <summary>
        /// Holds user-material ids (UserMaterial.id, not material_id). Null means not loaded:
        /// UserMaterialLoaded tests it, and ResetWeaponMateria sets it back to null so the next
        /// load fetches again.
        /// </summary>
        private int[] materiaIds;
        /// <summary>
        /// Holds weapon_id values of weapons that are not in the depot. These are the keys
        /// GetUserWeapon looks up.
        /// </summary>
        private int[] weaponIds;
        private Model.MaterialPurityRank[] karatRanks;
        /// <summary>
        /// The user-material ids currently picked for fusion or crushing. FuseMaterials and
        /// CrushMaterials delete exactly these ids, and TopReset empties the list.
        /// </summary>
        private List<int> selectUserMateriaIds = new List<int>();
        private Dictionary<int, Model.MaterialRecipe> materialRecipes;
        private Dictionary<int, Model.UserItem> userItems;

        /// <summary>
        /// These hold the last result of CreateSortMaterias for each list type, which
        /// GetSortMateriaIds returns. They stay null until created and go back to null after
        /// TopReset.
        /// </summary>
        private int[] SortMateriaIds;
        private int[] SortMasterIds;
        private int[] SortSlaveIds;
        private int[] SortGrindIds;
        /// <summary>武器IDのみ格納</summary>
        public int[] SortWeaponIds { get; private set; }
        public int[] SortRecipeIds { get; private set; }

        /// <summary>ユーザー素材ロード済み</summary>
        public bool UserMaterialLoaded => materiaIds != null;
        /// <summary>ユーザー武器ロード済み</summary>
        public bool UserWeaponLoaded => weaponIds != null;
        public Nordatro.Sort.WeaponSort WeaponSort
        {
            get
            {
                return weaponSort;
            }

            set
            {
                weaponSort = value;
            }
        }

        public Nordatro.Sort.RecipeSort RecipeSort
        {
            get
            {
                return recipeSort;
            }

            set
            {
                recipeSort = value;
            }
        }

        public List<int> SelectUserMateriaIds
        {
            get
            {
                return selectUserMateriaIds;
            }
        }

        /// <summary>素材残り所持量</summary>
        public int MateriaQuantity
        {
            get
            {
                // Returns zero before SetMateriaList or after ResetWeaponMateria, because the
                // array is null then.
                return materiaIds == null ? 0 : materiaIds.Length;
            }
        }

        /// <summary>素材の最大所持量</summary>
        public int MateriaMaxQuantity { get; private set; }

        /// <summary>ユーザー素材をセット</summary>
        public void SetMateriaList(Model.UserMaterialList list)
        {
            // DeckData receives the full list too, so GetUserMaterial can resolve the ids stored
            // on the next line.
            MateriaMaxQuantity = list.max_quantity;
            materiaIds = list.user_materials.Select(um => um.id).ToArray();
            Nordatro.DeckData.SetUserMaterial(list);
        }

        /// <summary>素材ソートを作成</summary>
        /// <param name="type">一覧のタイプ</param>
        /// <param name="materiaId">絞り込む素材ID</param>
        /// <param name="excludeId">除外する素材ID</param>
        /// <returns>素材ID</returns>
        public int[] CreateSortMaterias(MateriaListType type, int materiaId = 0, int excludeId = 0)
        {
            // materiaIds is dereferenced here, so SetMateriaList must have run first. The query is
            // deferred: every filter added below is applied only when the query is enumerated, and
            // materials whose Material() is null are dropped.
            var source = materiaIds.Select(id => GetUserMaterial(id)).Where(um => um.Material() != null);
            // 素材IDで絞り込み
            if (0 < materiaId)
            {
                // Keeps only copies of one material. For example, materiaId 7 keeps every owned
                // item whose material_id is 7.
                source = source.Where(um => um.material_id == materiaId);
            }
            // 指定のユーザー素材を除外
            if (0 < excludeId)
            {
                // Removes one specific user material from the list, for example an item already
                // chosen elsewhere.
                source = source.Where(um => um.id != excludeId);
            }
            if (type == MateriaListType.Master)
            {
                // The counts are taken after the filters above, so an excluded item is not
                // counted. Example: three items of material 7, one of them at purity 100, give a
                // count of 3, and the two below 100 stay listed. A material owned only once has a
                // count of 1 and drops out.
                var countMap = source.GroupBy(um => um.material_id)
                    .ToDictionary(g => g.Key, g => g.Count());
                // 純度が最大でなく、同じ素材を複数所持している物のみ
                source = source.Where(um => um.purity < 100d && 1 < countMap[um.material_id]);
                // Caches the sorted ids in the field for this type and also returns them.
                return SortMasterIds = source.SortIds(masterSort);
            }
            if (type == MateriaListType.Slave)
            {
                return SortSlaveIds = source.SortIds(slaveSort);
            }
            if(type == MateriaListType.Grind)
            {
                return SortGrindIds = source.SortIds(grindSort);
            }
            // Any type not handled above uses the default sort and cache.
            return SortMateriaIds = source.SortIds(materiaSort);
        }

        /// <summary>素材ソートを取得</summary>
        /// <param name="type">一覧のタイプ</param>
        /// <returns>素材ID</returns>
        public int[] GetSortMateriaIds(MateriaListType type)
        {
            // Returns the cache without building it, so the result is null until
            // CreateSortMaterias has run for that type.
            switch (type)
            {
                case MateriaListType.Slave: return SortSlaveIds;
                case MateriaListType.Master: return SortMasterIds;
                case MateriaListType.Grind: return SortGrindIds;
                default: return SortMateriaIds;
            }
        }

        /// <summary>素材ソート設定を取得</summary>
        /// <param name="type">一覧のタイプ</param>
        public Nordatro.Sort.MateriaSort GetMateriaSort(MateriaListType type)
        {
            switch (type)
            {
                case MateriaListType.Slave: return slaveSort;
                case MateriaListType.Master: return masterSort;
                case MateriaListType.Grind: return grindSort;
                default: return materiaSort;
            }
        }

        /// <summary>素材ソート設定をゲーム全体で保存</summary>
        /// <param name="type">一覧のタイプ</param>
        /// <param name="sort">ソート設定</param>
        public void SaveMateriaSort(MateriaListType type, Nordatro.Sort.MateriaSort sort)
        {
            // Only sort.order is written to GameData. Clear resets each sort and restores only its
            // order from GameData, so the other sort fields last only until Clear.
            switch (type)
            {
                case MateriaListType.Slave:
                    this.slaveSort = sort;
                    Nordatro.GameData.MateriaSlaveOrder = sort.order;
                    break;
                case MateriaListType.Master:
                    this.masterSort = sort;
                    Nordatro.GameData.MateriaMasterOrder = sort.order;
                    break;
                case MateriaListType.Grind:
                    this.grindSort = sort;
                    Nordatro.GameData.MateriaGrindOrder = sort.order;
                    break;
                default:
                    this.materiaSort = sort;
                    Nordatro.GameData.MateriaDefaultOrder = sort.order;
                    break;
            }
        }

        /// <summary>素材表示設定を取得</summary>
        /// <param name="type">一覧のタイプ</param>
        public bool GetMateriaGrid(MateriaListType type)
        {
            // Slave has no grid setting of its own and shares the default one.
            switch (type)
            {
                case MateriaListType.Master: return Nordatro.GameData.MateriaMasterGrid;
                case MateriaListType.Grind: return Nordatro.GameData.MateriaGrindGrid;
                case MateriaListType.Slave:
                default: return Nordatro.GameData.MateriaDefaultGrid;
            }
        }

        /// <summary>素材表示設定をゲーム全体で保存</summary>
        /// <param name="type">一覧のタイプ</param>
        /// <param name="value">表示設定</param>
        public void SaveMateriaGrid(MateriaListType type, bool value)
        {
            // Slave writes to the default grid setting, matching GetMateriaGrid.
            switch (type)
            {
                case MateriaListType.Master:
                    Nordatro.GameData.MateriaMasterGrid = value;
                    break;
                case MateriaListType.Grind:
                    Nordatro.GameData.MateriaGrindGrid = value;
                    break;
                case MateriaListType.Slave:
                default:
                    Nordatro.GameData.MateriaDefaultGrid = value;
                    break;
            }
        }

        /// <summary>素材一覧の表示を取得</summary>
        /// <param name="type">一覧のタイプ</param>
        public GridViewLabel GetGridLabel(MateriaListType type)
        {
            // Unlike the grid setting, Slave has its own view label.
            switch (type)
            {
                case MateriaListType.Master: return Nordatro.GameData.MateriaMasterView;
                case MateriaListType.Slave: return Nordatro.GameData.MateriaSlaveView;
                case MateriaListType.Grind: return Nordatro.GameData.MateriaGrindView;
                default: return Nordatro.GameData.MateriaDefaultView;
            }
        }

        /// <summary>素材一覧の表示をゲーム全体で保存</summary>
        /// <param name="type">一覧のタイプ</param>
        /// <param name="label">表示タイプ</param>
        public void SaveGridLabel(MateriaListType type, GridViewLabel label)
        {
            switch (type)
            {
                case MateriaListType.Master: Nordatro.GameData.MateriaMasterView = label; break;
                case MateriaListType.Slave: Nordatro.GameData.MateriaSlaveView = label; break;
                case MateriaListType.Grind: Nordatro.GameData.MateriaGrindView = label; break;
                default: Nordatro.GameData.MateriaDefaultView = label; break;
            }
        }

        /// <summary>ユーザー素材情報を取得</summary>
        /// <param name="id">ユーザー素材ID</param>
        public Model.UserMaterial GetUserMaterial(int id)
        {
            // Delegates the lookup to DeckData, so ids from SetMateriaList and from the result
            // handlers resolve here.
            return Nordatro.DeckData.UserMaterial(id);
        }

        /// <summary>ユーザー素材を編集</summary>
        public void ChangeMateriaData(int id, Action<Model.UserMaterial> editAction)
        {
            // Nothing happens when the id does not resolve, so editAction never sees null.
            var uMateria = GetUserMaterial(id);
            if (uMateria != null)
            {
                editAction(uMateria);
            }
        }


        /// <summary>ユーザー武器をセット</summary>
        public void SetUserWeapon(Model.UserWeaponList list)
        {
            // 武器は所持数制限無し
            weaponIds = list.user_weapons.Where(uw => !uw.in_depot).Select(uw => uw.weapon_id).ToArray();
            // DeckData receives every weapon, depot ones included, while weaponIds above keeps
            // only the non-depot weapons.
            Nordatro.DeckData.UpdateUserWeapon(list.user_weapons);
        }

        /// <summary>武器ソートを作成</summary>
        /// <returns>武器ID</returns>
        public int[] CreateSortUserWeapons()
        {
            // Reads weaponIds, so SetUserWeapon must have run first. The sort key is weapon_id,
            // the same key used by GetUserWeapon.
            var source = weaponIds.Select(id => GetUserWeapon(id));
            return SortWeaponIds = source.SortIds(weaponSort, uw => uw.weapon_id);
        }

        /// <summary>ユーザー武器情報を取得</summary>
        /// <param name="weaponId">武器ID</param>
        public Model.UserWeapon GetUserWeapon(int weaponId)
        {
            var weapon = Nordatro.DeckData.UserWeapon(weaponId);
            return weapon;
        }

        public Model.UserWeapon GetEquipUserWeapon(int id)
        {
            var uWeapon = Nordatro.DeckData.EquipUserWeapon(id);
            return uWeapon;
        }

        /// <summary>素材を武器に装備する処理</summary>
        public void EquipMaterial(int weaponId, int uMateriaId)
        {
            // Only DeckData changes; the local id arrays and sort caches are left as they are.
            Nordatro.DeckData.EquipMaterial(weaponId, uMateriaId);
        }

        /// <summary>素材を武器に装備解除する処理</summary>
        public void RemoveMaterial(int weaponId, int uMateriaId)
        {
            Nordatro.DeckData.RemoveMaterial(weaponId, uMateriaId);
        }

        /// <summary>素材の融合を実行</summary>
        /// <param name="result">融合結果</param>
        public void FuseMaterials(Model.MaterialFusionResult result)
        {
            // Takes a snapshot of the selection. The fused result is stored first, then the
            // consumed materials are removed from DeckData and from materiaIds. The selection
            // itself is not cleared here.
            var ids = selectUserMateriaIds.ToArray();
            Nordatro.DeckData.UpdateUserMaterial(new Model.UserMaterial[] { result.user_material });
            Nordatro.DeckData.DeleteUserMaterial(ids);
            DeleteUserMaterial(ids);
        }

        public void CrushMaterials(Model.MaterialCrushResult result)
        {
            var ids = selectUserMateriaIds.ToArray();
            Nordatro.DeckData.DeleteUserMaterial(ids);
            DeleteUserMaterial(ids);
            // Recipes and user items are dropped, so SetRecipeList must run again before
            // GetRecipe, GetUserItem or CreateSortRecipes. The four currency values are then
            // overwritten with the amounts in the result.
            materialRecipes = null;
            userItems = null;
            Menu.UserManager.emerald = result.emerald_amount;
            Menu.UserManager.medal = result.medal_amount;
            Menu.UserManager.ruby = result.ruby_amount;
            Menu.UserManager.diamond = result.diamond_amount;
        }

        private void DeleteUserMaterial(int[] ids)
        {
            // List.Remove removes the first match and ignores missing ids. Example: materiaIds
            // [3,5,8] and ids [5,9] give [3,8].
            var list = new List<int>(materiaIds);
            for (int i = 0; i < ids.Length; i++) list.Remove(ids[i]);
            materiaIds = list.ToArray();
        }

        public void SetKaratRank(Model.MaterialPurityRankList list)
        {
            // Replaces the rank table as a whole. GetKaratRank reads it.
            karatRanks = list.material_purity_ranks;
        }

        /// <summary>カラットランクを取得する</summary>
        public string GetKaratRank(double karat)
        {
            // A rank matches when min_purity <= karat < max_purity. A karat equal to one rank's
            // max_purity therefore falls into the next range. When no rank is found, the literal
            // "a" is returned.
            var rank = karatRanks.FindData(r => r.min_purity <= karat && karat < r.max_purity);
            return rank == null ? "a" : rank.rank;
        }

        public void SetRecipeList(Model.MaterialRecipeList list)
        {
            // Keyed by recipe id and by item_id. ToDictionary throws if the server sends a
            // duplicate key.
            materialRecipes = list.material_recipes.ToDictionary(mr => mr.id);
            userItems = list.user_items.ToDictionary(ui => ui.item_id);
        }

        /// <summary>レシピソートを作成</summary>
        /// <returns>レシピID</returns>
        public int[] CreateSortRecipes()
        {
            // Reads materialRecipes, which is null after CrushMaterials until SetRecipeList runs
            // again.
            return SortRecipeIds = materialRecipes.Values.SortIds(recipeSort);
        }

        public Model.MaterialRecipe GetRecipe(int id)
        {
            return materialRecipes.TryGetValue(id);
        }

        public Model.UserItem GetUserItem(int id)
        {
            return userItems.TryGetValue(id);
        }

        public void ComposeMaterial(Model.MaterialCompositionResult result)
        {
            // is_new is cleared before the new material is stored in DeckData.
            result.user_material.is_new = false;
            Nordatro.DeckData.UpdateUserMaterial(new Model.UserMaterial[] { result.user_material });
            // The id is appended only when the list is loaded. If it is not loaded, materiaIds
            // stays null and UserMaterialLoaded stays false.
            if (materiaIds != null) materiaIds = materiaIds.Append(result.user_material.id).ToArray();
            Menu.UserManager.emerald = result.emerald_amount;
            Menu.UserManager.medal = result.medal_amount;
            Menu.UserManager.ruby = result.ruby_amount;
            Menu.UserManager.diamond = result.diamond_amount;
        }

        /// <summary>何かイベント発生時にソート結果をリセット</summary>
        public void TopReset()
        {
            // Drops the cached sort results and the selection but keeps the loaded ids, so the
            // lists can be sorted again without refetching.
            SortMateriaIds = null;
            SortMasterIds = null;
            SortSlaveIds = null;
            SortGrindIds = null;
            SortWeaponIds = null;
            selectUserMateriaIds.Clear();
        }

        /// <summary>強制的に武器や素材の取得を行うようにする</summary>
        public void ResetWeaponMateria()
        {
            // With both arrays null, the Loaded properties return false and LoadFusion fetches
            // materials and weapons again.
            materiaIds = null;
            weaponIds = null;
        }

        public void Clear()
        {
            // Resets caches, selection and loaded ids, then clears each sort and restores its
            // persisted order. weaponSort.equip is restored from GameData as well.
            TopReset();
            ResetWeaponMateria();
            materiaSort.Clear();
            materiaSort.order = Nordatro.GameData.MateriaDefaultOrder;
            masterSort.Clear();
            masterSort.order = Nordatro.GameData.MateriaMasterOrder;
            slaveSort.Clear();
            slaveSort.order = Nordatro.GameData.MateriaSlaveOrder;
            grindSort.Clear();
            grindSort.order = Nordatro.GameData.MateriaGrindOrder;
            weaponSort.Clear();
            weaponSort.equip = Nordatro.GameData.MateriaWeaponEquip;
            weaponSort.order = Nordatro.GameData.MateriaWeaponSort;
            recipeSort.Clear();
            recipeSort.order = Nordatro.GameData.MateriaRecipeOrder;
        }
    }
}
