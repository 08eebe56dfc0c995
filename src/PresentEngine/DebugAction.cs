/*
 * Empty MonoBehaviour with no members, so attaching it adds no behaviour.
 */
using UnityEngine;


namespace PresentEngine
{
	public class DebugAction : MonoBehaviour {
	}
}
