using System.Collections.Generic;
using MsgPack;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BattleEngine
{
    public class BasicData
    {
        public BasicData()
        {
        }

        public string DungeonName { get; set; }
        public string QuestName { get; set; }
        public ObscuredInt UserId { get; set; }
        public ObscuredInt SessionId { get; set; }
        public ObscuredInt QuestId { get; set; }
        public ObscuredInt RoomId { get; set; }
        public ObscuredInt TargetId { get; set; }
        public ObscuredInt Mature { get; set; }
        public ObscuredFloat SapphireRate { get; set; }
        public ObscuredBool IsTutee { get; set; }
        public ObscuredFloat MaximumFuel { get; set; }
        public ObscuredBool RandomTarget { get; set; }
        public Dictionary<int, ObscuredFloat> HitRates { get; set; }
        public ApiRetrySec RetrySec { get; set; }
        /// <summary>
        /// 簡易ドロップ演出: dropped items fade out instead of flying to the counter (DropItem).
        /// Nothing in the session or the options sets it yet, so it stays off.
        /// </summary>
        public ObscuredBool SimpleDrop { get; set; }

        /// <summary>
        /// Only a positive RoomId marks a multiplayer battle; 0 or below means solo.
        /// </summary>
        public bool IsMulti { get { return 0 < this.RoomId; } }
        /// <summary>
        /// Likewise only a positive TargetId marks player versus player.
        /// </summary>
        public bool IsPvP { get { return 0 < this.TargetId; } }

        /// <summary>
        /// Packs this object, including HitRates and RetrySec, into a MsgPack byte array.
        /// </summary>
        public byte[] ToMsgPac()
        {
            ObjectPacker Factory = new ObjectPacker();
            return Factory.Pack(this);
        }
    }
}
