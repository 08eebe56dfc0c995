/*
 * Loads, caches and releases the art a battle uses, keyed by integer id: backgrounds, effects,
 * motions, enemies, partner and weapon images, icons and a shared parts bundle. Each Load method
 * is a coroutine that the caller must step to completion. It steps nested loaders with MoveNext
 * and yields null once per pending step, and the matching getter returns null until the entry
 * exists. Motion, enemy, effect and background bundles stay open in the *Assets tables and are
 * closed later. Partner, weapon and NPC bundles are detached after their images are copied into
 * TextureData or AtlasData entries, whose flags record which roles asked for them. Per-id lock
 * sets keep overlapping loads of one id apart, and Unload releases the caches in one pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nordatro;
using P31.Phantom;
using SmoothMoves;
using UnityEngine;

namespace BattleEngine
{
	/// <summary>
	/// A plain C# class, not a component, so its coroutines need a MonoBehaviour or another loop to
	/// step them.
	/// </summary>
	public class BattleAsset
	{
		/// <summary>
		/// A cached texture plus the roles that requested it. Flags are set by the constructor or
		/// by a later loader that finds the entry already cached. The shown code never clears a
		/// flag; an entry leaves only when it is removed from its table.
		/// </summary>
		public class TextureData
		{
			public Texture2D texture;
			public bool player;
			public bool friend;
			public bool enemy;
			public bool reward;

			public TextureData(Texture2D texture = null, bool player = false, bool friend = false, bool enemy = false, bool reward = false)
			{
				this.texture = texture;
				this.player = player;
				this.friend = friend;
				this.enemy = enemy;
				this.reward = reward;
			}

			/// <summary>
			/// True only when enemy is the sole flag set. UnloadEnemyWeapon frees a texture only in
			/// this case. For example, a stand_ll loaded by LoadEnemyWeapon and then requested by
			/// LoadPlayerWeapon has both enemy and player set, so it is kept.
			/// </summary>
			public bool isEnemyAlone {
				get { return !player && !friend && enemy && !reward; }
			}
		}

		/// <summary>
		/// Atlas counterpart of TextureData, carrying only the player and enemy roles.
		/// </summary>
		public class AtlasData
		{
			public TextureAtlas atlas;
			public bool player;
			public bool enemy;

			public AtlasData(TextureAtlas atlas, bool player = false, bool enemy = false)
			{
				this.atlas = atlas;
				this.player = player;
				this.enemy = enemy;
			}

			/// <summary>
			/// UnloadEnemyWeapon and UnloadEnemyNPC release an atlas only when this is true.
			/// </summary>
			public bool isEnemyAlone {
				get { return !player && enemy; }
			}
		}


		/// <summary>
		/// Bit flags that pick which small stand images LoadWeaponDropAsset fetches. They combine
		/// with |, so StandS | StandS1 (value 6) requests both.
		/// </summary>
		public enum WeaponDropParts
		{
			/// <summary>
			/// None is 1 rather than 0, and LoadWeaponDropAsset tests only the StandS1 and StandS
			/// bits, so passing None requests nothing.
			/// </summary>
			None = 0x01,
			StandS1 = 0x02,
			StandS = 0x04
		}


		/// <summary>
		/// Reserved key under which LoadBlazeDrive stores its bundle in effectAssets. Unload
		/// therefore closes it together with the numbered effects, and ContainsEffectAsset(-100)
		/// reports it.
		/// </summary>
		const int BlazeAssetID = -100;
		/// <summary>
		/// Bundles kept open after loading. Each entry is added before its load finishes, which
		/// makes a repeated Load call for the same id return at once. Unload closes every entry.
		/// </summary>
		Dictionary<int, AssetLoad.BoneMotion> playerMotionAssets = new Dictionary<int, AssetLoad.BoneMotion>();
		Dictionary<int, AssetLoad.EnemyMotion> enemyMotionAssets = new Dictionary<int, AssetLoad.EnemyMotion>();
		Dictionary<int, AssetLoad.EnemyParts> enemyAssets = new Dictionary<int, AssetLoad.EnemyParts>();
		Dictionary<int, AssetLoad.EffectAnimation> effectAssets = new Dictionary<int, AssetLoad.EffectAnimation>();

		/// <summary>
		/// Objects loaded from the matching bundle tables. An id can already be in a bundle table
		/// and still be absent here while its load is running.
		/// </summary>
		Dictionary<int, GameObject> playerMotionObject = new Dictionary<int, GameObject>();
		Dictionary<int, GameObject> enemyMotionObject = new Dictionary<int, GameObject>();
		Dictionary<int, GameObject> enemyObject = new Dictionary<int, GameObject>();
		Dictionary<int, AtlasData> enemyNPCAtlas = new Dictionary<int, AtlasData>();

		/// <summary>
		/// Partner images cached per id, one table per image variant. Their bundles are detached
		/// once loaded, and Unload hands every texture to the unloader.
		/// </summary>
		Dictionary<int, AtlasData> partnerAtlas = new Dictionary<int, AtlasData>();
		Dictionary<int, TextureData> partnerBattle = new Dictionary<int, TextureData>();
		Dictionary<int, TextureData> partnerStand = new Dictionary<int, TextureData>();
		Dictionary<int, TextureData> partnerStandLL = new Dictionary<int, TextureData>();
		Dictionary<int, TextureData> partnerCircle = new Dictionary<int, TextureData>();

		/// <summary>
		/// Weapon images per id and variant, each flagged with the roles that requested it.
		/// UnloadEnemyWeapon checks these flags before freeing an entry.
		/// </summary>
		Dictionary<int, TextureData> weaponCard = new Dictionary<int, TextureData>();
		Dictionary<int, TextureData> weaponStandS = new Dictionary<int, TextureData>();
		Dictionary<int, TextureData> weaponStandS1 = new Dictionary<int, TextureData>();
		Dictionary<int, TextureData> weaponStandM = new Dictionary<int, TextureData>();
		Dictionary<int, TextureData> weaponStandM1 = new Dictionary<int, TextureData>();
		Dictionary<int, TextureData> weaponStandLL = new Dictionary<int, TextureData>();
		Dictionary<int, TextureData> weaponStandSB = new Dictionary<int, TextureData>();
		Dictionary<int, TextureData> weaponDamageM = new Dictionary<int, TextureData>();
		Dictionary<int, TextureData> weaponDamageM1 = new Dictionary<int, TextureData>();
		Dictionary<int, TextureData> weaponDamageLL = new Dictionary<int, TextureData>();
		Dictionary<int, TextureData> weaponDamageSB = new Dictionary<int, TextureData>();
		Dictionary<int, AtlasData> weaponAtlas = new Dictionary<int, AtlasData>();
		/// <summary>
		/// Effect transforms keyed by effect id; the blaze object is held separately in blazeDrive.
		/// </summary>
		Dictionary<int, Transform> battleEffects = new Dictionary<int, Transform>();
		/// <summary>
		/// Background bundles kept open. Because of the else-if in LoadBackground, one load fills
		/// either bgObjects with an animation or bgTextures with a texture, never both.
		/// </summary>
		Dictionary<int, AssetLoad.BackgroundParts> bgAssets = new Dictionary<int, AssetLoad.BackgroundParts>();
		Dictionary<int, TextureData> bgTextures = new Dictionary<int, TextureData>();
		Dictionary<int, GameObject> bgObjects = new Dictionary<int, GameObject>();
		/// <summary>
		/// Shared battle bundle, loaded once by LoadBattleParts. LoadWaveLabel reads from it
		/// synchronously and Unload closes it without a null check, so LoadBattleParts must have
		/// finished first.
		/// </summary>
		AssetLoad.BattleParts battleParts;
		GameObject blazeDrive;
		/// <summary>
		/// At most one wave label is held; LoadWaveLabel frees the previous one before loading.
		/// </summary>
		Sprite waveLabel;
		Texture2D waveMask;
		/// <summary>
		/// Sprite sets taken from battleParts. speedLine is sorted by number in LoadBattleParts,
		/// gradients backs LineColor, and battleSprites backs ElementGraph and LpWarning.
		/// </summary>
		Nordatro.AtlasData speedLine;
		Nordatro.AtlasData gradients;
		Nordatro.AtlasData battleSprites;
		/// <summary>
		/// Single slot: LoadGreetWeapon replaces it for any id instead of caching per id.
		/// </summary>
		Texture2D greetWeapon;

		/// <summary>
		/// Ids with a load or unload in progress. A coroutine yields while its id is present, adds
		/// the id, and removes it at the end. This stops two loaders for one id from both finding
		/// an entry missing and both calling Add, which throws on a duplicate key. One weapon lock
		/// covers every weapon table, and an id stays locked if its coroutine is not stepped to the
		/// end.
		/// </summary>
		HashSet<int> lockedWeapons = new HashSet<int>();
		HashSet<int> lockedPartners = new HashSet<int>();
		HashSet<int> lockedEnemyNPC = new HashSet<int>();

		/// <summary>
		/// Loads a background once per id. The bundle entry is registered before any await, so a
		/// second call returns immediately. Names are checked for "battle_animation" first because
		/// any such name also contains "battle". If neither name is present, the bundle stays open
		/// with nothing cached and both getters return null.
		/// </summary>
		public IEnumerator LoadBackground(int id)
		{
			if (!bgAssets.ContainsKey(id)) {
				var asset = new AssetLoad.BackgroundParts(id);
				bgAssets.Add(id, asset);
				var load = asset.LoadBundle();
				while (load.MoveNext()) yield return null;

				// Names are matched by substring, not by exact equality.
				var names = asset.AllAssetNames();
				if (System.Linq.Enumerable.Any(names, name => name.Contains("battle_animation"))) {
					var async = asset.LoadObjectAsync("battle_animation");
					while (async.MoveNext()) yield return null;
					bgObjects.Add(id, async.Current);
				}
				else if (System.Linq.Enumerable.Any(names, name => name.Contains("battle"))) {
					var async = asset.LoadTextureAsync("battle");
					while (async.MoveNext()) yield return null;
					bgTextures.Add(id, new TextureData(async.Current));
				}
			}
		}

		/// <summary>
		/// Drops the cached references first, then removes the bundle and waits for its Close
		/// callback. An id that was never loaded finishes on the first step.
		/// </summary>
		public IEnumerator UnloadBackground(int id)
		{
			bgTextures.Remove(id);
			bgObjects.Remove(id);

			AssetLoad.BackgroundParts asset;
			if (bgAssets.TryGetValue(id, out asset)) {
				bgAssets.Remove(id);

				bool closed = false;
				asset.Close(() => closed = true);
				while (!closed) yield return null;
			}
		}

		/// <summary>
		/// Returns null for an unknown id, for a background that is an animation, and while the
		/// load is still running.
		/// </summary>
		public Texture2D BgTexture(int id)
		{
			return bgTextures.ContainsKey(id) ? bgTextures[id].texture : null;
		}

		public GameObject BgAnimation(int id)
		{
			return bgObjects.ContainsKey(id) ? bgObjects[id] : null;
		}

		/// <summary>
		/// The effectAssets entry, not blazeDrive, marks the load as started, so BlazeDrive()
		/// returns null until the object arrives.
		/// </summary>
		public IEnumerator LoadBlazeDrive()
		{
			if (!effectAssets.ContainsKey(BlazeAssetID)) {
				var asset = new AssetLoad.EffectAnimation("blaze");
				effectAssets.Add(BlazeAssetID, asset);
				var load = asset.LoadBundle();
				while (load.MoveNext()) yield return null;

				var async = asset.LoadObjectAsync("effect_special");
				while (async.MoveNext()) yield return null;
				blazeDrive = async.Current;
			}
		}

		public GameObject BlazeDrive()
		{
			return blazeDrive;
		}

		/// <summary>
		/// Loads an effect bundle once per id, keeping it open in effectAssets.
		/// </summary>
		public IEnumerator LoadEffect(int id)
		{
			if (!effectAssets.ContainsKey(id)) {
				var asset = new AssetLoad.EffectAnimation(id);
				effectAssets.Add(id, asset);
				var load = asset.LoadBundle();
				while (load.MoveNext()) yield return null;

				var name = "effect_s";
				// Id 26 selects effect_m; every other id uses effect_s.
				if (id == 26)
					name = "effect_m";

				var async = asset.LoadObjectAsync(name);
				while (async.MoveNext()) yield return null;
				// The loaded object is renamed from its id; for example, id 12 becomes effect-12.
				async.Current.name = "effect-" + id;
				battleEffects.Add(id, async.Current.transform);
			}
		}

		/// <summary>
		/// Checks the bundle table, so this is true as soon as a load starts, before BattleEffect
		/// can return a transform.
		/// </summary>
		public bool ContainsEffectAsset(int id)
		{
			return effectAssets.ContainsKey(id);
		}

		public Transform BattleEffect(int id)
		{
			return battleEffects.ContainsKey(id) ? battleEffects[id] : null;
		}

		/// <summary>
		/// Player motion follows the same load-once pattern as effects and keeps its bundle open in
		/// playerMotionAssets.
		/// </summary>
		public IEnumerator LoadMotionAsset(int id)
		{
			if (!playerMotionAssets.ContainsKey(id)) {
				var asset = new AssetLoad.BoneMotion(id);
				playerMotionAssets.Add(id, asset);
				var load = asset.LoadBundle();
				while (load.MoveNext()) yield return null;
				var async = asset.LoadMotionAsync();
				while (async.MoveNext()) yield return null;
				playerMotionObject.Add(id, async.Current);
			}
		}

		public GameObject MotionObject(int id)
		{
			return playerMotionObject.ContainsKey(id) ? playerMotionObject[id] : null;
		}

		/// <summary>
		/// Loads the partner's atlas plus its battle and stand_m images. Any already cached only
		/// gain the player flag. The requests are created first but stepped only after the bundle
		/// has loaded.
		/// </summary>
		public IEnumerator LoadPlayerAsset(int id)
		{
			while (lockedPartners.Contains(id))
				yield return null;
			lockedPartners.Add(id);

			var asset = new AssetLoad.PartnerParts(id);

			IEnumerator<TextureAtlas> loadAtlas = null;
			if (!partnerAtlas.ContainsKey(id))
				loadAtlas = asset.LoadAtlasAsync();
			else
				partnerAtlas[id].player = true;

			IEnumerator<Texture2D> loadBattle = null;
			if (!partnerBattle.ContainsKey(id))
				loadBattle = asset.LoadTextureAsync("battle");
			else
				partnerBattle[id].player = true;

			IEnumerator<Texture2D> loadStand = null;
			if (!partnerStand.ContainsKey(id))
				loadStand = asset.LoadTextureAsync("stand_m");
			else
				partnerStand[id].player = true;

			// The bundle is loaded only if at least one image is missing. When all are cached, the
			// coroutine goes straight to Detach, which runs in every case.
			if (loadAtlas != null || loadBattle != null || loadStand != null) {
				var load = asset.LoadBundle();
				while (load.MoveNext()) yield return null;

				if (loadAtlas != null) {
					while (loadAtlas.MoveNext()) yield return null;
					partnerAtlas.Add(id, new AtlasData(loadAtlas.Current, true));
				}
				if (loadBattle != null) {
					while (loadBattle.MoveNext()) yield return null;
					partnerBattle.Add(id, new TextureData(loadBattle.Current, true));
				}
				if (loadStand != null) {
					while (loadStand.MoveNext()) yield return null;
					partnerStand.Add(id, new TextureData(loadStand.Current, true));
				}
			}

			// The lock is held until the Detach callback fires, so the next loader for this id
			// starts only after detaching finishes.
			bool detached = false;
			asset.Detach(() => detached = true);
			while (!detached) yield return null;

			lockedPartners.Remove(id);
		}

		/// <summary>
		/// Large stand image for the player's partner. A cached entry is left as it is, flags
		/// included.
		/// </summary>
		public IEnumerator LoadPlayerPartnerLL(int id)
		{
			while (lockedPartners.Contains(id))
				yield return null;
			lockedPartners.Add(id);

			if (!partnerStandLL.ContainsKey(id)) {
				var asset = new AssetLoad.PartnerParts(id);
				var load = asset.LoadBundle();
				while (load.MoveNext()) yield return null;

				var loadTexture = asset.LoadTextureAsync("stand_ll");
				while (loadTexture.MoveNext()) yield return null;

				partnerStandLL.Add(id, new TextureData(loadTexture.Current, true));

				bool detached = false;
				asset.Detach(() => detached = true);
				while (!detached) yield return null;
			}

			lockedPartners.Remove(id);
		}

		/// <summary>
		/// Friend requests share the reward loader, so any circle texture they create or reuse
		/// carries the reward flag, not friend.
		/// </summary>
		public IEnumerator LoadFriendPartnerAsset(int id)
		{
			return LoadRewardPartnerAsset(id);
		}

		/// <summary>
		/// Loads the circle image once per id; a later request for a cached entry only sets its
		/// reward flag.
		/// </summary>
		public IEnumerator LoadRewardPartnerAsset(int id)
		{
			while (lockedPartners.Contains(id))
				yield return null;
			lockedPartners.Add(id);

			if (!partnerCircle.ContainsKey(id)) {
				var asset = new AssetLoad.PartnerParts(id);
				var load = asset.LoadBundle();
				while (load.MoveNext()) yield return null;

				var async = asset.LoadTextureAsync("circle");
				while (async.MoveNext()) yield return null;

				partnerCircle.Add(id, new TextureData(async.Current, false, false, false, true));

				bool detached = false;
				asset.Detach(() => detached = true);
				while (!detached) yield return null;
			}
			else {
				partnerCircle[id].reward = true;
			}

			lockedPartners.Remove(id);
		}

		/// <summary>
		/// Partner getters return null for an unknown id or while a load is still running; none of
		/// them starts a load.
		/// </summary>
		public TextureAtlas PartnerAtlas(int id)
		{
			return partnerAtlas.ContainsKey(id) ? partnerAtlas[id].atlas : null;
		}

		public Texture2D PartnerBattle(int id)
		{
			return partnerBattle.ContainsKey(id) ? partnerBattle[id].texture : null;
		}

		public Texture2D PartnerStand(int id)
		{
			return partnerStand.ContainsKey(id) ? partnerStand[id].texture : null;
		}

		public Texture2D PartnerStandLL(int id)
		{
			return partnerStandLL.ContainsKey(id) ? partnerStandLL[id].texture : null;
		}

		public Texture2D PartnerCircle(int id)
		{
			return partnerCircle.ContainsKey(id) ? partnerCircle[id].texture : null;
		}

		/// <summary>
		/// Loads the four player-side weapon images (stand_ll, stand_battle, damage_ll,
		/// damage_battle) and the atlas. It uses the same build-then-step pattern as
		/// LoadPlayerAsset: missing entries are created with the player flag, and cached ones gain
		/// it.
		/// </summary>
		public IEnumerator LoadPlayerWeapon(int id)
		{
			while (lockedWeapons.Contains(id))
				yield return null;
			lockedWeapons.Add(id);

			var asset = new AssetLoad.WeaponParts(id);

			IEnumerator<Texture2D> loadStandLL = null;
			if (!weaponStandLL.ContainsKey(id))
				loadStandLL = asset.LoadTextureAsync("stand_ll");
			else
				weaponStandLL[id].player = true;

			IEnumerator<Texture2D> loadStandSB = null;
			if (!weaponStandSB.ContainsKey(id))
				loadStandSB = asset.LoadTextureAsync("stand_battle");
			else
				weaponStandSB[id].player = true;

			IEnumerator<Texture2D> loadDamageLL = null;
			if (!weaponDamageLL.ContainsKey(id))
				loadDamageLL = asset.LoadTextureAsync("damage_ll");
			else
				weaponDamageLL[id].player = true;

			IEnumerator<Texture2D> loadDamageSB = null;
			if (!weaponDamageSB.ContainsKey(id))
				loadDamageSB = asset.LoadTextureAsync("damage_battle");
			else
				weaponDamageSB[id].player = true;

			IEnumerator<TextureAtlas> loadAtlas = null;
			if (!weaponAtlas.ContainsKey(id))
				loadAtlas = asset.LoadAtlasAsync();
			else
				weaponAtlas[id].player = true;

			// The bundle is loaded only if at least one of the five parts is missing.
			if (loadStandLL != null || loadStandSB != null || loadDamageLL != null || loadDamageSB != null || loadAtlas != null) {
				var load = asset.LoadBundle();
				while (load.MoveNext()) yield return null;

				if (loadStandLL != null) {
					while (loadStandLL.MoveNext()) yield return null;
					weaponStandLL.Add(id, new TextureData(loadStandLL.Current, true));
				}
				if (loadStandSB != null) {
					while (loadStandSB.MoveNext()) yield return null;
					weaponStandSB.Add(id, new TextureData(loadStandSB.Current, true));
				}
				if (loadDamageLL != null) {
					while (loadDamageLL.MoveNext()) yield return null;
					weaponDamageLL.Add(id, new TextureData(loadDamageLL.Current, true));
				}
				if (loadDamageSB != null) {
					while (loadDamageSB.MoveNext()) yield return null;
					weaponDamageSB.Add(id, new TextureData(loadDamageSB.Current, true));
				}
				if (loadAtlas != null) {
					while (loadAtlas.MoveNext()) yield return null;
					weaponAtlas.Add(id, new AtlasData(loadAtlas.Current, true));
				}
			}

			bool detached = false;
			asset.Detach(() => detached = true);
			while (!detached) yield return null;

			lockedWeapons.Remove(id);

		}

		/// <summary>
		/// The enemy side needs only stand_ll, damage_ll and the atlas. New entries are flagged
		/// enemy only, so UnloadEnemyWeapon can free them later if no other role has claimed them.
		/// </summary>
		public IEnumerator LoadEnemyWeapon(int id)
		{
			while (lockedWeapons.Contains(id))
				yield return null;
			lockedWeapons.Add(id);

			var asset = new AssetLoad.WeaponParts(id);

			IEnumerator<Texture2D> loadStandLL = null;
			if (!weaponStandLL.ContainsKey(id))
				loadStandLL = asset.LoadTextureAsync("stand_ll");
			else
				weaponStandLL[id].enemy = true;

			IEnumerator<Texture2D> loadDamageLL = null;
			if (!weaponDamageLL.ContainsKey(id))
				loadDamageLL = asset.LoadTextureAsync("damage_ll");
			else
				weaponDamageLL[id].enemy = true;

			IEnumerator<TextureAtlas> loadAtlas = null;
			if (!weaponAtlas.ContainsKey(id))
				loadAtlas = asset.LoadAtlasAsync();
			else
				weaponAtlas[id].enemy = true;

			if (loadStandLL != null || loadDamageLL != null || loadAtlas != null) {
				var load = asset.LoadBundle();
				while (load.MoveNext()) yield return null;

				if (loadStandLL != null) {
					while (loadStandLL.MoveNext()) yield return null;
					weaponStandLL.Add(id, new TextureData(loadStandLL.Current, false, false, true));
				}
				if (loadDamageLL != null) {
					while (loadDamageLL.MoveNext()) yield return null;
					weaponDamageLL.Add(id, new TextureData(loadDamageLL.Current, false, false, true));
				}
				if (loadAtlas != null) {
					while (loadAtlas.MoveNext()) yield return null;
					weaponAtlas.Add(id, new AtlasData(loadAtlas.Current, false, true));
				}
			}

			bool detached = false;
			asset.Detach(() => detached = true);
			while (!detached) yield return null;

			lockedWeapons.Remove(id);
		}

		/// <summary>
		/// Frees each of the three enemy-side entries only when isEnemyAlone holds, so anything the
		/// player also uses stays cached. The yield break makes this an iterator, so nothing
		/// happens until the caller steps it.
		/// </summary>
		public IEnumerator UnloadEnemyWeapon(int id)
		{
			while (lockedWeapons.Contains(id))
				yield return null;
			lockedWeapons.Add(id);

			if (weaponStandLL.ContainsKey(id) && weaponStandLL[id].isEnemyAlone) {
				AssetLoad.Unloader.Texture(weaponStandLL[id].texture);
				weaponStandLL.Remove(id);
			}
			if (weaponDamageLL.ContainsKey(id) && weaponDamageLL[id].isEnemyAlone) {
				AssetLoad.Unloader.Texture(weaponDamageLL[id].texture);
				weaponDamageLL.Remove(id);
			}
			if (weaponAtlas.ContainsKey(id) && weaponAtlas[id].isEnemyAlone) {
				AssetLoad.Unloader.TextureAtlas(weaponAtlas[id].atlas);
				weaponAtlas.Remove(id);
			}

			lockedWeapons.Remove(id);
			yield break;
		}

		/// <summary>
		/// isBreak chooses damage_m1, otherwise stand_m1. Only the chosen table is checked and
		/// filled, and the bundle is loaded only on a miss.
		/// </summary>
		public IEnumerator LoadWeaponListAsset(int id, bool isBreak)
		{
			while (lockedWeapons.Contains(id))
				yield return null;
			lockedWeapons.Add(id);

			TextureData texData;
			if (isBreak ? weaponDamageM1.TryGetValue(id, out texData) : weaponStandM1.TryGetValue(id, out texData)) {
				texData.player = true;
			}
			else {
				var asset = new AssetLoad.WeaponParts(id);
				var load = asset.LoadBundle();
				while (load.MoveNext()) yield return null;

				if (isBreak) {
					var async = asset.LoadTextureAsync("damage_m1");
					while (async.MoveNext()) yield return null;
					weaponDamageM1.Add(id, new TextureData(async.Current, true));
				}
				else {
					var async = asset.LoadTextureAsync("stand_m1");
					while (async.MoveNext()) yield return null;
					weaponStandM1.Add(id, new TextureData(async.Current, true));
				}

				bool detached = false;
				asset.Detach(() => detached = true);
				while (!detached) yield return null;
			}

			lockedWeapons.Remove(id);
		}

		/// <summary>
		/// Same flow as LoadWeaponListAsset, but for the medium variants (damage_m or stand_m), and
		/// it sets the friend flag.
		/// </summary>
		public IEnumerator LoadWeaponFriendAsset(int id, bool isBreak)
		{
			while (lockedWeapons.Contains(id))
				yield return null;
			lockedWeapons.Add(id);

			TextureData texData;
			if (isBreak ? weaponDamageM.TryGetValue(id, out texData) : weaponStandM.TryGetValue(id, out texData)) {
				texData.friend = true;
			}
			else {
				var asset = new AssetLoad.WeaponParts(id);
				var load = asset.LoadBundle();
				while (load.MoveNext()) yield return null;

				if (isBreak) {
					var async = asset.LoadTextureAsync("damage_m");
					while (async.MoveNext()) yield return null;
					weaponDamageM.Add(id, new TextureData(async.Current, false, true));
				}
				else {
					var async = asset.LoadTextureAsync("stand_m");
					while (async.MoveNext()) yield return null;
					weaponStandM.Add(id, new TextureData(async.Current, false, true));
				}

				bool detached = false;
				asset.Detach(() => detached = true);
				while (!detached) yield return null;
			}

			lockedWeapons.Remove(id);
		}

		/// <summary>
		/// The cheering player's weapon girl is shown like a friend's (stand or damage, medium
		/// size), so it loads the same textures.
		/// </summary>
		public IEnumerator LoadCheerAsset(int id, bool isBreak)
		{
			return LoadWeaponFriendAsset(id, isBreak);
		}

		Dictionary<int, Sprite> materiaIcons = new Dictionary<int, Sprite>();

		/// <summary>
		/// マテリアのアイコン (the result's materia growth); a loaded icon is kept until the scene
		/// ends.
		/// </summary>
		public IEnumerator LoadMateriaIcon(int id)
		{
			// No lock guards this loader, so two overlapping loads of one id can both fetch the
			// icon. The indexer assignment below, unlike Add, lets the second store overwrite the
			// first without throwing.
			if (materiaIcons.ContainsKey(id)) yield break;

			// The using block disposes the icon asset once the sprite has been taken from it.
			using (var asset = new AssetLoad.MateriaIconParts(id))
			{
				var bundle = asset.LoadBundle();
				while (bundle.MoveNext()) yield return null;
				var load = asset.FindSubAssetAsync<Sprite>(AssetLoad.MateriaIconParts.Icon);
				while (load.MoveNext()) yield return null;
				materiaIcons[id] = load.Current;
			}
		}

		public Sprite MateriaIcon(int id)
		{
			return materiaIcons.ContainsKey(id) ? materiaIcons[id] : null;
		}

		/// <summary>
		/// Each requested bit is loaded if missing or flagged reward if cached. For example, parts
		/// = StandS checks only weaponStandS and leaves loadStandS1 null.
		/// </summary>
		public IEnumerator LoadWeaponDropAsset(int id, WeaponDropParts parts)
		{
			while (lockedWeapons.Contains(id))
				yield return null;
			lockedWeapons.Add(id);

			var asset = new AssetLoad.WeaponParts(id);

			IEnumerator<Texture2D> loadStandS = null;
			// A bitwise test, so a combined value such as StandS | StandS1 passes both checks.
			if ((parts & WeaponDropParts.StandS) == WeaponDropParts.StandS) {
				if (!weaponStandS.ContainsKey(id))
					loadStandS = asset.LoadTextureAsync("stand_s");
				else
					weaponStandS[id].reward = true;
			}

			IEnumerator<Texture2D> loadStandS1 = null;
			if ((parts & WeaponDropParts.StandS1) == WeaponDropParts.StandS1) {
				if (!weaponStandS1.ContainsKey(id))
					loadStandS1 = asset.LoadTextureAsync("stand_s1");
				else
					weaponStandS1[id].reward = true;
			}

			if (loadStandS != null || loadStandS1 != null) {
				var load = asset.LoadBundle();
				while (load.MoveNext()) yield return null;

				if (loadStandS != null) {
					while (loadStandS.MoveNext()) yield return null;
					weaponStandS.Add(id, new TextureData(loadStandS.Current, false, false, false, true));
				}
				if (loadStandS1 != null) {
					while (loadStandS1.MoveNext()) yield return null;
					weaponStandS1.Add(id, new TextureData(loadStandS1.Current, false, false, false, true));
				}
			}

			bool detached = false;
			asset.Detach(() => detached = true);
			while (!detached) yield return null;

			lockedWeapons.Remove(id);
		}

		/// <summary>
		/// Loads damage_ll and the card image for the player, flagging any that are already cached.
		/// </summary>
		public IEnumerator LoadWeaponLostAsset(int id)
		{
			while (lockedWeapons.Contains(id))
				yield return null;
			lockedWeapons.Add(id);

			var asset = new AssetLoad.WeaponParts(id);

			IEnumerator<Texture2D> loadDamageLL = null;
			// Presence is checked in weaponDamageLL, the table the new texture goes into; a cached
			// damage image just gains the player flag.
			if (!weaponDamageLL.ContainsKey(id))
				loadDamageLL = asset.LoadTextureAsync("damage_ll");
			else
				weaponDamageLL[id].player = true;

			IEnumerator<Texture2D> loadCard = null;
			if (!weaponCard.ContainsKey(id))
				loadCard = asset.LoadTextureAsync("card");
			else
				weaponCard[id].player = true;

			// Bundle loading is skipped when both images are cached; Detach still runs below.
			if (loadDamageLL != null || loadCard != null) {
				var load = asset.LoadBundle();
				while (load.MoveNext()) yield return null;

				if (loadDamageLL != null) {
					while (loadDamageLL.MoveNext()) yield return null;
					weaponDamageLL.Add(id, new TextureData(loadDamageLL.Current, true));
				}
				if (loadCard != null) {
					while (loadCard.MoveNext()) yield return null;
					weaponCard.Add(id, new TextureData(loadCard.Current, true));
				}
			}

			bool detached = false;
			asset.Detach(() => detached = true);
			while (!detached) yield return null;

			lockedWeapons.Remove(id);
		}

		/// <summary>
		/// Weapon getters return the cached texture or null; none of them starts a load.
		/// </summary>
		public Texture2D WeaponCard(int id)
		{
			return weaponCard.ContainsKey(id) ? weaponCard[id].texture : null;
		}

		public Texture2D WeaponStandS1(int id)
		{
			return weaponStandS1.ContainsKey(id) ? weaponStandS1[id].texture : null;
		}

		public Texture2D WeaponStandS(int id)
		{
			return weaponStandS.ContainsKey(id) ? weaponStandS[id].texture : null;
		}

		public Texture2D WeaponStandLL(int id)
		{
			return weaponStandLL.ContainsKey(id) ? weaponStandLL[id].texture : null;
		}

		public Texture2D WeaponStandSB(int id)
		{
			return weaponStandSB.ContainsKey(id) ? weaponStandSB[id].texture : null;
		}

		public Texture2D WeaponStandM(int id)
		{
			return weaponStandM.ContainsKey(id) ? weaponStandM[id].texture : null;
		}

		public Texture2D WeaponStandM1(int id)
		{
			return weaponStandM1.ContainsKey(id) ? weaponStandM1[id].texture : null;
		}

		public Texture2D WeaponDamageLL(int id)
		{
			return weaponDamageLL.ContainsKey(id) ? weaponDamageLL[id].texture : null;
		}

		public Texture2D WeaponDamageSB(int id)
		{
			return weaponDamageSB.ContainsKey(id) ? weaponDamageSB[id].texture : null;
		}

		public Texture2D WeaponDamageM(int id)
		{
			return weaponDamageM.ContainsKey(id) ? weaponDamageM[id].texture : null;
		}

		public Texture2D WeaponDamageM1(int id)
		{
			return weaponDamageM1.ContainsKey(id) ? weaponDamageM1[id].texture : null;
		}

		public TextureAtlas WeaponAtlas(int id)
		{
			return weaponAtlas.ContainsKey(id) ? weaponAtlas[id].atlas : null;
		}

		/// <summary>
		/// Loads a fresh stand_ll on every call, even for the id already held. The previous texture
		/// is passed to the unloader before the new one is fetched.
		/// </summary>
		public IEnumerator LoadGreetWeapon(int id)
		{
			while (lockedWeapons.Contains(id))
				yield return null;
			lockedWeapons.Add(id);

			var asset = new AssetLoad.WeaponParts(id);
			if (greetWeapon != null) AssetLoad.Unloader.Texture(greetWeapon);

			var loadBundle = asset.LoadBundle();
			while (loadBundle.MoveNext()) yield return null;

			var loadTex = asset.LoadTextureAsync("stand_ll");
			while (loadTex.MoveNext()) yield return null;
			greetWeapon = loadTex.Current;

			bool detached = false;
			asset.Detach(() => detached = true);
			while (!detached) yield return null;

			lockedWeapons.Remove(id);
		}

		public Texture2D GreetWeapon()
		{
			return greetWeapon;
		}

		/// <summary>
		/// The enemy body bundle stays open in enemyAssets. UnloadEnemy closes it per id, and
		/// Unload closes whatever remains.
		/// </summary>
		public IEnumerator LoadEnemy(int id)
		{
			if (!enemyAssets.ContainsKey(id)) {
				var asset = new AssetLoad.EnemyParts(id);
				enemyAssets.Add(id, asset);
				var load = asset.LoadBundle();
				while (load.MoveNext()) yield return null;
				var async = asset.LoadMotionAsync();
				while (async.MoveNext()) yield return null;
				enemyObject.Add(id, async.Current);
			}
		}

		/// <summary>
		/// Removes the object, then closes the bundle and waits for the callback; unknown ids
		/// finish immediately.
		/// </summary>
		public IEnumerator UnloadEnemy(int id)
		{
			if (enemyObject.ContainsKey(id))
				enemyObject.Remove(id);

			AssetLoad.EnemyParts asset;
			if (enemyAssets.TryGetValue(id, out asset)) {
				enemyAssets.Remove(id);

				bool closed = false;
				asset.Close(() => closed = true);
				while (!closed) yield return null;
			}
		}

		public GameObject EnemyObject(int id)
		{
			return enemyObject.ContainsKey(id) ? enemyObject[id] : null;
		}

		/// <summary>
		/// Same pattern as LoadEnemy. In the shown code these bundles are closed only by Unload.
		/// </summary>
		public IEnumerator LoadEnemyMotion(int id)
		{
			if (!enemyMotionAssets.ContainsKey(id)) {
				var asset = new AssetLoad.EnemyMotion(id);
				enemyMotionAssets.Add(id, asset);
				var load = asset.LoadBundle();
				while (load.MoveNext()) yield return null;
				var async = asset.LoadMotionAsync();
				while (async.MoveNext()) yield return null;
				enemyMotionObject.Add(id, async.Current);
			}
		}

		public GameObject EnemyMotion(int id)
		{
			return enemyMotionObject.ContainsKey(id) ? enemyMotionObject[id] : null;
		}

		/// <summary>
		/// Loads an NPC atlas once per id under lockedEnemyNPC with the enemy flag; the bundle is
		/// detached after the atlas is taken.
		/// </summary>
		public IEnumerator LoadEnemyNPC(int id)
		{
			while (lockedEnemyNPC.Contains(id))
				yield return null;
			lockedEnemyNPC.Add(id);

			if (!enemyNPCAtlas.ContainsKey(id)) {
				var asset = new AssetLoad.EnemyNPC(id);
				var load = asset.LoadBundle();
				while (load.MoveNext()) yield return null;

				var async = asset.LoadAtlasAsync();
				while (async.MoveNext()) yield return null;
				enemyNPCAtlas.Add(id, new AtlasData(async.Current, false, true));

				bool detached = false;
				asset.Detach(() => detached = true);
				while (!detached) yield return null;
			}
			else {
				enemyNPCAtlas[id].enemy = true;
			}

			lockedEnemyNPC.Remove(id);
		}

		/// <summary>
		/// Releases the atlas and drops its entry only when isEnemyAlone holds.
		/// </summary>
		public IEnumerator UnloadEnemyNPC(int id)
		{
			while (lockedEnemyNPC.Contains(id))
				yield return null;
			lockedEnemyNPC.Add(id);

			AtlasData data;
			if (enemyNPCAtlas.TryGetValue(id, out data) && data.isEnemyAlone) {
				AssetLoad.Unloader.TextureAtlas(data.atlas);
				enemyNPCAtlas.Remove(id);
			}

			lockedEnemyNPC.Remove(id);
		}

		public TextureAtlas EnemyNPC(int id)
		{
			return enemyNPCAtlas.ContainsKey(id) ? enemyNPCAtlas[id].atlas : null;
		}

		/// <summary>
		/// Loads the shared bundle once. battleParts is assigned before any await, so repeat calls
		/// return at once even mid-load. It then takes the wave mask and three sprite atlases in
		/// turn.
		/// </summary>
		public IEnumerator LoadBattleParts()
		{
			if (battleParts == null) {
				battleParts = new AssetLoad.BattleParts();
				var load = battleParts.LoadBundle();
				while (load.MoveNext()) yield return null;
				var async = battleParts.LoadTextureAsync("fillter_wave_ex");
				while (async.MoveNext()) yield return null;
				waveMask = async.Current;

				var loadAtlas = battleParts.LoadAtlasDataAsync("SpriteData");
				while (loadAtlas.MoveNext()) yield return null;
				battleSprites = loadAtlas.Current;

				loadAtlas = battleParts.LoadAtlasDataAsync("SpeedLine");
				while (loadAtlas.MoveNext()) yield return null;
				speedLine = loadAtlas.Current;
				// Orders speed-line frames by the integer after the first underscore, putting x_2
				// before x_10, which an ordinal string sort would reverse. Every name needs a
				// numeric second segment, or int.Parse throws.
				Array.Sort(speedLine.sprites, (a, b) => {
					var lhs = int.Parse(a.name.Split('_')[1]);
					var rhs = int.Parse(b.name.Split('_')[1]);
					return lhs - rhs;
				});

				loadAtlas = battleParts.LoadAtlasDataAsync("Gradients");
				while (loadAtlas.MoveNext()) yield return null;
				gradients = loadAtlas.Current;
			}
		}

		/// <summary>
		/// Returns the sorted frames; LoadBattleParts must have completed.
		/// </summary>
		public Sprite[] LineSprites()
		{
			return speedLine.sprites;
		}

		/// <summary>
		/// Looks a gradient up by number; for example, 4 gives color_4.
		/// </summary>
		public Sprite LineColor(int num)
		{
			return gradients.FindSprite("color_" + num);
		}

		/// <summary>
		/// Fixed mapping from element to gradient sprite; element types not listed return null.
		/// </summary>
		public Sprite LineColor(ElementType type)
		{
			switch (type) {
			case ElementType.Fire:    return gradients.FindSprite("color_7");
			case ElementType.Water:   return gradients.FindSprite("color_4");
			case ElementType.Wind:    return gradients.FindSprite("color_3");
			case ElementType.Light:   return gradients.FindSprite("color_0");
			case ElementType.Dark:    return gradients.FindSprite("color_9");
			case ElementType.Physics: return gradients.FindSprite("color_8");
			default: break;
			}
			return null;
		}

		public Sprite ElementGraph()
		{
			return battleSprites.FindSprite("image_elements");
		}

		public Sprite LpWarning()
		{
			return battleSprites.FindSprite("bg_warning_battle");
		}

		public Texture WaveMaskTexture()
		{
			return waveMask;
		}

		/// <summary>
		/// Frees any previous label, then loads the new one synchronously from battleParts.
		/// </summary>
		public Sprite LoadWaveLabel(int num)
		{
			UnloadWaveLabel();

			// A positive number gives a two-digit name, so 3 gives battle_wave_03 and 12 gives
			// battle_wave_12. Zero or a negative number gives battle_wave_final.
			var name = 0 < num ? "battle_wave_" + num.ToString("D2") : "battle_wave_final";
			waveLabel = battleParts.LoadTexture(name).ToSprite(true);
			return waveLabel;
		}

		/// <summary>
		/// Does nothing when no label is held. The field is cleared, so calling it twice frees the
		/// sprite once.
		/// </summary>
		public void UnloadWaveLabel()
		{
			if (waveLabel != null) {
				AssetLoad.Unloader.Sprite(waveLabel);
				waveLabel = null;
			}
		}

		/// <summary>
		/// Works in three phases. Textures and atlases go to the unloader immediately. Every kept
		/// bundle, plus battleParts, is closed with a callback that counts completions. The tables
		/// are cleared only after every callback has fired.
		/// </summary>
		public IEnumerator Unload()
		{
			foreach (var atlas in partnerAtlas)
				AssetLoad.Unloader.TextureAtlas(atlas.Value.atlas);
			foreach (var texture in partnerBattle)
				AssetLoad.Unloader.Texture(texture.Value.texture);
			foreach (var texture in partnerStand)
				AssetLoad.Unloader.Texture(texture.Value.texture);
			foreach (var texture in partnerStandLL)
				AssetLoad.Unloader.Texture(texture.Value.texture);
			foreach (var texture in partnerCircle)
				AssetLoad.Unloader.Texture(texture.Value.texture);

			foreach (var atlas in weaponAtlas)
				AssetLoad.Unloader.TextureAtlas(atlas.Value.atlas);
			foreach (var texture in weaponCard)
				AssetLoad.Unloader.Texture(texture.Value.texture);
			foreach (var texture in weaponStandS)
				AssetLoad.Unloader.Texture(texture.Value.texture);
			foreach (var texture in weaponStandS1)
				AssetLoad.Unloader.Texture(texture.Value.texture);
			foreach (var texture in weaponStandM)
				AssetLoad.Unloader.Texture(texture.Value.texture);
			foreach (var texture in weaponStandM1)
				AssetLoad.Unloader.Texture(texture.Value.texture);
			foreach (var texture in weaponStandLL)
				AssetLoad.Unloader.Texture(texture.Value.texture);
			foreach (var texture in weaponStandSB)
				AssetLoad.Unloader.Texture(texture.Value.texture);
			foreach (var texture in weaponDamageM)
				AssetLoad.Unloader.Texture(texture.Value.texture);
			foreach (var texture in weaponDamageM1)
				AssetLoad.Unloader.Texture(texture.Value.texture);
			foreach (var texture in weaponDamageLL)
				AssetLoad.Unloader.Texture(texture.Value.texture);
			foreach (var texture in weaponDamageSB)
				AssetLoad.Unloader.Texture(texture.Value.texture);
			if (greetWeapon != null) {
				AssetLoad.Unloader.Texture(greetWeapon);
				greetWeapon = null;
			}

			UnloadWaveLabel();

			blazeDrive = null;
			waveMask = null;
			battleSprites = null;
			speedLine = null;
			gradients = null;

			// Each Close callback adds one here; the target is summed below.
			int unloadCount = 0;
			foreach (var motion in playerMotionAssets)
				motion.Value.Close(() => unloadCount++);
			foreach (var motion in enemyMotionAssets)
				motion.Value.Close(() => unloadCount++);
			foreach (var enemy in enemyAssets)
				enemy.Value.Close(() => unloadCount++);
			foreach (var effect in effectAssets)
				effect.Value.Close(() => unloadCount++);
			foreach (var background in bgAssets)
				background.Value.Close(() => unloadCount++);
			battleParts.Close(() => unloadCount++);

			// The target is one for battleParts plus one per kept bundle. For example, 2 player
			// motions, 1 enemy, 3 effects (including the blaze) and 1 background give 1 + 2 + 0 +
			// 1 + 3 + 1 = 8. No table changes between the Close calls and this sum, so it matches
			// the number of callbacks.
			int max = 1;
			max += playerMotionAssets.Count;
			max += enemyMotionAssets.Count;
			max += enemyAssets.Count;
			max += effectAssets.Count;
			max += bgAssets.Count;
			while (unloadCount < max) yield return null;
			battleParts = null;

			// Object and texture tables are cleared only after every bundle has closed.
			playerMotionObject.Clear();
			enemyMotionObject.Clear();
			enemyObject.Clear();
			partnerAtlas.Clear();
			partnerBattle.Clear();
			partnerStand.Clear();
			partnerStandLL.Clear();
			partnerCircle.Clear();
			weaponCard.Clear();
			weaponStandS.Clear();
			weaponStandS1.Clear();
			weaponStandM.Clear();
			weaponStandM1.Clear();
			weaponStandLL.Clear();
			weaponStandSB.Clear();
			weaponDamageM.Clear();
			weaponDamageM1.Clear();
			weaponDamageLL.Clear();
			weaponDamageSB.Clear();
			weaponAtlas.Clear();
			battleEffects.Clear();
			bgTextures.Clear();
			bgObjects.Clear();

			// Bundle tables are cleared last, so a later Load call for any of these ids creates
			// and loads a new bundle.
			playerMotionAssets.Clear();
			enemyMotionAssets.Clear();
			enemyAssets.Clear();
			effectAssets.Clear();
			bgAssets.Clear();
		}
	}
}
