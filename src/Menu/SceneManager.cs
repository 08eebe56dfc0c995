/*
 * Base for singleton scene controllers that expose and drive a state machine owner.
 */
using Nordatro;
using LegacyNodeCanvas.StateMachines;
using UnityEngine;

namespace Menu
{
    public class SceneManager<T> : SingletonMonoBehaviour<T> where T : SingletonMonoBehaviour<T>
    {
        [SerializeField] protected FSMOwner owner;

        public string CurrentStateName { get { return owner.currentStateName; } }
        public string LastStateName { get { return owner.lastStateName; } }


        public bool startFlag;

        /// <summary>
        /// Any key type works; its ToString text, such as an enum member's name, becomes the event
        /// name.
        /// </summary>
        public void SendEvent<K>(K key)
        {
            
            owner.SendEvent(key.ToString());
        }
    }
}
