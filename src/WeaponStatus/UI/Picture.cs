/*
 * Holds the illustration scroll. Setup clones the scroll prefab as a child, initialises it and
 * links it to the drag view. Clear destroys it and unlinks it. DragEnable switches the collider,
 * drag view and pagination animator together. Scroll is non-null only between Setup and Clear, and
 * the zoom actions read it in that time.
 */
using UnityEngine;


namespace WeaponStatus.UI
{
	/// <summary>
	/// イラストスクロール管理.
	/// </summary>
	public class Picture : MonoBehaviour
	{

		[SerializeField]
		Prefab			scrollPrefab	= null;
		
		[SerializeField, Space(10f)]
		Animator		paginate		= null;

		[SerializeField]
		BoxCollider		scrollCollider	= null;

		[SerializeField]
		UIDragScrollView	dragView		= null;


		[SerializeField]
		PictureScroll	pictureScroll	= null;
		public PictureScroll	Scroll		{ get { return pictureScroll; } }
		

		public void SetActive (bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void DragEnable (bool value)
		{
			this.scrollCollider.enabled = value;

			this.dragView.enabled = value;

			paginate.SetBool("IsShow", value);
		}
		
		public void Setup ()
		{
			var scroll = scrollPrefab.CloneAsChildren(this.transform, CloneMode.FollowParent);
			pictureScroll = scroll.GetComponent<PictureScroll>();
			// Init is called before Setup, and only then is its ScrollView handed to the drag
			// view.
			pictureScroll.Init();
			pictureScroll.Setup();
			dragView.scrollView = pictureScroll.ScrollView;
		}

		public void Clear ()
		{
			// When no scroll exists, Clear only resets the references.
			if (pictureScroll != null) {
				GameObject.Destroy(pictureScroll.gameObject);
			}
			this.pictureScroll	= null;
			this.dragView.scrollView = null;
		}


	}
}
