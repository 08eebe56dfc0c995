/*
 * Persists the sort, filter and view choices of several list screens in a file under the
 * persistent data path. Each public property builds a default sort object and passes it to a
 * private Load helper. That helper overwrites each field from a key made of the screen prefix plus
 * a field suffix, keeping the default where nothing was saved. The setter writes the same keys
 * through the matching Save helper, so load and save must use identical suffixes.
 */
using Nordatro.Sort;
using System.IO;

namespace Nordatro
{
	/// <summary>
	/// ソートメニューデータ
	/// </summary>
	/// <remarks>
	/// ソート、フィルター、検索等メニューの記憶データ
	/// </remarks>
	public class SortMenuData : SaveData<SortMenuData>
	{
		/// <summary>
		/// ソートデータファイル
		/// </summary>
		public const string FileName = "sort_menu.dat";

		/// <summary>
		/// ソートデータファイル格納場所
		/// </summary>
		private static string _file = Path.Combine( MakenUtil.persistentDataPath, FileName );
		protected override string FilePath { get { return _file; } }

		// Weapon

		/// <summary>
		/// 編成装備ソート種別
		/// </summary>
		public static WeaponSort FormationWeaponSort
		{
			get
			{
				// Unsaved fields keep these defaults: order Get, with equip and reverse left as
				// the new WeaponSort sets them.
				var sort = new WeaponSort() { order = WeaponSort.Order.Get };
				return Instance.LoadWeaponSort( "formation_weapon", ref sort );
			}
			set
			{
				Instance.SaveWeaponSort( "formation_weapon", value );
			}
		}

		/// <summary>
		/// ノートソート種別
		/// </summary>
		public static WeaponSort NoteWeaponSort
		{
			get
			{
				var sort = new WeaponSort() { order = WeaponSort.Order.Get };
				return Instance.LoadWeaponSort( "note_weapon", ref sort );
			}
			set
			{
				Instance.SaveWeaponSort( "note_weapon", value );
			}
		}

		/// <summary>
		/// ポールソート種別
		/// </summary>
		public static WeaponSort PollWeaponSort
		{
			get
			{
				// Unlike the other weapon lists, the poll list sets no default order and only pins
				// reverse to false.
				var sort = new WeaponSort() { reverse = false };
				return Instance.LoadWeaponSort( "poll_weapon", ref sort );
			}
			set
			{
				Instance.SaveWeaponSort( "poll_weapon", value );
			}
		}

		/// <summary>
		/// 強化ソート種別
		/// </summary>
		public static WeaponSort ReinforceSort
		{
			get
			{
				// Reinforce and remodel lists default equip to true as well as order Get.
				var sort = new WeaponSort() { order = WeaponSort.Order.Get, equip = true };
				return Instance.LoadWeaponSort( "reinforce_weapon", ref sort );
			}
			set
			{
				Instance.SaveWeaponSort( "reinforce_weapon", value );
			}
		}

		/// <summary>
		/// 改造ソート種別
		/// </summary>
		public static WeaponSort RemodelSort
		{
			get
			{
				var sort = new WeaponSort() { order = WeaponSort.Order.Get, equip = true };
				return Instance.LoadWeaponSort( "remodel_weapon", ref sort );
			}
			set
			{
				Instance.SaveWeaponSort( "remodel_weapon", value );
			}
		}

		/// <summary>
		/// 装備ソートデータ取得
		/// </summary>
		private WeaponSort LoadWeaponSort( string key, ref WeaponSort sort )
		{
			// Each field is stored under its own key, for example formation_weapon_order,
			// formation_weapon_equip and formation_weapon_reverse.
			sort.order = Load( key + "_order", sort.order );
			sort.equip = Load( key + "_equip", sort.equip );
			sort.reverse = Load( key + "_reverse", sort.reverse );
			return sort;
		}

		/// <summary>
		/// 装備ソートデータ保存
		/// </summary>
		private void SaveWeaponSort( string key, WeaponSort sort )
		{
			// Writes the same three keys LoadWeaponSort reads; a suffix added to one helper must
			// be added to the other.
			Save( key + "_order", sort.order );
			Save( key + "_equip", sort.equip );
			Save( key + "_reverse", sort.reverse );
		}

		// Job

		/// <summary>
		/// 編成ソート種別
		/// </summary>
		public static JobSort FormationJobSort
		{
			get
			{
				var sort = new JobSort() { order = JobSort.Order.Get };
				return Instance.LoadJobSort( "formation_job", ref sort );
			}
			set
			{
				Instance.SaveJobSort( "formation_job", value );
			}
		}

		/// <summary>
		/// ノートソート種別
		/// </summary>
		public static JobSort NoteJobSort
		{
			get
			{
				var sort = new JobSort() { order = JobSort.Order.Get };
				return Instance.LoadJobSort( "note_job", ref sort );
			}
			set
			{
				Instance.SaveJobSort( "note_job", value );
			}
		}

		/// <summary>
		/// ジョブソートデータ取得
		/// </summary>
		private JobSort LoadJobSort( string key, ref JobSort sort )
		{
			// Job sorts store view instead of equip, so a prefix such as note_job yields
			// note_job_order, note_job_view and note_job_reverse.
			sort.order = Load( key + "_order", sort.order );
			sort.view = Load( key + "_view", sort.view );
			sort.reverse = Load( key + "_reverse", sort.reverse );
			return sort;
		}

		/// <summary>
		/// ジョブソートデータ保存
		/// </summary>
		private void SaveJobSort( string key, JobSort sort )
		{
			Save( key + "_order", sort.order );
			Save( key + "_view", sort.view );
			Save( key + "_reverse", sort.reverse );
		}

		// Guild

		/// <summary>
		/// ギルドメンバーソート種別
		/// </summary>
		public static GuildMemberSort GuildMemberSort
		{
			get
			{
				// Only order is persisted for guild members; the other fields of GuildMemberSort
				// come back as constructed.
				var sort = new GuildMemberSort();
				return Instance.LoadGuildMemberSort( "guild_member", ref sort );
			}
			set
			{
				Instance.SaveGuildMemberSort( "guild_member", value );
			}
		}

		/// <summary>
		/// ギルドソートデータ取得
		/// </summary>
		private GuildMemberSort LoadGuildMemberSort( string key, ref GuildMemberSort sort )
		{
			sort.order = Load( key + "_order", sort.order );
			return sort;
		}

		/// <summary>
		/// ギルドソートデータ保存
		/// </summary>
		private void SaveGuildMemberSort( string key, GuildMemberSort sort )
		{
			Save( key + "_order", sort.order );
		}
	}
}
