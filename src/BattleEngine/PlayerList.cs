/*
 * Keeps the battle's party, tracks the main player and the player queued next, and drives swaps
 * between them. Setup must run first: it creates each player's state machine, binds UI slots by
 * list index, and then picks the next player. NextCandidate ranks players. AutoSwitchPlayer and
 * ForceSwitchPlayer refresh or expire the pick and swap it in once it is in standby.
 * UpdateDownPlayer moves the main role off a downed player. Roles change only through ChangeRoll,
 * which also keeps MainPlayer current.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using BattleEngine.UI;

namespace BattleEngine
{
    public class PlayerList
    {
        private List<Player> players = new List<Player>();

        /// <summary>
        /// This is a real-time deadline after which a non-null NextPlayer is dropped and picked
        /// again; a negative value means no deadline is running. It starts at 0, so the first check
        /// with a next player already counts as past the deadline.
        /// </summary>
        private float resetNextTime;

        /// <summary>
        /// Returns the backing list itself and not a copy.
        /// </summary>
        public IList<Player> List
        {
            get
            {
                return players;
            }
        }

        public Player NextPlayer { get; private set; }

        public Player MainPlayer { get; private set; }

        public bool IsAllDown
        {
            get
            {
                return players.All(player => player.Data.Weapon.Data.HpEmpty);
            }
        }

        public bool IsAllReady
        {
            get
            {
                return players.All(player => player.State.IsReady);
            }
        }

        public float FellDownRate
        {
            get
            {
                int downCount = players.Where(player => player.Data.Weapon.Data.HpEmpty).Count();
                // 自分以外のプレイヤーが0でも1人とみなす
                float aliveCount = Mathf.Max(1, players.Count() - 1);

                // Downed players are divided by party size minus one, then clamped to 0..1. With 4
                // players and 2 down the rate is 2/3; a lone player who is down gives 1/1.
                return Mathf.Clamp01(downCount / aliveCount);
            }
        }

        public void Add(Player player)
        {
            players.Add(player);
        }

        /// <summary>
        /// MainPlayer only follows assignments of Main. Giving the current main another roll does
        /// not clear it, so callers make the new main afterwards.
        /// </summary>
        public void ChangeRoll(Player player, PlayerRoll roll)
        {
            if (roll == PlayerRoll.Main)
            {
                MainPlayer = player;
            }
            player.Data.SetRoll(roll);
        }

        /// <summary>
        /// Also marks the chosen player in every partner UI slot and clears the mark on the others;
        /// a null pick clears every mark.
        /// </summary>
        public void UpdateNextPlayer(bool skipDead = false)
        {
            NextPlayer = NextCandidate(skipDead, true);

            foreach (Player player in players)
            {
                player.UIPartner.SetNext(player == NextPlayer);
            }
        }

        /// <summary>
        /// Ranks players in list order. A player not waiting beats a waiting one. Two waiting
        /// players compare TimeLeft, and the shorter wins. Two ready players compare RecoveredTime,
        /// and the earlier wins. Ties keep the earlier player. Non-operational players are always
        /// excluded, downed players only with skipDead, and the main player only with skipMain.
        /// Returns null when no one qualifies.
        /// </summary>
        private Player NextCandidate(bool skipDead, bool skipMain)
        {
            Player next = null;
            foreach (Player player in players)
            {
                if (skipDead && player.Data.Weapon.Data.HpEmpty)
                {
                    continue;
                }

                if (!player.Data.Weapon.Data.IsOperational)
                {
                    continue;
                }

                if (skipMain && player.Data.Roll.IsMain())
                {
                    continue;
                }

                if (next == null)
                {
                    next = player;
                }
                else if (player.Data.Wait.IsWait)
                {
                    if (next.Data.Wait.IsWait)
                    {
                        if (player.Data.Wait.TimeLeft < next.Data.Wait.TimeLeft)
                            next = player;
                    }
                }
                else if (next.Data.Wait.IsWait)
                {
                    next = player;
                }
                else if (player.Data.Wait.RecoveredTime < next.Data.Wait.RecoveredTime)
                {
                    next = player;
                }
            }
            return next;
        }

        /// <summary>
        /// Drops NextPlayer if its weapon is no longer operational; otherwise a pick lives about
        /// one real-time second. The first call starts the deadline, and a call after the deadline
        /// clears the pick. Whenever the pick is null, a new one is chosen and the deadline is
        /// switched off.
        /// </summary>
        private void EnabledNextPlayer()
        {
            if (NextPlayer != null)
            {
                if (!NextPlayer.Data.Weapon.Data.IsOperational)
                {
                    NextPlayer = null;
                }

                if (resetNextTime < 0)
                {
                    resetNextTime = Time.realtimeSinceStartup + 1.0f;
                }
                else if (resetNextTime < Time.realtimeSinceStartup)
                {
                    Debug.Log("Reset NextPlayer");
                    NextPlayer = null;
                }
            }

            if (NextPlayer == null)
            {
                UpdateNextPlayer();
                resetNextTime = -1;
            }
        }

        /// <summary>
        /// This is the non-forced path, so SwitchMainPlayer also refuses a candidate that is still
        /// waiting.
        /// </summary>
        public bool AutoSwitchPlayer()
        {
            EnabledNextPlayer();

            if (NextPlayer != null &&
                NextPlayer.State.IsStandby)
            {
                if (SwitchMainPlayer(NextPlayer, false))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Works like AutoSwitchPlayer but forces the swap, so a candidate still in its wait can be
        /// swapped in; the standby check still applies.
        /// </summary>
        public bool ForceSwitchPlayer()
        {
            EnabledNextPlayer();

            if (NextPlayer != null &&
                NextPlayer.State.IsStandby)
            {
                if (SwitchMainPlayer(NextPlayer, true))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false and changes nothing when the candidate is already main, is down, or,
        /// unless forced, is still waiting.
        /// </summary>
        public bool SwitchMainPlayer(Player switchPlayer, bool isForce)
        {
            if (switchPlayer.Data.Roll.IsMain())
            {
                Debug.Log("既にMainの場合は無視");
                return false;
            }

            if (switchPlayer.Data.Weapon.Data.IsDown)
            {
                Debug.Log("ダウン中のプレイヤーとは入れ替えを許可しない");
                return false;
            }

            if (!isForce)
            {
                if (switchPlayer.Data.Wait.IsWait)
                {
                    return false;
                }
            }

            var current = MainPlayer;

            // The old main takes the candidate's roll before the candidate becomes main. In the
            // other order, the candidate's roll would already read Main, so both players would get
            // Main and MainPlayer would end on the old main.
            ChangeRoll(current, switchPlayer.Data.Roll);
            ChangeRoll(switchPlayer, PlayerRoll.Main);

            UpdateNextPlayer();

            return true;
        }

        /// <summary>
        /// Gives the main role to the best living, operational candidate; if that is the main
        /// itself, roles stay as they are. It then re-picks the next player, skipping downed ones.
        /// Every zero-HP player is flagged down and sent the Down event on each call, including
        /// players already down, and only the main player is shown as active.
        /// </summary>
        public void UpdateDownPlayer()
        {
            var main = MainPlayer;
            var nextCandidate = NextCandidate(true, false);
            if (nextCandidate != null && main != nextCandidate)
            {
                ChangeRoll(main, nextCandidate.Data.Roll);
                ChangeRoll(nextCandidate, PlayerRoll.Main);
            }

            UpdateNextPlayer(true);

            foreach (Player player in players)
            {
                if (player.Data.Weapon.Data.HpEmpty)
                {
                    player.Data.Weapon.Data.IsDown = true;
                    player.State.SendEvent(PlayerSendKey.Down);
                }

                if (player.Data.Roll.IsMain())
                {
                    SetActivePlayer(player);
                }
                else
                {
                    SetInactivePlayer(player);
                }
            }
        }

        private void SetActivePlayer(Player player)
        {
            player.UIPartner.MoveMain(true);
            player.UIFighter.SetActive(true);

            // The active player is also passed to the canvas root.
            CanvasRoot rootUI = BattleManager.UI.Root;
            rootUI.SetActivePlayer(player);
        }

        private void SetInactivePlayer(Player player)
        {
            player.UIPartner.MoveMain(false);
            player.UIFighter.SetActive(false);
        }

        /// <summary>
        /// Sends Resurrection to every player, whatever its HP.
        /// </summary>
        public void Continue()
        {
            foreach (Player player in players)
            {
                player.State.SendEvent(PlayerSendKey.Resurrection);
            }
        }

        /// <summary>
        /// UI slots are bound by index, so list order (the order of Add calls) decides each
        /// player's party and battle-girl slot. Roles must already be set, because IsMain decides
        /// which fighter is shown as active. NonPlayerInactive runs once on the whole party after
        /// the loop.
        /// </summary>
        public void Setup()
        {
            for (int i = 0, k = players.Count; i < k; i++)
            {
                Player player = players[i];

                player.State = BattleManager.BattleFSM.CreatePlayer(player);

                CanvasRoot rootUI = BattleManager.UI.Root;

                player.UIPartner = rootUI.Control.Party[i];
                player.UIPartner.Setup(player);

                player.UIBattleGirl = rootUI.Battle.WeaponGirls[i];
                player.UIBattleGirl.Setup(player);

                player.UIFighter = rootUI.Battle.FighterMaker.Make(player);

                if (player.Data.Roll.IsMain())
                {
                    SetActivePlayer(player);
                }
                else
                {
                    SetInactivePlayer(player);
                }
            }

            UpdateNextPlayer();

            var rootUI_ = BattleManager.UI.Root;
            rootUI_.Control.Party.NonPlayerInactive();
        }

        public void ReadyPassiveSkill()
        {
            foreach (Player player in players)
            {
                player.ReadyPassiveSkill();
            }
        }

        /// <summary>
        /// Pushes each weapon's current HP into its partner HP gauge.
        /// </summary>
        public void Startup()
        {
            foreach (Player player in players)
            {
                player.UIPartner.HP.SetCurrent(player.Data.Weapon.Data.Hp);
            }
        }

        public void SetFighterScale(float scale)
        {
            foreach (Player player in players)
            {
                player.UIFighter.SetScale(scale);
            }
        }

        public void TimeOver()
        {
            foreach (Player player in players)
            {
                player.State.SendEvent(PlayerSendKey.TimeLimit);
            }
        }

        /// <summary>
        /// Destroys each fighter's GameObject and sets the reference to null, so repeated calls
        /// skip players already cleared.
        /// </summary>
        public void ClearFighter()
        {
            foreach(var player in players)
            {
                if(player.UIFighter != null)
                {
                    UnityEngine.Object.Destroy(player.UIFighter.gameObject);
                    player.UIFighter = null;
                }
            }
        }
    }
}
