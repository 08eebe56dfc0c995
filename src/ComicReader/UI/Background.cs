/*
 * Wraps the comic background image. SetAlpha sets its alpha directly. ShowTween and HideTween
 * return DOTween fades to alpha 1 or 0 over 0.5 seconds, which callers poll with IsPlaying.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ComicReader.UI
{

/// <summary>背景</summary>
public class Background : MonoBehaviour
{
    //インスペクタからの設定項目
    [SerializeField] Image image = null;

    /// <summary>アクティブ設定</summary>
    public void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }

    /// <summary>透明度設定</summary>
    public void SetAlpha(float value)
    {
        // Color is a struct, so it is copied, changed and assigned back.
        var color = image.color;
        color.a = value;
        image.color = color;
    }

    /// <summary>表示トゥイーン</summary>
    public Tween ShowTween()
    {
        return image.DOFade(1, 0.5f);
    }

    /// <summary>非表示トゥイーン</summary>
    public Tween HideTween()
    {
        return image.DOFade(0, 0.5f);
    }
}
}
