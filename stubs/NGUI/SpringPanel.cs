// Stand-in for the NGUI plug-in: SpringPanel, here only its finish callback type.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();
}
