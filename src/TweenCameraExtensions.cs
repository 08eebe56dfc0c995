/*
 * Creates a one-second float tween bound to a camera's orthographicSize; it starts and ends at the
 * current size, so it changes nothing until the caller sets an end value.
 */
using DaikonForge.Tween;
using UnityEngine;

/// <summary>
/// Cameraで使用するTweenの拡張
/// </summary>
public static class TweenCameraExtensions {

    /// <summary>
    /// orthographicSizeのTweenを作成.
    /// </summary>
    /// <param name="camera">Tweenを作成する対象のCamera</param>
    /// <returns>作成したTweenを返す.</returns>
	public static Tween<float> TweenOrthographicSize(this Camera camera)
	{
		var tween = Tween<float>.Obtain()
			.SetStartValue(camera.orthographicSize)
			.SetEndValue(camera.orthographicSize)
			.SetDuration(1.0f)
			.OnExecute(currentValue => { camera.orthographicSize = currentValue; });
		
		return tween;
	}
}
