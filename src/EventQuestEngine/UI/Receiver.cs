/*
 * Exposes the white mask to other code and switches its own game object on or off.
 */
using UnityEngine;

namespace EventQuestEngine.UI
{
    public class Receiver : MonoBehaviour
    {
        [SerializeField]
        WhiteMask whiteMask = default;

        public WhiteMask WhiteMask => whiteMask;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }
    }
}
