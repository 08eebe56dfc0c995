/*
 * Keeps the assigned canvasRect's scale equal to the enclosing Canvas's scale and its sizeDelta
 * equal to this object's rect size, also in edit mode. It re-syncs on start, on enable and
 * whenever this rect's dimensions change.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[ExecuteInEditMode, RequireComponent(typeof(RectTransform))]
public class CanvasScaleSync : UIBehaviour {
    [SerializeField]
    RectTransform canvasRect;
    RectTransform selfRect;
    RectTransform rootRect;
    Vector2 rectSize;

    protected override void Start() {
        SyncScale();
        base.Start();
    }

    protected override void OnEnable() {
        SyncScale();
        base.OnEnable();
    }

    protected override void OnRectTransformDimensionsChange() {
        // Dimension changes on an inactive object are ignored.
        if (gameObject.activeInHierarchy)
            SyncScale();

        base.OnRectTransformDimensionsChange();
    }

    void SyncScale() {
        if (canvasRect == null)
            return;

        if (selfRect == null)
            selfRect = GetComponent<RectTransform>();

        // Cached after the first lookup, so a later reparent keeps the old Canvas.
        if (rootRect == null)
            rootRect = GetComponentInParent<Canvas>().GetComponent<RectTransform>();

        if (rootRect != null && canvasRect != null) {
            rectSize.x = selfRect.rect.width;
            rectSize.y = selfRect.rect.height;

            // Assigning only on difference avoids needless writes.
            if (canvasRect.localScale != rootRect.localScale)
                canvasRect.localScale = rootRect.localScale;

            if (canvasRect.sizeDelta != rectSize)
                canvasRect.sizeDelta = rectSize;
        }
    }
}
