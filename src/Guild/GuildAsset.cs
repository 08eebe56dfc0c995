/*
 * Loads the guild screens' textures, emblem sprites and a button effect from asset bundles, caches
 * them, and releases them. Each load coroutine opens a GuildParts or GuildEmblemParts loader in a
 * using block. It advances the bundle load with MoveNext, yielding null each frame until it ends.
 * It then advances each texture load the same way and stores its Current. LoadMochiMama,
 * LoadEmblem and LoadBrightEffect skip work when their fields are already set, so Clear unloads
 * everything and nulls those fields to make the next call fetch them again. Character textures are
 * cached per category string, while the member weapon and soul images are held as IMakenTexture
 * handles and read through TryGetTexture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Nordatro;
using Model;
using AssetLoad;
using Asset;

// この中から参照してるクラスがあるので一ヶ所のファイルに全て集める
namespace Guild
{
	/// <summary>
	/// プレハブから サウンド、BGM、SE、ボイス以外のアセットを扱う
	/// </summary>
	public class GuildAsset
	{
		public GameObject BrightObject { get; private set; }

		public Texture2D GuildRankCard { get; private set; }
		public Texture2D GuildRankCardSmall { get; private set; }
		public Texture2D GuildRankIcon { get; private set; }

		public Texture2D MochiMamaNormal { get; private set; }
		public Texture2D MochiMamaEat { get; private set; }

		public Texture2D EmblemMenu { get; private set; }
		public Texture2D EmblemBG { get; private set; }

		/// <summary>
		/// Valid only after LoadGuildUser has stored a handle. memberWeapon is null before that and
		/// again after Clear.
		/// </summary>
		public Texture2D GuildUserWeapon
		{
			get { return memberWeapon.TryGetTexture(); }
		}

		public Texture2D GuildUserJob
		{
			get { return memberSoul.TryGetTexture(); }
		}

		/* Private */
		private IMakenTexture memberWeapon;
		private IMakenTexture memberSoul;

		private Sprite[] emblems;

		private GirlsTexture girls = new GirlsTexture();
		/// <summary>
		/// Keyed by GuildCharacter.category, so each category holds at most one texture. Loading
		/// another character of the same category releases and replaces the earlier one.
		/// </summary>
		private Dictionary<string, Texture2D> characters = new Dictionary<string, Texture2D>();

		private EffectAnimation effectBright;

		/// <summary>
		/// カテゴリ(Top、JoinRequest、SearchMemberなど)に合ったキャラ画像が読み込まれる、 TryGetTexture()のやり方で取得
		/// もしもう一度読み込まれた場合は前の物は破棄される
		/// </summary>
		public IEnumerator LoadCharacter(GuildCharacter character)
		{
			// The old texture for this category is released before the new one loads. While the
			// load runs, GetCharacter therefore finds nothing cached for this category.
			UnloadCharacterCategory(character.category);

			// The loader is disposed when the block ends, after the loaded texture has been stored
			// in the cache.
			using (var asset = new GuildParts())
			{
				// バンドル読み込み
				var bundle = asset.LoadBundle();
				while (bundle.MoveNext()) yield return null;
				// キャラ読み込み
				var load = asset.LoadTextureAsync(character.texture_name);
				while (load.MoveNext()) yield return null;
				// 取得した画像をカテゴリでキャッシュする
				characters[character.category] = load.Current;
			}
		}

		/// <summary>
		/// 指定したカテゴリのキャラ画像を解放
		/// </summary>
		public void UnloadCharacterCategory(string category)
		{
			if (characters.ContainsKey(category))
			{
				Unloader.Texture(characters[category]);
				characters.Remove(category);
			}
		}

		/// <summary>
		/// Loadの終了後のみ有効、TryGetTexture()は_staticの場合nullが返ってくる場合があったので以下のメソッドで
		/// </summary>
		public Texture2D GetCharacter(GuildCharacter character)
		{
			// Looks up by category alone, so any character of the same category returns whichever
			// texture LoadCharacter stored for that category last.
			return characters.TryGetValue(character.category);
		}

		/// <summary>
		/// 世界樹挨拶一覧で使用
		/// </summary>
		public void LoadWeaponFace(int weaponId)
		{
			// Only starts the icon load. The icon is read later through GetWeaponFace, and
			// girls.AllRelease in Clear releases it.
			girls.LoadIcon(weaponId, false, true, false);
		}

		/// <summary>
		/// 世界樹挨拶一覧で使用、上記のLoadWeaponFaceの終了後
		/// </summary>
		public Texture2D GetWeaponFace(int weaponId)
		{
			return girls.GetIcon(weaponId, false).TryGetTexture();
		}

		/// <summary>
		/// 指定した結成ランクの画像を読み込む
		/// </summary>
		public IEnumerator LoadGuildRankAsset(string rank)
		{
			// The rank string is spliced into three asset names. For example, rank "a" loads
			// "card_guild_a", "card_guild_a_small" and "icon_guild_rank_a".
			using (var asset = new GuildParts())
			{
				// バンドル読み込み
				var bundle = asset.LoadBundle();
				while (bundle.MoveNext()) yield return null;

				// 派遣一覧などでの固定過去大きなカード
				var load = asset.LoadTextureAsync("card_guild_" + rank);
				while (load.MoveNext()) yield return null;
				// Each previous texture is released only after its replacement has finished
				// loading, so the property keeps the old rank image until the new one is ready.
				Unloader.Texture(GuildRankCard);
				GuildRankCard = load.Current;

				// メニューやギルド作成などのホームページ表示の小さいカード
				load = asset.LoadTextureAsync("card_guild_" + rank + "_small");
				while (load.MoveNext()) yield return null;
				Unloader.Texture(GuildRankCardSmall);
				GuildRankCardSmall = load.Current;

				// 派遣一覧などでの固定過去大きなカードの上にあるアイコン
				load = asset.LoadTextureAsync("icon_guild_rank_" + rank);
				while (load.MoveNext()) yield return null;
				Unloader.Texture(GuildRankIcon);
				GuildRankIcon = load.Current;
			}
		}

		/// <summary>
		/// 餅ママ紋章のモーション画像、これを指定することでアセットバンドルを一回しか読み込まない
		/// </summary>
		public IEnumerator LoadMochiMama()
		{
			// Skips only when both textures are present. If just one is set, both are loaded
			// again.
			if (MochiMamaNormal != null && MochiMamaEat != null) 
			{
				yield break;
			}

			using (var asset = new GuildParts())
			{
				// バンドル読み込み
				var bundle = asset.LoadBundle();
				while (bundle.MoveNext()) yield return null;

				// 通常時
				var load = asset.LoadTextureAsync("mochi_mama_emblem");
				while (load.MoveNext()) yield return null;
				MochiMamaNormal = load.Current;

				// 食事時
				load = asset.LoadTextureAsync("mochi_mama_emblem_gba");
				while (load.MoveNext()) yield return null;
				MochiMamaEat = load.Current;
			}
		}

		/// <summary>
		/// Emblem sprites and the two emblem textures are each fetched only when missing. Once all
		/// are loaded, the coroutine ends without yielding.
		/// </summary>
		public IEnumerator LoadEmblem()
		{
			// 紋章のアセット読み込み
			if (emblems == null)
			{
				using (var asset = new GuildEmblemParts())
				{
					// バンドル読み込み
					var bundle = asset.LoadBundle();
					while (bundle.MoveNext()) yield return null;

					// 紋章関連の取得
					var load = asset.LoadSpriteAtlas();
					while (load.MoveNext()) yield return null;
					emblems = load.Current;
				}
			}

			// 紋章の背景と中心メニューの読み込み
			if (EmblemBG == null || EmblemMenu == null)
			{
				// The GuildParts bundle is opened only when at least one of the two textures is
				// still missing.
				using (var asset = new GuildParts())
				{
					// バンドル読み込み
					var bundle = asset.LoadBundle();
					while (bundle.MoveNext()) yield return null;

					// 中心メニュー
					if (EmblemMenu == null)
					{
						var loadMenu = asset.LoadTextureAsync("bg_guild_menu");
						while (loadMenu.MoveNext()) yield return null;
						EmblemMenu = loadMenu.Current;
					}
					// 紋章の上の雲
					if (EmblemBG == null)
					{
						var loadBG = asset.LoadTextureAsync("bg_emblem_top");
						while (loadBG.MoveNext()) yield return null;
						EmblemBG = loadBG.Current;
					}
				}
			}
		}

		/// <summary>
		/// ギルドの紋章に関する恩恵アイコン
		/// </summary>
		public Sprite EmblemLabel(int id)
		{
			// For id 3 this looks for "icon_emblem_efficacy_3". The name is matched exactly
			// against the sprite array, which LoadEmblem must have filled; it is null before that
			// and after Clear.
			string name = "icon_emblem_efficacy_" + id;
			return emblems.FindData((Sprite sp) => sp.name == name);
		}

		/// <summary>
		/// 共通紋章の画像
		/// </summary>
		public Sprite EmblemIcon(int id)
		{
			// Although "icon_emblem_" also begins the efficacy sprite names, the comparison is
			// exact equality, so id 3 matches only "icon_emblem_3".
			string name = "icon_emblem_" + id;
			return emblems.FindData((Sprite sp) => sp.name == name);
		}

		/// <summary>
		/// ギルド固有紋章の画像
		/// </summary>
		public Sprite GuildEmblemIcon(int id)
		{
			string name = "icon_guild_emblem_" + id;
			return emblems.FindData((Sprite sp) => sp.name == name);
		}

		/// <summary>
		/// ギルドメニュトップ画面のランダムキャラとアニメーション指定
		/// </summary>
		public void LoadGuildUser(User user)
		{
			// The new handles are created before ClearGuildUser releases the previous ones. They
			// are stored only after that release, so the fields never hold a released handle.
			IMakenTexture weapon = WeaponLoader.LoadStandLL(user.leader_weapon_id, true);
			IMakenTexture soul = JobLoader.LoadStand(user.job_texture_id, true);

			// 以前の物を破棄
			this.ClearGuildUser();

			// 格納
			this.memberWeapon = weapon;
			this.memberSoul = soul;
		}

		/// <summary>
		/// Nulling each field after Release means a repeated call skips handles that were already
		/// released.
		/// </summary>
		private void ClearGuildUser()
		{
			if (memberWeapon != null)
			{
				memberWeapon.Release();
				memberWeapon = null;
			}
			if (memberSoul != null)
			{
				memberSoul.Release();
				memberSoul = null;
			}
		}

		/// <summary>
		/// はためく羽根のエフェクト
		/// </summary>
		public IEnumerator LoadBrightEffect()
		{
			// effectBright also serves as the loaded flag. It is set before the loads finish, so a
			// second call during loading returns at once while BrightObject is still null.
			if (effectBright == null)
			{
				effectBright = new EffectAnimation(EffectPackage.RefID.ScreenUI_ButtonCommon);
				var bundle = effectBright.LoadBundle();
				while (bundle.MoveNext()) yield return null;
				var load = effectBright.LoadObjectAsync("effect_l");
				while (load.MoveNext()) yield return null;
				BrightObject = load.Current;
			}
		}

		public void UnloadBrightEffect()
		{
			if (effectBright != null)
			{
				effectBright.Close(null);
				effectBright = null;
			}
			// BrightObject is cleared even when no effect was open.
			BrightObject = null;
		}

		/// <summary>
		/// ギルドから脱退した場合に呼ばれる
		/// </summary>
		public void Clear()
		{
			// Loadし直すやつはここで全て解放
			foreach (var character in characters)
			{
				// Each cached character texture is unloaded before the dictionary is emptied, so a
				// later LoadCharacter starts with no entries.
				Unloader.Texture(character.Value);
			}
			characters.Clear();
			girls.AllRelease();

			Unloader.Sprites(emblems);

			Unloader.Texture(GuildRankCard);
			Unloader.Texture(GuildRankCardSmall);
			Unloader.Texture(GuildRankIcon);

			Unloader.Texture(MochiMamaNormal);
			Unloader.Texture(MochiMamaEat);

			Unloader.Texture(EmblemMenu);
			Unloader.Texture(EmblemBG);

			// UnloadBrightEffect and ClearGuildUser null their own fields. Only the remaining
			// fields are nulled below.
			UnloadBrightEffect();
			ClearGuildUser();

			// 再読み込みの為全てnull代入
			emblems = null;

			// Nulling matters because LoadMochiMama and LoadEmblem skip loading whenever these
			// fields are still set.
			GuildRankCard = null;
			GuildRankCardSmall = null;
			GuildRankIcon = null;

			MochiMamaNormal = null;
			MochiMamaEat = null;

			EmblemMenu = null;
			EmblemBG = null;
		}
	}
}
