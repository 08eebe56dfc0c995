/*
 * Records one battle's statistics and exports them. Battle totals live on the logger and per-wave
 * counts live in WaveLog entries. Most Add and CountUp methods write to both, but some write to
 * only one. Every per-wave write goes through LastWave, so CreateNextWaveLog must open a wave
 * first. The data leaves as a MsgPack image of this object, or as JSON built into the nested
 * JsonLog classes, with weapon stats read from BattleManager's players.
 */
using System.Collections.Generic;
using UnityEngine;


namespace BattleEngine
{
	public class BattleLogger
	{
		/// <summary>
		/// Static, so it is shared by every logger, and it is written into each JSON log as
		/// memory_cheat.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool IsMemoryCheat { get; private set; }

		public static void EnableMemoryCheat(bool value) {
			IsMemoryCheat = value;
		}



		public List<WaveLog> WaveLogs { get; private set; }

		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RubyTotal { get; private set; }
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt SapphireTotal { get; private set; }

		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GuardHitTotal { get; private set; }
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DirectHitTotal { get; private set; }
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt MissHitTotal { get; private set; }
		/// <summary>
		/// Sum of guard and direct hits only; misses are not counted.
		/// </summary>
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt TotalHit
		{ get { return GuardHitTotal + DirectHitTotal; } }

		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DownPlayerTotal { get; private set; }
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt BlazeLevelMax { get; private set; }



		/// <summary>
		/// Starts with no wave. LastWave reads the final list entry and throws on an empty list, so
		/// CreateNextWaveLog must be called before any per-wave recording.
		/// </summary>
		public BattleLogger()
		{
			WaveLogs = new List<WaveLog>();
		}
		public void CreateNextWaveLog()
		{
			WaveLogs.Add(new WaveLog());
		}



		/// <summary>
		/// Only positive amounts count: a zero or negative value changes neither the total nor the
		/// current wave.
		/// </summary>
		public void AddRuby(int value)
		{
			if (0 < value)
			{
				RubyTotal += value;

				var lastWave = LastWave;
				lastWave.RubyCount += value;
			}
		}
		public void AddSapphire(int value)
		{
			if (0 < value)
			{
				SapphireTotal += value;

				var lastWave = LastWave;
				lastWave.SapphireCount += value;
			}
		}

		/// <summary>
		/// Unlike the gem methods, there is no sign check, so any value, negative included, goes
		/// into both the total and the current wave.
		/// </summary>
		public void AddGuardHit(int value)
		{
			GuardHitTotal += value;

			var lastWave = LastWave;
			lastWave.GuardHitCount += value;
		}
		public void AddDirectHit(int value)
		{
			DirectHitTotal += value;

			var lastWave = LastWave;
			lastWave.DirectHitCount += value;
		}
		public void AddMissHit(int value)
		{
			MissHitTotal += value;

			var lastWave = LastWave;
			lastWave.MissHitCount += value;
		}

		/// <summary>
		/// These three counters exist only per wave; the logger keeps no battle-wide total for
		/// them.
		/// </summary>
		public void BlazeDriveCountUp()
		{
			LastWave.BlazeDriveCount += 1;
		}
		public void EnemyBreakCountUp()
		{
			LastWave.EnemyBreakCount += 1;
		}
		public void CheerCountUp()
		{
			LastWave.CheerCount += 1;
		}
		/// <summary>
		/// Downs are kept only as a battle total, with no per-wave entry.
		/// </summary>
		public void DownCountUp()
		{
			DownPlayerTotal += 1;
		}

		/// <summary>
		/// All per-wave recording goes to the newest wave, so waves must be opened in order with
		/// CreateNextWaveLog.
		/// </summary>
		public WaveLog LastWave
		{ get { return WaveLogs[WaveLogs.Count - 1]; } }



		public void AddWeaponDamage(int id, int damage)
		{
			var weapon = LastWave.GetWeapon(id);
			weapon.DamageSum += damage;
		}
		/// <summary>
		/// Adds up one weapon's damage over every wave that has an entry for it. Waves without the
		/// id add nothing, so an id never recorded gives 0.
		/// </summary>
		public long TotalWeaponDamage(int id)
		{
			long result = 0;

			WeaponLog weapon;
			foreach (var wave in WaveLogs)
			{
				if (wave.Weapons.TryGetValue(id, out weapon)) result += weapon.DamageSum;
			}

			return result;
		}

		/// <summary>
		/// The weapon that dealt the most damage in the battle and that damage (the damage
		/// ranking of the result). With no damage at all, id and damage are left as given.
		/// </summary>
		public void MaxTurnDamage(ref int id, ref long damage)
		{
			// Ids are gathered across all waves first so each weapon is totalled once. A weapon
			// with 100 damage in wave 1 and 50 in wave 2 totals 150 and beats one with 120. The
			// comparison is strict, so on a tie the id the set yields first is kept.
			var ids = new HashSet<int>();
			foreach (var wave in WaveLogs)
			{
				foreach (var weapon in wave.Weapons) ids.Add(weapon.Key);
			}
			foreach (var weaponId in ids)
			{
				long total = TotalWeaponDamage(weaponId);
				if (damage < total)
				{
					id = weaponId;
					damage = total;
				}
			}
		}

