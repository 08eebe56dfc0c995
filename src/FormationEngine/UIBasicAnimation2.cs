using UnityEngine;

namespace FormationEngine
{
	/// <summary>
	/// Shows a list cell: the cell's alpha (its UIWidget or UIPanel, which its children follow)
	/// moves toward value over duration seconds. JobMaker sets value to 1 once the cell's frame is
	/// built, so the cells of a batch appear as they are filled.
	/// </summary>
	public class UIBasicAnimation2 : MonoBehaviour
	{
		[SerializeField]
		private float duration = 0.2f;

		/// <summary>
		/// The alpha the cell moves to, from 0 (hidden) to 1 (shown).
		/// </summary>
		public float value;

		private UIRect rect;

		void Awake()
		{
			rect = GetComponent<UIRect>();
		}

		void Update()
		{
			if (rect == null || rect.alpha == value) return;

			// With no duration the cell takes the value at once.
			rect.alpha = duration <= 0f ? value : Mathf.MoveTowards(rect.alpha, value, Time.deltaTime / duration);
		}
	}
}
