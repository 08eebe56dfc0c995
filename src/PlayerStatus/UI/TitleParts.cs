/*
 * One title row, used either in the scroll list or for the current title. UpdateItem maps a list
 * index to a title id through SortUserTitleIds and shows that title. Setup fills the texts and,
 * when the button parts are present, greys out and blocks the row of the current title. OnSelect
 * stores the row's id for ActionTitle.Change.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using Manager = PlayerStatus.Manager;
using Global.UI;

namespace PlayerStatus.UI {
	public class TitleParts : MonoBehaviour, IReuseItem {
		[SerializeField]
		private Text titleId;
		[SerializeField]
		private Text titleName;
		[SerializeField]
		private Text titleDescription;
		[SerializeField]
		private Image buttonImage;
		[SerializeField]
		private ButtonEvent buttonEvent;

		private Model.Title title;

		public void UpdateItem (int count) {
			var id = Manager.Data.SortUserTitleIds[count];
			Setup (Manager.Data.GetUserTitle (id).title);
		}

		public void Setup (Model.Title title) {
			this.title = title;
			titleId.text = title.number.ToString ();
			titleName.text = title.name;
			titleDescription.text = title.description;
			if (buttonEvent != null && buttonImage != null) {
				var current = Manager.Data.CurrentTitle.id == title.id;
				buttonEvent.SetTaboo (current);
				buttonImage.color = !current ? Color.white : Color.gray;
			}
		}

		public void OnSelect () {
			Manager.State.TitleId = title.id;
		}
	}
}
