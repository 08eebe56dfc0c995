/*
 * Holds inspector-assigned references to a topic path, a back button and an item selector, and
 * exposes each one through a read-only property.
 */
using UnityEngine;

namespace AreaBattle.UI {
	public class FrontCanvas : MonoBehaviour {
		

		/// <summary>
		/// Each field stays null unless it is assigned in the Inspector, so its getter can return
		/// null.
		/// </summary>
		[SerializeField]
		private Nordatro.UI.TopicPath topicPath = null;
		public Nordatro.UI.TopicPath TopicPath { get { return this.topicPath; } }



		[SerializeField]
		private Global.UI.ButtonEvent backButton = null;
		public Global.UI.ButtonEvent BackButton { get { return this.backButton; } }



		[SerializeField]
		private ItemSelect itemSelect = null;
		public ItemSelect ItemSelect { get { return this.itemSelect; } }



	}// class
}// namespace
