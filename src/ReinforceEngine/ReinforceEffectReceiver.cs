/*
 * Forwards a click on this object to the level-up cut-in, which then skips its effect.
 */
namespace ReinforceEngine
{
    using Execute;
    using UnityEngine;

    public class ReinforceEffectReceiver : MonoBehaviour
    {
        [SerializeField]
        private CutinLevelUp effect;

        private void OnClick()
        {
            this.effect.SkipEffect();
        }
    }
}
