/*
 * Plays the blaze drive bone animation for a player. Make must be called first: it builds the
 * effect from the blaze drive prefab under this transform and leaves it hidden with autoplay off.
 * PlayEffect is a coroutine that shows the effect, plays the clip for the player's weapon and
 * hides it again when the clip ends.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using SmoothMoves;

namespace BattleEngine.UI
{
    public class BlazeEffect : MonoBehaviour
    {
	[UnityEngine.Serialization.FormerlySerializedAs("animation")]
	private SmoothMoves.BoneAnimation boneAnimation;
	private const int EffectSortingOrder = 95;

	public void SetActive(bool value)
	{
	    gameObject.SetActive(value);
	}

	public void Make()
	{
	    var effect = Instantiate(BattleManager.Asset.BlazeDrive()) as GameObject;
	    Transform t_effect = effect.transform;
	    t_effect.SetParent(this.transform);
	    t_effect.localScale = Vector3.one;
	    t_effect.localPosition = Vector3.zero;

	    SkinnedMeshRenderer skinnedRenderer = effect.GetComponent<SkinnedMeshRenderer>();
	    // Sorting order 95 keeps the skinned mesh in front of renderers with lower orders on its
	    // sorting layer.
	    skinnedRenderer.sortingOrder = EffectSortingOrder;

	    boneAnimation = effect.GetComponent<BoneAnimation>();
	    boneAnimation.gameObject.SetActive(false);
	    boneAnimation.playAutomatically = false;
	}

	public IEnumerator PlayEffect(Player player)
	{
	    var weapon = player.Data.Weapon.Data;
	    // The clip name is the weapon's element and rarity ids joined by a dash, so element 2 with
	    // rarity 4 plays clip "2-4".
	    var clip = weapon.ElementId + "-" + weapon.RarityId;
	    Debug.LogFormat("BlazeClip {0}", clip);

	    boneAnimation.gameObject.SetActive(true);
	    boneAnimation.Play(clip);

	    // The coroutine waits one frame at a time until the clip stops playing, and only then
	    // hides the object.
	    while (boneAnimation.IsPlaying(clip))
	    {
		yield return null;
	    }

	    boneAnimation.gameObject.SetActive(false);
	}
    }
}
