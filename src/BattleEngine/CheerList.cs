/*
 * Collects cheering players keyed by user id and picks out the ones whose cheer has not been used
 * yet. Players are added either directly or built from a Model.CheeredUser's leader weapon and
 * current job; a repeated user id is ignored, so the first entry stays. UpdateAttackers rebuilds
 * the attacker list from players not yet cheered, and FinishAttackers marks those players as
 * cheered, counts each one in the battle logger and empties the list, so the two are called in
 * that order. CheerPlayer holds one player's weapon and element values and can pack itself with
 * MsgPack.
 */
using Nordatro;
using System.Collections.Generic;

namespace BattleEngine
{
    public class CheerList
    {
        /// <summary>
        /// Keyed by UserId; both AddPlayer overloads skip a key that is already present rather than
        /// replacing the stored player.
        /// </summary>
        private Dictionary<int, CheerPlayer> players = new Dictionary<int, CheerPlayer>();
        /// <summary>
        /// Holds the same CheerPlayer objects as players, so setting IsCheered through this list
        /// also changes the stored entries.
        /// </summary>
        private List<CheerPlayer> attackers = new List<CheerPlayer>();

        public IDictionary<int, CheerPlayer> Players { get { return players; } }
        public IList<CheerPlayer> Attackers { get { return attackers; } }

        public void AddPlayer(CheerPlayer player)
        {
            if(!players.ContainsKey(player.UserId))
            {
                players.Add(player.UserId, player);
            }
        }

        public void AddPlayer(Model.CheeredUser user)
        {
            // The leader weapon's user_id is the key, and it is checked before any CheerPlayer or
            // job abilities are built.
            if (!players.ContainsKey(user.leader_user_weapon.user_id))
            {
                CheerPlayer player = new CheerPlayer(
                    user.leader_user_weapon.user_id,
                    user.name,
                    user.leader_user_weapon.weapon_id,
                    user.leader_user_weapon.weapon.weapon_type_id,
                    user.leader_user_weapon.weapon.element_id,
                    user.leader_user_weapon.attack,
                    user.leader_user_weapon.IsBreak(),
                    BattleDataSetup.CreateJobAbilities(user.current_job.job_abilities));
                players.Add(player.UserId, player);
            }
        }

        public void UpdateAttackers()
        { 
            // Clearing first means repeated calls never add the same player twice.
            attackers.Clear();

            foreach(var kvp in players)
            {
                if(!kvp.Value.IsCheered)
                {
                    attackers.Add(kvp.Value);
                }
            }
        }

        public void FinishAttackers()
        {
            foreach(var attacker in attackers)
            {
                // バトルでも使用する為、ここで応援済みを登録
                attacker.IsCheered = true;
                // One count per finished attacker, so the logger's total grows by exactly the
                // number of players marked here.
                BattleManager.Data.Logger.CheerCountUp();
            }
            attackers.Clear();
        }
    }

    public class CheerPlayer
    {
        public CheerPlayer() { }

        public CheerPlayer(int userId,
                            string playerName,
                            int weaponId,
                            int weaponTypeId,
                            int elementId,
                            int attack,
                            bool isBreak,
                            JobAbilities abilities)
        {
            UserId = userId;
            PlayerName = playerName;
            WeaponId = weaponId;
            WeaponTypeId = weaponTypeId;
            ElementId = elementId;
            Attack = attack;
            IsBreak = isBreak;
            Abilities = abilities;
            // Type is derived from the element id once here; both setters are private, so Type and
            // ElementId stay consistent.
            Type = Element.GetType(elementId);
            IsCheered = false;
        }

        public int UserId { get; private set; }
        public string PlayerName { get; private set; }
        public int WeaponId { get; private set; }
        public int WeaponTypeId { get; private set; }
        public int ElementId { get; private set; }
        public int Attack { get; private set; }
        public bool IsBreak { get; private set; }
        public JobAbilities Abilities { get; private set; }
        public ElementType Type { get; private set; }
        /// <summary>
        /// Starts false from the full constructor; once FinishAttackers sets it, UpdateAttackers
        /// leaves the player out.
        /// </summary>
        public bool IsCheered { get; set; }
        public int Damage { get; set; }

        public byte[] ToMsgPac()
        {
            MsgPack.ObjectPacker packer = new MsgPack.ObjectPacker();
            return packer.Pack(this);
        }
    }
}
