/*
 * Fills one row of the material list from a user material: the shared list parts receive the data,
 * the scroll view and the icon, with shadow, clicks and selection turned off. The icon is read
 * from GachaScene.Asset, where MateriaMulti loads it before the list is built.
 */
namespace GachaEngine.UI
{
    using Materia.UI;
    using Nordatro;
    using Model;
    using UnityEngine;
    using UI = UnityEngine.UI;

    public class MateriaItem : MonoBehaviour
    {
        [SerializeField] private UIScrollView scrollView;
        [SerializeField] private MateriaListParts parts;

        public void Setup(UserMaterial uMaterial)
        {
            Sprite icon = GachaScene.Asset.MateriaIcon(uMaterial.material_id);

            parts.Setup(uMaterial, false, true, true);
            parts.SetScrollView(scrollView);
            parts.EnableShadow(false);
            parts.EnableClick(false);
            parts.Select(false, 0);
            parts.SetIcon(icon, false);
        }
    }
}
