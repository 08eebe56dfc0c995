/*
 * Holds the front-layer unlock dialog and dungeon map for other code to reach, and switches the
 * front camera on and off together with the canvas.
 */
using UnityEngine;

namespace EventQuestEngine.UI
{
    public class FrontCanvas : MonoBehaviour
    {
        [SerializeField]
        GameObject frontCamera = default;
        [SerializeField]
        EventUnlock eventUnlock = default;
        [SerializeField]
        DungeonMap dungeonMap   = default;

        public EventUnlock EventUnlock => eventUnlock;
        public DungeonMap DungeonMap => dungeonMap;

        public void SetActive(bool value)
        {
            frontCamera.SetActive(value);
            gameObject.SetActive(value);
        }
    }
}
