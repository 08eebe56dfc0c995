/*
 * Creates one-second DaikonForge tweens for Unity UI properties: color or alpha of Image, RawImage
 * and Text, CanvasGroup alpha, and RectTransform anchoredPosition. Start and end are both the
 * current value, so a tween changes its target only after the caller sets an end value. An
 * OnExecute callback writes each interpolated value back.
 */
using UnityEngine;
using UnityEngine.UI;
using DaikonForge.Tween;

/// <summary>
/// UnityUIで使用するTweenの拡張
/// </summary>
public static class TweenUnityUIExtension {

    /// <summary>
    /// ImageのcolorのalphaのTweenを作成.
    /// </summary>
    /// <param name="image">Tweenを作成する対象のImage</param>
    /// <returns>作成したTweenを返す</returns>
    public static Tween<float> TweenAlpha(this Image image) {
        // Only the alpha channel is tweened, and start and end come from color.a at creation time.
        var tween = Tween<float>.Obtain()
            .SetStartValue(image.color.a)
            .SetEndValue(image.color.a)
            .SetDuration(1.0f)
            .OnExecute((value) => {
                // Color is a struct returned by value, so it is copied, its alpha changed and the
                // copy assigned back. Because RGB is read fresh on each step, color changes made
                // elsewhere during the tween are kept.
                Color color = image.color;
                color.a = value;
                image.color = color;
            });

        return tween;
    }
    /// <summary>
    /// ImageのcolorのTweenを作成.
    /// </summary>
    /// <param name="image">Tweenを作成する対象のImage</param>
    /// <returns>作成したTweenを返す</returns>
    public static Tween<Color> TweenColor(this Image image) {
        // Each step overwrites all four channels, alpha included.
        var tween = Tween<Color>.Obtain()
            .SetStartValue(image.color)
            .SetEndValue(image.color)
            .SetDuration(1.0f)
            .OnExecute((value) => {
                image.color = value;
            });

        return tween;
    }
    /// <summary>
    /// RawImageのcolorのalphaのTweenを作成.
    /// </summary>
    /// <param name="image">Tweenを作成する対象のRawImage</param>
    /// <returns>作成したTweenを返す</returns>
    public static Tween<float> TweenAlpha(this RawImage image) {
        // The same alpha-only pattern as the Image overload, for RawImage.
        var tween = Tween<float>.Obtain()
            .SetStartValue(image.color.a)
            .SetEndValue(image.color.a)
            .SetDuration(1.0f)
            .OnExecute((value) => {
                // The color is copied, its alpha changed and the copy assigned back, because the
                // property returns a copy.
                Color color = image.color;
                color.a = value;
                image.color = color;
            });

        return tween;
    }
    /// <summary>
    /// RawImageのcolorのTweenを作成.
    /// </summary>
    /// <param name="image">Tweenを作成する対象のRawImage</param>
    /// <returns>作成したTweenを返す</returns>
    public static Tween<Color> TweenColor(this RawImage image) {
        var tween = Tween<Color>.Obtain()
            .SetStartValue(image.color)
            .SetEndValue(image.color)
            .SetDuration(1.0f)
            .OnExecute((value) => {
                image.color = value;
            });

        return tween;
    }
    /// <summary>
    /// TextのcolorのalphaのTweenを作成.
    /// </summary>
    /// <param name="text">Tweenを作成する対象のText</param>
    /// <returns>作成したTweenを返す</returns>
    public static Tween<float> TweenAlpha(this Text text) {
        // The text color's RGB is read fresh on each step, and only alpha takes the tween value.
        var tween = Tween<float>.Obtain()
            .SetStartValue(text.color.a)
            .SetEndValue(text.color.a)
            .SetDuration(1.0f)
            .OnExecute((value) => {
                Color color = text.color;
                color.a = value;
                text.color = color;
            });

        return tween;
    }

    /// <summary>
    /// CanvasGroupのalphaのTweenを作成.
    /// </summary>
    /// <param name="group">Tweenを作成する対象のCanvasGroup</param>
    /// <returns>作成したTweenを返す</returns>
    public static Tween<float> TweenAlpha(this CanvasGroup group) {
        // CanvasGroup.alpha is a plain float, so no copy is needed.
        var tween = Tween<float>.Obtain()
            .SetStartValue(group.alpha)
            .SetEndValue(group.alpha)
            .SetDuration(1.0f)
            .OnExecute((value) => {
                group.alpha = value;
            });

        return tween;
    }

    /// <summary>
    /// RectTransformのanchoredPositionのTweenを作成.
    /// </summary>
    /// <param name="trans">Tweenを作成する対象のRectTransform</param>
    /// <returns>作成したTweenを返す</returns>
    public static Tween<Vector2> TweenAnchoredPosition(this RectTransform trans) {
        // The anchoredPosition vector is assigned whole on each step.
        var tween = Tween<Vector2>.Obtain()
            .SetStartValue(trans.anchoredPosition)
            .SetEndValue(trans.anchoredPosition)
            .SetDuration(1.0f)
            .OnExecute((value) => {
                trans.anchoredPosition = value;
            });

        return tween;
    }
}
