/*
 * Queues one-shot callbacks for a player and runs them all on each Call. An added function stays
 * subscribed until it returns true or throws; a throw is logged with its stack trace and the
 * handler is removed. String tags and PlayerTrigger values are wrapped into such functions.
 */
using System;

namespace BattleEngine
{
    public class PlayerTriggerEvent
    {
        private delegate void TriggerHandler(Player player);

        /// <summary>
        /// Starting with an empty lambda keeps TriggerEvent non-null, so Call works with nothing
        /// queued.
        /// </summary>
        private event TriggerHandler TriggerEvent = (player) => { };

        public PlayerTriggerEvent()
        {
        }

        public void Add(string str)
        {
            Add(new PlayerTrigger(str));
        }

        public void Add(PlayerTrigger trigger)
        {
            Add((player) => trigger.Run(player));
        }

        public void Add(System.Func<Player, bool> func)
        {
            // handler is declared before it is assigned so the lambda can unsubscribe itself by
            // reference.
            TriggerHandler handler = null;
            handler = (player) =>
            {
                try
                {
                    if (func(player))
                    {
                        // Delegate lists are immutable, so removing a handler here does not change
                        // the Call in progress; the removal applies from the next Call.
                        TriggerEvent -= handler;
                    }
                }
                catch (System.Exception e)
                {
                    UnityEngine.Debug.LogError("Player Trigger Error : " + e.StackTrace);
                    TriggerEvent -= handler;
                }
            };
            TriggerEvent += handler;
        }

        public void Call(Player player)
        {
            TriggerEvent(player);
        }
    }
}
