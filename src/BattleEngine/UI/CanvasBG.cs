/*
 * Runs the battle background. CreateBG builds either an animated prefab or a plain image under
 * background. ChangeBG first moves the current children into previous so that PlayChange can blend
 * the two, and FinishChange then drops and unloads the old one. ChangeAnimation plays the strike
 * troop's clip, or an override clip, on the background animator. The secret filter swaps in a
 * masked material on the battle textures.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace BattleEngine.UI
{
    public class CanvasBG : MonoBehaviour
    {
	[SerializeField]
	Prefab imagePrefab;

	[SerializeField]
	Animator animator;

	[SerializeField]
	RankGirls rankGirls;

	[SerializeField]
	RectTransform background;

	[SerializeField]
	RectTransform previous;

	[SerializeField]
	Material secretMaterial;

	/// <summary>
	/// Remembered so that backgrounds created later also get the secret material.
	/// </summary>
	bool isSecret = false;
	Animator bgAnimator;
	/// <summary>
	/// An id above 0 marks a background that ClearBG or FinishChange still has to unload.
	/// </summary>
	int backgroundId = 0;
	int previousId = 0;
	/// <summary>
	/// The realtimeSinceStartup value after which Update calls ChangeAnimation again.
	/// </summary>
	float changeTime;
	string clipName = null;
	string overrideClipName = null;

	public bool IsNext { get; set; }
	public RankGirls Girls { get { return rankGirls; } }

	/// <summary>
	/// ChangeAnimation pushes changeTime one second ahead only when a strike troop exists. With no
	/// troop, or with an override clip, it runs every frame, but replays nothing unless the clip
	/// name differs.
	/// </summary>
	void Update()
	{
	    if (changeTime < Time.realtimeSinceStartup)
	    {
		ChangeAnimation();
	    }
	}

	public void SetOverrideClip(string name)
	{
	    if (string.IsNullOrEmpty(name))
		return;

	    // "reset" in any letter case clears the override, so the troop's clip takes over again.
	    // Null or empty names are ignored.
	    if (string.Compare(name, "reset", true) == 0)
	    {
		overrideClipName = null;
	    }
	    else
	    {
		overrideClipName = name;
	    }

	    ChangeAnimation();
	}

	/// <summary>
	/// With no background animator, this returns at once. Otherwise an override clip takes
	/// priority. Failing that, the strike troop's current play state gives the clip, and clipName
	/// keeps the clip already running from restarting.
	/// </summary>
	public void ChangeAnimation()
	{
	    if (bgAnimator == null)
		return;

	    if (overrideClipName != null)
	    {
		if (overrideClipName != clipName)
		{
		    clipName = overrideClipName;
		    bgAnimator.Play(clipName);
		}
		return;
	    }

	    var troop = BattleManager.Data.Wave.StrikeTroop;
	    if (troop != null)
	    {
		var state = troop.Data.PlayState();
		if (state != null && (ObscuredString)clipName != state.ClipName)
		{
		    clipName = state.ClipName;
		    bgAnimator.Play(clipName);
		}
		changeTime = Time.realtimeSinceStartup + 1.0f;
	    }
	}

	public void SetBG(int id)
	{
	    CreateBG(id);
	    SetSecretFilter(false);
	}

	/// <summary>
	/// The current background moves under previous before the new one is built, so both exist until
	/// FinishChange.
	/// </summary>
	public void ChangeBG(int id)
	{
	    previous.gameObject.SetActive(true);
	    previousId = backgroundId;

	    foreach (Transform child in background)
	    {
		child.SetParent(previous);
	    }
	    CreateBG(id);
	}

	void CreateBG(int id)
	{
	    backgroundId = id;
	    background.gameObject.SetActive(true);
	    // Clearing clipName makes the next ChangeAnimation play its clip on the new animator, even
	    // if the name matches the old one.
	    clipName = null;

	    BattleAsset asset = BattleManager.Asset;
	    GameObject animationPrefab = asset.BgAnimation(id);

	    // If the id has no animation prefab, a RawImage showing the id's background texture at
	    // native size is used instead. bgAnimator is then null, so clip changes do nothing.
	    if (animationPrefab != null)
	    {
		var clone = Instantiate(animationPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		var t_clone = clone.transform as RectTransform;
		t_clone.SetParent(background);
		t_clone.anchoredPosition = Vector2.zero;
		t_clone.localScale = Vector3.one;
		bgAnimator = clone.GetComponent<Animator>();
		ChangeAnimation();
	    }
	    else
	    {
		var clone = imagePrefab.CloneAsChildren(background, CloneMode.FollowParent);
		var t_clone = clone.transform as RectTransform;
		t_clone.SetParent(background);
		t_clone.anchoredPosition = Vector2.zero;
		t_clone.localScale = Vector3.one;
		var image = clone.GetComponent<RawImage>();
		image.texture = asset.BgTexture(id);
		image.SetNativeSize();
		bgAnimator = null;
	    }

	    if (isSecret)
	    {
		SetSecretMaterial(background);
	    }
	}

	public void SetMaskTexture()
	{
	    // The mask texture is assigned only if the material has none yet.
	    var texture = secretMaterial.GetTexture("_MaskTex");
	    if (texture == null)
		secretMaterial.SetTexture("_MaskTex", BattleManager.Asset.WaveMaskTexture());
	}

	/// <summary>
	/// Passing false only clears the flag. Materials already swapped stay as they are, and later
	/// backgrounds are not filtered.
	/// </summary>
	public void SetSecretFilter(bool value)
	{
	    isSecret = value;

	    if (value)
	    {
		SetMaskTexture();
		SetSecretMaterial(background);
		SetSecretMaterial(previous);
	    }
	}

	void SetSecretMaterial(Transform trans)
	{
	    Debug.Log("SetSecretMaterial " + trans.name);

	    RawImage[] images = trans.GetComponentsInChildren<RawImage>();
	    foreach (RawImage image in images)
	    {
		Debug.Log("->" + image.name);
		// Only images whose texture name contains "battle" get the secret material.
		if (image.texture != null && image.texture.name.Contains("battle"))
		{
		    image.material = secretMaterial;
		}
	    }

	    UnityEngine.UI.Image[] sprites = trans.GetComponentsInChildren<UnityEngine.UI.Image>();
	    foreach (UnityEngine.UI.Image sprite in sprites)
	    {
		Debug.Log("=>" + sprite.name);
		if (sprite.sprite != null && sprite.sprite.texture.name.Contains("battle"))
		{
		    sprite.material = secretMaterial;
		}
	    }
	}

	/// <summary>
	/// Destroys every child of both holders, then unloads the current background and then the
	/// previous one. Each unload is stepped to its end before its id is reset to 0.
	/// </summary>
	public IEnumerator ClearBG()
	{
	    BattleAsset asset = BattleManager.Asset;
	    foreach (Transform child in background)
	    {
		Destroy(child.gameObject);
	    }
	    foreach (Transform child in previous)
	    {
		Destroy(child.gameObject);
	    }

	    if (backgroundId > 0)
	    {
		var unload = asset.UnloadBackground(backgroundId);
		while (unload.MoveNext())
		{
		    yield return null;
		}
		backgroundId = 0;
	    }

	    if (previousId > 0)
	    {
		var unload = asset.UnloadBackground(previousId);
		while (unload.MoveNext())
		{
		    yield return null;
		}
		previousId = 0;
	    }
	}

	public void PlayBattle()
	{
	    animator.Play("Battle");
	}

	public void PlayChange()
	{
	    // The change animation plays only after ChangeBG has activated the previous holder.
	    if (previous.gameObject.activeSelf)
	    {
		animator.Play("Change");
	    }
	}

	public void FinishChange()
	{
	    previous.gameObject.SetActive(false);
	    foreach (Transform child in previous)
	    {
		Destroy(child.gameObject);
	    }

	    if (0 < previousId)
	    {
		// The unload runs as a coroutine on this object; previousId is not reset here.
		StartCoroutine(BattleManager.Asset.UnloadBackground(previousId));
	    }
	}

	public void PlayIdle()
	{
	    animator.Play("Idle");
	}

	public void PlayFinish()
	{
	    // IsNext is false from PlayFinish until OnNext sets it true.
	    IsNext = false;
	    animator.Play("Finish");
	}

	public void OnGirl(int i)
	{
	    rankGirls[i].Float();
	}

	public void OnNext()
	{
	    IsNext = true;
	}
    }
}
