/*
 * Shows one buff icon with its remaining time. Setup picks the icons from the buff's parameter,
 * duration and math type, then starts BuffCounter. Update steps BuffCounter each frame until it
 * ends, then returns this object to the pool through BuffStatus. The counter follows TimeLeft
 * until it reaches zero, sets IsEnd, and waits for the "BuffEnd" state to finish playing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using Skill = BattleEngine.Skill;

namespace BattleEngine.UI
{
    public class BuffSkillState : MonoBehaviour
    {
	[SerializeField]
	Text count;

	[SerializeField]  
	Image secIcon;

	[SerializeField]
	Image waveIcon;

	[SerializeField]
	Image bufIcon;

	[SerializeField]
	Image debufIcon;

	[SerializeField]
	Image paramIcon;

	[SerializeField]
	Animator animator;

	[SerializeField, Space(5)]
	Sprite atkIcon;

	[SerializeField]
	Sprite defIcon;

	[SerializeField]
	Sprite brkIcon;

	[SerializeField]
	Sprite spdIcon;

	BattleEngine.BuffSkillData buffSkill;
	IEnumerator buffCounter;

	/// <summary>
	/// Parameters without a sprite here hide the parameter icon. These are the same four parameters
	/// that BuffStatus.Spawn accepts.
	/// </summary>
	public void Setup(BuffSkillData buff)
	{
	    buffSkill = buff;

	    switch (buff.Parameter)
	    {
		case Skill.Parameter.Attack:
		    paramIcon.sprite = atkIcon;
		    break;
		case Skill.Parameter.Defense:
		    paramIcon.sprite = defIcon;
		    break;
		case Skill.Parameter.BlazeAttack:
		    paramIcon.sprite = brkIcon;
		    break;
		case Skill.Parameter.Speed:
		    paramIcon.sprite = spdIcon;
		    break;
		default:
		    paramIcon.gameObject.SetActive(false);
		    break;
	    }

	    paramIcon.SetNativeSize();

	    secIcon.gameObject.SetActive(buff.Duration == Skill.Duration.Timer);
	    waveIcon.gameObject.SetActive(buff.Duration == Skill.Duration.Wave);

	    // An additive value of 0 or more counts as a buff, and a multiplier of 1 or more does too.
	    // A multiplier of 0.8 therefore shows the debuff icon, which is always the opposite of the
	    // buff icon.
	    if (buff.MathType == Skill.MathType.Addition)
	    {
		bufIcon.gameObject.SetActive(0.0f <= buff.ParameterValue);
	    }

	    if (buff.MathType == Skill.MathType.Multiply)
	    {
		bufIcon.gameObject.SetActive(1.0f <= buff.ParameterValue);
	    }

	    debufIcon.gameObject.SetActive(!bufIcon.gameObject.activeSelf);

	    animator.SetBool("IsEnd", false);

	    buffCounter = BuffCounter();
	    // The first step runs at once, so the count text is filled in before the first Update.
	    buffCounter.MoveNext();
	}

	void Update()
	{
	    if (buffCounter != null)
	    {
		var next = buffCounter.MoveNext();
		if (next == false)
		{
		    // The state is cleared before Despawn, so a pooled object holds no buff until its next
		    // Setup.
		    buffCounter = null;
		    buffSkill = null;
		    BattleManager.UI.Root.Control.BuffStatus.Despawn(this);
		}
	    }
	}

	IEnumerator BuffCounter()
	{
	    var timeLeft = buffSkill.TimeLeft;
	    count.text = timeLeft.ToString();

	    // The text is rewritten only when TimeLeft changes. The loop ends on the first frame
	    // TimeLeft is 0 or less.
	    while (0.0f < timeLeft)
	    {
		yield return null;

		if (timeLeft != buffSkill.TimeLeft)
		{
		    timeLeft = buffSkill.TimeLeft;
		    count.text = timeLeft.ToString();
		}
	    }

	    animator.SetBool("IsEnd", true);

	    var info = default(AnimatorStateInfo);
	    // After IsEnd is set, the loop polls until layer 0 is in "BuffEnd". It then waits until
	    // that state's normalizedTime passes 1, and the enumerator ends.
	    do
	    {
		yield return null;
		info = animator.GetCurrentAnimatorStateInfo(0);
	    }
	    while (info.IsName("BuffEnd") == false);

	    while (info.normalizedTime <= 1.0f)
	    {
		yield return null;
		info = animator.GetCurrentAnimatorStateInfo(0);
	    }
	}
    }
}
