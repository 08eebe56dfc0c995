/*
 * One row of the emblem list. Setup fills the name, level, description, effect and icon from a
 * guild emblem and the master-data levels, and greys out the detail button at the last level.
 * OnDetailButton stores the emblem on the emblem UI and sends the EmblemDetail scene event.
 * SetupCamera ties the row's drag to the list's draggable camera.
 */
using DG.Tweening;
using Nordatro;
using UnityEngine;
using UnityEngine.UI;

namespace GuildEngine
{
    public class EmblemParts : MonoBehaviour
    {
        [SerializeField]
        private UILabel emblemName;
        
        [SerializeField]
        private UILabel description;
        
        [SerializeField]
        private UILabel nextExp;

        [SerializeField]
        private UILabel effect;
        
        [SerializeField]
        private UITexture icon;
        
        [SerializeField]
        private UI2DSprite effectLabel;
        
        [SerializeField]
        private AnimationCurve curve;

        [SerializeField]
        private UIDragCamera dragCamera;
        
        [SerializeField]
        private Global.UI.ButtonEvent button;
        
        [SerializeField, Space(5)]
        private Sprite[] labelSprites;

        private int _emblemId;
        private Model.Emblem _emblem;

        public void Setup(Model.GuildEmblem ge)
        {
        	// A null lookup for level + 1 means there is no next level. That case blanks the
        	// next-exp text, makes the button taboo and tints it grey.
        	bool next = Nordatro.MasterData.GetEmblemLevel(ge.emblem_id, ge.level + 1) != null; 
            _emblem = ge.emblem;
            _emblemId = ge.emblem.id;
            emblemName.text = ge.emblem.name + " Lv." + ge.level;
            description.text = ge.emblem.description;
            nextExp.text = next ? ge.exp_to_next_level.ToString() : string.Empty;
            // Shows the current level's percentage with one decimal, for example 12.5 as "+12.5%".
            effect.text = "+" + Nordatro.MasterData.GetEmblemLevel(ge.emblem_id, ge.level).effect_percentage.ToString("0.0") + "%";
            // Indexed by emblem_id - 1, so ids start at 1 and emblem 3 uses the third sprite. The
            // array needs one sprite for every id.
            effectLabel.sprite2D = labelSprites[ge.emblem_id - 1];
            effectLabel.MakePixelPerfect();
            // The icon is looked up by a name built from the emblem id, for example
            // "icon_guild_emblem_2".
            icon.mainTexture = SingletonMonoBehaviour<GuildSceneManager>.Instance.GetParts("icon_guild_emblem_" + _emblemId);
            icon.MakePixelPerfect();
            
            button.SetTaboo(!next);
            button.GetComponent<UI2DSprite>().color = next ? Color.white : Color.gray;
        }

        /// <summary>
        /// Remaining exp is the level's max_exp minus the given exp, for example 1000 - 640 = 360.
        /// </summary>
        string GetNextExp(int emblemId, int level, int exp)
        {
            var el = Nordatro.MasterData.GetEmblemLevel(emblemId, level);
            return (el.max_exp - exp).ToString();
        }
        
        public void OnDetailButton()
        {
            Vector3 to = Vector3.one * 1.1f;
            float step = 0.2f;
            LTDescr act = LeanTween.scale(gameObject, to, step);
            act.animationCurve = curve;
            
            // The emblem is stored on EmblemUI before the EmblemDetail event is sent.
            SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemUI.SelectedEmblem = _emblem;
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent<GuildSceneManager.SceneSendKey>(GuildSceneManager.SceneSendKey.EmblemDetail);
        }
        
        public void SetupCamera(UIDraggableCamera draggableCamera)
        {
        	dragCamera.draggableCamera = draggableCamera;
        }
    }
}
