/*
 * Holds the member scroll view and keeps its NGUI widget the same size as its RectTransform.
 * CreateSlide instantiates the scroll view prefab under this object, fills it with member entries
 * and points the drag area at it; Clear destroys it and unlinks the drag area.
 */
using UnityEngine;

namespace GuildEngine
{
	public class GuildMemberFrame : MonoBehaviour
	{
		[SerializeField] private RectTransform trans;
		[SerializeField] private UIWidget widget;
		[SerializeField] private GameObject scrollViewPrefab;
		[SerializeField] private UIDragScrollView dragView;

		GuildMemberScrollView memberScrollView;

		int width;
		int height;
		Vector3 size;

		public void CreateSlide()
		{
			GameObject value = Instantiate(scrollViewPrefab);
			value.transform.parent = transform;
			value.transform.localPosition = Vector3.zero;
			value.transform.localScale = Vector3.one;
			memberScrollView = value.GetComponent<GuildMemberScrollView>();

			memberScrollView.CreateMemberJobs();


			this.dragView.scrollView = value.GetComponent<UIScrollView>();
		}

		public void Clear()
		{
			if(this.memberScrollView != null)
				Destroy(this.memberScrollView.gameObject);
			this.memberScrollView = null;
			this.dragView.scrollView = null;
		}

		void Awake()
		{
			// Syncs the widget size once before the first frame is drawn.
			Update();
		}

		void Update()
		{
			if (trans == null || widget == null )return;

			// Rect sizes are truncated to whole pixels, e.g. a width of 320.8 becomes 320.
			width = (int)trans.rect.width;
			height = (int)trans.rect.height;

			if (widget.width != width)widget.width = width;
			if (widget.height != height)widget.height = height;
		}
	}
}
