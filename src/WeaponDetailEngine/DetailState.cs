using UnityEngine;

namespace WeaponDetailEngine
{
    /// <summary>
    /// The weapon detail's state machine: the tab and zoom buttons send their key's name to it.
    /// </summary>
    public class DetailState : MonoBehaviour
    {
        [SerializeField] private NodeCanvas.StateMachines.FSMOwner owner;

        public string CurrentStateName { get { return owner.currentStateName; } }

        public void SendEvent(DetailSendKey key)
        {
            owner.SendEvent(key.ToString());
        }
    }
}
