/*
 * Flags whether a camera rendered the object: LateUpdate clears it before rendering and
 * OnWillRenderObject sets it again.
 */
namespace LogChatEngine.UI
{
	using UnityEngine;

	public class WillRender : MonoBehaviour
	{
		[SerializeField]
		private bool isRender;
		public bool IsRender
		{
			get
			{
				return this.isRender;
			}
		}

		private void LateUpdate()
		{
			this.isRender = false;
		}

		private void OnWillRenderObject()
		{
			this.isRender = true;
		}
	}
}
