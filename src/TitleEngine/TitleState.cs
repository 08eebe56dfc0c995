/*
 * Holds the pending scene-load operation that TitleNextLevelAction starts.
 */
namespace TitleEngine
{
    using UnityEngine;

    public class TitleState : MonoBehaviour, ITitleState
    {
        public AsyncOperation AsyncLoad { get; set; }
    }
}
