/*
 * Shows a partner cut-in: SetSpeedLine sets up its lines and colour sprite, Play shows it with the
 * partner's standing picture, and IsPlaying reports whether the animation on layer 0 has finished
 * its first pass.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using SmoothMoves;

namespace BattleEngine.UI
{
    public class BoostCutin : MonoBehaviour
    {
	[SerializeField]
	Animator animator;

	[SerializeField]
	SpeedLine speedLine;

	[SerializeField]
	Image lineColor;

	[SerializeField]
	RawImage character;

	IEnumerator playBoost;

	public void SetActive(bool value)
	{
	    gameObject.SetActive(value);
	}

	public void SetSpeedLine(Sprite[] lineSprites, Sprite colorSprite)
	{
	    speedLine.SetSprites(lineSprites);
	    lineColor.sprite = colorSprite;
	}

	public void Play(int partnerId)
	{
	    SetActive(true);
	    character.texture = BattleManager.Asset.PartnerStandLL(partnerId);
	    // SetNativeSize sizes the RawImage to the partner texture just assigned.
	    character.SetNativeSize();
	}

	/// <summary>
	/// This reports false when the object is hidden or the animator has no layers. Otherwise it is
	/// true until normalizedTime on layer 0 reaches 1.
	/// </summary>
	public bool IsPlaying()
	{
	    if (gameObject.activeSelf == false)
		return false;

	    if (animator.layerCount == 0)
		return false;

	    var cur = animator.GetCurrentAnimatorStateInfo(0);
	    return (cur.normalizedTime < 1.0f);
	}
    }
}
