/*
 * Graph condition that is true whenever a draw is selected, with none of the group-type or
 * plan-type checks that ConditionConfirm adds.
 */
using Nordatro;
using Nordatro.Data;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace GachaEngine.Task
{
    public class ConditionPlan : GachaConditionTask
    {
        protected override string info
        {
            get
            {
                return "Plan?";
            }
        }

        protected override bool OnCheck()
        {
            var draw = DrawGacha.Instance;
            return draw.IsSelected;
        }
    }
}
