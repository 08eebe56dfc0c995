// Stand-in for the NGUI plug-in: UIDragCamera, hands the presses and drags on its object to a draggable camera.
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;

	void Start() { if (draggableCamera == null) draggableCamera = NGUITools.FindInParents<UIDraggableCamera>(transform); }

	void OnPress(bool pressed) { if (draggableCamera != null && enabled) draggableCamera.Press(pressed); }
	void OnDrag(Vector2 delta) { if (draggableCamera != null && enabled) draggableCamera.Drag(delta); }
	void OnScroll(float delta) { if (draggableCamera != null && enabled) draggableCamera.Scroll(delta); }
}
