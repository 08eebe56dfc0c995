using UnityEngine;

namespace BattleEngine
{
    /// <summary>APIリトライ遷移時間クラス</summary>
    public class ApiRetrySec
    {
        public ApiRetrySec()
        {
        }

        /// <summary>
        /// Separate retry times in seconds for the Multi, Friend and Cheer cases; all are 0 by
        /// default.
        /// </summary>
        public ApiRetrySec(int multi, int friend, int cheer)
        {
            this.Multi = multi;
            this.Friend = friend;
            this.Cheer = cheer;
        }

        public int Multi { get; set; }
        public int Friend { get; set; }
        public int Cheer { get; set; }
    }
}
