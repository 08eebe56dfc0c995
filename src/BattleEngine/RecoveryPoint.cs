/*
 * Saves the running battle to an encrypted ES2 file in the temporary cache folder and restores it
 * into BattleManager.Data. Save first writes the app version and a fresh GUID, then writes every
 * battle object as MessagePack bytes encrypted with that GUID; Load reads the GUID back and opens
 * the file with it. Players, friends, troops and enemies are saved as ordered key lists, each key
 * naming a separate byte entry, so Load must read the same keys in the same shapes. IsRecoverable
 * offers a save only when its stored version equals the running one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MsgPack;
using Debug = UnityEngine.Debug;

namespace BattleEngine
{
  /// <summary>
  /// 리커버리 포인트
  /// </summary>
  public static class RecoveryPoint
  {

    /// <summary>
    /// These constants serve as entry tags: the version and the per-save password are stored under
    /// them.
    /// </summary>
    const string VersionKey = "gc2ZruUzndy5";
    const string SecretKey = "rhHS3F3zjnVH";

    /// <summary>
    /// One settings object is shared by every FileSettings call.
    /// </summary>
    private static ES2Settings _settings;
    static string filePath = Path.Combine(UnityEngine.Application.temporaryCachePath, "recovery.tmp");


    #region プロパティ
    /// <summary>
    /// データ有りか
    /// </summary>
    static bool Exists { get { return ES2.Exists(filePath); } }
    #endregion


    #region アクセスメソッド
    /// <summary>
    /// Each call overwrites tag and password on the one shared instance, so an ES2Settings returned
    /// earlier reflects the values of the latest call.
    /// </summary>
    static ES2Settings FileSettings(string tag = null, string password = null)
    {
      if (_settings == null)
      {
        _settings = new ES2Settings { encrypt = true };
      }
      if ( string.IsNullOrEmpty(password) )
        _settings.encryptionPassword = "YOUR_ENCRYPTION_PASSWORD";
      else
        _settings.encryptionPassword = password;
      _settings.tag = tag;

      return _settings;
    }

    /// <summary>
    /// 復元可能か
    /// </summary>
    /// <returns>true:復元可能</returns>
    public static bool IsRecoverable()
    {
      try
      {
        // A version mismatch returns false, and any load error is logged and also reported as not
        // recoverable.
        return Exists && AppVersion.VersionName == ES2.Load<string>(filePath, FileSettings(VersionKey));
      }
      catch (Exception ex)
      {
        Debug.LogException(ex);
      }
      return false;
    }

    /// <summary>
    /// データ削除
    /// </summary>
    public static void Delete()
    {
      if (Exists) ES2.Delete(filePath);
    }

    /// <summary>
    /// 保存
    /// </summary>
    /// <returns>true:保存成功</returns>
    public static bool Save()
    {
      try
      {
        // The old file is removed first so the new one holds only this save's entries.
        Delete();
        // A new GUID per save becomes that save's encryption password; it is stored under
        // SecretKey in the first pass so Load can read it back.
        var guid = Guid.NewGuid().ToString();

        // First pass: with no password given, FileSettings falls back to its fixed password, the
        // same one IsRecoverable and Load use to read these two entries.
        using (var writer = ES2Writer.Create(filePath, FileSettings()))
        {
          writer.Write(AppVersion.VersionName, VersionKey);
          writer.Write(guid, SecretKey);
          writer.Save();
        }

        // Second pass reopens the same path with the GUID as password; Load reads every entry
        // below under the same tag.
        using (var writer = ES2Writer.Create(filePath, FileSettings(null, guid)))
        {
          var pack = BattleManager.Data.Basic.ToMsgPac();
          writer.Write(pack, "basic");

          var players = new List<string>();
          foreach (var player in BattleManager.Data.Players.List)
          {
            // Keys are numbered by position, e.g. three players give player-0, player-1 and
            // player-2, and the key list itself goes under "players" so Load knows which entries
            // to read.
            var key = "player-" + players.Count;
            players.Add(key);
            writer.Write(player.Data.ToMsgPac(), key);
          }
          writer.Write(players, "players");

          var wave = BattleManager.Data.Wave.Data.ToMsgPac();
          writer.Write(wave, "wave");
          var divergence = BattleManager.Data.Wave.Divergence.ToMsgPac();
          writer.Write(divergence, "divergence");

          int troopCount = 0;
          int enemyCount = 0;

          // The counters are shared by normal and secret troops, so keys never collide: normal
          // troops with 3 and 1 enemies use troop-0, troop-1 and enemy-0 to enemy-3, and secret
          // troops continue at troop-2 and enemy-4.
          var normals = SaveTroop(writer, BattleManager.Data.Wave.NormalTroops, ref troopCount, ref enemyCount);
          writer.Write(normals, "normal-troops");

          var secrets = SaveTroop(writer, BattleManager.Data.Wave.SecretTroops, ref troopCount, ref enemyCount);
          writer.Write(secrets, "secret-troops");

          var blaze = BattleManager.Data.Blaze.ToMsgPac();
          writer.Write(blaze, "blaze");

          var friends = new List<string>();
          // Friends are written in OrderUserIds order, each looked up by id.
          foreach (var id in BattleManager.Data.Friend.OrderUserIds)
          {
            var key = "friend-" + friends.Count;
            friends.Add(key);
            var friend = BattleManager.Data.Friend.GetFriend(id);
            writer.Write(friend.Data.ToMsgPac(), key);
          }
          writer.Write(friends, "friends");

          var buff = BattleManager.Data.BuffSkill;
          writer.Write(buff.ToMsgPac(), "buff-skill");

          var item = BattleManager.Data.Item;
          writer.Write(item.ToMsgPac(), "battle-item");

          var logger = BattleManager.Data.Logger.ToMsgPac();
          writer.Write(logger, "logger");

          writer.Save();
        }


        // Delete ran first, so a failure in either pass leaves no earlier save behind; the
        // exception is logged and false returned.
        return true;
      }
      catch (Exception ex)
      {
        Debug.LogException(ex);
      }
      return false;
    }

    /// <summary>
    /// Writes each troop's data under troop-N and its enemies' key list under troop-N-enemies,
    /// advancing the caller's counters, and returns the troop keys in order.
    /// </summary>
    static List<string> SaveTroop(ES2Writer writer, List<EnemyTroop> troops, ref int troopCount, ref int enemyCount)
    {
      var result = new List<string>();

      foreach (var troop in troops)
      {
        var key = "troop-" + troopCount;
        result.Add(key);
        writer.Write(troop.Data.ToMsgPac(), key);

        key += "-enemies";
        var list = new List<string>();
        foreach (var enemy in troop.Enemies)
        {
          var enemyKey = "enemy-" + enemyCount;
          list.Add(enemyKey);
          writer.Write(enemy.Data.ToMsgPac(), enemyKey);
          enemyCount++;
        }
        writer.Write(list, key);
        troopCount++;
      }

      return result;
    }


    /// <summary>
    /// 読込
    /// </summary>
    /// <returns>true:読込成功</returns>
    public static bool Load()
    {
      // Without a file nothing in BattleManager.Data is touched.
      if (!Exists) return false;

      try
      {

        var data = BattleManager.Data;
        var packer = new ObjectPacker();
        // The GUID written by Save is read with the fixed-password settings and then used to open
        // the data entries.
        var password = ES2.Load<string>(filePath, FileSettings(SecretKey));

        // Fields of BattleManager.Data are replaced one at a time as they are read, so an
        // exception part way leaves earlier ones already replaced when false is returned.
        using (var reader = ES2Reader.Create(filePath, FileSettings(null, password)))
        {
          var basic = reader.ReadArray<byte>("basic");
          data.Basic = packer.Unpack<BasicData>(basic);

          // Players
          data.Players = new PlayerList();
          var players = reader.ReadList<string>("players");
          foreach (var playerKey in players)
          {
            var pack = reader.ReadArray<byte>(playerKey);
            var playerData = packer.Unpack<PlayerData>(pack);
            var player = new Player(playerData);
            data.Players.Add(player);
            // After Add, the list re-applies each player's saved Roll.
            data.Players.ChangeRoll(player, player.Data.Roll);
          }

          // Wave
          var wave = reader.ReadArray<byte>("wave");
          var waveData = packer.Unpack<WaveData>(wave);
          var divergenceByte = reader.ReadArray<byte>("divergence");
          var divergence = packer.Unpack<Divergence>(divergenceByte);
          var normals = LoadTroop(reader, "normal-troops");
          var secrets = LoadTroop(reader, "secret-troops");
          // Both troop lists are restored before the BattleWave is built from them.
          data.Wave = new BattleWave(waveData, divergence, normals, secrets);

          var blaze = reader.ReadArray<byte>("blaze");
          data.Blaze = packer.Unpack<BlazePoint>(blaze);

          data.Friend = new FriendList();
          var friends = reader.ReadList<string>("friends");
          foreach (var friendKey in friends)
          {
            var friendData = reader.ReadArray<byte>(friendKey);
            var fd = packer.Unpack<FriendData>(friendData);
            data.Friend.Add(new FriendPlayer(fd));
          }
          // The cheers are not saved: a resumed battle starts with none, as BattleDataSetup does.
          data.Cheer = new CheerList();

          var buffSkill = reader.ReadArray<byte>("buff-skill");
          // This replaces the instance that IndividualEffect.Data looks skills up in.
          data.BuffSkill = packer.Unpack<BuffSkill>(buffSkill);

          var battleItem = reader.ReadArray<byte>("battle-item");
          data.Item = packer.Unpack<BattleItem>(battleItem);

          var loggerData = reader.ReadArray<byte>("logger");
          data.Logger = packer.Unpack<BattleLogger>(loggerData);
        }

        return true;
      }
      catch (Exception ex)
      {
        Debug.LogException(ex);
      }
      return false;
    }

    /// <summary>
    /// Mirror of SaveTroop: reads the troop keys under key, then each troop's enemy list from
    /// troopKey + "-enemies", and builds each EnemyTroop with its enemies.
    /// </summary>
    static List<EnemyTroop> LoadTroop(ES2Reader reader, string key)
    {
      var packer = new ObjectPacker();
      var result = new List<EnemyTroop>();

      var troops = reader.ReadList<string>(key);
      foreach (var troopKey in troops)
      {
        var enemies = new List<Enemy>();
        var list = reader.ReadList<string>(troopKey + "-enemies");
        foreach (var enemyKey in list)
        {
          var pack = reader.ReadArray<byte>(enemyKey);
          var enemyData = packer.Unpack<EnemyData>(pack);
          enemies.Add(new Enemy(enemyData));
        }
        var troopData = packer.Unpack<TroopData>(reader.ReadArray<byte>(troopKey));
        result.Add(new EnemyTroop(troopData, enemies));
      }

      return result;
    }

    #endregion
  }

}
