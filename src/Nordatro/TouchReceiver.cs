/*
 * Logs press events and activation changes to the Unity console; SetActive also toggles this
 * GameObject.
 */
using UnityEngine;

namespace Nordatro
{
    public class TouchReceiver : MonoBehaviour
    {
        void OnPress(bool isDown)
        {
            Debug.Log("TouchReceiver:" + isDown);
        }

        public void SetActive(bool value)
        {
            Debug.Log("->" + name + ":" + value);
            gameObject.SetActive(value);
        }
    }
}
