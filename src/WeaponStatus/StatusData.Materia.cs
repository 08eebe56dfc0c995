using System;
using System.Collections.Generic;
using System.Linq;
using Model;

namespace WeaponStatus
{
	/// <summary>
	/// The gems (materials) that can be put on the weapon, and its voices with how often each was
	/// played. The records themselves live in Nordatro.DeckData, as on the materia screen.
	/// </summary>
	public partial class StatusData
	{
		/// <summary>
		/// Null until SetMateriaList; the ids of every owned gem.
		/// </summary>
		int[] materiaIds;
		/// <summary>
		/// Null until SetUserWeapon(UserWeaponList).
		/// </summary>
		int[] weaponIds;

		Nordatro.Sort.MateriaSort materiaSort;

		/// <summary>
		/// Voice lists by weapon id, from GetUserWeaponVoice.
		/// </summary>
		Dictionary<int, UserWeaponVoice_Voice[]> voices = new Dictionary<int, UserWeaponVoice_Voice[]>();
		/// <summary>
		/// Plays of each voice id since the list was opened.
		/// </summary>
		Dictionary<int, int> voicePlayCounts = new Dictionary<int, int>();

		public bool UserMaterialLoaded { get { return materiaIds != null; } }
		public bool UserWeaponLoaded { get { return weaponIds != null; } }

		/// <summary>
		/// The gem sort of this screen; it starts from the materia screen's saved order.
		/// </summary>
		public Nordatro.Sort.MateriaSort MateriaSort
		{
			get
			{
				if (materiaSort == null)
				{
					materiaSort = new Nordatro.Sort.MateriaSort();
					materiaSort.order = Nordatro.GameData.MateriaDefaultOrder;
				}
				return materiaSort;
			}
			set { materiaSort = value; }
		}

		/// <summary>
		/// The result of the last CreateSortMaterias.
		/// </summary>
		public int[] SortMateriaIds { get; private set; }

		/// <summary>
		/// The lowest rarity form of the weapon (the last of Weapons), whose introduction the first
		/// voice plays.
		/// </summary>
		public Weapon FirstWeapon
		{
			get { return (Weapons != null && 0 < Weapons.Length) ? Weapons[Weapons.Length - 1] : null; }
		}

		/// <summary>
		/// Shows a weapon without a user weapon: the weapon and the lower rarities of its series,
		/// highest first, as SetUserWeapon does.
		/// </summary>
		public void SetWeapon(Weapon weapon)
		{
			UserWeapon = null;

			int weaponRarity = weapon.id % 100;
			int weaponIndex = weapon.id / 100;
			Weapons = Enumerable.Range(1, Math.Max(0, weaponRarity)).Reverse()
				.Select(index => Nordatro.MasterData.GetWeapon(weaponIndex * 100 + index))
				.Where(w => w != null)
				.ToArray();

			SetCurrentWepon(weapon.id);
		}

		public void SetMateriaList(UserMaterialList list)
		{
			materiaIds = list.user_materials.Select(um => um.id).ToArray();
			Nordatro.DeckData.SetUserMaterial(list);
		}

		/// <summary>
		/// Keeps the weapons that are not in the depot; their records go to DeckData.
		/// </summary>
		public void SetUserWeapon(UserWeaponList list)
		{
			weaponIds = list.user_weapons.Where(uw => !uw.in_depot).Select(uw => uw.weapon_id).ToArray();
			Nordatro.DeckData.UpdateUserWeapon(list.user_weapons);
		}

		/// <summary>
		/// Every owned gem with master data, in the order of MateriaSort.
		/// </summary>
		public int[] CreateSortMaterias()
		{
			var source = materiaIds.Select(id => GetUserMaterial(id)).Where(um => um != null && um.Material() != null);
			return SortMateriaIds = source.SortIds(MateriaSort);
		}

		public UserMaterial GetUserMaterial(int id)
		{
			return Nordatro.DeckData.UserMaterial(id);
		}

		/// <summary>
		/// The weapon that wears the gem, or null.
		/// </summary>
		public UserWeapon GetEquipUserWeapon(int id)
		{
			return Nordatro.DeckData.EquipUserWeapon(id);
		}

		/// <summary>
		/// Changes the gem's record in place; an unknown id is ignored.
		/// </summary>
		public void EditMateriaData(int id, Action<UserMaterial> editAction)
		{
			var uMateria = GetUserMaterial(id);
			if (uMateria != null)
			{
				editAction(uMateria);
			}
		}

		public void EquipMaterial(int weaponId, int uMateriaId)
		{
			Nordatro.DeckData.EquipMaterial(weaponId, uMateriaId);
		}

		public void RemoveMaterial(int weaponId, int uMateriaId)
		{
			Nordatro.DeckData.RemoveMaterial(weaponId, uMateriaId);
		}

		/// <summary>
		/// The voices of the weapon, or null until SetUserWeaponVoice has brought them.
		/// </summary>
		public UserWeaponVoice_Voice[] GetVoices(int weaponId)
		{
			UserWeaponVoice_Voice[] list;
			return voices.TryGetValue(weaponId, out list) ? list : null;
		}

		public void SetUserWeaponVoice(UserWeaponVoice data)
		{
			foreach (var list in data.voice_lists)
			{
				voices[list.weapon_id] = list.voices;
			}
		}

		public void VoicePlayIncrement(int voiceId)
		{
			int count;
			voicePlayCounts.TryGetValue(voiceId, out count);
			voicePlayCounts[voiceId] = count + 1;
		}

		public bool IsVoicePlay { get { return 0 < voicePlayCounts.Count; } }

		/// <summary>
		/// Plays of all voices together since the last VoicePlayCountsClear.
		/// </summary>
		public int GetVoicePlayCount()
		{
			return voicePlayCounts.Values.Sum();
		}

		public void VoicePlayCountsClear()
		{
			voicePlayCounts.Clear();
		}

		/// <summary>
		/// Forgets the gems, weapons and voices loaded, so that the next visit loads them again.
		/// </summary>
		void ClearMateria()
		{
			materiaIds = null;
			weaponIds = null;
			SortMateriaIds = null;
			materiaSort = null;
			voices.Clear();
			voicePlayCounts.Clear();
		}
	}
}
