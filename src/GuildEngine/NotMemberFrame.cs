/*
 * Guild top frame for a user who is not in a guild. Setup fills a character portrait, name and
 * message plus card and background textures from the guild scene manager's loaded parts, plays the
 * character's voice, and allows the create button only at rank 30 or above. AnimationEnable drives
 * both animators through one IsShow flag, and Unload releases the character texture that Setup
 * loaded, so Unload belongs after Setup.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;
using Nordatro;

namespace GuildEngine
{
    public class NotMemberFrame : MonoBehaviour
    {
        [SerializeField]
        RawImage mochi;

        [SerializeField]
        RawImage card;

        [SerializeField]
        RawImage character;

        [SerializeField]
        Text characterName;

        [SerializeField]
        Text characterDescription;

        [SerializeField]
        Image createButton;

        [SerializeField]
        GameObject receiver;

        [SerializeField]
        Animator charaAnimator;

        [SerializeField]
        Animator mochiAnimator;

        [SerializeField, Space(5)]
        Sprite canSprite;

        [SerializeField]
        Sprite cantSprite;


        /// <summary>
        /// Kept so Unload can release the same texture Setup assigned.
        /// </summary>
        Texture2D characterTexture;

        public void Setup()
        {
            // Rank 30 is the lowest that can create; e.g. rank 29 leaves the button blocked and
            // shows cantSprite.
            bool can = Menu.UserManager.rank >= 30;

            // Looks up the character entry keyed "Top"; its texture_name selects the portrait
            // part.
            GuildCharacter character = SingletonMonoBehaviour<GuildSceneManager>.Instance.GetCharacter("Top");

            characterTexture = SingletonMonoBehaviour<GuildSceneManager>.Instance.GetParts(character.texture_name);

            Debug.Log(characterTexture.name);

            this.character.texture = characterTexture;
            // Sizes the RawImage to the texture's pixel size after assigning it.
            this.character.SetNativeSize();
            int voice_id = character.voice_id;
            int chara_id = character.character_id;
            SoundController.PlayVoice(chara_id, voice_id);

            card.texture = SingletonMonoBehaviour<GuildSceneManager>.Instance.GetParts("card_guild_c_newguild");
            mochi.texture = SingletonMonoBehaviour<GuildSceneManager>.Instance.GetParts("geda_giuld_top_unjoin");
            this.characterName.text = character.name;
            this.characterDescription.text = character.message;


            var boutonEvent = createButton.GetComponent<Global.UI.ButtonEvent>();
            // Passes the negation of can, so the block applies below rank 30.
            boutonEvent.SetTaboo(!can);
            createButton.sprite = can ? canSprite : cantSprite;

            // Plays the show animation at once only when the previous state was Dispatch or
            // MasterCommand; otherwise it waits for another call to AnimationEnable.
            if (SingletonMonoBehaviour<GuildSceneManager>.Instance.LastStateName == "Dispatch" || SingletonMonoBehaviour<GuildSceneManager>.Instance.LastStateName == "MasterCommand")
            {
                AnimationEnable(true);
            }
        }

        public void AnimationEnable(bool value)
        {       
            // Skips animators on inactive or disabled objects.
            if (charaAnimator.isActiveAndEnabled)
            {
                charaAnimator.SetBool("IsShow", value);
            }

            if (mochiAnimator.isActiveAndEnabled)
            {
                mochiAnimator.SetBool("IsShow", value);
            }
        }

        public void ReceiverEnable(bool value)
        {
            receiver.SetActive(value);
        }
        public void Unload()
        {
            AssetLoad.Unloader.Texture(characterTexture);
        }
    }
}
