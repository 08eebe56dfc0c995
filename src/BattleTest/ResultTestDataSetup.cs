/*
 * Loads the BattleResultTestData asset and turns it into a ResultBattle stored in
 * BattleManager.Data.Result. Clear flags become numbered terms, rank, ruby and per-player job
 * results are copied, drops are collected, and friend drops are written onto the FriendPlayer
 * objects already in BattleManager.Data. It reads the battle's player list and friend order, so it
 * must run after the battle data holds them.
 */
using BattleEngine;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTest
{
    public static class ResultTestDataSetup
    {
        public static void Init()
        {
            BattleResultTestData data = Resources.Load<BattleResultTestData>("BattleResultTestData");
            BattleManager.Data.Result = CreateResultData(data);
        }

        private static ResultBattle CreateResultData(BattleResultTestData data)
        {
            // Each true flag adds its fixed term number, 1 to 6 in this order; blaze and full-HP
            // clears alone give [1, 3].
            List<int> clearTerms = new List<int>();
            if (data.battle.isBlazeClear) { clearTerms.Add(1); }
            if (data.battle.isNoDownClear) { clearTerms.Add(2); }
            if (data.battle.isFullHpClear) { clearTerms.Add(3); }
            if (data.battle.isMoribundClear) { clearTerms.Add(4); }
            if (data.battle.isNoGuardClear) { clearTerms.Add(5); }
            if (data.battle.isAllGuardClear) { clearTerms.Add(6); }

            ResultRank rank = new ResultRank
            {
                Level = data.rank.level,
                Current = data.rank.current,
                Addition = data.rank.addition,
                NextExp = data.rank.nextExp.ToArray(),
            };

            ResultRuby ruby = new ResultRuby
            {
                Current = data.ruby.current,
                Addition = data.ruby.addition,
            };

            List<ResultPlayer> players = new List<ResultPlayer>();
            // The count is the smallest of girls, jobs and current battle players: 5 girls, 4 jobs
            // and 3 players give 3 results.
            int count = Mathf.Min(data.girls.Count, data.jobs.Count);
            BattleData battle = BattleManager.Data;
            // テストデータのコーディング不足対応（デバッグプレイヤー数以上のプレイヤーが出てきていました）
            count = Mathf.Min(count, battle.Players.List.Count);

            // Girl record, job record and battle player are paired by the same index i.
            for (int i = 0; i < count; i++)
            {
                ResultGirl girl = data.girls[i];
                Resultjob j = data.jobs[i];

                ResultPlayer p = new ResultPlayer()
                {
                    Battle = battle.Players.List[i],
                    Order = girl.orderNum,
                    IsLost = girl.isLost,
                    SkillUp = girl.isSkillLevelUp,
                    JobLevel = j.level,
                    JobMaxLevel = j.maxLevel,
                    JobExpCurrent = j.current,
                    JobExpAddition = j.addition,
                    NextExp = j.nextExp.ToArray(),
                };

                players.Add(p);
            }

            ResultDrops drops = new ResultDrops();

            foreach (ResultReward r in data.rewards)
            {
                BattleEngine.ResultReward drop = new BattleEngine.ResultReward()
                {
                    ItemId = r.itemID,
                    JobId = r.jobId,
                    Name = r.contentName,
                    Count = r.quantity,
                };
                drops.AddReward(drop);
            }

            foreach (ResultItem i in data.items)
            {
                ResultDropItem item = new ResultDropItem()
                {
                    ItemId = i.itemID,
                    JobId = i.jobId,
                    Count = i.count,
                };
                drops.AddItem(item);
            }

            foreach (ResultWeapon w in data.weapons)
            {
                ResultDropWeapon weapon = new ResultDropWeapon()
                {
                    WeaponId = w.weaponId,
                };

                // isNew takes precedence when both isNew and isLimitBreak are set.
                if (w.isNew)
                {
                    weapon.Status = DropStatus.New;
                }
                else if(w.isLimitBreak)
                {
                    weapon.Status = DropStatus.Reinforce;
                }
                else
                {
                    weapon.Status = DropStatus.None;
                }

                drops.AddWeapon(weapon);
            }


            // Walks friends in OrderUserIds order and stops once the test friend records run out,
            // so the friend at position i gets record i.
            for (int i = 0; i < battle.Friend.OrderUserIds.Count; i++)
            {
                if (i >= data.friends.Count)
                {
                    break;
                }

                int id = battle.Friend.OrderUserIds[i];

                FriendPlayer friend = battle.Friend.GetFriend(id);

                friend.Drop =
                    new FriendDrop(
                        data.friends[i].itemID,
                        data.friends[i].jobId,
                        data.friends[i].weaponId,
                        data.friends[i].quantity);
            }

            return new ResultBattle(
                true,
                data.battle.name,
                clearTerms,
                rank,
                ruby,
                players,
                drops);
        }
    }
}
