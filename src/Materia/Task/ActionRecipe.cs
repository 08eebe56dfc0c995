/*
 * Handles creating materia from recipes as a task whose Type field picks loading the recipe list,
 * showing it, confirming one recipe, or creating it. Load and Creation run iterators that OnUpdate
 * advances once per update before ending the action. List and Confirm finish their work in
 * OnExecute and end on the first update. The chosen recipe id lives in shared state: the confirm
 * dialog either raises the creation event or clears the id, and the creation popup clears it on
 * close.
 */
using UnityEngine;
using System.Collections;

using Nordatro;
using Global;
using Model;


namespace Materia.Task {
    public class ActionRecipe : MateriaActionTask {

        public Type type;

        protected override string info {
            get {
                return "Recipe" + type.ToString(); ;
            }
        }

        private IEnumerator enumerator;

        protected override void OnExecute() {
            base.OnExecute();

            if (type == Type.Load) {
                SceneFront.TryShowLoading();
                enumerator = LoadRecipe();
            }
            if (type == Type.List) {
                ListRecipe();
            }
            if (type == Type.Confirm) {
                ConfirmRecipe();
            }
            if (type == Type.Creation) {
                SceneFront.TryShowLoading();
                enumerator = CreationRecipe();
            }
        }

        protected override void OnUpdate() {
            if (enumerator != null && !enumerator.MoveNext()) {
                enumerator = null;
            }

            if (enumerator == null) {
                EndAction();
            }
        }

        protected override void OnStop() {
            if (type == Type.Load || type == Type.Creation) {
                SceneFront.TryShowLoading(false);
            }
        }

        protected override void OnBack() {
            if (type == Type.List) {
                MateriaManager.State.SendEvent(EventKey.MateriaTop);
            }
        }

        /// <summary>
        /// Unlike the materia loaders, this always refetches the recipes, then waits for the top
        /// menu to hide before opening the recipe list.
        /// </summary>
        private IEnumerator LoadRecipe() {
            MateriaManager.UI.MateriaTop.Hide();

            MaterialRecipeList list = null;
            ApiCall.GetMaterialRecipe(res => list = res);
            while (list == null) {
                yield return null;
            }
            MateriaManager.Data.SetRecipeList(list);

            while (MateriaManager.UI.MateriaTop.IsActive) {
                yield return null;
            }

            MateriaManager.UI.RecipeList.SetActive(true);
            MateriaManager.UI.RecipeList.Setup();
        }

        private void ListRecipe() {
            SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager => {
                manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.MateriaRecipe);
            });
            MateriaManager.UI.Menu.EnablePathName(true, "記憶結晶 生成");
            MateriaManager.UI.RecipeList.SetActive(true);
            MateriaManager.UI.RecipeList.Refresh();
        }

        private void ConfirmRecipe() {
            // Reads the recipe chosen earlier into shared state and hands it to the confirm
            // dialog, with ConfirmClose as its callback.
            int recipeId = MateriaManager.State.RecipeId;
            MaterialRecipe recipe = MateriaManager.Data.GetRecipe(recipeId);
            MateriaManager.Front.RecipeConfirm.Show(recipe, ConfirmClose);
        }

        /// <summary>
        /// Accepting raises the creation event; cancelling only clears the chosen recipe id.
        /// </summary>
        private void ConfirmClose(bool value) {
            if (value) {
                MateriaManager.State.SendEvent(EventKey.RecipeCreation);
            } else {
                MateriaManager.State.RecipeId = 0;
            }
        }

        /// <summary>
        /// After the server composes the item, local data is updated, the new item's icon load is
        /// prepared, and the recipe list is refetched and its sorted copy rebuilt.
        /// </summary>
        private IEnumerator CreationRecipe() {
            int id = MateriaManager.State.RecipeId;
            MaterialCompositionResult result = null;
            ApiCall.ComposeMaterial(id, res => result = res);
            while (result == null) {
                yield return null;
            }
            MateriaManager.Data.ComposeMaterial(result);

            int materiaId = result.user_material.material_id;
            IEnumerator loadIcon = MateriaManager.Asset.LoadCreationMateria(materiaId);

            MaterialRecipeList list = null;
            ApiCall.GetMaterialRecipe(res => list = res);
            while (list == null) {
                yield return null;
            }

            MateriaManager.Data.SetRecipeList(list);
            MateriaManager.Data.CreateSortRecipes();

            // The icon iterator is stepped only here, once per update after the recipe refresh;
            // the result popup appears when it has finished.
            while (loadIcon.MoveNext()) {
                yield return null;
            }

            string message = "上手に生成出来ました!!";
            MateriaManager.Front.RecipeCreation.Show(message, result.user_material, CreationClose);
        }

        private void CreationClose() {
            MateriaManager.State.RecipeId = 0;
        }

        public enum Type {
            Load,
            List,
            Confirm,
            Creation,
        }
    }
}
