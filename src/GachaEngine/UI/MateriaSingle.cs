/*
 * Detail view for a single drawn material. Setup is a coroutine that loads the large image from
 * the material's asset bundle, then fills the new badges, rarity, effect rank and text stats from
 * the user material and its master material. Clear releases the image that Setup loaded.
 */
namespace GachaEngine.UI
{
    using AssetLoad;
    using Nordatro.UI;
    using Materia.UI.Parameter;
    using Model;
    using System.Collections;
    using UnityEngine;
    using UI = UnityEngine.UI;

    public class MateriaSingle : MonoBehaviour
    {
        [SerializeField] GameObject newIcon;
        [SerializeField] GameObject newRecord;
        [SerializeField] UI.Image materiaIcon;
        [SerializeField] UI.Image rarityIcon;
        [SerializeField] UI.Image effectRank;
        [SerializeField] UI.Text materiaName;
        [SerializeField] UI.Text description;
        [SerializeField] UI.Text materiaWeight;
        [SerializeField] UI.Text materiaKarat;
        [SerializeField] UI.Text materiaLevel;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public IEnumerator Setup(UserMaterial uMaterial)
        {
            var material = uMaterial.Material();

            // The loader is disposed at the end of this block, after the "large" sub-asset has
            // been assigned; that sprite is unloaded later by Clear.
            using (MateriaLargeParts asset = new MateriaLargeParts(material.id))
            {
                var bundle = asset.LoadBundle();
                while (bundle.MoveNext()) { yield return null; }

                materiaIcon.sprite = asset.FindSubAsset<UnityEngine.Sprite>("large");
                materiaIcon.SetNativeSize();
            }

            newIcon.SetActive(uMaterial.is_new);
            newRecord.SetActive(uMaterial.new_weight_record);

            rarityIcon.sprite = IconAtlas.MateriaRarityL(material.rarity);
            rarityIcon.SetNativeSize();

            effectRank.sprite = IconAtlas.ParameterRank(uMaterial.value_rank);
            effectRank.SetNativeSize();

            materiaName.text = material.name;
            description.text = material.description;
            // Weight is shown with one decimal and purity with two, so 12.345 becomes "12.3" and
            // 0.5 becomes "0.50"; level appears as "3/10" for level 3 of 10.
            materiaWeight.text = uMaterial.weight.ToString("F1");
            materiaKarat.text = uMaterial.purity.ToString("F2");
            materiaLevel.text = uMaterial.level + "/" + material.max_level;
        }

        public void Clear()
        {
            // Nothing happens without a sprite, and the sprite is cleared after unloading, so a
            // second Clear does nothing.
            if (materiaIcon.sprite != null)
            {
                Unloader.Sprite(materiaIcon.sprite);
                materiaIcon.sprite = null;
            }
        }
    }
}
