/*
 * Shows many drawn materials in a reusable scroll list. Setup is a coroutine that loads each
 * material's icon in turn and only then resets the scroll and sizes it to the array length;
 * OnReuseItem later binds each row by index into the stored array.
 */
namespace GachaEngine.UI
{
    using AssetLoad;
    using Nordatro;
    using Model;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UI = UnityEngine.UI;

    public class MateriaMulti : MonoBehaviour
    {
        [SerializeField] ReuseScroll reuseScroll;

        UserMaterial[] userMaterials;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public IEnumerator Setup(UserMaterial[] uMaterials)
        {
            // Stored before the loads so that rows bound later read this same array.
            userMaterials = uMaterials;

            GachaAsset asset = GachaScene.Asset;

            foreach (var uMaterial in userMaterials)
            {
                var load = asset.LoadMateriaIcon(uMaterial.material_id);
                while (load.MoveNext()) { yield return null; }
            }

            reuseScroll.InitPanel();
            reuseScroll.Setup(uMaterials.Length, 0);
        }

        /// <summary>
        /// count is the row index into userMaterials; objects without a MateriaItem are left
        /// untouched.
        /// </summary>
        public void OnReuseItem(int count, GameObject obj)
        {
            MateriaItem item = obj.GetComponent<MateriaItem>();
            if (item != null) { item.Setup(userMaterials[count]); }
        }

        public void Clear()
        {
        }
    }
}
