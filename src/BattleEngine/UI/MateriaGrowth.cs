/*
 * Shows the materia experience panel for the players in the battle result. Setup binds one
 * WeaponMateria per entry in BattleManager.Data.Result.Players and hides spare slots. ShowGrowth
 * and HideGrowth set the Animator's IsShow bool and wait for the In state to finish or for Idle to
 * be reached. CountGrowth joins every active weapon's count-up tween into one sequence, plays it,
 * and ends it early when the shared ResultState.IsTapWait flag is cleared. Setup should come
 * first, since CountGrowth relies on the activeSelf state and exp values it sets.
 */
namespace BattleEngine.UI
{
    using DG.Tweening;
    using Nordatro;
    using Sound = Nordatro.Sound;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class MateriaGrowth : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        [SerializeField] private GameObject paginate;
        [SerializeField] private WeaponMateria[] weapons;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void PaginateEnable(bool value)
        {
            paginate.SetActive(value);
        }

        public void Setup()
        {
            var players = BattleManager.Data.Result.Players;
            // Slots beyond the player count are hidden. With 3 slots and 2 players the third slot
            // is hidden; if there are more players than slots, the extra players are not shown.
            for (var i = 0; i < weapons.Length; i++) {
                if (i < players.Count) {
                    weapons[i].SetActive(true);
                    weapons[i].Setup(players[i]);
                } else {
                    weapons[i].SetActive(false);
                }
            }
        }

        public IEnumerator ShowGrowth()
        {
            animator.SetBool("IsShow", true);
            while (true) {
                var info = animator.GetCurrentAnimatorStateInfo(0);
                // The check runs before yielding, so the coroutine can end in the same frame if In
                // has already finished one pass.
                if (info.IsName("In") && 1f <= info.normalizedTime) {
                    break;
                }
                yield return null;
            }
        }

        public IEnumerator HideGrowth()
        {
            // An inactive animator never advances, so waiting for Idle would never end; return at
            // once instead.
            if (!animator.isActiveAndEnabled) {
                yield break;
            }
            animator.SetBool("IsShow", false);
            while (true) {
                var info = animator.GetCurrentAnimatorStateInfo(0);
                if (info.IsName("Idle")) {
                    break;
                }
                yield return null;
            }
        }

        public IEnumerator CountGrowth(ResultState state)
        {
            var tween = DOTween.Sequence();
            var total = 0;
            for (var i = 0; i < weapons.Length; i++) {
                if (weapons[i].gameObject.activeSelf) {
                    // total is used only to decide whether the count-up sound plays; a zero sum
                    // stays silent.
                    total += weapons[i].exp;
                    tween.Join(weapons[i].Play(0.5f));
                }
            }

            ISoundPlayer countSE = null;
            if (0 < total) {
                countSE = SoundController.PlaySE(Sound.SE.CountUp, null, null);
            }

            state.IsTapWait = true;
            tween.Play();

            // Kill(true) completes the sequence first, so every counter shows its final value; the
            // loop then ends because the tween is no longer playing.
            while (tween.IsPlaying()) {
                yield return null;
                if (!state.IsTapWait) {
                    tween.Kill(true);
                    if (countSE != null && countSE.IsPlaying) {
                        countSE.Stop();
                    }
                }
            }
            state.IsTapWait = false;
        }

    }


}
