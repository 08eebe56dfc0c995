/*
 * Container for the spell screen. Setup initializes the input and list children first, then fills
 * the flare and success and failure title images by name from GachaAsset.SpellParts through the
 * GachaScene singleton.
 */
using Nordatro;
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.UI
{
    public class SpellUI : MonoBehaviour
    {
        [SerializeField] private SpellInput spellInput;
        [SerializeField] private SpellList spellList;
        [SerializeField] private RawImage flare;
        [SerializeField] private RawImage successLogo;
        [SerializeField] private RawImage failureLogo;

        public SpellInput SpellInput {get {return spellInput;}}
        public SpellList SpellList {get {return spellList;}}

        public void Setup()
        {
            this.spellInput.Setup();
            this.spellList.Setup();
            this.flare.texture = GachaScene.Asset.SpellParts("effect_flare");
            this.successLogo.texture = GachaScene.Asset.SpellParts("title_spell_success");
            this.failureLogo.texture = GachaScene.Asset.SpellParts("title_spell_error");
        }
    }
}
