using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

namespace BattleEngine.UI
{
    public class CanvasCurtain : MonoBehaviour
    {
	[SerializeField]
	Image curtain;

	/// <summary>
	/// Counts as closed whenever it is visible and not fully transparent, including partway through
	/// a fade.
	/// </summary>
	public bool IsClosed { get { return gameObject.activeSelf && 0.0f < curtain.color.a; } }

	public void SetActive(bool value)
	{
	    gameObject.SetActive(value);
	}

	public void Open()
	{
	    var color = curtain.color;
	    color.a = 0.0f;
	    curtain.color = color;
	}

	public void Open(float time, Action onComplete)
	{
	    var tween = curtain.DOFade(0.0f, time);
	    tween.OnComplete(() =>
		{
		    // Hides the curtain after the fade so it stops blocking input; onComplete must not be
		    // null.
		    this.SetActive(false);
		    onComplete();
		});
	    // Runs on unscaled time so the fade still completes while the game is paused.
	    tween.SetUpdate(true);
	    tween.Play();
	}

	public void Close()
	{
	    var color = curtain.color;
	    color.a = 1.0f;
	    curtain.color = color;
	}
	
	/// <summary>
	/// A short white flash over the screen: the curtain shows white at once and fades out; its
	/// colour returns to black afterwards so Close and Open keep their black curtain.
	/// </summary>
	public void WhiteFlash()
	{
	    SetActive(true);
	    curtain.color = Color.white;
	    var tween = curtain.DOFade(0.0f, 0.3f);
	    tween.OnComplete(() =>
		{
		    this.SetActive(false);
		    curtain.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		});
	    tween.SetUpdate(true);
	    tween.Play();
	}

	public void Close(float time, Action onComplete)
	{
	    // Activated first so the fade in is visible.
	    SetActive(true);
	    var tween = curtain.DOFade(1.0f, time);
	    tween.OnComplete(() => onComplete());
	    tween.SetUpdate(true);
	    tween.Play();
	}
    }
}
