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
        /// Separate retry times in seconds for the Multi and Friend cases; both are 0 by default.
        /// </summary>
        public ApiRetrySec(int multi, int friend)
        {
            this.Multi = multi;
            this.Friend = friend;
        }

        public int Multi { get; set; }
        public int Friend { get; set; }
    }
}
