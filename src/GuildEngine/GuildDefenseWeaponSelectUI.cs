namespace GuildEngine
{
    using System;
    using System.Collections;
    using UnityEngine;

    /// <summary>
    /// The list of weapons that can be set to the defence slot picked on the defence weapon
    /// screen, headed by an empty tile that clears the slot.
    /// </summary>
    public class GuildDefenseWeaponSelectUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject emptyPrefab;
        [SerializeField]
        private GameObject weaponPrefab;

        /// <summary>
        /// Rows go into the shared scroll grid; onFinish runs once every row is built.
        /// </summary>
        public IEnumerator CreateDefenseWeapons(Model.GuildLendingUserWeapon[] weapons, Action onFinish)
        {
            GuildSceneManager manager = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance;
            UIGrid grid = manager.GeneralUI.Grid;

            GameObject empty = Instantiate<GameObject>(this.emptyPrefab);
            empty.transform.SetParent(grid.transform);
            empty.transform.localPosition = Vector3.zero;
            empty.transform.localScale = Vector3.one;
            empty.GetComponent<GuildEmptyWeapon>().SetupCamera(manager.GeneralUI.DraggableCamera);

            foreach (Model.GuildLendingUserWeapon weapon in weapons)
            {
                ClientWeapon clientWeapon = new ClientWeapon(weapon.user_weapon);
                GameObject obj = Instantiate<GameObject>(this.weaponPrefab);
                obj.transform.SetParent(grid.transform);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                DefenseWeaponSelect select = obj.GetComponent<DefenseWeaponSelect>();
                select.SetupWeapon(clientWeapon);
                select.SetupCamera(manager.GeneralUI.DraggableCamera);
                StartCoroutine(select.SetupTexture(clientWeapon));
                yield return null;
            }
            grid.repositionNow = true;
            onFinish();
        }
    }
}
