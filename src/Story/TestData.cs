/*
 * Editor asset holding a hand-made story for the debug branch of ActionSetup's Api mode.
 */
using UnityEngine;

namespace Story
{
    /// <summary>
    /// ストーリー表示テスト用のクラス
    /// </summary>
    public class TestData : ScriptableObject
    {
        public int coverId; //表紙も準備するならID、負数の場合カバーなし
        public int coverBgm;
        public bool enableSkip = false; //途中でスキップできるかどうかのフラグ
        public PageData[] pages;//ページのテスト
    }

    [System.Serializable]
    public class PageData
    {
        /// <summary>
        /// A value of 0 takes the previous page's background when the page is added through
        /// AddPage.
        /// </summary>
        public int background;
        public TagData[] tags;
    }
    [System.Serializable]
    public class TagData
    {
        public string tag;
        public string text;
        /// <summary>
        /// JSON for ItemParam; null or empty gives the defaults.
        /// </summary>
        public string param;
    }
}
