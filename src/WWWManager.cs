/*
 * A component whose single method, AddCoroutine, has an empty body.
 */
using UnityEngine;

public class WWWManager : MonoBehaviour
{
	public void AddCoroutine() {
	}
}
