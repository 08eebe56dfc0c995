/*
 * Drives the blaze drive cut-in: callers fill in the texture, name, speed-line sprites and element
 * colour, then Play shows it and Finish hides it. IsPlaying follows the visibility of the
 * animator's object.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
    public class BlazeDriveCutin : MonoBehaviour
    {
	[SerializeField]
	Animator animator;

	[SerializeField]
	Text nameText;

	[SerializeField]
	RawImage girl;

	[SerializeField]
	Image lineColor;

	[SerializeField]
	BattleEngine.UI.SpeedLine speedLine;

	public bool IsPlaying { get; private set; }

	/// <summary>
	/// Shows or hides only the animator's object, not this component's own object, and keeps
	/// IsPlaying in step with it.
	/// </summary>
	public void SetActive(bool value)
	{
	    IsPlaying = value;
	    animator.gameObject.SetActive(value);
	}

	public void Play()
	{
	    SetActive(true);
	}

	/// <summary>
	/// Clearing the texture after hiding means the next Play shows nothing until SetTexture is
	/// called again.
	/// </summary>
	public void Finish()
	{
	    SetActive(false);
	    girl.texture = null;
	}

	public void SetTexture(Texture2D texture)
	{
	    girl.texture = texture;
	}

	public void SetSpeedLine(Sprite[] sprites)
	{
	    speedLine.SetSprites(sprites);
	}

	public void SetName(string name)
	{
	    nameText.text = name;
	}

	/// <summary>
	/// The line colour is a sprite looked up per element through BattleManager.Asset, not a tint.
	/// </summary>
	public void SetElement(Nordatro.ElementType type)
	{
	    lineColor.sprite = BattleManager.Asset.LineColor(type);
	}
    }
}
