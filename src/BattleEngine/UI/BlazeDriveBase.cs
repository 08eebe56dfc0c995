/*
 * Runs the blaze drive gauge panel. Setup picks a per-frame check that Update advances by hand:
 * CheckPointRoop when the player has blaze data, otherwise CheckLockRoop. The check moves the
 * animator's StateNum and IsLock, and enables the flick button only when the player is charged and
 * blaze is not locked. Update also cancels a touch once the fight stops or blaze locks, and
 * mirrors the touch into IsFlick.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using Skill = BattleEngine.Skill;

namespace BattleEngine.UI
{
    public class BlazeDriveBase : MonoBehaviour
    {
	[SerializeField]
	Animator animator;

	[SerializeField]
	BlazeButton blazeButton;

	[SerializeField]
	RectTransform effectParent;

	[SerializeField, Space(10)]
	GameObject lockWave;

	[SerializeField]
	GameObject lockSec;

	[SerializeField]
	Text lockCounter;

	public bool IsButtonTouch { get { return blazeButton.IsTouch; } }
	/// <summary>
	/// The enumerator is stepped in Update instead of by StartCoroutine; it is replaced on every
	/// Setup.
	/// </summary>
	IEnumerator checkAction;

	public void SetActive(bool value)
	{
	    gameObject.SetActive(value);
	}

	/// <summary>
	/// The animator parameters are written only while the object is active; the button is disabled
	/// either way.
	/// </summary>
	public void Reset()
	{
	    if (gameObject.activeSelf)
	    {
		animator.SetInteger("StateNum", 0);
		animator.SetBool("IsLock", false);
	    }
	    blazeButton.SetEnabled(false);
	}

	/// <summary>
	/// Spawns the FlickGlow effect under effectParent on this object's layer. Its renderer goes to
	/// the "UI" sorting layer at order 2 so it draws with the canvas.
	/// </summary>
	public void SetupEffect()
	{
	    var eid = (int)BattleManager.EffectType.FlickGlow;
	    Transform effect_prefab = BattleManager.Asset.BattleEffect(eid);
	    var effect = Instantiate(effect_prefab.gameObject) as GameObject;
	    effect.layer = this.gameObject.layer;
	    effect.SetActive(true);
	    Transform t_effect = effect.transform;
	    t_effect.SetParent(effectParent);
	    t_effect.localPosition = Vector3.zero;
	    t_effect.localScale = Vector3.one;
	    t_effect.rotation = Quaternion.identity;

	    Renderer mr = effect.GetComponent<Renderer>();
	    mr.sortingLayerName = "UI";
	    mr.sortingOrder = 2;
	}

	void Update()
	{
	    if (checkAction != null)
	    {
		if (checkAction.MoveNext() == false)
		    checkAction = null;
	    }

	    // A touch that is already held is cancelled as soon as the scene leaves the fight or blaze
	    // becomes locked, even mid-drag.
	    if (IsButtonTouch)
	    {
		if (!BattleManager.SceneState.IsFight)
		    blazeButton.Cancel();

		if (BattleManager.Data.Blaze.IsLock)
		    blazeButton.Cancel();
	    }
	    
	    if (animator.GetBool("IsFlick") != IsButtonTouch)
		animator.SetBool("IsFlick", IsButtonTouch);
	}

	public void Setup(Player player)
	{
	    // On an inactive panel Setup does nothing, and the previous check stays in place.
	    if (gameObject.activeSelf == false)
		return;

	    if (this.checkAction != null)
	    {
		this.checkAction = null;
	    }

	    if (player.Data.Blaze != null)
	    {
		blazeButton.Cancel();
		animator.SetInteger("StateNum", 1);
		this.checkAction = CheckPointRoop(player);
	    }
	    else
	    {
		blazeButton.SetEnabled(false);
		animator.SetInteger("StateNum", 0);
		this.checkAction = CheckLockRoop();
	    }
	}

	/// <summary>
	/// StateNum is 1 while the blaze point is not charged and 2 once IsStrokeBlazePoint is true. A
	/// charged but locked player shows state 2 with the button disabled. The lock check is stepped
	/// inside this loop, so the lock display keeps updating too.
	/// </summary>
	IEnumerator CheckPointRoop(Player player)
	{
	    var lockRoop = CheckLockRoop();
	    while (true)
	    {
		var charged = player.IsStrokeBlazePoint();
		var locked = BattleManager.Data.Blaze.IsLock;
		var effective = charged && !locked;
		var state = (charged) ? 2 : 1;

		if (animator.GetInteger("StateNum") != state)
		    animator.SetInteger("StateNum", state);
		
		blazeButton.SetEnabled(effective);

		lockRoop.MoveNext();
		yield return null;
	    }
	}

	/// <summary>
	/// Each frame this syncs IsLock with the blaze data. While locked, it shows the wave or the
	/// seconds icon to match the lock skill's duration type, and writes its TimeLeft into the
	/// counter.
	/// </summary>
	IEnumerator CheckLockRoop()
	{
	    while (true)
	    {
		var locked = BattleManager.Data.Blaze.IsLock;
		if (animator.GetBool("IsLock") != locked)
		    animator.SetBool("IsLock", locked);

		if (locked)
		{
		    IBuffSkillData lockSkill = BattleManager.Data.Blaze.LockSkill;
		    lockWave.SetActive(Skill.Duration.Wave == lockSkill.Duration);
		    lockSec.SetActive(Skill.Duration.Timer == lockSkill.Duration);
		    lockCounter.text = lockSkill.TimeLeft.ToString();
		}

		yield return null;
	    }
	}
    }
}
