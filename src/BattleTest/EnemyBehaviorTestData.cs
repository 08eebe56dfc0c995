/*
 * ScriptableObject asset holding every test AI pattern in a list that setup searches by id; the
 * editor fields only drive the inspector.
 */
using BattleEngine;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTest
{
    [Serializable]
    public class EnemyBehaviorTestData : ScriptableObject
    {
        public int editorListSize; // インスペクタのリストサイズ（初期値は 0）
        public Vector2 editorScroll = Vector2.zero; // スクロールバー

        public List<EnemyAIConditionTestData> list = new List<EnemyAIConditionTestData>();
    }
}
