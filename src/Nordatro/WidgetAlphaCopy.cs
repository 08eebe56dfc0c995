/*
 * Copies the NGUI widget's alpha to the CanvasGroup on the same object every frame, also in edit
 * mode.
 */
using UnityEngine;

namespace Nordatro {
	[RequireComponent (typeof(UIWidget))]
	[ExecuteInEditMode]
	[RequireComponent (typeof(CanvasGroup))]
	public class WidgetAlphaCopy : MonoBehaviour {
		[SerializeField]
		CanvasGroup canvas;
		[SerializeField]
		UIWidget widget;

		void Start() {
			Reset ();
		}

		void Update() {
			if( canvas.alpha != widget.alpha ) {
				canvas.alpha = widget.alpha;
			}
		}

		/// <summary>
		/// Fills only references not already set in the inspector.
		/// </summary>
		void Reset() {
			if (canvas == null) {
				canvas = GetComponent<CanvasGroup>();
			}
			if (widget == null) {
				widget = GetComponent<UIWidget>();
			}
		}
	}
}
