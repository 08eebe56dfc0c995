using UnityEngine;
using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace TitleEngine {
    [Category("Maken/Title")]
    public class TitleActionTask : ActionTask {
        /// <summary>
        /// The login state and the scene load state kept on the title scene's agent.
        /// </summary>
        protected LoginState LoginState { get { return agent.GetComponent<LoginState>(); } }
        protected ITitleState TitleState { get { return agent.GetComponent<TitleState>(); } }
    }
}
