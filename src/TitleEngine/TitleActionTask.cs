using UnityEngine;
using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace TitleEngine {
    [Category("Maken/Title")]
    public class TitleActionTask : ActionTask {}
}
