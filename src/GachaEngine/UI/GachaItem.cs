/*
 * Shows one of three slides for a gacha group by its Type string: "Spell" and "Slot" pick their
 * own slides, while null or any other value falls through to the general gacha slide, which is the
 * only one given the data.
 */
namespace GachaEngine.UI
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UI = UnityEngine.UI;

    public class GachaItem : MonoBehaviour
    {
        [SerializeField] private GachaSlide gachaSlide;
        [SerializeField] private SlotSlide slotSlide;
        [SerializeField] private SpellSlide spellSlide;

        static Dictionary<string, int> dictionary;

        public void Setup(GachaGroupData data)
        {
            string type = data.Type;

            if (type != null)
            {
                // The map is static and built on first use, so all instances share it; it turns
                // the type names into the case numbers of the switch below.
                if (dictionary == null) { dictionary = new Dictionary<string, int>() { { "Spell", 0 }, { "Slot", 1 } }; }
                int index;
                if (dictionary.TryGetValue(type, out index))
                {
                    switch (index)
                    {
                        case 0:
                            spellSlide.SetActive(true);
                            slotSlide.SetActive(false);
                            gachaSlide.SetActive(false);
                            spellSlide.Setup();
                            return;
                        case 1:
                            spellSlide.SetActive(false);
                            slotSlide.SetActive(true);
                            gachaSlide.SetActive(false);
                            slotSlide.Setup();
                            return;
                    }
                }
            }

            // Reached for a null type, an unknown type, or a mapped number with no case.
            spellSlide.SetActive(false);
            slotSlide.SetActive(false);
            gachaSlide.SetActive(true);
            gachaSlide.Setup(data);
        }
    }
}
