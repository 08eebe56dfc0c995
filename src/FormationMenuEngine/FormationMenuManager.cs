/*
 * Scene manager for the formation menu that holds its serialized UI component and names the two
 * events the menu's tasks send.
 */
using UnityEngine;
using Nordatro;

namespace FormationMenuEngine
{
    public class FormationMenuManager : Menu.SceneManager<FormationMenuManager>
    {
        public enum SceneSendKey
        {
            Standby,
            Menu,
        }

        
        [SerializeField]
        private FormationMenuUI menuUI;
        public FormationMenuUI MenuUI { get { return menuUI; } }

    }
}
