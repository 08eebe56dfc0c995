/*
 * At Start, scans the direct children in order and applies sceneEnable to the ISceneRootEnable of
 * the first child that has one; later children are untouched, and nothing happens if no child has
 * one.
 */
using ELG;
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro
{
    public class SubSceneEnable : MonoBehaviour
    {
        [SerializeField]
        private bool sceneEnable;

        Transform _transform;
        Transform Transform { get { return _transform ?? (_transform = transform); } }

        void Start()
        {
            for (int i = 0, n = Transform.childCount; i < n; ++i)
            {
                Transform child = Transform.GetChild(i);

                ISceneRootEnable iSceneRootEnable = child.GetComponent(typeof(ISceneRootEnable)) as ISceneRootEnable;
                if (iSceneRootEnable != null)
                {
                    iSceneRootEnable.SetEnable(sceneEnable);
                    break;
                }
            }
        }
    }
}
