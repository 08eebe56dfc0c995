/*
 * Invokes onEvent when an NGUI press is released, not when it begins.
 */
using UnityEngine;
using UnityEngine.Events;

public class SliderSubmit : MonoBehaviour
{
    [SerializeField]
    UnityEvent onEvent;

    void OnPress(bool isDown)
    {
        if (isDown == false) {
            this.onEvent.Invoke();
        }
    }
}
