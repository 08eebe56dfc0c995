/*
 * Enables or disables the serialized box collider, keeping values saved under the field's former
 * name.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace CollectionEngine.UI
{
	public class DragCanvas : MonoBehaviour
	{
		[FormerlySerializedAs("collider"), SerializeField] BoxCollider boxCollider;

		//--- Public ---
		public void EnableDrag(bool value)
		{
			boxCollider.enabled = value;
		}
	}
}
