/*
 * Shows the blaze soul gauge and counter. TweenAmount eases a rate value over time: the gauge
 * fills with the fractional part of the rate, and the counter shows its whole part. Each rise in
 * the counter pops the text, spawns the BlazeStroke effect on the main player and calls
 * InBlazeLvUP. Update hides the atomization animation once it has run through, and keeps the lock
 * bar in step with the blaze lock.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using DG.Tweening.Core;

namespace BattleEngine.UI
{
    public class BlazeSoul : MonoBehaviour
    {
	[SerializeField]
	Text soulCount;

	[SerializeField]
	Image soulGauge;

	[SerializeField]
	Animator atomization;

	[SerializeField]
	GameObject lockBar;

	Tween tweenCount, tweenGauge;
	/// <summary>
	/// tweenRate is the last value sent to SetFill and is where the next tween starts; currentRate
	/// is the target of the latest tween.
	/// </summary>
	float tweenRate, currentRate;
	/// <summary>
	/// The last count shown, used so that only changes, and only increases, trigger the pop effect.
	/// </summary>
	int countValue;

	public void Reset()
	{
	    soulCount.text = "0";
	    soulGauge.fillAmount = 0.0f;
	    lockBar.SetActive(false);
	    Atomization(false);
	}

	void Update()
	{
	    if (atomization.gameObject.activeSelf)
	    {
		var cur = atomization.GetCurrentAnimatorStateInfo(0);
		// A normalizedTime of 1 or more means one full pass of the state on layer 0 has finished.
		if (1 <= cur.normalizedTime)
		{
		    Atomization(false);
		}
	    }

	    if (BattleManager.Data.Blaze != null)
	    {
		var locked = BattleManager.Data.Blaze.IsLock;
		if (lockBar.activeSelf != locked)
		    lockBar.SetActive(locked);
	    }
	}

	public void Atomization(bool value)
	{
	    atomization.gameObject.SetActive(value);
	}

	/// <summary>
	/// Repeated calls with the same target are ignored. A new target kills the running tween and
	/// starts from wherever the fill last was.
	/// </summary>
	public void TweenAmount(float rate, bool startup = false)
	{
	    if (currentRate == rate)
		return;
	    currentRate = rate;

	    if (tweenGauge != null)
		tweenGauge.Kill();

	    var singleRate = rate;
	    // When startup is true and the rate is above 1, the gauge fills only up to the rate's
	    // fraction. For a rate of 2.5, singleRate is 0.5, so the fill goes from 0 to 0.5 while the
	    // count climbs to 2. A whole rate such as 2.0 gives a fraction under 0.0001, which is
	    // replaced by 1.0 so the gauge ends full.
	    if (startup)
	    {
		if (1.0f < singleRate)
		{
		    singleRate = Mathf.Abs(rate - Mathf.Floor(rate));
		    singleRate = (singleRate < 0.0001f) ? 1.0f : singleRate;
		    
		}
	    }

	    var setter = new DOSetter<float>(
		    (tweenValue) => {
			if (startup)
			{
			    SetFill(tweenValue / rate * singleRate);
			}
			else
			{
			    SetFill(tweenValue);
			}
			SetCount(Mathf.FloorToInt(tweenValue));
		    }
		    );

	    // The duration is 3 seconds per unit of change, capped at 3. Going from 1.2 to 1.5 takes
	    // 0.9 seconds, and going from 0 to 2.5 takes 3.
	    var time = Mathf.Min(3.0f, (Mathf.Abs(tweenRate - rate)) * 3.0f);
	    tweenGauge = DOTween.To(() => tweenRate, setter, rate, time);
	    tweenGauge.SetEase(Ease.OutQuad);
	    // On completion the fill is set to the exact target, so any rounding from the startup
	    // scaling is gone.
	    tweenGauge.OnComplete( () => {
		    SetFill(currentRate);
		    tweenGauge = null;
		});
	}

	/// <summary>
	/// This needs BattleManager.Data.Blaze to be set, because it reads MaxRate. Below MaxRate the
	/// fill wraps each whole unit, so 1.3 shows 0.3; at or above MaxRate the fill stays full.
	/// </summary>
	void SetFill(float value)
	{
	    tweenRate = value;

	    if (value < BattleManager.Data.Blaze.MaxRate)
		soulGauge.fillAmount = Mathf.Repeat(value, 1.0f);
	    else
		soulGauge.fillAmount = 1.0f;
	}

	void SetCount(int count)
	{
	    if (count == countValue)
		return;

	    // Only an increase pops the text to double scale for 0.2 seconds and fires the effects. A
	    // decrease just rewrites the text.
	    if (countValue < count)
	    {
		if (tweenCount != null)
		    tweenCount.Kill();

		var scale = Vector3.one * 2.0f;
		tweenCount = soulCount.transform.DOScale(scale, 0.2f);
		tweenCount.SetEase(Nordatro.Curve.BattleAttackCombo);
		tweenCount.OnComplete( () => {
			soulCount.transform.localScale = Vector3.one;
			tweenCount = null;
		    });

		// effect
		var player = BattleManager.Data.Players.MainPlayer;
		var effectId = (int)BattleManager.EffectType.BlazeStroke;
		BattleManager.UI.Root.Battle.Effect.Spawn(effectId, player, true);

		BattleManager.UI.Root.Battle.PlayerAtt.InBlazeLvUP();
	    }

	    countValue = count;
	    soulCount.text = count.ToString();
	}
    }
}
