using UnityEngine;

namespace WeaponStatus.UI
{
	/// <summary>
	/// イラストのスクロール: one page for each picture of each weapon of the series (stand, damage
	/// and card art), laid out on a grid and centred page by page.
	/// </summary>
	public class PictureScroll : MonoBehaviour
	{
		[SerializeField]
		UIScrollView	scrollView		= null;

		[SerializeField]
		UIGrid			grid			= null;

		[SerializeField]
		UICenterOnChild	centerOnChild	= null;

		[SerializeField]
		Prefab			partsPrefab		= null;

		public UIScrollView ScrollView { get { return scrollView; } }

		/// <summary>
		/// The page in the centre of the view, or null before any page has been centred.
		/// </summary>
		public PictureParts CenterPictureParts
		{
			get
			{
				var centered = centerOnChild.centeredObject;
				return centered != null ? centered.GetComponent<PictureParts>() : null;
			}
		}

		/// <summary>
		/// Removes the pages of an earlier setup.
		/// </summary>
		public void Init ()
		{
			foreach (Transform child in grid.transform) {
				GameObject.Destroy(child.gameObject);
			}
		}

		/// <summary>
		/// Makes the pages for the weapons of StatusManager.Data in order, and centres the one of the
		/// current weapon's stand art. Art of a weapon above the one owned is shown as a silhouette.
		/// </summary>
		public void Setup ()
		{
			var data = StatusManager.Data;
			int owned = data.UserWeapon != null ? data.UserWeapon.weapon_id : data.CurrentWeapon.id;
			int order = 0;
			GameObject center = null;

			foreach (var weapon in data.Weapons) {
				bool isShow = weapon.id <= owned;
				foreach (PictureParts.Type type in System.Enum.GetValues(typeof(PictureParts.Type))) {
					var go = partsPrefab.CloneAsChildren(grid.transform, CloneMode.FollowParent);
					go.GetComponent<PictureParts>().Setup(order++, weapon.id, isShow, type);
					if (center == null && weapon.id == data.CurrentWeapon.id) {
						center = go;
					}
				}
			}

			grid.repositionNow = true;
			if (center != null) {
				centerOnChild.CenterOn(center.transform);
			}
		}
	}
}
