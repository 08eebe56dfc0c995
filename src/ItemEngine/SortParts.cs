/*
 * Shows or hides a panel by setting its animator's IsShow bool.
 */
using UnityEngine;

namespace ItemEngine
{
    public class SortParts : MonoBehaviour
    {
        [SerializeField] private Animator _animator;

        public void TweenEnable(bool value)
        {
            _animator.SetBool("IsShow", value);
        }

        public void OnChangeButton()
        {

        }
    }
}
