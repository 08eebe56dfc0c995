/*
 * Component exposing only a public integer, sequence, for other code.
 */
using UnityEngine;

namespace Nordatro
{
	public class TutorialImage : MonoBehaviour
	{
		public int sequence;
	}
}
