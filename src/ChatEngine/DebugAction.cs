/*
 * An empty component with no fields or behavior of its own.
 */
namespace ChatEngine
{
    using UnityEngine;

    public class DebugAction : MonoBehaviour
    {

    }
}
