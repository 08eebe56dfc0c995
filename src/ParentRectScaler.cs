/*
 * Scales a RectTransform uniformly by the ratio of its parent's size to its own. This runs at
 * Start and again on the Update after any dimension change.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ParentRectScaler : UIBehaviour
{
	[SerializeField]
	private RectTransform self;

	[SerializeField]
	private RectTransform parent;

	private bool change;

	[Space(10f), SerializeField]
	private Vector2 defaultScale = Vector2.one;

	[SerializeField]
	private bool fitHeight = true;

	[SerializeField]
	private bool fitWidth = true;

	protected override void Start()
	{
		this.ScaleChange();
	}

	private void Update()
	{
		if (this.change)
		{
			this.ScaleChange();
			this.change = false;
		}
	}

	[ContextMenu("FitScale")]
	private void ScaleChange()
	{
		if (this.parent == null || this.self == null)
		{
			return;
		}
		// Width and height ratios of parent to self; the fit flags choose which ratio applies, and
		// with both flags off the scale is left unchanged.
		float num = this.parent.rect.width / this.self.rect.width;
		float num2 = this.parent.rect.height / this.self.rect.height;
		if (this.fitHeight && this.fitWidth)
		{
			// When both fits are on, the larger ratio is used so the parent is fully covered.
			// Example: parent 1000x1000 and self 500x250 give ratios 2 and 4, so the scale is 4.
			this.self.localScale = this.defaultScale * ((num >= num2) ? num : num2);
		}
		else if (this.fitHeight)
		{
			this.self.localScale = this.defaultScale * num2;
		}
		else if (this.fitWidth)
		{
			this.self.localScale = this.defaultScale * num;
		}
	}

	protected override void OnRectTransformDimensionsChange()
	{
		// The rescale is deferred to Update, so several changes within one frame lead to a single
		// rescale.
		this.change = true;
	}
}