		public void WeaponBattleCountUp(int id)
		{
			LastWave.GetWeapon(id).BattleCount += 1;
		}
		public void WeaponTryGuardCountUp(int id)
		{
			LastWave.GetWeapon(id).TryGuardCount += 1;
		}
		public void AddWeaponGuardTime(int id, float time)
		{
			var weapon = LastWave.GetWeapon(id);
			weapon.GuardTimeTotal += time;
		}



		/// <summary>
		/// Keeps the highest level passed in: levels 2, then 5, then 3 leave 5.
		/// </summary>
		public void UpdateBlazeLevelMax(int level)
		{
			BlazeLevelMax = Mathf.Max(BlazeLevelMax, level);
		}



		/// <summary>
		/// Packs this logger object itself with MsgPack, not the JsonLog shape.
		/// </summary>
		public byte[] ToMsgPac()
		{
			var packer = new MsgPack.ObjectPacker();
			return packer.Pack(this);
		}

		/// <summary>
		/// These field names become the keys written into the JSON log.
		/// </summary>
		public class JsonLog
		{
			public bool memory_cheat;

			public int ruby_total;
			public int sapphire_total;

			public int guard_hit_total;
			public int direct_hit_total;
			public int miss_hit_total;

			public int down_player_count;
			public int blaze_level_maximum;

			public List<WeaponStatusLog> weapons;

			public List<WaveBattleLog> waves;
		}
		public class WeaponStatusLog
		{
			public int weapon_id;
			public int attack;
			public int defense;
		}
		public class WaveBattleLog
		{
			public int number;
			public float battle_time;

			public int ruby_count;
			public int sapphire_count;
			public int cheer_count;
			public int blaze_drive_count;
			public int enemy_break_count;

			public int guard_hit_count;
			public int direct_hit_count;
			public int miss_hit_count;

			public Dictionary<string, WeaponBattleLog> weapons;
		}
		public class WeaponBattleLog
		{
			public int battle_count;
			public long attack_damage;
			public int try_guard_count;
			public float guard_total_time;
		}

		/// <summary>
		/// Battle totals and per-wave counts come from this logger, but the weapons list is read
		/// from the players in BattleManager.Data at call time, one entry per player.
		/// </summary>
		public string ToJsonLog()
		{
			var result = new JsonLog();

			result.memory_cheat = IsMemoryCheat;

			result.ruby_total = RubyTotal;
			result.sapphire_total = SapphireTotal;
			
			result.guard_hit_total = GuardHitTotal;
			result.direct_hit_total = DirectHitTotal;
			result.miss_hit_total = MissHitTotal;

			result.down_player_count = DownPlayerTotal;
			result.blaze_level_maximum = BlazeLevelMax;

			result.weapons = new List<WeaponStatusLog>();
			foreach (var player in BattleManager.Data.Players.List)
			{
				var weapon = new WeaponStatusLog();
				weapon.weapon_id = player.Data.Weapon.Data.WeaponId;
				weapon.attack = player.Data.Weapon.Data.Attack;
				weapon.defense = player.Data.Weapon.Data.Defense;

				result.weapons.Add(weapon);
			}

			result.waves = new List<WaveBattleLog>();
			for (int i = 0; i < WaveLogs.Count; i++)
			{
				var waveLog = WaveLogs[i];

				var battleLog = new WaveBattleLog();

				// Wave numbers start at 1 and follow list order.
				battleLog.number = i + 1;
				battleLog.battle_time = waveLog.BattleTime;

				battleLog.ruby_count = waveLog.RubyCount;
				battleLog.sapphire_count = waveLog.SapphireCount;

				battleLog.cheer_count = waveLog.CheerCount;
				battleLog.blaze_drive_count = waveLog.BlazeDriveCount;
				battleLog.enemy_break_count = waveLog.EnemyBreakCount;

				battleLog.guard_hit_count = waveLog.GuardHitCount;
				battleLog.direct_hit_count = waveLog.DirectHitCount;
				battleLog.miss_hit_count = waveLog.MissHitCount;

				battleLog.weapons = new Dictionary<string, WeaponBattleLog>();

				foreach (var weaponPair in waveLog.Weapons)
				{
					var weapon = new WeaponBattleLog();
					weapon.battle_count = weaponPair.Value.BattleCount;
					weapon.attack_damage = weaponPair.Value.DamageSum;
					weapon.try_guard_count = weaponPair.Value.TryGuardCount;
					weapon.guard_total_time = weaponPair.Value.GuardTimeTotal;

					// Weapon ids become string keys because JSON object keys are strings.
					battleLog.weapons.Add(weaponPair.Key.ToString(), weapon);
				}

				result.waves.Add(battleLog);
			}

			return Prime31.Json.jsonEncode(result);
		}

	}
}
