/*
 * Empty MonoBehaviour with no behaviour of its own.
 */
namespace MedalShopEngine
{
	using UnityEngine;

	public class DebugAction : MonoBehaviour
	{
	}
}
