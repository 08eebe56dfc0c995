/*
 * Gathers the battle screen's field components that are assigned in the inspector and exposes them
 * as read-only properties. It also switches the border, magic circle and guard icon on or off, and
 * toggles its own object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
    /// <summary>
    /// Holds no state of its own beyond these references; every property returns its serialized
    /// field unchanged.
    /// </summary>
    public class ControlField : MonoBehaviour
    {
        [SerializeField] Image border;
        [SerializeField] Image magicCircle;
        [SerializeField] Image guardIcon;
        [SerializeField] BattleParty party;
        [SerializeField] EnemyHitPoint enemyHP;
        [SerializeField] GuardAttention guardAttention;
        [SerializeField] ScrollBackground scrollBG;
        [SerializeField] BuffStatus buffState;
        [SerializeField] ControlResult controlResult;

        public BattleParty Party { get { return party; } }
        public EnemyHitPoint EnemyHP { get { return enemyHP; } }
        public GuardAttention GuardAtt { get { return guardAttention; } }
        public ScrollBackground ScrollBG { get { return scrollBG; } }
        public BuffStatus BuffStatus { get { return buffState; } }
        public ControlResult Result { get { return controlResult; } }


        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void SetBorder(bool value)
        {
            // Toggles the Image's whole GameObject, not only the Image component, so any children
            // of the border appear or vanish with it.
            border.gameObject.SetActive(value);
        }

        public void SetMagicCircle(bool value)
        {
            magicCircle.gameObject.SetActive(value);
        }

        public void SetGuardIcon(bool value)
        {
            // Same pattern as the border and the magic circle: the icon's GameObject is activated
            // or deactivated.
            guardIcon.gameObject.SetActive(value);
        }
    }
}
