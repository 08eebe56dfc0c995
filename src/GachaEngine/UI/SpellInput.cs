/*
 * Runs the spell entry screen. Setup assigns its four textures from GachaScene.Asset.SpellParts.
 * The NGUI input is copied into viewInputText on each change, and the submit and list buttons send
 * events to GachaScene.State.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Model;
using Nordatro;

namespace GachaEngine.UI
{
    public class SpellInput : GachaSwitch
    {
        [SerializeField]
        RawImage inputBg;
        [SerializeField]
        RawImage spellEnterButton;
        [SerializeField]
        RawImage campaignButton;
        [SerializeField]
        RawImage bukidasu;
        [SerializeField]
        UIInput inputField;     //the input as NGUI components
        [SerializeField]
        Text viewInputText;

        public string InputText
        {
            // Reads the copied text, which follows inputField only through OnChangeInputField.
            get { return viewInputText.text; }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup()
        {
            inputBg.texture = GachaScene.Asset.SpellParts("bg_spell_entry");
            spellEnterButton.texture = GachaScene.Asset.SpellParts("btn_gacha_spell");
            campaignButton.texture = GachaScene.Asset.SpellParts("btn_campain_list");
            bukidasu.texture = GachaScene.Asset.SpellParts("chara_serial_campain");
        }

        public void OnSpellSubmit()
        {
            SceneFront.TryShowLoading(true, true);
            GachaScene.State.SendEvent(Task.GachaSendKey.SpellResult);
        }

        public void Clearinput()
        {
            // Sets only the NGUI field; viewInputText and InputText change only if
            // OnChangeInputField runs afterward.
            inputField.value = String.Empty;
        }

        public void OnSpellList()
        {
            GachaScene.State.SendEvent(Task.GachaSendKey.SpellList);
        }

        public void OnChangeInputField()
        {
            viewInputText.text = inputField.value;
        }
    }
}
