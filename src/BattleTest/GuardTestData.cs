using System;

namespace BattleTest
{
    /// <summary>
    /// ガード状態情報
    /// </summary>
    [Serializable()]
    public class GuardTestData
    {
        // 消費LP
        public int cost = 0;
        // 使用時間
        public float useTime = 0.0f;
        // ジャスト判定時間
        public float justTime = 0.0f;
    }
}
