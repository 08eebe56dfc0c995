/*
 * Holds the white mask used for scene transitions, exposes it read-only, and lets callers toggle
 * this object's active state.
 */
using UnityEngine;

namespace MultiQuestEngine
{
    /// <summary>
    /// マルチからの受信オブジェクト.
    /// </summary>
    public class Receiver : MonoBehaviour
    {
        /// <summary>シーン切り替わり用ホワイトマスク.</summary>
        [SerializeField]
        private WhiteMask whiteMask;

        /// <summary>シーン切り替わり用ホワイトマスク取得.</summary>
        public WhiteMask WhiteMask { get { return this.whiteMask; } }

        /// <summary>アクティブ切り替え.</summary>
        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }
    }
}
