/*
 * Drives an attention marker on the route through an Animator. It places the marker horizontally,
 * shows or hides it, plays a success or failure outcome and reports whether that outcome is still
 * running. After a success the caller can spawn a cut-in effect with CallCutin, and IsPlaying then
 * also waits for the route cut-in to finish. Animator calls are skipped while the Animator is
 * inactive or disabled, and IsPlaying reports false in that case.
 */
namespace BattleEngine.UI
{
    using UnityEngine;
    using Nordatro;
    using Sound = Nordatro.Sound;

    public class RouteAttention : MonoBehaviour
    {
        [SerializeField]
        private Animator animator = null;

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        public void SetPosition(int count)
        {
            Vector2 area = Vector2.zero;

            // Each count beyond one moves the marker 100 units left, so count 1 sits at x 0 and
            // count 3 at x -200.
            area.x = -100 * (count - 1);

            RectTransform rectTran = (RectTransform)this.transform;

            rectTran.anchoredPosition = area;
        }

        public void SetShow(bool value)
        {
            if (this.animator.isActiveAndEnabled == true)
            {
                this.animator.SetBool("IsShow", value);
            }
        }

        public void Play(bool isSuccess)
        {
            if (this.animator.isActiveAndEnabled == true)
            {
                // Both flags are set together, so exactly one of them is true after the call.
                this.animator.SetBool("IsSuccess", isSuccess);
                this.animator.SetBool("IsFailure", !isSuccess);
            }
        }

        public bool IsPlaying()
        {
            if (this.animator.isActiveAndEnabled == false)
            {
                return false;
            }

            AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);

            // Success counts as playing until the Success state reaches the end of its first loop.
            // From then on, the answer comes from the route cut-in.
            if (this.animator.GetBool("IsSuccess") == true)
            {
                if (info.IsName("Success") && 1f <= info.normalizedTime)
                {
                    return BattleManager.UI.Root.Battle.Route.Cutin.IsPlaying();
                }

                return true;
            }
            else if (this.animator.GetBool("IsFailure") == true)
            {
                // Failure counts as playing until the Failure state reaches normalized time 1.
                return !(info.IsName("Failure") && 1f <= info.normalizedTime);
            }

            // With neither flag set, no outcome has been requested, so nothing is playing.
            return false;
        }

        public void CallCutin()
        {
            SoundController.PlaySE(Sound.SE.GuardBreak);

            int cutinSpawnId = 21;
            EffectPool effectPool = BattleManager.UI.Root.Battle.Effect.Pool;

            EffectController effect = effectPool.Spawn(cutinSpawnId);
            // No reference to the effect is kept here, so it is left to despawn on its own.
            effect.EnableAutoDespawn(true);

            Transform trans = effect.Transform;
            trans.position = this.transform.position;

            // The effect is placed at the marker's world position and then raised 60 units in its
            // parent's local space.
            Vector3 pos = trans.localPosition;
            pos.y += 60;
            trans.localPosition = pos;

            BattleManager.UI.Root.Battle.Route.Cutin.Play();
        }
    }
}
