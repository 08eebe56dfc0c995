/*
 * Holds a friend's profile, partners and pause and retreat flags, along with the damage that
 * friend reported per enemy. SetEnemyDamage takes a running total per enemy id and keeps only the
 * part above the last committed total. UpdateDamages commits the highest totals, counts the
 * update, stamps the time and clears the pending maps. ToMsgPac packs the object with
 * ObjectPacker.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using MsgPack;

namespace BattleEngine
{
	public class FriendData
	{
		public FriendData ()
		{
		}

		public FriendData ( int userId, string playerName, string titleName, int karma, FriendPartner [ ] partners )
		{
			UserId = userId;
			PlayerName = playerName;
			TitleName = titleName;
			Karma = karma;
			Partners = partners;
			IsPause = false;
			IsRetreat = false;
			UpdateCounter = 0;
			UpdateTime = Time.realtimeSinceStartup;
		}

		public ObscuredInt                          UpdateCounter           { get; private set; }
		public ObscuredInt                          UserId                  { get; private set; }
		public string                               PlayerName              { get; private set; }
		public string                               TitleName               { get; private set; }
		public ObscuredInt                          Karma                   { get; private set; }
		public FriendPartner [ ]                    Partners                { get; private set; }
		/// <summary>
		/// The first partner is the main one, so Partners must not be empty.
		/// </summary>
		public FriendPartner                        MainPartner             { get { return Partners [ 0 ]; } }
		public ObscuredFloat                        UpdateTime              { get; set; }
		public ObscuredBool                         IsPause                 { get; set; }
		public ObscuredBool                         IsRetreat               { get; set; }
		
		Dictionary < int, ObscuredLong >            oldDamages              = new Dictionary < int, ObscuredLong > ();
		Dictionary < int, ObscuredLong >            newDamages              = new Dictionary < int, ObscuredLong > ();
		Dictionary < int, ObscuredLong >            enemyDamages            = new Dictionary < int, ObscuredLong > ();

		public IDictionary < int, ObscuredLong >    EnemyDamages            { get { return enemyDamages; } }
		public bool                                 IsEnemyDamage           { get { return 0 < enemyDamages.Count; } }

		
		public void SetEnemyDamage ( int id, long damage )
		{
			// For example, a committed 500 and a reported 800 store 300. A reported 400 stores
			// nothing, but an earlier entry for the same id in this cycle stays.
			newDamages [ id ] = damage;
			ObscuredLong old = 0;
			oldDamages.TryGetValue ( id, out old );
			var value = damage - ( long )old;
			if ( 0 < value )
				enemyDamages [ id ] = value;
		}

		public void UpdateDamages ()
		{
			foreach ( var data in newDamages )
			{
				ObscuredLong old = 0;
				oldDamages.TryGetValue ( data.Key, out old );
				// A commit only raises the stored value, so a lower reported total never lowers
				// the committed value.
				if ( ( long )old < ( long )data.Value )
					oldDamages [ data.Key ] = data.Value;
			}
			UpdateCounter ++;
			UpdateTime = Time.realtimeSinceStartup;
			newDamages.Clear ();
			enemyDamages.Clear ();
		}

		public byte [ ] ToMsgPac ()
		{
			var serializer = new ObjectPacker ();
			return serializer.Pack ( this );
		}
	}

}
