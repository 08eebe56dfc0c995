/*
 * Unity component that exposes its inspector-assigned switchResultUI sequence through a read-only
 * property.
 */
using UnityEngine;
using Flux;

namespace BattleEngine.UI
{
    public class Sequence : MonoBehaviour
    {
        public FSequence SwitchResultUI { get { return switchResultUI; } }

        [SerializeField]
        private FSequence switchResultUI;
    }
}
