/*
 * Graph condition that is true only when a draw is selected, the plan check passes and the
 * selected group matches the type. Free needs IsFree, Payment accepts payment, lucky-bag or
 * limited groups, and Ticket needs IsTicket.
 */
using Nordatro;
using Nordatro.Data;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System;
using UnityEngine;

namespace GachaEngine.Task
{
    public class ConditionConfirm : GachaConditionTask
    {
        public enum Type
        {
            Free,
            Payment,
            Ticket
        }

        public Type type;

        public bool planCheck = true;

        protected override string info
        {
            get
            {
                return type + "?";
            }
        }

        protected override bool OnCheck()
        {
            var draw = DrawGacha.Instance;

            if (draw.IsSelected)
            {
                if (type == Type.Free)
                {
                    return PlanCheck(draw) && draw.GachaGroup.IsFree;
                }
                else if (type == Type.Payment)
                {
                    return PlanCheck(draw) && (draw.GachaGroup.IsPayment || draw.GachaGroup.IsLuckyBag || draw.GachaGroup.IsLimited);
                }
                else if (type == Type.Ticket)
                {
                    return PlanCheck(draw) && draw.GachaGroup.IsTicket;
                }
            }

            return false;
        }

        bool PlanCheck(DrawGacha draw)
        {
            // With planCheck on, a plan type of None fails; with it off, any plan type passes.
            return (planCheck) ? draw.PlanType != GachaPlanType.None : true;
        }
    }
}
