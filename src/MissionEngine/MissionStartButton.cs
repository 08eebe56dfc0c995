/*
 * Gates the start action of the deck screen. SetEnable turns the box collider on or off and tints
 * the image white or gray, and MissionStart raises Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

namespace MissionEngine
{
	public class MissionStartButton : MonoBehaviour
	{
		[SerializeField]
		private Image image;
		[FormerlySerializedAs("collider")]
		[SerializeField]
		private BoxCollider boxCollider;

		public void SetEnable(bool value)
		{
			boxCollider.enabled = value;
			image.color = value == true ? Color.white : Color.gray;
		}

		public void MissionStart()
		{
			MissionScene.State.SendEvent(MissionSendKey.Start);
		}
	}
}
