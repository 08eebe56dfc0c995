using UnityEngine;
using UnityEditor;
using System.Collections.Generic;

namespace Menu
{
    public class SceneEditor : MonoBehaviour
    {

        [SerializeField] string sceneName;
        [SerializeField] List<string> stateNames = new List<string>();
        public string SceneName { get { return sceneName; } }
        public List<string> StateNames { get { return stateNames; } }

        static string sceneTemplate =
@"using UnityEngine;
using System.Collections;

namespace ###Engine
{
    public class ###Scene : Menu.NC.SceneManager<###Scene>, Maken.ISceneRootEnable
    {
        [SerializeField] bool isReady;
        [SerializeField] bool isEnable;

        public bool IsReady { get { return isReady; } }
        public bool IsEnable { get { return isEnable; } }

        public void LoadStart()
        {
            isReady = false;
            startFlag = true;
        }

        public void LoadFinish()
        {
            Maken.SceneManager.SetLoading(false);
            isReady = true;
        }

        public void SetEnable(bool value)
        {
            isEnable = value;
            if (!value)
            {
                startFlag = value;
                isReady = value;
            }
        }

        public enum SceneSendKey
        {
            Standby,
        }
    }
}";

        static string actionTemplate =
@"using UnityEngine;
using System.Collections;
using LegacyNodeCanvas;
using Menu;

namespace ###Engine
{
    [Category(""SceneManager"")]
    public class ###Action : Maken.SceneActionTask
    {
        protected override void OnExecute()
        {
            ###Scene.Instance.LoadStart();
        }

        protected override void OnUpdate()
        {
            if(###Scene.Instance.IsReady) {
                SwitchScene(###Scene.Instance);
            }
        }
    }
}";

        public static string SceneTemplate { get { return sceneTemplate; } }
        public static string ActionTemplate { get { return actionTemplate; } }

        static string conditionTemplate =
@"using UnityEngine;
using System.Collections;
using NodeCanvas;
using ParadoxNotion;
using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace ###Engine
{
    [Category(""###"")]
    [EventReceiver(""OnCustomEvent"")]
    public class ###SceneCondition : ConditionTask
    {
        [SerializeField]
        public ###Scene.SceneSendKey sendKey;

        protected override string info
        {
            get { return ""["" + sendKey.ToString() + ""]""; }
        }

        protected override bool OnCheck()
        {
            return false;
        }

        public void OnCustomEvent(EventData receivedEvent)
        {
            if (receivedEvent.name == sendKey.ToString())
            {
                YieldReturn(true);
            }
        }


#if UNITY_EDITOR

        protected override void OnTaskInspectorGUI()
        {
            DrawDefaultInspector();
            if (Application.isPlaying && GUILayout.Button(""Debug Receive"")){
                OnCustomEvent( new EventData(sendKey.ToString()));
            }
        }

#endif

    }
}";

        public static string ConditionTemplate { get { return conditionTemplate; } }

        static string standbyTemplate =
@"using UnityEngine;
using System.Collections.Generic;
using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace ###Engine
{
    [Category(""###"")]
    public class ###StandbyAction : ActionTask
    {
        protected override void OnExecute()
        {
        }

        protected override void OnUpdate()
        {
            if (###Scene.Instance.startFlag)
            {
                //###Scene.Instance.SendEvent(###Scene.SceneSendKey.Standby);
            }
        }

        protected override void OnStop()
        {
        }
    }
}
";
        public static string StandbyTemplate { get { return standbyTemplate; } }

        static string standbyCheckTemplate =
@"using UnityEngine;
using System.Collections.Generic;
using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace ###Engine
{
    [Category(""###"")]
    public class ###StandbyCheckAction : ActionTask
    {
        protected override void OnExecute()
        {
        }

        protected override void OnUpdate()
        {
            if (!###Scene.Instance.startFlag && ###Scene.Instance.CurrentStateName != ""Standby"")
            {
                ###Scene.Instance.SendEvent(###Scene.SceneSendKey.Standby);
            }
        }

        protected override void OnStop()
        {
        }
    }
}
";
        public static string StandbyCheckTemplate { get { return standbyCheckTemplate; } }

        static string generalUiTemplate =
@"using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace ###Engine
{
    public class GeneralUI : MonoBehaviour
    {
        [SerializeField] GameObject footer;
        [SerializeField] GameObject header;
        [SerializeField] Text headerText;

        public void FooterActive(bool value)
        {
            footer.SetActive(value);
        }

        public void HeaderActive(bool value)
        {
            header.SetActive(value);
        }

        public void SetHeaderText(string _text)
        {
            headerText.text = _text;
        }

        public void OnBackButton()
        {
            switch (###Scene.Instance.CurrentStateName)
            {
                default:
                    break;
            }
        }
    }
}
";
        public static string GeneralUiTemplate { get { return generalUiTemplate; } }

        static string actionsTemplate =
@"using UnityEngine;
using System.Collections.Generic;
using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace ###Engine
{
    [Category(""###"")]
    public class ###%%%Action : ActionTask
    {
        protected override void OnExecute()
        {
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
        }
    }
}
";
        public static string ActionsTemplate { get { return actionsTemplate; } }

        static string loadTemplate =
@"using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace ###Engine
{
    [Category(""###"")]
    public class ###LoadAction : ActionTask
    {
        IEnumerator load;
        IEnumerator Load()
        {
            Maken.SceneFront.TryShowLoading(true);
            bool isApi = true;
            
            //API
            isApi = false;

            while (isApi) { yield return null; }

            Maken.SceneFront.TryShowLoading(false);
        }

        protected override void OnExecute()
        {
            load = Load();
        }

        protected override void OnUpdate()
        {
            if (load == null)
            {
                //次のステートへ
            }
            else
            {
                if (!load.MoveNext())
                {
                    load = null;

                    //LoadFinish
                }
            }
        }
        
    }
}
";
        public static string LoadTemplate { get { return loadTemplate; } }

    }

}
