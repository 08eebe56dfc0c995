/*
 * Bundles the per-player battle components (job, weapon, wait, blaze, guard, heal, burnup, chain)
 * that other classes reach through player.Data. The constructor sets everything except Roll. Roll
 * is set later through SetRoll, which PlayerList.ChangeRoll calls whenever main and sub players
 * swap. ToMsgPac packs the object with the MsgPack ObjectPacker and returns the bytes.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using MsgPack;

namespace BattleEngine
{
    public class PlayerData
    {
        public ObscuredInt TextureId { get; private set; }

        public PlayerJob Job { get; private set; }

        public Weapon Weapon { get; private set; }

        public PlayerWait Wait { get; private set; }

        public PlayerBlaze Blaze { get; private set; }

        public PlayerGuard Guard { get; private set; }

        public PlayerHeal Heal { get; private set; }

        public PlayerBurnup Burnup { get; private set; }

        public PlayerChain Chain { get; private set; }

        public PlayerRoll Roll { get; private set; }

        public PlayerData()
        {

        }

        public PlayerData(
            int textureId, PlayerJob job, Weapon weapon, PlayerWait wait,
            PlayerBlaze blaze, PlayerGuard guard, PlayerHeal heal,
            PlayerBurnup burnup, PlayerChain chain)
        {
            this.TextureId = textureId;
            this.Job = job;
            this.Weapon = weapon;
            this.Wait = wait;
            this.Blaze = blaze;
            this.Guard = guard;
            this.Heal = heal;
            this.Burnup = burnup;
            this.Chain = chain;
        }
        
        /// <summary>
        /// Roll has no constructor argument; it is assigned only here, and PlayerList reads it to
        /// decide the main player.
        /// </summary>
        public void SetRoll(PlayerRoll roll)
        {
            Roll = roll;
        }

        public byte[] ToMsgPac()
        {
            var packer = new ObjectPacker();
            return packer.Pack(this);
        }
    }
}
