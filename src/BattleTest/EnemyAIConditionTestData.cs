/*
 * Serializable group of AI actions looked up by id during setup; the editor fields only hold the
 * inspector list size and scroll position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTest
{
    [Serializable]
    public class EnemyAIConditionTestData
    {
        public int editorActionSize; // id内リストサイズ（初期値は 0）
        public Vector2 editorScroll = Vector2.zero; // スクロールバー

        public int id;
        public List<EnemyAIActionTestData> actions = new List<EnemyAIActionTestData>();
    }
}
