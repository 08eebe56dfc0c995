/*
 * Presents the weapons dropped in a battle. It clones one RewardWeaponUnit per weapon into a grid,
 * slides the panel in and out through an Animator, and reveals the units in turn. Setup must run
 * before Play, because Play reads the unit list that Setup builds. ShowReward and HideReward are
 * coroutines that end when the Animator finishes its In state or returns to Idle. Play staggers
 * the reveal tweens and, at each newly obtained weapon, stops to run the weapon cut scene before
 * going on.
 */
namespace BattleEngine.UI
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;

    public class RewardWeapon : MonoBehaviour
    {
        [SerializeField]
        private global::Prefab weaponPrefab = null;

        [SerializeField]
        private Animator animator = null;

        [SerializeField]
        private GridLayoutGroup grid = null;

        [SerializeField]
        private GameObject paginate = null;

        private List<RewardWeaponUnit> units = null;

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        public void PaginateEnable(bool value)
        {
            this.paginate.SetActive(value);
        }

        public void Setup(ResultDrops result)
        {
            // Units are kept in drop order, so Play can stagger them by index.
            this.units = new List<RewardWeaponUnit>();

            Transform trans = this.grid.transform;
            // The prefab's own scale is read once and applied to every clone.
            Vector3 scale = this.weaponPrefab.Transform.localScale;

            foreach (ResultDropWeapon weapon in result.Weapons)
            {
                GameObject unit = this.weaponPrefab.CloneAsChildren(trans, CloneMode.FollowParent);

                unit.transform.localScale = scale;

                RewardWeaponUnit action = unit.GetComponent<RewardWeaponUnit>();
                action.Setup(weapon);

                this.units.Add(action);
            }
        }

        public IEnumerator ShowReward()
        {
            this.animator.SetBool("IsShow", true);

            while (true)
            {
                AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);

                // Polls once per frame until the In state has played through once, that is, until
                // normalized time reaches 1.
                if (info.IsName("In") && 1f <= info.normalizedTime)
                {
                    break;
                }

                yield return null;
            }
        }

        public IEnumerator HideReward()
        {
            this.animator.SetBool("IsShow", false);

            while (true)
            {
                AnimatorStateInfo info = this.animator.GetCurrentAnimatorStateInfo(0);

                // Hiding counts as done once the Animator is back in Idle, not when an out state
                // ends.
                if (info.IsName("Idle"))
                {
                    break;
                }

                yield return null;
            }
        }

        public IEnumerator Play()
        {
            DG.Tweening.Sequence sequence = null;

            // Unit i starts at 0.1 s times i inside the current sequence, so units 0, 1 and 2
            // start at 0, 0.1 and 0.2 s. The index keeps counting after a new weapon, so a unit 3
            // that opens a fresh sequence starts 0.3 s into it.
            for (int i = 0; i < this.units.Count; ++i)
            {
                if (sequence == null)
                {
                    sequence = DOTween.Sequence();
                }

                sequence.Insert(0.1f * i, this.units[i].ShowTween());

                // A new weapon flushes the batch. The sequence so far, including this unit, is
                // played and awaited, then this weapon's cut scene runs before any later unit is
                // added.
                if (this.units[i].Drop.Status == DropStatus.New)
                {
                    sequence.Play();

                    while (sequence.IsPlaying() == true)
                    {
                        yield return null;
                    }

                    CutScene cutscene = BattleManager.UI.Root.CutScene;

                    IEnumerator newDrop = cutscene.WeaponNew.Play(this.units[i].Drop);

                    // The cut scene coroutine is stepped with MoveNext, one frame per step, so
                    // Play does not continue until it has finished.
                    while (newDrop.MoveNext() == true)
                    {
                        yield return null;
                    }

                    // Clearing the reference makes the next unit start a new sequence.
                    sequence = null;
                }
            }

            // Plays the units left after the last new weapon. The sequence is null when there were
            // no units or when the last unit was new.
            if (sequence != null)
            {
                sequence.Play();

                while (sequence.IsPlaying() == true)
                {
                    yield return null;
                }
            }
        }
    }
}
