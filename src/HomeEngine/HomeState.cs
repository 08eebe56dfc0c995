/*
 * Wraps the home screen's NodeCanvas state machine owner, exposing boolean checks on which named
 * state is current or was previous. It also holds one HomeData and one HomeAsset for as long as
 * the component lives. Transitions are requested by pushing a HomeSendKey through SendEvent, and
 * ConditionEvent tasks in the graph compare that key against their own.
 */
using Model;
using NodeCanvas.StateMachines;
using ParadoxNotion;
using ParadoxNotion.Design;
using UnityEngine;

namespace HomeEngine
{
    public class HomeState : MonoBehaviour
    {
        /// <summary>
        /// Every state check compares this owner's state name with a literal string, so renaming a
        /// state in the graph makes the matching property return false without any error.
        /// </summary>
        [SerializeField] FSMOwner owner;
        HomeData _data = new HomeData();
        HomeAsset _asset = new HomeAsset();

        public bool IsStandby
        {
            get { return owner.currentStateName == "Standby"; }
        }
        public bool IsSetup
        {
            get { return owner.currentStateName == "Setup"; }
        }
        public bool IsHomeTop
        {
            get { return owner.currentStateName == "Home"; }
        }
        public bool IsQuestMenu
        {
            get { return owner.currentStateName == "Menu"; }
        }
        public bool IsQuestSelect
        {
            get { return owner.currentStateName == "Select"; }
        }
        public bool IsMultiEntry
        {
            get { return owner.currentStateName == "MultiEntry"; }
        }
        public bool IsMultiRecruit
        {
            get { return owner.currentStateName == "MultiRecruit"; }
        }
        public bool IsPreviousMultiRecruit
        {
            get { return owner.previousStateName == "MultiRecruit"; }
        }
        public bool IsPreviousRedirect
        {
            get { return owner.previousStateName == "Redirect"; }
        }
        public HomeData Data
        {
            get { return _data; }
        }
        public HomeAsset Asset
        {
            get { return _asset; }
        }
        /// <summary>
        /// The event goes out with a null name and the key as its value; ConditionEvent matches on
        /// the value alone.
        /// </summary>
        public void SendEvent(Task.HomeSendKey key)
        {
            owner.SendEvent<Task.HomeSendKey>(null, key);
        }
    }
}
