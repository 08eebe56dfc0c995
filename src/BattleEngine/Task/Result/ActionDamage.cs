/*
 * Plays the highest-damage part of the battle result as a task. Check asks the logger for the
 * largest turn damage and passes true to EndAction when no weapon id comes back. Show, Hide and
 * Count build enumerators that OnUpdate advances once per call, and the task ends when they finish
 * or when none was built. Show presents the player whose weapon dealt that damage, and Count plays
 * the fame display followed by the damage display's Play.
 */
using UnityEngine;
using System.Collections;

namespace BattleEngine.Task.Result
{
    public class ActionDamage : ResultActionTask
    {
        public enum Type
        {
            Show,
            Hide,
            Count,
            Check,
        }

        public Type type;
        IEnumerator enumerator;

        protected override string info { get { return "Damage [" + type + "]"; } }

        protected override void OnExecute()
        {
            if (type == Type.Check)
            {
                int id = 0;
                long damage = 0;
                // Both values are filled through ref parameters; id stays 0 if the call leaves it
                // unchanged.
                BattleManager.Data.Logger.MaxTurnDamage(ref id, ref damage);
                EndAction(id == 0);
                return;
            }

            switch (type)
            {
                case Type.Show:
                    enumerator = ShowAction();
                    break;

                case Type.Hide:
                    enumerator = HideAction();
                    break;

                case Type.Count:
                    enumerator = CountAction();
                    break;

                default:
                    enumerator = null;
                    break;
            }
        }

        protected override void OnUpdate()
        {
            if (enumerator != null && !enumerator.MoveNext()) { enumerator = null; }
            if (enumerator == null) { EndAction(); }
        }

        private IEnumerator ShowAction()
        {
            var weaponId = 0;
            var maximum = 0L;
            BattleManager.Data.Logger.MaxTurnDamage(ref weaponId, ref maximum);
            var players = BattleManager.Data.Players.List;
            // Weapon ids are cast to int to compare with the logged id; the player found is passed
            // on together with the damage value.
            var player = players.FindData(p => (int)p.Data.Weapon.Data.Id == weaponId);

            var damage = BattleManager.UI.Root.Battle.Result.Damage;

            damage.SetActive(true);
            damage.Damage.Setup(player, maximum);

            var show = damage.ShowAchieve();
            while (show.MoveNext()) { yield return null; }
        }

        private IEnumerator HideAction()
        {
            var damage = BattleManager.UI.Root.Battle.Result.Damage;

            var hide = damage.HideAchieve();
            while (hide.MoveNext()) { yield return null; }
            damage.SetActive(false);
        }

        private IEnumerator CountAction()
        {
            var damage = BattleManager.UI.Root.Battle.Result.Damage;

            var show = damage.ShowFame();
            while (show.MoveNext()) { yield return null; }

            // Runs only after ShowFame has finished, so the two play one after the other.
            var play = damage.Damage.Play(state.Result);
            while (play.MoveNext()) { yield return null; }
        }
    }
}
