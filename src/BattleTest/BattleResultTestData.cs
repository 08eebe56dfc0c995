/*
 * Test data for a battle result. One ScriptableObject groups the clear flags, rank and ruby
 * progress, and lists of girl, job, item, reward, weapon and friend-drop results. Apart from the
 * text fields, every field has an initializer, so a new asset starts with zeroed numbers, false
 * flags and empty lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTest
{
    /// <summary>
    /// リザルトのテストデータ
    /// </summary>
    [Serializable()]
    public class BattleResultTestData : ScriptableObject
    {
        /// <summary>
        /// The three single results are created up front, so none of them is null on a new object.
        /// </summary>
        public BattleResult battle = new BattleResult();
        public ResultRank rank = new ResultRank();
        public ResultRuby ruby = new ResultRuby();

        /// <summary>
        /// An empty list means there are no entries of that kind.
        /// </summary>
        public List<ResultGirl> girls = new List<ResultGirl>();
        public List<Resultjob> jobs = new List<Resultjob>();
        public List<ResultItem> items = new List<ResultItem>();
        public List<ResultReward> rewards = new List<ResultReward>();
        public List<ResultWeapon> weapons = new List<ResultWeapon>();
        public List<FriendDrop> friends = new List<FriendDrop>();
    }

    /// <summary>
    /// バトル結果
    /// </summary>
    [Serializable()]
    public class BattleResult
    {
        /// <summary>
        /// name has no initializer and stays null until it is assigned.
        /// </summary>
        public string name;
        public bool isBlazeClear = false;
        public bool isNoDownClear = false;
        public bool isFullHpClear = false;
        public bool isMoribundClear = false;
        public bool isNoGuardClear = false;
        public bool isAllGuardClear = false;
    }

    /// <summary>
    /// 一般用制服者結果
    /// </summary>
    [Serializable()]
    public class ResultGirl
    {
        /// <summary>
        /// A girl entry defaults to order 0, with no skill level-up and not lost.
        /// </summary>
        public int orderNum = 0;
        public bool isSkillLevelUp = false;
        public bool isLost = false;
    }

    /// <summary>
    /// 兵科結果
    /// </summary>
    [Serializable()]
    public class Resultjob
    {
        /// <summary>
        /// Has the same progress fields as ResultRank, plus maxLevel.
        /// </summary>
        public int level = 0;
        public int maxLevel = 0;
        public int current = 0;
        public int addition = 0;
        /// <summary>
        /// nextExp is a list of ints and is empty by default.
        /// </summary>
        public List<int> nextExp = new List<int>();
    }

    /// <summary>
    /// ランク結果
    /// </summary>
    [Serializable()]
    public class ResultRank
    {
        public int level = 0;
        public int current = 0;
        public int addition = 0;
        public List<int> nextExp = new List<int>();
    }

    /// <summary>
    /// ルビー結果
    /// </summary>
    [Serializable()]
    public class ResultRuby
    {
        public int current = 0;
        public int addition = 0;
    }

    /// <summary>
    /// アイテム結果
    /// </summary>
    [Serializable()]
    public class ResultItem
    {
        public int itemID = 0;
        public int jobId = 0;
        public int count = 0;
    }

    /// <summary>
    /// 報酬結果
    /// </summary>
    [Serializable()]
    public class ResultReward
    {
        public int itemID = 0;
        public int jobId = 0;
        /// <summary>
        /// contentName is the only text field here and is null until set.
        /// </summary>
        public string contentName;
        public int quantity = 0;
    }

    /// <summary>
    /// 武器結果
    /// </summary>
    [Serializable()]
    public class ResultWeapon
    {
        public int weaponId = 0;
        public bool isNew = false;
        public bool isLimitBreak = false;
    }

    /// <summary>
    /// 支給品リスト
    /// </summary>
    [Serializable()]
    public class FriendDrop
    {
        /// <summary>
        /// Each drop carries an item ID, a job ID and a weapon ID together with a quantity, and all
        /// of them default to zero.
        /// </summary>
        public int itemID = 0;
        public int jobId = 0;
        public int weaponId = 0;
        public int quantity = 0;
    }
}
