/*
 * A singleton that gives static access to the formation menu's state machine, scene flags and UI.
 * Each property reads Instance, so it works only while the manager exists.
 */
using UnityEngine;

namespace FormationMenu
{
    using Nordatro;

    public class FormationMenuManager : SingletonMonoBehaviour<FormationMenuManager>
    {
        [SerializeField]
        FormationMenuFSM fsm    = null;
        [SerializeField]
        FormationMenuScene scene= null;
        [SerializeField]
        FormationMenuUI uiCanvas= null;

        public static FormationMenuFSM State{ get{ return Instance.fsm; } }
        public static FormationMenuScene Scene{ get{ return Instance.scene; } }
        public static FormationMenuUI UI{ get{ return Instance.uiCanvas; } }
    }
}
