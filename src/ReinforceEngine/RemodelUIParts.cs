/*
 * Fills the remodel parts with assets from ReinforceMaker: SetupTexture sets the mochi and smoke
 * textures by key, and SetupThunder writes three thunder sprites into the animation frames.
 */
namespace ReinforceEngine 
{
    using UnityEngine;
    using Nordatro;
    using Global;

    public class RemodelUIParts : MonoBehaviour
    {
        [SerializeField] UI2DSpriteAnimation thunderAnimation;
        [SerializeField] UITexture mochi;
        [SerializeField] UITexture smoke;

        public void SetupTexture()
        {
            mochi.mainTexture = SingletonMonoBehaviour<ReinforceMaker>.Instance.GetParts("mochi_enhance_nomal");
            smoke.mainTexture = SingletonMonoBehaviour<ReinforceMaker>.Instance.GetParts("mochi_modify_after");
        }

        public void SetupThunder()
        {
            // Overwrites frames 0 to 2 in order, so the frames array must already hold at least
            // three entries.
            thunderAnimation.frames[0] = SingletonMonoBehaviour<ReinforceMaker>.Instance.GetThunderSprite("effect_modify_thunder_1");
            thunderAnimation.frames[1] = SingletonMonoBehaviour<ReinforceMaker>.Instance.GetThunderSprite("effect_modify_thunder_2");
            thunderAnimation.frames[2] = SingletonMonoBehaviour<ReinforceMaker>.Instance.GetThunderSprite("effect_modify_thunder_3");
        }
    }
}
