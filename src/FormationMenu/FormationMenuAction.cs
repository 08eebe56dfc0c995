/*
 * A scene action that loads the FormationMenu scene additively if its manager does not yet exist.
 * It then calls the scene's LoadStart, and switches to the scene once it reports ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FormationMenu
{
    using Nordatro;

    public class FormationMenuAction : SceneActionTask
    {
        IEnumerator loadStart = null;


        protected override void OnExecute()
        {
            loadStart = LoadStart();
            // The first MoveNext runs at once, so a scene that is already loaded gets LoadStart
            // during OnExecute.
            loadStart.MoveNext();
        }
        protected override void OnUpdate()
        {
            if(loadStart != null)
            {
                // While loading is still in progress, each update only advances the coroutine.
                if(loadStart.MoveNext()){ return; }
                loadStart = null;
            }


            if(FormationMenuManager.Scene.IsReady)
            {
                SwitchScene(FormationMenuManager.Scene);
            }
        }


        IEnumerator LoadStart()
        {
            if(!FormationMenuManager.HasInstance)
            {
                SceneFront.TryShowLoading();

                var load = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("FormationMenu", LoadSceneMode.Additive);
                // Checks the async load once per OnUpdate until it is done.
                while(!load.isDone){ yield return null; }
            }

            
            FormationMenuManager.Scene.LoadStart();
        }
    }
}
