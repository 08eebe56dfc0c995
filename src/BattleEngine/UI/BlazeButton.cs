/*
 * A flick button that fires onAction when a press is dragged far enough from the button's pivot
 * and released. OnPointerDown arms a touch only when the battle allows it, OnDrag records where
 * the pointer is in the button's local space, and OnPointerUp checks that distance before
 * disarming.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace BattleEngine.UI
{
    public class BlazeButton : MonoBehaviour,
	IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
	[SerializeField]
	UnityEngine.UI.Image buttonSprite;

	[SerializeField]
	UnityEngine.Events.UnityEvent onAction;

	public bool IsTouch { get; private set; }
	Vector3 lastTapPos;

        /// <summary>
        /// Turning the component off also drops any touch in progress, so a press started while
        /// enabled cannot fire after a disable.
        /// </summary>
        public void SetEnabled(bool value)
        {
	    if (enabled != value)
	    {
		enabled = value;
		if (!value)
		{
		    Cancel();
		}
	    }
        }

	public void Cancel()
	{
	    IsTouch = false;
	}

	/// <summary>
	/// A press is refused while touch is forbidden, while blaze is locked, or while the main
	/// player's IsMez flag is set; IsTouch then stays false and OnPointerUp returns at once.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
	{
	    if (BattleManager.Instance.IsTouchForbid())
		return;

	    if (BattleManager.Data.Blaze.IsLock)
		return;

	    var player = BattleManager.Data.Players.MainPlayer;
	    if (player.Data.Wait.IsMez)
		return;

	    IsTouch = true;
	    // Resetting to the pivot means a tap with no drag can never pass the threshold in
	    // OnPointerUp.
	    lastTapPos = Vector3.zero;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
	    if (IsTouch == false)
		return;

	    // Both limits are 0.4 times the sprite's preferred width: with a width of 200 the limit is
	    // 80, so a drag that ends at local (90, 10) fires, while one that ends at (60, 70) does
	    // not.
	    var width = buttonSprite.preferredWidth * 0.4f;
	    var height = buttonSprite.preferredWidth * 0.4f;
	    if (width < Mathf.Abs(lastTapPos.x)
		|| height < Mathf.Abs(lastTapPos.y))
	    {
		onAction.Invoke();
	    }

	    IsTouch = false;
	}

	public void OnDrag(PointerEventData eventData)
	{
	    var camera = eventData.pressEventCamera;
	    // The screen position goes to world space through the press camera, then into this
	    // transform's local space, so lastTapPos is an offset from the button's pivot.
	    lastTapPos = camera.ScreenToWorldPoint(eventData.position);
	    lastTapPos = transform.InverseTransformPoint(lastTapPos);
	}
    }
}
