/*
 * Creates DaikonForge tweens for NGUI widget properties: alpha, color, fillAmount and uvRect. Each
 * method obtains a Tween of the property's type, sets both start and end to the current value and
 * the duration to one second, and registers an OnExecute callback that writes each interpolated
 * value back to the target. As returned, a tween leaves the target unchanged until the caller sets
 * a different end value.
 */
using DaikonForge.Tween;
using UnityEngine;

/// <summary>
/// NGUIで使用するTweenの拡張
/// </summary>
public static class TweenNguiExtensions {
    
    /// <summary>
    /// UIWidgetのalphaのTweenを作成.
    /// </summary>
    /// <param name="widget">Tweenを作成する対象のUIWidget</param>
    /// <returns>作成したTweenを返す.</returns>
	public static Tween<float> TweenAlpha(this UIWidget widget)
	{
		// The widget is captured by the callback, and each step writes the interpolated alpha to
		// UIWidget.alpha.
		var tween = Tween<float>.Obtain()
			.SetStartValue(widget.alpha)
			.SetEndValue(widget.alpha)
			.SetDuration(1.0f)
			.OnExecute(currentValue => { widget.alpha = currentValue; });
		
		return tween;
	}
    /// <summary>
    /// UISpriteのalphaのTweenを作成.
    /// </summary>
    /// <param name="sprite">Tweenを作成する対象のUISprite</param>
    /// <returns>作成したTweenを返す.</returns>
	public static Tween<float> TweenAlpha(this UISprite sprite)
	{
		// The same pattern for UISprite alpha; start and end are read once, when the tween is
		// created.
		var tween = Tween<float>.Obtain()
			.SetStartValue(sprite.alpha)
			.SetEndValue(sprite.alpha)
			.SetDuration(1.0f)
			.OnExecute(currentValue => { sprite.alpha = currentValue; });
		
		return tween;
	}
    /// <summary>
    /// UISpriteのcolorのTweenを作成.
    /// </summary>
    /// <param name="sprite">Tweenを作成する対象のUISprite</param>
    /// <returns>作成したTweenを返す.</returns>
	public static Tween<Color> TweenColor(this UISprite sprite)
	{
		// The whole color, alpha included, is interpolated and assigned on each step.
		var tween = Tween<Color>.Obtain()
			.SetStartValue(sprite.color)
			.SetEndValue(sprite.color)
			.SetDuration(1.0f)
			.OnExecute(currentValue => { sprite.color = currentValue; });
		
		return tween;
	}
    /// <summary>
    /// UISpriteのfillAmountのTweenを作成.
    /// </summary>
    /// <param name="sprite">Tweenを作成する対象のUISprite</param>
    /// <returns>作成したTweenを返す.</returns>
	public static Tween<float> TweenFill(this UISprite sprite)
	{
		// The fillAmount values are written exactly as the interpolation produces them.
		var tween = Tween<float>.Obtain()
			.SetStartValue(sprite.fillAmount)
			.SetEndValue(sprite.fillAmount)
			.SetDuration(1.0f)
			.OnExecute(currentValue => { sprite.fillAmount = currentValue; });
		
		return tween;
	}
    /// <summary>
    /// UITextureのalphaのTweenを作成.
    /// </summary>
    /// <param name="sprite">Tweenを作成する対象のUITexture</param>
    /// <returns>作成したTweenを返す.</returns>
	public static Tween<float> TweenAlpha(this UITexture sprite)
	{
		// UITexture alpha is read at creation for both ends of the tween.
		var tween = Tween<float>.Obtain()
			.SetStartValue(sprite.alpha)
			.SetEndValue(sprite.alpha)
			.SetDuration(1.0f)
			.OnExecute(currentValue => { sprite.alpha = currentValue; });
		
		return tween;
	}
    /// <summary>
    /// UITextureのcolorのTweenを作成.
    /// </summary>
    /// <param name="sprite">Tweenを作成する対象のUITexture</param>
    /// <returns>作成したTweenを返す.</returns>
	public static Tween<Color> TweenColor(this UITexture sprite)
	{
		// Interpolating between equal colors leaves the texture unchanged until an end color is
		// set.
		var tween = Tween<Color>.Obtain()
			.SetStartValue(sprite.color)
			.SetEndValue(sprite.color)
			.SetDuration(1.0f)
			.OnExecute(currentValue => { sprite.color = currentValue; });
		
		return tween;
	}
    /// <summary>
    /// UITextureのfillAmountのTweenを作成.
    /// </summary>
    /// <param name="sprite">Tweenを作成する対象のUITexture</param>
    /// <returns>作成したTweenを返す.</returns>
	public static Tween<float> TweenFill(this UITexture sprite)
	{
		// UITexture fillAmount is written back on every step.
		var tween = Tween<float>.Obtain()
			.SetStartValue(sprite.fillAmount)
			.SetEndValue(sprite.fillAmount)
			.SetDuration(1.0f)
			.OnExecute(currentValue => { sprite.fillAmount = currentValue; });
		
		return tween;
	}
    /// <summary>
    /// UITextureのUVRectのTweenを作成.
    /// </summary>
    /// <param name="sprite">Tweenを作成する対象のUITexture</param>
    /// <returns>作成したTweenを返す.</returns>
	public static Tween<Rect> TweenUV(this UITexture sprite)
	{
		// The whole uvRect rectangle is interpolated and assigned on each step.
		var tween = Tween<Rect>.Obtain()
			.SetStartValue(sprite.uvRect)
			.SetEndValue(sprite.uvRect)
			.SetDuration(1.0f)
			.OnExecute(currentValue => { sprite.uvRect = currentValue; });
		
		return tween;
	}

    /// <summary>
    /// UILabelのalphaのTweenを作成.
    /// </summary>
    /// <param name="sprite">Tweenを作成する対象のUILabel</param>
    /// <returns>作成したTweenを返す.</returns>
	public static Tween<float> TweenAlpha(this UILabel sprite)
	{
		// UILabel alpha is captured and written back the same way as in the other alpha tweens.
		var tween = Tween<float>.Obtain()
			.SetStartValue(sprite.alpha)
			.SetEndValue(sprite.alpha)
			.SetDuration(1.0f)
			.OnExecute(currentValue => { sprite.alpha = currentValue; });
		
		return tween;
	}
    /// <summary>
    /// UILabelのcolorのTweenを作成.
    /// </summary>
    /// <param name="sprite">Tweenを作成する対象のUILabel</param>
    /// <returns>作成したTweenを返す.</returns>
	public static Tween<Color> TweenColor(this UILabel sprite)
	{
		// Each step replaces the whole label color, alpha included.
		var tween = Tween<Color>.Obtain()
			.SetStartValue(sprite.color)
			.SetEndValue(sprite.color)
			.SetDuration(1.0f)
			.OnExecute(currentValue => { sprite.color = currentValue; });
		
		return tween;
	}
}
