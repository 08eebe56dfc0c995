/*
 * Toggles the event background object on and off.
 */
using Nordatro;
using UnityEngine;

namespace EventQuestEngine.UI
{
    public class EventBG : MonoBehaviour
    {
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }
    }
}
