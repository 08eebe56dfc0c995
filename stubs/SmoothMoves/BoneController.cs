// Replacement for the SmoothMoves plug-in: BoneController, the component on each bone of a bone animation.
using UnityEngine;

namespace SmoothMoves
{
	public class BoneController : MonoBehaviour
	{
	}
}
