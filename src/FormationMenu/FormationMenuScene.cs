/*
 * Tracks the formation menu's load cycle as three flags. LoadStart sets isLoad, LoadFinish sets
 * isReady, and SetEnable(false) clears all three, which returns the scene to its unloaded state.
 */
using UnityEngine;
using Nordatro;

namespace FormationMenu
{
    public class FormationMenuScene : MonoBehaviour, ISceneRootEnable
    {
        [SerializeField]
        bool isLoad             = false;
        [SerializeField]
        bool isReady            = false;
        [SerializeField]
        bool isEnable           = false;


        public bool IsLoad{ get{ return isLoad; } }
        public bool IsReady{ get{ return isReady; } }
        public bool IsEnable{ get{ return isEnable; } }
        

        /// <summary>
        /// isReady is reset so a reload waits for LoadFinish again before FormationMenuAction
        /// switches.
        /// </summary>
        public void LoadStart()
        {
            isLoad              = true;
            isReady             = false;
        }
        public void LoadFinish()
        {
            isReady             = true;
        }


        public void SetEnable(bool value)
        {
            isEnable            = value;
            if(!value)
            {
                isLoad          = false;
                isReady         = false;
            }
        }
    }
}
